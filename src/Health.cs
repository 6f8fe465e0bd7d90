/*
 * Tracks an animal's hit points as a stat ability and handles hits, healing, death and revival.
 * ApplyDamage lowers Value. For the player it also stamps lastDamage, shows hit particles for a
 * second and fades the damage overlay. When Value reaches zero it calls Die, which adds this as a
 * deactivator on every ability of the animal and, for the player, reports a loss to the game
 * manager. Resurrect removes those deactivators, refills Value and clears the overlay and
 * particles.
 */
using UnityEngine;
using System.Collections;

public class Health : StatAbility
{
	private Coroutine damageFadeCoroutine;
	private Coroutine particlesCoroutine;
	private GetAllysAbility getAllysAbility;
	
	private AudioSource getHit;
	private AudioSource died;
	
	public float lastDamage;
	public GameObject hitParticles;
	
	private Rigidbody rb;
	protected override void Start(){
		base.Start();
		rb = animal.GetComponent<Rigidbody>();
		getAllysAbility = GetAbility<GetAllysAbility>();
		if(Application.loadedLevel!=0){
			if(playerAbility==false){
				getHit = GameObject.Find("soundPlayerAttack").GetComponent<AudioSource>();
			}else{
				getHit = GameObject.Find("soundPlayerDamage").GetComponent<AudioSource>();
			}
		}
	}
	
	
	
	public void Resurrect() {
		animal.animator.SetBool("dead", false);
		animal.animator.SetTrigger("attack");
		foreach (Ability a in animal.abilities)
		{
			a.RemoveDeactivator(this);
		}
		rb = animal.GetComponent<Rigidbody>();
		rb.constraints = RigidbodyConstraints.FreezeRotation;
		Value = maxValue;
		StopAllCoroutines();
		Color c = Color.white;
		c.a = 0;
		UIController.Instance.damageFader.color = c;
		if (hitParticles) {
			hitParticles.SetActive(false);
		}
		if(particlesCoroutine!=null) StopCoroutine(particlesCoroutine);
	}
	
	public bool ApplyDamage(float damage, bool isAttack) {
		// A dead animal takes no further hits, and only the call that kills it returns true.
		if (Value == 0) return false;
		if(!playerAbility){
			getHit.Play();
		}
		Value -= damage;
		if(playerAbility){
			if(getAllysAbility != null){
				// Only for the player: one attack in ten, on average, kills a random ally outright
				// with 9999 damage.
				if(isAttack == true && Random.value <0.1f){
					var victim = getAllysAbility.allies.RandomItem();
					if(victim != null){
						victim.GetAbility<Health>().ApplyDamage(9999, true);
					}
				}
			}
			
			lastDamage = Time.time;
			// Both coroutines are restarted rather than stacked, so repeated hits extend the
			// effects instead of overlapping them.
			if(particlesCoroutine!=null) StopCoroutine(particlesCoroutine);
			particlesCoroutine =StartCoroutine(ParticlesCorutine());
			if (damageFadeCoroutine != null) StopCoroutine(damageFadeCoroutine);
			damageFadeCoroutine = StartCoroutine(DamageFadeCoroutine());
		}
		if (Value <= 0) {
			Die();
			return true;
		} else {
			return false;
		}
	}
	
	public void Regen(float regen) {
		Value += regen;
	}
	
	private void Die() {
		animal.animator.SetBool("dead", true);
		animal.animator.SetTrigger("die");
		if(!playerAbility && died){
			died.Play();
		}
		foreach (Ability a in animal.abilities) {
			a.AddDeactivator(this);
			if (animal.gameObject.tag != "Player") {
				// Non-player corpses are retagged "food", while the player keeps its tag.
				animal.gameObject.tag = "food";
			}
		}
		rb.isKinematic = false;
		rb.useGravity = true;
		if (playerAbility) {
			LANRIDOR.GameManager.Instance.Lose();
		}
		
	}
	
	IEnumerator ParticlesCorutine(){
		if(hitParticles){
			hitParticles.SetActive(true);
		}
		
		yield return new WaitForSeconds(1);
		if(hitParticles){
			hitParticles.SetActive(false);
		}
	}
	
	private IEnumerator DamageFadeCoroutine() {
		float t = Time.time + 0.3f;
		Color fadeColor = Color.white;
		fadeColor.a = 1;
		while (t > Time.time && fadeColor.a > 0) {
			// Alpha falls linearly from 1 to 0 over 0.3 s; for example, 0.15 s after the hit it is
			// 0.5.
			float progress = (Time.time - (t - 0.3f)) / 0.3f;
			fadeColor.a = 1 - progress;
			UIController.Instance.damageFader.color = fadeColor;
			yield return 0;
		}
		fadeColor.a = 0;
		UIController.Instance.damageFader.color = fadeColor;
	}
}
