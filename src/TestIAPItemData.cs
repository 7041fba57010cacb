/*
 * Defines an IAP table row keyed by a string, with a consumable flag and separate Google and Apple
 * product IDs, plus the table asset type that the IAP test scene reads its products from.
 */
using UnityEngine;
using System;

[Serializable]
public class TestIAPItemData : NexusIndexedData<string>
{
    public bool consumable;
    public string product_id_google;
    public string product_id_apple;
}

[CreateAssetMenu(menuName = "DataTable/TestIAPItemDataTable")]
public class TestIAPItemDataTable : NexusIndexedDataTable<string, TestIAPItemData>
{

}
