/*
 * Puts the animal to sleep, either by choice at a home in reach or forced by low sleepiness. The
 * coroutine hides the button, deactivates every other active ability, fades to black and freezes
 * game time. It then waits sleepTime plus one second of real time, restores time and the
 * abilities, and regenerates sleepiness and half of maximum health.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SleepAbility : ActiveAbility {
	private FlyAbility flyAbility;
	public PlayerTriggerCollider triggerCollider;
	public float sleepTime = 5f;
	public Sprite sleepSprite;
	private Sleepinness sleepiness;
	private Health health;
	public float forcedSleepRegen = 30f;
	private GameObject home;
	private List<Ability> disabledAbilities;

	protected override void Start ()
	{
		base.Start ();
		health = GetAbility<Health> ();
		flyAbility = GetAbility<FlyAbility> ();
		sleepiness = GetAbility<Sleepinness> ();
		triggerCollider.itemCheckers.Add (this);
		// The ability starts hidden.
		gameObject.SetActive (false);
	}

	public override void Act () {
		base.Act ();
		// Sleeping by choice restores 10000 sleepiness, far more than a forced sleep's
		// forcedSleepRegen.
		StartCoroutine (SleepCoroutine (10000f));
	}

	public override bool CheckItem (GameObject item) {
		if (item.CompareTag ("Home")) {
			home = item;
			AddActivator (home);
			return true;
		}
		return false;
	}

	public override void UncheckItem (GameObject item) {
		if (item.CompareTag ("Home")) {
			RemoveActivator (home);
		}
	}

	public void ForcedSleep () {
		// Adding itself as an activator lets a forced sleep proceed with no home in reach. The
		// coroutine's last step removes it.
		AddActivator (this);
		if (animal.GetComponent<Rigidbody>().isKinematic)
			flyAbility.Land ();
		StartCoroutine (SleepCoroutine (forcedSleepRegen));
	}
	
	private IEnumerator SleepCoroutine (float sleepinnessRegen) {
		button.gameObject.SetActive (false);
		disabledAbilities = new List<Ability> ();
		// Only abilities active at this moment are recorded, so only those are reactivated
		// afterwards.
		foreach (Ability ability in animal.abilities) {
			if (ability != this && ability.gameObject.activeSelf)
			{
				disabledAbilities.Add (ability);
				ability.AddDeactivator (this);
			}
		}
		UIController.Instance.FadeTo (Color.black, 1);
		// WaitForSeconds follows scaled time, so this wait has to come before timeScale is set to
		// 0.
		yield return new WaitForSeconds (1.5f);
		Time.timeScale = 0;
		UIController.Instance.ShowProgressBar (sleepSprite, 0, 1, sleepTime, true);
		// Real time is used because the frozen timeScale stops scaled time.
		float startTime = Time.realtimeSinceStartup;
		// sleepTime seconds of progress bar plus one extra second, all in real time.
		while (startTime + sleepTime + 1 > Time.realtimeSinceStartup) {
			yield return 0;
		}
		Time.timeScale = 1;
		UIController.Instance.FadeTo (new Color (0, 0, 0, 0), 1);
		sleepiness.Regen (sleepinnessRegen);
		health.Value += health.maxValue / 2;
		foreach (Ability ability in disabledAbilities) {
			ability.RemoveDeactivator (this);
		}
		RemoveActivator (this);
	}
}
