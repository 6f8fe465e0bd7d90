/*
 * Passive ability listing allies; Cage adds each animal it frees.
 */
using System.Collections.Generic;

public class GetAllysAbility : PassiveAbility
{
	public List<Animal> allies = new List<Animal>();
}
