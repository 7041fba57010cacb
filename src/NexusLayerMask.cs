using UnityEngine;

/// <summary>
/// The game's layers by name.
/// </summary>
public static class NexusLayerMask
{
    public static int NameToIndex(string layerName)
    {
        return LayerMask.NameToLayer(layerName);
    }

    public static int GetMask(params string[] layerNames)
    {
        return LayerMask.GetMask(layerNames);
    }
}
