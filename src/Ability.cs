/*
 * Each ability finds its animal in Awake when none is assigned, and notes whether that animal is
 * the Player and whether loaded level 0 is current. deactivators acts as a set: adding an object
 * already in it, or removing one that is not, changes nothing. Every real change calls
 * UpdateState. GetAbility forwards to the animal's list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every ability. An ability sits on a child object of its animal and stays on while no
/// deactivator is left.
/// </summary>
public class Ability : MonoBehaviour
{
	public Animal animal;
	public int level;
	public bool playerAbility;
	public bool inMenu;
	public bool disableAbilityItself = true;

	protected List<Object> deactivators = new List<Object>();

	protected virtual void Awake()
	{
		if (animal == null)
		{
			animal = GetComponentInParent<Animal>();
		}
		playerAbility = animal is Player;
		inMenu = Application.loadedLevel == 0;
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void UpdateState()
	{
		if (disableAbilityItself)
		{
			// Example: with two deactivators added and one removed, the object stays inactive
			// until the other is removed too. With disableAbilityItself false, nothing is switched
			// here.
			gameObject.SetActive(deactivators.Count == 0);
		}
	}

	public void AddDeactivator(Object deactivator)
	{
		if (!deactivators.Contains(deactivator))
		{
			deactivators.Add(deactivator);
			UpdateState();
		}
	}

	public void RemoveDeactivator(Object deactivator)
	{
		if (deactivators.Remove(deactivator))
		{
			UpdateState();
		}
	}

	public T GetAbility<T>() where T : Ability
	{
		return animal.GetAbility<T>();
	}

	public virtual void Act()
	{
	}

	public virtual void UpdateLevel()
	{
	}

	public virtual bool CheckItem(GameObject item)
	{
		return false;
	}

	public virtual void UncheckItem(GameObject item)
	{
	}
}
