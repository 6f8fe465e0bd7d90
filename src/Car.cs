/*
 * Component with a single public flag, inBrakeZone, and no logic.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	public bool inBrakeZone;
}
