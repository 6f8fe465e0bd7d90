/*
 * Indexes shop item settings by name. The constructor adds each array entry and keeps the first
 * item for any repeated name, and GetItem returns null for unknown names.
 */
using System;
using System.Collections.Generic;

public class ShopBalance
{
    public Dictionary<string, ShopItemBalance> items;

    public ShopBalance(ShopItemBalance[] itemsList)
    {
        items = new Dictionary<string, ShopItemBalance>();

        for (int i = 0; i < itemsList.Length; i++)
        {
            AddItem(itemsList[i]);
        }
    }

    public void AddItem(ShopItemBalance item)
    {
        // item.name must not be null, because Dictionary keys can't be null.
        if(!items.ContainsKey(item.name))
            items.Add(item.name, item);
    }

    public ShopItemBalance GetItem(string name)
    {
        if(items.ContainsKey(name))
            return items[name];

        return null;
    }
}

[Serializable]
public class ShopItemBalance
{
    public string name;
    public int price;
    public float value;

    public override string ToString()
    {
        // Rich-text colour tags only show as colours where rich text is rendered, such as Unity's
        // console.
        return string.Format("<color=green>ShopItem</color> Name:<color=yellow>{0}</color> Price:<color=yellow>{1}</color> Value:<color=yellow>{2}</color>", name, price, value);
    }
}
