/// <summary>
/// Passive ability holding one flag, which Cage sets when it frees the animal.
/// </summary>
public class AllyAbility : PassiveAbility
{
	public bool isAlly;
}
