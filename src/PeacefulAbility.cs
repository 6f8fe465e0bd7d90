/// <summary>
/// While on, the animal chases nothing: its path target is cleared.
/// </summary>
public class PeacefulAbility : PassiveAbility
{
	public override void Act()
	{
		base.Act();
		PathFindAbility pathFinder = GetAbility<PathFindAbility>();
		if (pathFinder != null)
		{
			pathFinder.target = null;
		}
	}
}
