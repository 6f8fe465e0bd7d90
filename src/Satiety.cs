/*
 * Lowers satiety at lowingSpeed per second, and while it sits at exactly zero, deals damageSpeed
 * health damage per second.
 */
using UnityEngine;

public class Satiety : StatAbility {
	public float lowingSpeed = 0.5f;
	public float damageSpeed = 1f;
	private Health health;

	protected override void Start () {
		base.Start ();
		health = GetAbility<Health> ();
	}

	public override void Act () {
		base.Act ();
		Value -= lowingSpeed * refreshTime;
		if (Value == 0)
			health.ApplyDamage (damageSpeed * refreshTime, false);
	}
}
