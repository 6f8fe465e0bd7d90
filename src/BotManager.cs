/*
 * Instance finds the scene's BotManager on first use, and again once the found one is destroyed;
 * it holds the air waypoints.
 */
using UnityEngine;

public class BotManager : MonoBehaviour
{
	static BotManager instance;

	public Transform[] wayPointsInAir;

	public static BotManager Instance {
		get {
			if (instance == null) instance = FindObjectOfType<BotManager>();
			return instance;
		}
	}
}
