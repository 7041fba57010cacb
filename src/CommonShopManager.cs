using System.Collections.Generic;

/// <summary>
/// The shop's items by index, rebuilt from the user's special offer shop data.
/// </summary>
public class CommonShopManager : NexusSingleton<CommonShopManager>
{
    Dictionary<string, CommonShopItemData> commonItemTable = new Dictionary<string, CommonShopItemData>();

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
