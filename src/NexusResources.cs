using UnityEngine;

/// <summary>
/// Loads the game's assets by their Resources path: from the loaded asset bundles first, else
/// from Resources.
/// </summary>
public static class NexusResources
{
    public static Object Load(string path)
    {
        var asset = NexusSingleton<NexusAssetBundleManager>.HasInstance ? NexusSingleton<NexusAssetBundleManager>.Instance.LoadAsset(path) : null;
        return asset != null ? asset : Resources.Load(path);
    }

    public static T Load<T>(string path) where T : Object
    {
        var asset = NexusSingleton<NexusAssetBundleManager>.HasInstance ? NexusSingleton<NexusAssetBundleManager>.Instance.LoadAsset<T>(path) : null;
        return asset != null ? asset : Resources.Load<T>(path);
    }
}
