/*
 * Serializable holders for the special-offer shop. One SpecialOfferShopData gathers a list of
 * offers and a list of common shop items, and each offer carries its own list of reward items.
 * Every list starts empty and grows only by appending, so it keeps insertion order along with any
 * nulls or duplicates.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The new-user offers and the append shop's items, as User.SetSpecialOfferShopData builds them
/// from the store's shop data.
/// </summary>
[Serializable]
public class SpecialOfferShopData
{
    /// <summary>
    /// Created at declaration, so the Add methods work on a new instance without any setup.
    /// </summary>
    public List<SpecialOfferData> specialOfferDatas = new List<SpecialOfferData>();
    public List<CommonShopItemData> commonShopItemDatas = new List<CommonShopItemData>();

    public void AddSpecialOfferData(SpecialOfferData data)
    {
        specialOfferDatas.Add(data);
    }

    public void AddCommonShopItemData(CommonShopItemData data)
    {
        commonShopItemDatas.Add(data);
    }
}

[Serializable]
public class SpecialOfferData
{
    public string id;
    public string packageName;
    public string dec;
    public string iap_product_id;
    public int buyCount;
    public int discount_rate;
    public List<SpecialOfferItem> items = new List<SpecialOfferItem>();

    public void AddItem(SpecialOfferItem item)
    {
        items.Add(item);
    }
}

[Serializable]
public class SpecialOfferItem
{
    public string id;
    public string rewardType;
    public int amount;
    public int bonus;
}

[Serializable]
public class CommonShopItemData : NexusIndexedData<string>
{
    public string group;
    public string format;
    public int discount;
    public int bonus_count;
    public int bonus_count2;
    public string icon;
    public string iap_product_id;
    public int buy_count;
    public string[] price_type;
    public int[] price_value;
}
