/*
 * Deals damage to animals inside a trigger and plays the attack animation; for the player, it also
 * pays money and briefly shows the victim's health. Act walks the trigger's collided objects,
 * skips pairs where both sides are Ally or both are Enemie, applies damage times damageMult, and
 * removes killed animals from the trigger. For the player, Update sets damageMult by day or night,
 * and UpdateLevel takes damage from perLevelDamage by level. ShowEnemyHealth and its coroutine
 * keep the enemy health bar visible for two seconds after the latest hit.
 */
using LANRIDOR;
using System.Collections;
using UnityEngine;

public class AttackAbility : ActiveAbility
{
    public PlayerTriggerCollider trigger;
    public float[] perLevelDamage;
    public float damage = 10f;
    public float animationDuration = 0.3f;
    public bool singeAnimalPerAttack = true;
    public StatBar enemyHealthBar;
    public AudioSource attackSound;

    MoveAbility moveAbility;
    Endurance endurance;
    float damageMult = 1f;
    Coroutine showEnemiesHealthCoroutine;

    protected override void Awake()
    {
        base.Awake();
        // The ability registers itself as one of its own activators.
        AddActivator(this);
    }

    protected override void Start()
    {
        base.Start();
        moveAbility = GetAbility<MoveAbility>();
        endurance = GetAbility<Endurance>();
        // Outside level 0, the player and any animal not named Bear or Wolf (or their clones) look
        // up the shared sound object by name; the others keep the value set in the inspector.
        if (Application.loadedLevel != 0) {
            if (playerAbility) {
                attackSound = GameObject.Find ("soundPlayerAttack").GetComponent<AudioSource> ();
            } else if (animal.name != "Bear" && animal.name != "Bear(Clone)" && animal.name != "Wolf" && animal.name != "Wolf(Clone)") {
                attackSound = GameObject.Find ("soundPlayerAttack").GetComponent<AudioSource> ();
            }
        }
        if (playerAbility && !inMenu)
        {
            // The enemy bar starts hidden and becomes visible only through ShowEnemyHealth.
            enemyHealthBar.gameObject.SetActive(false);
        }
    }

    public void Act()
    {
        // A copy is walked, since a killed animal is removed from the trigger's list.
        foreach (GameObject attackedObject in trigger.collidedObjects.ToArray())
        {
                Animal attackedAnimal = attackedObject.GetComponent<Animal>();
                if (attackedAnimal != null) {
                // The sound plays for every Animal found, including those skipped below as the
                // same side.
                attackSound.Play ();
                var sameSide = animal.side == Animal.Side.Ally && attackedAnimal.side == Animal.Side.Ally;
                var enemySide = animal.side == Animal.Side.Enemie && attackedAnimal.side == Animal.Side.Enemie;
                // Example: an Ally hitting an Enemie goes ahead, while Ally on Ally or Enemie on
                // Enemie is skipped; any other pair of sides is attacked.
                if (!sameSide && !enemySide)
                {

                    var health = attackedAnimal.GetAbility<Health>();
                    if (health != null)
                    {
                        // Example: a damage of 10 at night gives 10 × 1.5 = 15.
                        var killed = health.ApplyDamage(damage * damageMult, true);
                        if (killed)
                        {
                            trigger.collidedObjects.Remove(attackedAnimal.gameObject);

                            if (playerAbility) {

                                Mission.Progress (TaskType.KillABird, 1);

                                var agro = attackedAnimal.GetAbility<AgressiveAbility> ();

                                // Reward for a player kill: 25 for an animal without
                                // AgressiveAbility, 100 for one that also has BossAbility, and 50
                                // for other aggressive animals.
                                if (agro == null) {
                                    GameManager.Instance.AddMoney (25);
                                } else if (attackedAnimal.GetAbility<BossAbility>() != null) {
                                        GameManager.Instance.AddMoney(100);
                                } else {
                                        GameManager.Instance.AddMoney(50);
                                }

                            }

                        }
                        if(playerAbility){
                            ShowEnemyHealth(health);                          
                        }
                    }
                    else {
                        Debug.Log("There is no Health on " + attackedAnimal.name + ". Make sure everything is fine.");
                    }

                    // The break is reached only after a valid target, so skipped same-side animals
                    // do not use up the single attack.
                    if (singeAnimalPerAttack)
                        break;
                }           
            }
        }

        // The animation, movement delay and endurance cost apply on every call, even when nothing
        // was hit.
        animal.animator.SetTrigger("attack");
        moveAbility.delay += animationDuration;

        if (endurance != null) {
            endurance.Change (-5);
        }
    }

    public void ShowEnemyHealth(Health attackedAnimalHealth)
    {
        if (playerAbility)
        {
            enemyHealthBar.FillAmount = attackedAnimalHealth.Value / attackedAnimalHealth.maxValue;
            // Stopping the old coroutine restarts the two-second window, so rapid hits keep the
            // bar visible.
            if (showEnemiesHealthCoroutine != null)
            {
                StopCoroutine(showEnemiesHealthCoroutine);
            }
            showEnemiesHealthCoroutine = StartCoroutine(ShowEnemiesHealthCoroutine());
        }
    }

    IEnumerator ShowEnemiesHealthCoroutine()
    {
        enemyHealthBar.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        enemyHealthBar.gameObject.SetActive(false);
    }


    public override void UpdateLevel()
    {
        base.UpdateLevel();

        if (playerAbility)
        {
            // level is used directly as the index into perLevelDamage.
            damage = perLevelDamage[level];
        }
    }

    void Update()
    {
        base.Update();
        if (playerAbility)
        {
            // Non-player animals keep damageMult at 1.
            if (DayNightController.Instance.isNigth)
            {
                damageMult = 1.5f;
            }
            else
            {
                damageMult = 1f;
            }
        }
    }


}
