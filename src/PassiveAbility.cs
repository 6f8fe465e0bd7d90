using UnityEngine;
using System.Collections;

/// <summary>
/// Acts by itself every refreshTime seconds of game time while its object is active.
/// </summary>
public class PassiveAbility : Ability
{
	public float refreshTime = 0.1f;
	public bool active;

	protected override void OnEnable()
	{
		base.OnEnable();
		StartCoroutine(ActCoroutine());
	}

	IEnumerator ActCoroutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(refreshTime);
			Act();
		}
	}
}
