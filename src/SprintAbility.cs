/*
 * Sprints forward at a level-based speed multiplier, draining endurance each tick. When endurance
 * runs out, it stops and disables its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SprintAbility : PassiveAbility {
	public float[] perLevelSpeedMultipliers;
	private MoveAbility moveAbility;
	public float enduranceDecrease = 5f;
	private Endurance endurance;
	private float startTime;
	public Button button;
	public GameObject[] trails;

	protected override void Start () {
		base.Start ();
		// The sprint ability adds itself as a deactivator during setup.
		AddDeactivator (this);
		moveAbility = GetAbility<MoveAbility> ();
		endurance = GetAbility<Endurance> ();
	}

	public void Enable () {
		if (!active && endurance.Value > 0f)
		{
			active = true;
			// Disable divides by the same entry, so the level must not change between the two
			// calls to restore the original speed.
			moveAbility.speedMultiplyer *= perLevelSpeedMultipliers [level];
			moveAbility.forward = true;
			// Glide animation and trails are turned on only when the body is kinematic, and
			// Disable turns them off in any case.
			if (animal.rb.isKinematic) {
				animal.animator.SetBool ("glide", true);
				foreach (GameObject trail in trails)
					trail.SetActive (true);
			}
		}
	}
	
	public void Disable () {
		if (active)
		{
			moveAbility.speedMultiplyer /= perLevelSpeedMultipliers [level];
			active = false;
			moveAbility.forward = false;
			animal.animator.SetBool ("glide", false);
			foreach (GameObject trail in trails)
				trail.SetActive (false);
		}
	}

	public override void Act () {
		base.Act ();
		if (active) {
			// With enduranceDecrease 5 and refreshTime 0.2, each tick takes 1.
			endurance.Value -= enduranceDecrease * refreshTime;
			moveAbility.MoveForward ();
		}
		// The button is re-enabled as soon as endurance is above zero again.
		if (endurance.Value <= 0) {
			if (button)
				button.interactable = false;
			Disable ();
		}
		else if (button) {
			button.interactable = true;
		}
	}
}
