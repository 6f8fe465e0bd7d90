/*
 * An entering player's EatAbility gets this trigger's number as its feeder number.
 */
using UnityEngine;

public class CountEaTS : MonoBehaviour {
	public int number;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject == Player.Instance.gameObject) {
			Player.Instance.GetAbility<EatAbility>().feaderNumber = number;
		}
	}
}
