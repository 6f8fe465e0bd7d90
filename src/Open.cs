/*
 * Lets the player open a cage that enters the trigger collider. A cage that comes into reach
 * becomes the target and an activator. Act starts opening it and shows a full progress bar. When a
 * cage leaves, opening stops, and another cage still in reach takes over.
 */
using UnityEngine;
using Deadline.Resources;

public class Open : ActiveAbility {
	public PlayerTriggerCollider trigger;
	private Cage openingCage;
	public Sprite openProgress;

	protected override void Start () {
		base.Start ();
		// Registering here makes the trigger call CheckItem and UncheckItem for objects in reach.
		trigger.itemCheckers.Add (this);
	}

	public override void Act () {
		base.Act ();
		openingCage.isOpening = true;
		// The cage stops counting as an activator once opening has started.
		RemoveActivator (openingCage.gameObject);
		UIController.Instance.progressBar.FillRaw (1f);
		UIController.Instance.progressBarIcon.sprite = openProgress;
		UIController.Instance.progressBar.gameObject.SetActive (true);
	}

	public override bool CheckItem (GameObject item)
	{
		if (item.CompareTag ("cage")) {
			AddActivator (item);
			// The cage checked most recently becomes the one Act opens.
			openingCage = item.GetComponent<Cage> ();
			return true;
		}
		return false;
	}

	public override void UncheckItem (GameObject item) {
		base.UncheckItem (item);
		
		if (item.CompareTag ("cage")) {
			RemoveActivator (item);
			item.GetComponent<Cage> ().isOpening = false;
			// Another cage still in reach stays the one to open.
			openingCage = activators.Count > 0 ? ((GameObject)activators [0]).GetComponent<Cage> () : null;
		}
	}
}
