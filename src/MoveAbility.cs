/*
 * Moves an animal from the input in moveDirection, with one mode on the ground and another in
 * flight, chosen by whether its Rigidbody is kinematic. Act turns the input into translation and
 * yaw scaled by refreshTime, then feeds the animator. Update drains endurance by one for each
 * second of flight. While the forward hold set by SetForward is on, Update also moves forward each
 * frame and cycles the glide animation.
 */
using UnityEngine;
using System.Collections;

public class MoveAbility : PassiveAbility {

	
	
	public float moveSpeed = 1.0f;
	public float speedMultiplyer = 1f;
	public float rotateSpeed = 90.0f;
	public float jumpMultiplier = 1.0f;
	public Vector3 moveDirection;
	public float maxMoveBackSpeed = 0.3f;
	private float timeInFlight;
	private float glideTime = 0;
	private float glideStopEnd;
	private Rigidbody rb;
	public bool forward;
	public float delay;
	private Endurance endurance;
	private FlyAbility flyAbility;
	
	public AudioSource fly;
	public PlayerTriggerCollider ptc;
	
	Vector3 fwr = Vector3.zero;
	protected override  void Start(){
		rb = animal.GetComponent<Rigidbody>();
		flyAbility=GetAbility<FlyAbility>();
		base.Start();
		
		endurance = GetAbility<Endurance>();
		if(Application.loadedLevel!=0 && playerAbility == true){
			fly = GameObject.Find("griffin_fly_2").GetComponent<AudioSource>();
		}
	}
	
	void Update(){
		if(rb.isKinematic) {
			timeInFlight +=Time.deltaTime;
			if(timeInFlight >=1.0f){
				timeInFlight=0;
				if(endurance){
					endurance.Value -= 1;
				}
			}
			
		}
		if (forward) {
			MoveForward();
			// Every 5 seconds of forward movement, the glide timer resets and the glide flag is
			// cleared for a random one or two seconds.
			if(glideTime>=5){
				glideTime=0;
				StartCoroutine(StopGlide(Random.Range(1,3)));
			} else if(Time.time >= glideStopEnd) {
				animal.animator.SetBool("glide", true);
				glideTime+=Time.deltaTime;
			}
		}else{
			animal.animator.SetBool("glide", false);
		}
	}
	
	IEnumerator StopGlide(int seconds){
		glideStopEnd = Time.time + seconds;
		animal.animator.SetBool("glide", false);
		yield return new WaitForSeconds(seconds);
	}
	
	public void SetForward(){
		forward = true;	
	}
	
	public void UnSetForward(){
		forward = false;	
	}
	
	public void MoveForward(){
		animal.animator.SetFloat("moveForward", 1f);
		// Called every frame from Update, yet it scales by refreshTime rather than Time.deltaTime.
		animal.transform.Translate(Vector3.forward * moveSpeed * speedMultiplyer * refreshTime);
	}

	public override void Act(){
		base.Act();
		
		
		// Reverse input is damped: a y of -1 becomes -0.3 with the default maxMoveBackSpeed.
		if (moveDirection.y < 0) moveDirection.y *= maxMoveBackSpeed;

		// Diagonal input is capped at length 1: (1, 1, 0) becomes about (0.71, 0.71, 0).
		if(moveDirection.magnitude > 1) moveDirection.Normalize();
		if(!rb.isKinematic){
			// On the ground, the player moves here at half speed: out of water with any input, in
			// water only when reversing. The forward hold moves it through MoveForward.
			if(playerAbility){
				if(ptc.IsOutOfWater()){
					animal.transform.Translate(Vector3.forward * moveDirection.y * moveSpeed / 2 * speedMultiplyer * refreshTime);
					animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);
				}else if(moveDirection.y < 0) {
					animal.transform.Translate(Vector3.forward * moveDirection.y * moveSpeed / 2 * speedMultiplyer * refreshTime);
					animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);
				}
			}else{
				animal.transform.Translate(Vector3.forward * moveDirection.y * moveSpeed  * speedMultiplyer * refreshTime);
				animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);
			}
			// Wolf animators take a single "speed" parameter, while other animals take
			// "moveForward" and "rotate".
			if (animal.name != "Wolf" && animal.name != "Wolf(Clone)") {		
				if(animal.animator){
					animal.animator.SetFloat("moveForward", moveDirection.y  * speedMultiplyer);
					animal.animator.SetFloat("rotate", moveDirection.x);
				}
			}else {
				animal.animator.SetFloat("speed",moveDirection.y  * speedMultiplyer);
			}
				   
		} else {
			if(fly && !fly.isPlaying){
				fly.Play();
			}
			if(playerAbility){
				// For the player, forward input climbs straight up in local space, and reverse
				// input goes down and slightly ahead: a y of -0.3 gives (8·up − forward) × -0.3,
				// which is -2.4 up and 0.3 forward, before the 1.5 factor.
				if(moveDirection.y > 0)
					fwr = Vector3.up;
				else
					fwr = 8* Vector3.up - Vector3.forward;
				fwr = 1.5f*fwr* speedMultiplyer;
			}else{
				fwr = 1.5f*Vector3.forward* speedMultiplyer;
			}
			Vector3 vellz = Vector3.zero;
			if(playerAbility == false)
				vellz = Vector3.up;
			
			// speedMultiplyer enters twice, once in fwr and once in this product, so a multiplier
			// of 2 makes flight four times faster. Non-player flyers rise or sink with
			// moveDirection.z.
			animal.transform.Translate(fwr * moveDirection.y * moveSpeed* speedMultiplyer * refreshTime+vellz* moveDirection.z  *  moveSpeed* speedMultiplyer * refreshTime);
			animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);
			Vector3 pos = animal.transform.position;
			// Altitude is capped at y = 100.
			if(pos.y>100){
				animal.transform.position = new Vector3(animal.transform.position.x,100,animal.transform.position.z);
			}
			
			
			// This check reads this component's own object name, whereas the ground branch reads
			// animal.name.
			if(name != "Wolf" && name != "Wolf(Clone)") {
				if(animal.animator){
					animal.animator.SetFloat("moveForward", moveDirection.y * speedMultiplyer);
					animal.animator.SetFloat("rotate", moveDirection.x);
				}
			} else {
				if(animal.animator){
					animal.animator.SetFloat("speed", moveDirection.y * speedMultiplyer);
					
				}
			}
		}
	}
}
