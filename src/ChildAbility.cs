/// <summary>
/// Adds nothing to PassiveAbility; only its type tells it apart.
/// </summary>
public class ChildAbility : PassiveAbility
{
}
