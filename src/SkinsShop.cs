/*
 * Builds the skin shop list and handles selecting or buying skins. Awake makes one item per
 * Customizable entry, reusing the template as item 0 and cloning it for the rest under the same
 * parent. SelectSkin either switches to an owned skin or tries to buy it. It then relabels the
 * items and stores the choice under "activeskin", the index that AbilitiesShop reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinsShop : MonoBehaviour
{

	
	[System.Serializable]
	public class Skin
	{
		public Sprite sprite;
		public string name;
		public string description;
	}

	public Skin[] skins;

	public CustomizeAbillity customize;
	
	public Deadline.Shop.SkinShopItem templateSkin;

	public Deadline.Shop.SkinShopItem[] skinsItems;

	public int selectedSkin;

	public Image[] pushSelectedSkinImages;

	void Awake()
	{
		Transform parent = templateSkin.transform.parent;
		templateSkin.skin = skins[0];
		templateSkin.price = customize.customizable[0].price;
		templateSkin.customizable = customize.customizable[0];
		skinsItems = new Deadline.Shop.SkinShopItem[customize.customizable.Length];
		skinsItems[0] = templateSkin;
		// Item i takes skins[i], so skins needs at least as many entries as
		// customize.customizable.
		for (int i = 1; i < customize.customizable.Length; i++ ) {
			Customizable c = customize.customizable[i];
			skinsItems[i] = Instantiate(templateSkin);
			skinsItems[i].transform.SetParent(parent, false);
			// SetParent with false keeps each clone's local values, and the scale is then copied
			// again from the template.
			skinsItems[i].transform.localScale = templateSkin.transform.localScale;
			skinsItems[i].skin = skins[i];
			skinsItems[i].customizable = c;
			skinsItems[i].index = i;
		}
	}

	void Start()
	{
		SelectSkin(customize.selected);
	}


	void Update()
	{
	}

    public void SelectSkin(int index)
    {
        if (customize.customizable[index].bought == true)
        {
            selectedSkin = index;
            customize.SetCustom(selectedSkin);
			foreach (Image im in pushSelectedSkinImages) {
				im.sprite = skins [selectedSkin].sprite;
			}
        }
        else 
        {
			// If the purchase fails, selectedSkin keeps its previous value.
			bool b = customize.BuyCustom (index);
			skinsItems [index].Bought = b;
			if (b) {
				LANRIDORFlurry.Instance.pSetEventStr ("Skin" + index.ToString () + " bought");
				skinsItems [index].priceText.gameObject.SetActive (false);
				selectedSkin = index;
				foreach (Image im in pushSelectedSkinImages) {
					im.sprite = skins [selectedSkin].sprite;
				}
			}
        }
        // All labels reset first, so only the selected item reads "Selected", and a failed purchase
        // leaves the label on the skin still in use.
        foreach (Deadline.Shop.SkinShopItem skinsItem in skinsItems)
        {
            skinsItem.stateText.text = "Select";
        }

        skinsItems[selectedSkin].stateText.text = "Selected";

		// The choice is saved on every call, even after a failed purchase.
		PlayerPrefs.SetInt ("activeskin", selectedSkin);
    }

}
