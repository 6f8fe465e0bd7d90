/*
 * Player-controlled animal kept as a scene singleton. Each frame it copies the cross-platform
 * joystick axes into the move ability's direction. Collisions with layer-20 objects while it has a
 * FlyAbility switch the rigidbody out of kinematic mode and step the player back.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : Animal {
	private static Player instance;

	public static Player Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<Player>();

			return instance;
		}
	}

	private MoveAbility moveAbility;
	private FlyAbility flyAbility;
    [SerializeField]
    Vector2 joystick;

    void Awake()
	{
		// A second Player only logs a message and leaves the first as the instance; base.Awake
		// still runs for both.
		if (instance != null && instance != this)
		{
			Debug.Log("There is more than one player in scene!");
		}
		else
		{
			instance = this;
		}
		base.Awake();
	}

	void Start()
	{
		moveAbility = GetAbility<MoveAbility>();
		flyAbility = GetAbility<FlyAbility>();
		rb = GetComponent<Rigidbody>();
	}

    void OnCollisionEnter(Collision collision)
    {
		// On touching layer 20 the body becomes physical, stops and steps back one unit along its
		// forward axis.
		if (collision.gameObject.layer == 20 && flyAbility)
        {
			rb.isKinematic = false;
			rb.velocity = Vector3.zero;
			transform.position -= transform.forward;
		}
    }

	void OnCollisionExit(Collision collision)
	{
		if (collision.gameObject.layer == 20 && flyAbility)
		{
			// Leaving that layer makes the body kinematic again.
			rb.isKinematic = true;
		}
	}

	override protected void Update()
	{
		base.Update();
        joystick = new Vector2(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"));
		moveAbility.moveDirection = joystick;
	}
}
