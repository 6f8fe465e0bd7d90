/*
 * Regenerates endurance each tick at a rate cut by movement, and slows movement while endurance is
 * low.
 */
using UnityEngine;

public class Endurance : StatAbility {
	private MoveAbility moveAbility;
	private AttackAbility attackAbility;
	public float regenRate = 10f;
	private Rigidbody rb;

	protected override void Start () {
		moveAbility = GetAbility<MoveAbility> ();
		attackAbility = GetAbility<AttackAbility> ();
		rb = animal.GetComponent<Rigidbody>();
		base.Start ();
	}

	public override void Act () {
		base.Act ();
		// With regenRate 10: forward input 0.3 gives 5 per second, above 0.5 gives none, and
		// standing still on a kinematic body gives none.
		float regen = regenRate;
		float moveValue = Mathf.Abs (moveAbility.moveDirection.y);
		if (moveValue > 0) {
			if (moveValue > 0.5f)
				regen = 0;
			else
				regen /= 2;
		} else if (rb.isKinematic)
			regen = 0;
		// For example, regen 5 with refreshTime 0.5 adds 2.5.
		Value += regen * refreshTime;
	}

	public void Change (float change) {
		Value += change;
	}

	protected override void OnLowValue () {
		base.OnLowValue ();
		// OnNormalValue divides by the same 0.4, so the two calls must stay paired.
		moveAbility.speedMultiplyer *= 0.4f;
	}
	
	protected override void OnNormalValue () {
		base.OnNormalValue ();
		if (moveAbility != null) {
			moveAbility.speedMultiplyer /= 0.4f;
		}
	}
}
