using System;
using UnityEngine;

/// <summary>
/// A reward of a shop item.
/// </summary>
[Serializable]
public class CommonShopRewardData : NexusIndexedData<string>
{
    public string shop_item_id;
    public long reward_value;
}

public class CommonShopRewardDataTable : NexusIndexedDataTable<string, CommonShopRewardData>
{
}

/// <summary>
/// An in-app product by its store id, with its price in the shop's own terms.
/// </summary>
[Serializable]
public class CommonIAPItemData : NexusIndexedData<string>
{
    public float price;
}

public class CommonIAPItemDataTable : NexusIndexedDataTable<string, CommonIAPItemData>
{
}

/// <summary>
/// The icons of items and currencies: a key's icon is the sprite "icon_&lt;key&gt;".
/// </summary>
public class CommonAtlasManager : NexusSingleton<CommonAtlasManager>
{
    public void SetIcon(string key, UISprite sprite)
    {
        sprite.spriteName = "icon_" + key;
    }
}
