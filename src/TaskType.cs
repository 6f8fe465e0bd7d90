/// <summary>
/// Task kinds; the default value 0 is None.
/// </summary>
public enum TaskType
{
	None,
	KillABird,
	flyFromEale,
	Eat,
	PoopHuman,
	PoopDog,
	BuildNest,
	FeedChild
}
