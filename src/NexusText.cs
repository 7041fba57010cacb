using UnityEngine;

/// <summary>
/// Localized texts from the built-in table, in English. A key the table lacks reads as the key
/// itself.
/// </summary>
public static class NexusText
{
    static NexusBuiltinLocalizationTextDataTable table;

    public static string Get(string key)
    {
        if (table == null)
        {
            table = Resources.Load<NexusBuiltinLocalizationTextDataTable>("Table/NexusBuiltinLocalizationTextDataTable");
        }

        var data = table != null ? table.GetDataByIndex(key) : null;
        if (data == null)
        {
            return key;
        }
        return data.eng;
    }
}
