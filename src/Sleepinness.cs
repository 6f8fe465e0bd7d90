/*
 * Lowers sleepiness at decreaseSpeed per second and forces sleep once it reaches 5 or less.
 */
using UnityEngine;

public class Sleepinness : StatAbility
{
	public float decreaseSpeed = 0.3f;
	private SleepAbility sleepAbility;
	protected override void Start () {
		base.Start ();
		sleepAbility = GetAbility<SleepAbility> ();
	}

	public override void Act () {
		base.Act ();
		Value -= decreaseSpeed * refreshTime;
		// The check repeats on every tick the value stays at or below 5.
		if (Value <= 5)
			sleepAbility.ForcedSleep ();
	}

	public void Regen (float regen) {
		Value += regen;
	}
}
