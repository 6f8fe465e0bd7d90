/*
 * Makes an ability switch itself on or off from two sets of objects. It is active only while at
 * least one activator is registered and no deactivator is. AddActivator, RemoveActivator and
 * ClearActivators change the activators, and Update prunes destroyed entries from both lists. Each
 * such change runs UpdateState, which toggles the GameObject when disableAbilityItself is set,
 * calls OnEnable or OnDisable to sync the player's UI button, and shows or hides the cooldown
 * child.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveAbility:Ability
{
	[SerializeField]
	protected List<Object> activators;

	public UnityEngine.UI.Button button;
	
	public bool disableButtonOnDeactivate = true;
	
	public Sprite buttonSprite;
	
	public float coolDown;
	
	private btnCd buttonCoolDown;

	protected override void Awake ()
	{
		base.Awake ();

		// Any serialized list is replaced with an empty one, so the ability starts with no
		// activators and is inactive once Start calls UpdateState.
		activators = new List<Object>();
	}

	protected override void Start ()
	{
		base.Start ();		
		// The cooldown display is only looked up outside scene index 0 and for player abilities;
		// elsewhere buttonCoolDown stays null and UpdateState skips it.
		if(Application.loadedLevel != 0 && playerAbility)
		{
			buttonCoolDown = button.GetComponentInChildren<btnCd>(true);
		}
		
		UpdateState();
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		if(animal == Player.Instance && button)
		{
			button.interactable = true;
			if(disableButtonOnDeactivate)
			{
				button.gameObject.SetActive(true);
			}
		}
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		if(animal == Player.Instance)
		{
			if(button != null)
			{
				button.interactable = false;
				if(disableButtonOnDeactivate)
				{
					button.gameObject.SetActive(false);
				}
			}
			else
			{
				Debug.Log("Button missing!");
			}
		}
	}
	
	protected virtual void Update()
	{
		bool changed = false;
		
		// Comparing to null catches Unity objects that were destroyed; stepping i back after
		// RemoveAt keeps the next element from being skipped.
		for(int i = 0; i < activators.Count; ++ i)
		{
			if(activators[i] == null)
			{
				activators.RemoveAt(i);
				i --;
				changed = true;
			}
		}
		
		for(int i = 0; i < deactivators.Count; ++ i)
		{
			if(deactivators[i] == null)
			{
				deactivators.RemoveAt(i);
				i --;
				changed = true;
			}
		}
		
		if(changed)
		{
			UpdateState();
		}
	}
	
	protected override void UpdateState ()
	{
		// For example, one activator and zero deactivators gives true, while a single deactivator
		// forces false however many activators exist.
		bool state = deactivators.Count == 0 && activators.Count > 0;
		if(disableAbilityItself)
		{
			gameObject.SetActive(state);
		}
		
		// These are called directly so the button follows the state even when disableAbilityItself
		// is false and the GameObject's active flag does not change.
		if(state)
		{
			OnEnable();
		}
		else
		{
			OnDisable();
		}
		
		if(buttonCoolDown != null)
		{
			buttonCoolDown.gameObject.SetActive(state);
		}
	}
	
 	public void AddActivator(Object activator)
	{
		if(!activators.Contains(activator))
		{
			activators.Add(activator);
			UpdateState();
		}
	}
	
	public bool RemoveActivator(Object activator)
	{
		// State is refreshed even when nothing was removed; the result tells the caller whether
		// the object was registered.
		bool result = activators.Remove(activator);
		UpdateState();
		
		return result;
	}
	
	public virtual void ClearActivators()
	{
		while(activators.Count > 0)
		{
			activators.RemoveAt(0);
		}
		UpdateState();
	}
}
