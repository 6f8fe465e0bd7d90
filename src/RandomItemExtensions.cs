using System.Collections.Generic;
using UnityEngine;

public static class RandomItemExtensions
{
	/// <summary>
	/// A random element of an array or list, or the default value when it is empty.
	/// </summary>
	public static T RandomItem<T>(this IList<T> items)
	{
		if (items.Count == 0)
			return default(T);
		return items[Random.Range(0, items.Count)];
	}
}
