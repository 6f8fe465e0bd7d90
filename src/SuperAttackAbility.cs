/*
 * Spends endurance on a strong attack that damages every animal of another side in the trigger
 * collider. The ability becomes an activator of itself while the attack ability's object is active
 * in the hierarchy. Scene 0 skips the sound lookup and this activator update.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperAttackAbility : ActiveAbility {
	public PlayerTriggerCollider triggerCollider;
	private AttackAbility attackAbility;
	private Endurance endurance;
	public float enduranceCost = 25f;
	private AudioSource superAttackSound;

	protected override void Start ()
	{
		base.Start ();
		attackAbility = GetAbility<AttackAbility> ();
		endurance = GetAbility<Endurance> ();
		if (Application.loadedLevel != 0)
			superAttackSound = GameObject.Find ("Eagle_super_attack").GetComponent<AudioSource> ();
	}
	
	protected override void Update () {
		base.Update ();
		if (Application.loadedLevel != 0) {
			if (attackAbility.gameObject.activeInHierarchy)
				AddActivator (this);
			else
				RemoveActivator (this);
		}
	}

	public override void Act () {
		base.Act ();
		// An attack with too little endurance does nothing, and no endurance is spent.
		if (endurance.Value >= enduranceCost) {
			endurance.Value -= enduranceCost;

			animal.animator.SetTrigger ("specialAttack");
			superAttackSound.Play ();
			animal.animator.SetTrigger ("attack");
			foreach (GameObject anotherObject in triggerCollider.collidedObjects) {
				// A null entry (a destroyed object) is skipped, so later targets still take damage.
				if (anotherObject == null)
					continue;
				Animal anotherAnimal = anotherObject.GetComponent<Animal> ();
				if (anotherAnimal != null && anotherAnimal.side != animal.side) {
					Health health = anotherAnimal.GetAbility<Health> ();
					
					if (health != null) {
						// For example, base damage 10 at level 2 deals 10 × 2.5 + 2 × 0.5 = 26.
						health.ApplyDamage (attackAbility.damage * 2.5f + level * 0.5f, true);

						if (playerAbility) {
							attackAbility.ShowEnemyHealth (health);
						}
					}
				}
			}
		}
	}
}
