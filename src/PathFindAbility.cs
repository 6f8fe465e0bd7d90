using UnityEngine;

/// <summary>
/// Steers the animal's MoveAbility toward target, turning the animal to face it when asked.
/// </summary>
public class PathFindAbility : PassiveAbility
{
	public Transform target;
	public bool needToLookAtTarget;
	public float stopDistance = 1f;

	MoveAbility moveAbility;

	protected override void Start()
	{
		base.Start();
		moveAbility = GetAbility<MoveAbility>();
	}

	public override void Act()
	{
		base.Act();
		if (target == null)
		{
			moveAbility.moveDirection = Vector3.zero;
			return;
		}
		if (needToLookAtTarget)
		{
			animal.transform.LookAt(new Vector3(target.position.x, animal.transform.position.y, target.position.z));
		}
		// Same axes as FearAbility: x turns, y goes forward and z climbs.
		Vector3 dir = animal.transform.InverseTransformPoint(target.position);
		if (dir.magnitude < stopDistance)
		{
			dir = Vector3.zero;
		}
		dir.Normalize();
		moveAbility.moveDirection = new Vector3(dir.x, dir.z, dir.y);
	}
}
