/*
 * Holds inspector data for upgrading an ability: per-level prices, maximum and starting levels, a
 * bar and UI.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Deadline
{
	public class UpgradableAbility : MonoBehaviour {
		public Ability ability;
		public int[] levelsPrices;
		public GameObject buyButton;
		public Bar bar;
		public int[] levelsMax;
		public int[] levelsStart;
		public Text priceText;
	}
}
