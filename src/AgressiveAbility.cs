/*
 * Switches an animal between ignoring the player and chasing it, based on distance. Act starts a
 * chase when the player comes within agressiveRadius of the animal. It ends the chase once the
 * player is more than letItGoRadius from the spot where the chase began. While chasing, the
 * ability is registered with triggerCollider, so CheckItem and UncheckItem keep otherAnimals in
 * step with the animals entering and leaving. It runs the attack ability whenever that list is not
 * empty, and a PeacefulAbility, if present, gets this ability as a deactivator for the length of
 * the chase.
 */
using LANRIDOR;
using System.Collections.Generic;
using UnityEngine;

public class AgressiveAbility : PassiveAbility
    {
        public PlayerTriggerCollider triggerCollider;
        public float agressiveRadius = 20;
        public float letItGoRadius = 30;
        public Transform player;

        private float agressiveRadiusSquared;
        private float letItGoRadiusSquared;
        private PeacefulAbility peaceful;
        public PathFindAbility pathFinder;
        private AttackAbility attackAbility;
        public bool activated = false;
        private MoveAbility moveAbility;
        private FlyAbility flyAbility;
        private Vector3 agressiveStartPos;
        private List<Animal> otherAnimals;
        private bool condition;

    protected override void Start()
        {
            base.Start();

            // The squares are stored so Act can compare sqrMagnitude without a square root; with
            // the defaults of 20 and 30 they are 400 and 900.
            agressiveRadiusSquared = agressiveRadius * agressiveRadius;
            letItGoRadiusSquared = letItGoRadius * letItGoRadius;
            otherAnimals = new List<Animal>();

            moveAbility = GetAbility<MoveAbility>();
            flyAbility = GetAbility<FlyAbility>();

            player = Player.Instance.transform;
            peaceful = GetAbility<PeacefulAbility>();
            pathFinder = GetAbility<PathFindAbility>();
            attackAbility = GetAbility<AttackAbility>();

            pathFinder.needToLookAtTarget = true;

        // Only objects named exactly Wolf or Wolf(Clone) add this ability as a deactivator of
        // itself.
        if (animal.gameObject.name == "Wolf(Clone)" || animal.gameObject.name == "Wolf") {
            AddDeactivator(this);
        }
        }

        public override void Act()
        {
            base.Act();

            if (!activated)
            {
                var sqrMagnitude = (animal.transform.position - player.position).sqrMagnitude;
                // Entry is measured from the animal's current position: with the default radius, a
                // player 19 units away gives 361 < 400 and starts the chase.
                if (sqrMagnitude < agressiveRadiusSquared)
                {
                activated = true;
                condition = true;
                // The start spot is stored because the release check measures from it, not from
                // wherever the animal has since moved.
                agressiveStartPos = animal.transform.position;
                if (peaceful != null)
                {
                    peaceful.AddDeactivator(this);
                }                
                // A flying animal below the player takes off without getting a path target;
                // otherwise it lands and paths toward the player.
                if (flyAbility)
                {
                    if (animal.transform.position.y < Player.Instance.transform.position.y)
                    {
                        flyAbility.Fly();
                    }
                    else
                    {
                        flyAbility.Land();
                        pathFinder.target = player;
                    }
                }
                else {
                    pathFinder.target = player;
                }
                // Joining the trigger's checkers makes CheckItem and UncheckItem report animals
                // entering and leaving while the chase lasts.
                triggerCollider.itemCheckers.Add(this);

                }
            }
            else
            {
                // Example: with the default of 30, the chase ends only once the player is more
                // than 30 units from agressiveStartPos (squared 900), regardless of the animal's
                // own position.
                var sqrMagnitude = (agressiveStartPos - player.position).sqrMagnitude;
                if (sqrMagnitude > letItGoRadiusSquared)
                {
                activated = false;       
                // condition is set on each activation, so each release reports one unit of
                // flyFromEale progress.
                if (condition) {
                    Mission.Progress (TaskType.flyFromEale, 1);
                }
                if (peaceful != null)
                {
                        peaceful.RemoveDeactivator(this);
                    
                }
                triggerCollider.itemCheckers.Remove(this);
                // Exits are no longer reported, so the animals counted so far are forgotten.
                otherAnimals.Clear();
                }
            }

            // The attack runs on every Act call while chasing, as long as at least one other
            // Animal is inside the trigger.
            if (activated && otherAnimals.Count > 0) { 
                attackAbility.Act();
            }
        }

    public override bool CheckItem(GameObject item)
    {
        var itemAnimal = item.GetComponent<Animal>();
        // The animal's own object is skipped, so it never counts itself.
        if (itemAnimal != null && itemAnimal != animal)
        {
            otherAnimals.Add(itemAnimal);
        }
        return base.CheckItem(item);
    }

    public override void UncheckItem(GameObject item)
    {
        var itemAnimal = item.GetComponent<Animal>();
        if (itemAnimal != null)
        {
            otherAnimals.Remove(itemAnimal);
        }
        base.UncheckItem(item);
    }
}
