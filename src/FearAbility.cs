/*
 * A passive ability: while a non-fearful animal overlaps a fearful one, the triggers hold an
 * in-fear flag, and each Act launches flight if the body isn't kinematic and steers movement
 * toward a random air waypoint.
 */
using UnityEngine;

public class FearAbility : PassiveAbility
{
    public bool isFearfull;
    bool inFear = false;

    MoveAbility moveAbility;
    FlyAbility flyAbility;

    Vector3 dir;

    protected override void Start()
    {
        base.Start();

        moveAbility = GetAbility<MoveAbility>();
        flyAbility = GetAbility<FlyAbility>();
    }

    public override void Act()
    {
        base.Act();

        if (inFear)
        {
            if (!animal.rb.isKinematic)
            {
                flyAbility.Fly();
            }
            dir = transform.InverseTransformPoint(BotManager.Instance.wayPointsInAir.RandomItem().position);
            // Local y and z are swapped, so the waypoint's height feeds the movement vector's
            // second component and its forward offset the third.
            moveAbility.moveDirection = new Vector3(dir.x, dir.z, dir.y);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        var otherFear = other.gameObject.GetComponent<FearAbility>();
        if (otherFear != null && otherFear.isFearfull && !this.isFearfull)
        {
            inFear = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        var otherFear = other.gameObject.GetComponent<FearAbility>();
        if (otherFear != null && otherFear.isFearfull && !this.isFearfull)
        {
            inFear = false;
        }
    }
}
