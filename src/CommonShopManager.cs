using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The shop's items by index, rebuilt from the user's special offer shop data.
/// </summary>
public class CommonShopManager : NexusSingleton<CommonShopManager>
{
    Dictionary<string, CommonShopItemData> commonItemTable = new Dictionary<string, CommonShopItemData>();

    /// <summary>
    /// The rewards of a shop item, from Resources/DataTableAsset/CommonShopRewardDataTable.
    /// </summary>
    public CommonShopRewardData[] GetRewardsByItemId(string itemId)
    {
        return GameDataTableDic.GetTable<CommonShopRewardDataTable>().array.Where(reward => reward.shop_item_id == itemId).ToArray();
    }

    /// <summary>
    /// The in-app product's row of Resources/DataTableAsset/CommonIAPItemDataTable.
    /// </summary>
    public CommonIAPItemData GetIAPItemById(string iapProductId)
    {
        return GameDataTableDic.GetTable<CommonIAPItemDataTable>().GetDataByIndex(iapProductId);
    }

    /// <summary>
    /// normal for a format the shop does not know.
    /// </summary>
    public CommonShopItemFormat GetItemFormat(string format)
    {
        CommonShopItemFormat itemFormat;
        return Enum.TryParse(format, out itemFormat) ? itemFormat : CommonShopItemFormat.normal;
    }

    public void ResetCommonItemTable()
    {
        commonItemTable.Clear();
        if (User.Instance.m_specialOfferShopData == null) return;

        foreach (var item in User.Instance.m_specialOfferShopData.commonShopItemDatas)
        {
            commonItemTable[item.index] = item;
        }
    }
}
