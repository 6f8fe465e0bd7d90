/*
 * Holds a creature's side and its abilities. Awake collects every Ability in the children,
 * inactive ones included, and GetAbility returns the first of the requested type in that order, or
 * null when there is none.
 */
using UnityEngine;

public class Animal : MonoBehaviour
{
	public enum Side
	{
		Ally,
		Enemie
	}

	public Side side;
	public Ability[] abilities;
	public Animator animator;
	public Rigidbody rb;

	protected virtual void Awake()
	{
		abilities = GetComponentsInChildren<Ability>(true);
		if (animator == null)
		{
			animator = GetComponentInChildren<Animator>(true);
		}
		rb = GetComponent<Rigidbody>();
	}

	protected virtual void Update()
	{
	}

	public T GetAbility<T>() where T : Ability
	{
		foreach (Ability ability in abilities)
		{
			if (ability is T)
			{
				return (T)ability;
			}
		}
		return null;
	}
}
