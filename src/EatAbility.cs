/*
 * Lets an animal eat objects tagged "food" that a shared trigger collider detects, and turns each
 * meal into health and satiety. The trigger calls CheckItem, which records the latest food object
 * as both activator and target, and UncheckItem, which drops it and searches the trigger's
 * remaining objects for another. Act consumes the current target. For the player it sets the
 * amounts by food name, removes and destroys the object, plays the eat animation and counts
 * distinct feeders for mission progress. It then adds the amounts to Health and Satiety when those
 * abilities exist.
 */
using UnityEngine;

public class EatAbility : ActiveAbility {
    public PlayerTriggerCollider trigger;
    public GameObject food;
    public int feaderNumber;
    private Health health;
    private Satiety satiety;
    public int specialFoodReward = 200;
    /// <summary>
    /// There is one flag per feeder number, so feaderNumber must stay below 15.
    /// </summary>
    private bool[] Eated = new bool[15];

    protected override void Start()
    {
        base.Start();

        health = GetAbility<Health>();
        satiety = GetAbility<Satiety>();

        // This registration is what makes the trigger call CheckItem and UncheckItem.
        trigger.itemCheckers.Add(this);
    }

    public override void Act()
    {
        float healthValue = 0f;
        float satietyValue = 0f;

        if (food != null)
        {
            if (playerAbility && food.CompareTag("food"))
            {
                // A wolf, whether placed or spawned as a clone, gives 50 health and 30 satiety;
                // any other food gives 10 of each.
                if (food.name == "Wolf" || food.name == "Wolf(Clone)")
                {
                    healthValue = 50f;
                    satietyValue = 30f;
                }
                else
                {
                    healthValue = 10f;
                    satietyValue = 10f;
                }

                // The eaten item leaves the trigger's list before the unchecking, so another food
                // item still in the trigger becomes the next target and the eaten one is destroyed.
                GameObject eaten = food;
                food = null;
                trigger.collidedObjects.Remove(eaten);
                UncheckItem(eaten);
                Destroy(eaten);
                animal.animator.SetTrigger("eat");
                // Eating counts for the Eat task once it has happened at three different feeders
                // (numbered from 1; 0 is no feeder yet).
                if (feaderNumber > 0)
                    Eated[feaderNumber] = true;
                int count = 0;
                foreach (bool b in Eated)
                {
                    if (b)
                    {
                        count++;
                    }
                }
                // For example, with feeders 2, 5 and 7 flagged the count is 3, and every later
                // meal adds another step of progress.
                if (count >= 3)
                {
                    Mission.Progress(TaskType.Eat, 1);
                }
            }

            // For a non-player animal, or food without the tag, both amounts stay 0, so these
            // additions change nothing.
            if (health != null)
            {
                health.Value += healthValue;
            }

            if (satiety != null)
            {
                if ((satiety.Value + satietyValue) > satiety.maxValue)
                {
                }
                satiety.Value += satietyValue;

            }
        }
    }

    public override bool CheckItem(GameObject item)
    {
        bool result = false;

        if (item.CompareTag("food"))
        {
            AddActivator(item);
            food = item;

            result = true;
        }

        return result;
    }

    public override void UncheckItem(GameObject item)
    {
        // A replacement is searched for only when the item was a registered activator; the first
        // non-null object that CheckItem accepts becomes the new target.
        if (RemoveActivator(item))
        {
            foreach (GameObject go in trigger.collidedObjects)
            {
                if (go!=null && CheckItem(go))
                {
                    break;
                }
            }
        }
    }
}
