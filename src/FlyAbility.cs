/*
 * Switches an animal between flying and walking by toggling its Rigidbody between kinematic and
 * physics-driven. Start looks up sibling abilities and applies the level's jump multiplier. Fly
 * lifts the animal, turns gravity off and deactivates eating, and path finding for AI animals,
 * while it enables sprint and its button. Land reverses each of these steps. Allied non-player
 * animals follow the player, flying while the player's body is kinematic and landing otherwise,
 * and touching an object on layer 31 forces a landing.
 */
using UnityEngine;

public class FlyAbility : ActiveAbility {

    public float[] perLevelMultiplier;

    private Rigidbody rb;
    private MoveAbility moveAbility;
    private AttackAbility attackAbility;
    private EatAbility eatAbility;
    private PathFindAbility pathFindingAbility;
    private AllyAbility allyAbility;
    private SuperAttackAbility attackSuperAbility;
    private Open openAbility;
    private SprintAbility sprint;
    public GameObject sprintButton;
    private Endurance endurance;
    private AudioSource liftUp;

    public float jumpHeight = 5.0f;
    public float jumpLength = 3.0f;
    public float jumpMultiplier = 1.0f;

    protected override void Start()
    {
        base.Start();

        // The sound is looked up only outside scene 0, so liftUp stays null there and Act skips
        // playing it.
        if (Application.loadedLevel != 0)
            liftUp = GameObject.Find("griffin_fly_liftup").GetComponent<AudioSource>();

        endurance = GetAbility<Endurance>();
        moveAbility = GetAbility<MoveAbility>();
        attackAbility = GetAbility<AttackAbility>();
        attackSuperAbility = GetAbility<SuperAttackAbility>();
        pathFindingAbility = GetAbility<PathFindAbility>();
        allyAbility = GetAbility<AllyAbility>();
        openAbility = GetAbility<Open>();
        eatAbility = GetAbility<EatAbility>();
        sprint = GetAbility<SprintAbility>();

        rb = animal.GetComponent<Rigidbody>();

        AddActivator(moveAbility);

        UpdateLevel();
    }

    public override void Act()
    {
        base.Act();
        // The ability deactivates itself once it is airborne; Fly makes the same call, and Land
        // removes it.
        AddDeactivator(this);

        Fly();
        if (liftUp)
            liftUp.Play();
    }

    protected override void Update()
    {
        base.Update();

        if (!playerAbility)
        {
            if (allyAbility && allyAbility.isAlly)
            {
                // The ally acts only when its kinematic state differs from the player's, so Act or
                // Land runs on a change rather than on every frame.
                if (Player.Instance.rb.isKinematic)
                {
                    if (!rb.isKinematic)
                        Act();
                }
                else
                {
                    if (rb.isKinematic)
                        Land();
                }
            }
        }
        else if (endurance.Value <= 0)
        {
        }
    }

    public void Fly()
    {
        AddDeactivator(this);

        animal.animator.SetBool("unjump", false);
        animal.animator.SetTrigger("jump");

        // The animal is raised two units before physics is switched off, and with gravity off it
        // is not pulled back down.
        animal.transform.position = new Vector3(animal.transform.position.x, animal.transform.position.y + 2, animal.transform.position.z);

        rb.isKinematic = true;
        rb.useGravity = false;

        if (!playerAbility)
        {
            // There is no null check here, so non-player animals that fly need a PathFindAbility.
            pathFindingAbility.AddDeactivator(this);
        }
        if (eatAbility)
        {
            eatAbility.AddDeactivator(this);
        }
        if (sprint)
        {
            // Sprint is usable only in the air: Fly removes this deactivator, and Land disables
            // sprint and adds the deactivator back.
            sprint.RemoveDeactivator(this);
            if (sprintButton)
                sprintButton.SetActive(true);
        }
    }

    public void Land()
    {
        RemoveDeactivator(this);

        if (playerAbility && moveAbility.fly)
            moveAbility.fly.Stop();
        if (eatAbility)
        {
            eatAbility.RemoveDeactivator(this);
        }
        if (!playerAbility)
        {
            pathFindingAbility.RemoveDeactivator(this);
        }

        rb.useGravity = true;
        rb.isKinematic = false;

        if (animal.animator)
            animal.animator.SetBool("unjump", true);

        if (sprint)
        {
            sprint.Disable();
            sprint.AddDeactivator(this);
            if (sprintButton)
                sprintButton.SetActive(false);
        }
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();

        if (playerAbility && perLevelMultiplier != null && perLevelMultiplier.Length > 0)
        {
            // The level indexes the array directly and must be below its length; with {1, 1.5, 2}
            // and level 1, moveAbility's multiplier becomes 1.5, not this class's jumpMultiplier.
            moveAbility.jumpMultiplier = perLevelMultiplier[level];
        }

    }

    public override bool CheckItem(GameObject item)
    {
        // Landing happens before the base check, which still decides the return value.
        if (item.layer == 31)
        {
            Land();
        }
        return base.CheckItem(item);
    }
}
