/*
 * Holds one skin entry's UI references and runtime data, with Bought passing through to the linked
 * Customizable.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SkinShopItem : MonoBehaviour
{
    [NonSerialized]
    public int index = 0;
    [NonSerialized]
    public SkinsShop.Skin skin;
    [NonSerialized]
    public Customizable customizable;
    [NonSerialized]
    public int price;

    public Text nameText;
    public Text descriptionText;
    public Text priceText;
    public Text stateText;
    public Image imageComponent;
    public GameObject buyButton;

    /// <summary>
    /// Without a Customizable, reads return false and writes are dropped.
    /// </summary>
    public bool Bought
    {
        get
        {
            return customizable == null ? false : customizable.bought;
        }
        set
        {
            if (customizable != null) customizable.bought = value;
        }
    }

    void Init()
    {
        nameText.text = skin.name;
        descriptionText.text = skin.description;
        
        // An item without a Customizable keeps whatever price text it had; otherwise the price
        // shows only while the skin is unbought.
        if (customizable == null) return;
        priceText.text = customizable.price.ToString();
        priceText.gameObject.SetActive(customizable.bought == false);
    }

}
