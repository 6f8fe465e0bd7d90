/*
 * Lets an animal pick up a nearby target in its mouth, carry it, and then drop it, feed a nest
 * with it or build a nest with a branch. Start adds this to the trigger collider's itemCheckers.
 * CheckItem and UncheckItem take nearby objects: they pick the grab target in food, track
 * nestPlace and register activators so the inherited ActiveAbility switches on. Act toggles
 * between grabbing and releasing, and while something is held this is a deactivator of the attack
 * ability. Update keeps the arrow and button sprite in step with what is held and whether a nest
 * place is near.
 */
using UnityEngine;
using LANRIDOR;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class GrabAbility:ActiveAbility
{
	public PlayerTriggerCollider triggerCollider;

	public GameObject arrow;
	public Transform mouth;
	public UnityEngine.UI.Image buttonImage;
	public Sprite grabSprite;
	public Sprite releaseSprite;
	public Sprite feedSprite;
	public Sprite buildSprite;
	
	private EatAbility eatAbility;
	private AttackAbility attackAbility;
	private MakeChildAbility makeChildAbility;
	/// <summary>
	/// Only created when a MakeChildAbility exists, so UncheckItem checks it for null.
	/// </summary>
	private List<ChildAbility> childs;
	
	private GameObject food;
	public GameObject foodInMouth = null;
	public GameObject nestPlace;
	
	bool inHome;

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();

		eatAbility = GetAbility<EatAbility> ();
		attackAbility = GetAbility<AttackAbility> ();

		triggerCollider.itemCheckers.Add(this);
		
		makeChildAbility = GetAbility<MakeChildAbility>();
		if(makeChildAbility != null)
		{
			childs = new List<ChildAbility>();
		}
	}

	public override void Act ()
	{
		base.Act();

		// The mode depends on foodInMouth: when it is null, Act grabs the current target;
		// otherwise it lets go of what is held.
		if(foodInMouth == null)
		{
			if(food!=null)
			{			
				foodInMouth = food;
				
				attackAbility.AddDeactivator(this);
				
				// The held object's collider becomes a trigger and its rigidbody is fully frozen,
				// so it follows the mouth transform without physics pushing it away.
				foodInMouth.GetComponentInChildren<Collider>().isTrigger = true;

                if (foodInMouth.GetComponent<Rigidbody>())
                    foodInMouth.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                
				foodInMouth.transform.parent = mouth;
				foodInMouth.transform.localPosition = Vector3.zero;			
				foodInMouth.transform.localRotation = Quaternion.identity;

				if(playerAbility)
				{
					buttonImage.sprite = releaseSprite;
					
					if(inHome)
					{
						buttonImage.sprite = feedSprite;
					}
				}
			}
		}
		else
		{
			if (playerAbility)
			{
				buttonImage.sprite = grabSprite;
				// When a player carries a "branch" next to a nest place, the branch builds the
				// nest. It is taken out of collidedObjects before Destroy so later rescans skip
				// it.
				if (nestPlace != null && foodInMouth.CompareTag("branch"))
				{
					BuildNest();

					triggerCollider.collidedObjects.Remove(foodInMouth);
					
					Destroy(foodInMouth);
					foodInMouth = null;
					return;
				}
			}
		
			// If the nest has hatching chicks, the held item is used up as feed instead of
			// dropped, and ClearActivators turns the ability off until CheckItem registers new
			// activators.
			if(nestPlace!=null && nestPlace.GetComponent<NestScript>().hatchingChichens != null)
			{
				ClearActivators();
				nestPlace.GetComponent<NestScript>().Feed();
				
				triggerCollider.collidedObjects.Remove(foodInMouth);
				
				Destroy(foodInMouth);
				foodInMouth = null;
				return;
			}
				
			// Normal drop: the object is unparented and its collider made solid, and its rigidbody
			// may move again but keeps rotation frozen.
			foodInMouth.transform.parent = null;
			foodInMouth.GetComponentInChildren<Collider>().isTrigger = false;

            if (foodInMouth.GetComponent<Rigidbody>())
                foodInMouth.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            
			attackAbility.RemoveDeactivator(this);
			foodInMouth = null;
						
			// Objects still inside the trigger are rescanned to choose a new target, stopping at
			// the first one for which CheckItem returns true.
			foreach(GameObject obj in triggerCollider.collidedObjects)
			{
				if(CheckItem(obj))
				{
					break;
				}
			}
		}
	}

	void BuildNest()
	{
	    if (nestPlace.GetComponent<NestScript>())
	    {
	        nestPlace.GetComponent<NestScript>().Build();
	    }
        
        ClearActivators();


    }
	
	protected override void Update ()
	{
		if(mouth == null)
		{
			mouth = GameObject.FindWithTag("mouth").transform;
		}

		// In scene index 0 everything below is skipped, including activator pruning; only the
		// mouth lookup above runs.
		if (Application.loadedLevel == 0) return;

		base.Update ();

	    // An object whose parent is no longer the mouth counts as not held, so attack is
	    // re-enabled; the arrow shows only while a branch is held.
	    if (foodInMouth == null || foodInMouth.transform.parent != mouth)
	    {
	        attackAbility.RemoveDeactivator(this);
            arrow.SetActive(false);
	    }
        else if (foodInMouth.CompareTag("branch"))
	    {
	        arrow.SetActive(true);

        }
        else
	    {
	        arrow.SetActive(false);
	    }


        // Runs every frame and so overrides the sprites Act sets: build sprite near a nest place,
        // feed sprite if holding "food" while the nest has hatching chicks, otherwise release
        // sprite.
        if (nestPlace != null)
	    {
	        buttonImage.sprite = buildSprite;

            if (foodInMouth != null && foodInMouth.tag == "food" && nestPlace.GetComponent<NestScript>().hatchingChichens)
                buttonImage.sprite = feedSprite;
        
        }
	    else
	    {
	        buttonImage.sprite = releaseSprite;
	    }
	}

    public override bool CheckItem(GameObject item)
    {
        // A branch becomes the target only if none is set, but every branch is added as an
        // activator; AddActivator ignores duplicates.
        if (item.CompareTag("branch"))
        {
            if (food == null)
            {
                food = item;
                AddActivator(item);
            }
            else
            {
                AddActivator(item);
            }
        }

        // A nest place activates the ability only when something is already held or the nest has
        // hatching chicks; otherwise it is just remembered.
        if (item.CompareTag("nestPlace"))
        {
            nestPlace = item;
            if (foodInMouth)
            {
                AddActivator(item);
            }
            if (nestPlace.GetComponent<NestScript>().hatchingChichens != null)
            {
                AddActivator(item);

            }
        }


        if (item.CompareTag("food"))
        {
            // Among "food"-tagged objects, only ones named "Wolf" or "Wolf(Clone)", the default
            // name of an instantiated copy, become targets.
            if (item.name == "Wolf" || item.name == "Wolf(Clone)")
            {
                if (food == null)
                {
                    food = item;
                    AddActivator(item);
                }
                else
                {
                    AddActivator(item);
                }
                                
            }

        }

        return base.CheckItem(item);
    }

    public override void UncheckItem (GameObject item)
	{
	    if (item.CompareTag("nestPlace"))
	    {
	        nestPlace = null;
        }

	    if(item.CompareTag("ally"))
	    {
	        Animal animal = item.GetComponent<Animal>();
	        if (animal != null)
	        {
	            ChildAbility childAbility = animal.GetAbility<ChildAbility>();
	            if (childAbility != null && childs != null)
	            {
	                childs.Remove(childAbility);
	            }
	        }
	    }


	    // Only when the leaving item was an activator: the current target, unless held, gets a
	    // solid collider again and is cleared, and the remaining collided objects are rescanned
	    // for a new one.
	    if (RemoveActivator(item))
        {
            // A target held in the mouth stays a trigger and stays the target.
            if (food == null || food == foodInMouth || food.GetComponentInChildren<Collider>() == null)
            {
                return;
            }
        
				
            food.GetComponentInChildren<Collider>().isTrigger = false;
            if (playerAbility)
            {
                buttonImage.sprite = grabSprite;
            }

            food = null;

            foreach (GameObject obj in triggerCollider.collidedObjects)
            {
                if (CheckItem(obj))
                {
                    break;
                }
            }
		}
		
		// With nothing in the mouth, the attack ability must not stay blocked by this.
		if(foodInMouth == null)
		{
			attackAbility.RemoveDeactivator(this);
		}
		base.UncheckItem(item);
	}
}
