public class MakeChildAbility : PassiveAbility
{
	/// <summary>
	/// Called when the level restarts; there is no child progress kept to clear.
	/// </summary>
	public void Restart()
	{
	}
}
