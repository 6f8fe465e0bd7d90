/*
 * Loads, applies and saves a cosmetic choice for an ability's animal from an array of Customizable
 * entries. Start reads the selected index and bought flags from PlayerPrefs for the player's
 * animal, where entry 0 is always bought, or picks a random entry for any other animal, and then
 * calls SetCustom. SetCustom swaps the model, either by toggling preloaded models or by
 * instantiating a replacement in place of startModel, and then puts the entry's material on every
 * child renderer and saves. BuyCustom spends currency through the game manager before it selects
 * an entry.
 */
using UnityEngine;
using System;

public class CustomizeAbillity : Ability{
    public GameObject startModel;
    public int selected;
    public Customizable[] customizable;

	protected override void Start()
    {
		base.Start();

        if (animal == Player.Instance)
        {
            // The key includes the runtime type name, so each subclass keeps its own saved choice;
            // a missing key reads as 0, the first entry.
            selected = PlayerPrefs.GetInt("Customizable_" + this.GetType() + "_selected");
            customizable[0].bought = true;
            for (int i = 1; i < customizable.Length; i++)
            {
                // Reading starts at index 1 because entry 0 is already marked bought; any stored
                // nonzero int counts as bought.
                customizable[i].bought = (PlayerPrefs.GetInt("Customizable_" + this.GetType() + "_" + i + "_bought") != 0) ? true : false;
            }
        }
        else
        {
            // With int arguments the upper bound is excluded, so the result lies between 0 and
            // Length-1.
            selected = UnityEngine.Random.Range(0, customizable.Length);
        }
        SetCustom(selected);
    }

    public virtual void SetCustom(int set)
    {
        // An index at or past the end leaves the selection and visuals unchanged, but prefs are
        // still saved below.
        if (set < customizable.Length)
        {
            selected = set;
            if (customizable[selected].changeModel)
            {
                if (!customizable[selected].changeByInstantiating)
                {
                    // Every model is hidden first, so only the selected one ends up visible; this
                    // branch expects each entry's model to be set.
                    foreach (Customizable c in customizable)
                    {
                        c.model.SetActive(false);
                    }
                    customizable[selected].model.SetActive(true);
                }
                else
                {
                    if (customizable[selected].model == null)
                    {
                        Debug.Log("There is no model!");
                    }
                    else
                    {
                        // The copy takes startModel's position, rotation, parent and scale and
                        // then replaces it, so the next swap or material change works on the new
                        // object.
                        GameObject newGO = Instantiate(customizable[selected].model, startModel.transform.position, startModel.transform.rotation);
                        newGO.transform.parent = startModel.transform.parent;
                        newGO.transform.localScale = startModel.transform.localScale;
                        Destroy(startModel);
                        startModel = newGO;
                    }

                }
            }

            if (customizable[selected].changeMaterial)
            {
                if (customizable[selected].material == null)
                {
                    Debug.Log("There is no material!");
                }
                else
                {
                    // Renderers come from startModel, so after an instantiating swap the material
                    // goes onto the new model.
                    Renderer[] r = startModel.GetComponentsInChildren<Renderer>();

                    foreach (Renderer rr in r)
                    {
                        rr.material = customizable[selected].material;
                    }
                }
            }
        }

        SavePlayerPrefs();
    }

    public virtual bool BuyCustom(int index)
    {
        Customizable customizable = this.customizable[index];

        if (!customizable.bought && LANRIDOR.GameManager.Instance.Buy(customizable.price))
        {
            customizable.bought = true;
            GBNHZshow.Instance.Show("upgrade");

            selected = index;
            SetCustom(selected);

            return true;
        }

        // When the purchase fails or the entry is already owned, the current choice is applied
        // again and saved unchanged.
        SetCustom(selected);

        return false;
    }

    private void SavePlayerPrefs()
    {
        if (playerAbility)
        {
            PlayerPrefs.SetInt("Customizable_" + this.GetType() + "_selected", selected);
            for (int i = 1; i < customizable.Length; i++)
            {
                // Flags are stored as 1 or 0, which matches the nonzero test in Start.
                PlayerPrefs.SetInt("Customizable_" + this.GetType() + "_" + i + "_bought", customizable[i].bought?1:0);
            }
        }
    }
}
