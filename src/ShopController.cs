/*
 * Switches a shop between tabs. SelectTab hides every panel and gives each button the inactive
 * sprite, then shows the chosen panel and marks its button active. Start opens the first tab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour {

    public Tab[] tabs;
    public int selectedTab;
    public Sprite activeTabSprite;
    public Sprite inactiveTabSprite;

	// Use this for initialization
	void Start () 
	{
		SelectTab(0);
	}
	
	public void SelectTab(int index)
	{
		foreach (Tab item in tabs)
		{
			item.panel.SetActive(false);
			item.button.sprite = inactiveTabSprite;
		}

		// index must lie within tabs; selectedTab is not updated here.
		tabs[index].panel.SetActive(true);
		tabs[index].button.sprite = activeTabSprite;
	}

    [Serializable]
    public class Tab
    {
        public GameObject panel;
        public Image button;
    }
}
