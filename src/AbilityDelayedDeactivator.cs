/*
 * Removes this game object from its parent ability's deactivators once it is destroyed.
 */
using UnityEngine;

public class AbilityDelayedDeactivator : MonoBehaviour {
	public Ability parent;

	private void OnDestroy () {
		parent.RemoveDeactivator (gameObject);
	}
}
