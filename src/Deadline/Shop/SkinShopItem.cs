/*
 * Fills one skin shop entry with its price, state, sprite, name and description, and forwards taps
 * to the shop as a skin selection. BuyableAbility only groups an ability with its price, container
 * and price text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Deadline.Shop
{
	[System.Serializable]
	public class BuyableAbility
	{
		public Ability ability;
		public GameObject container;
		public int price;
		public bool bought;
		public Text priceText;
	}
	
	public class SkinShopItem : MonoBehaviour {
		public Text priceText;
		public Text stateText;
		public Text skinName;
		public Text descriptionText;
		public Image skinImage;
		public Outline selectedOutline;
		public int price;
		public int index;
		public SkinsShop.Skin skin;
		public Customizable customizable;
		public SkinsShop shop;

		/// <summary>
		/// Write-only: a bought entry hides its price text and shows its state text instead.
		/// </summary>
		public bool Bought {
			set {
				priceText.gameObject.SetActive (!value);
				stateText.gameObject.SetActive (value);
			}
		}
		
		private void Start() {
			Initialize ();
		}

		private void Initialize () {
			priceText.text = customizable.price.ToString ();
			// The skin at index 0 always counts as bought, whatever customizable says.
			Bought = index != 0 ? customizable.bought : true;
			skinImage.sprite = skin.sprite;
			skinName.text = skin.name;
			descriptionText.text = skin.description;
		}
		
		public void Select () {
			shop.SelectSkin (index);
			// Reports the tap as a "Skin" event suffixed with the index, e.g. "Skin3".
			LANRIDORFlurry.Instance.pSetEventStr ("Skin" + index);
		}
	}

}
