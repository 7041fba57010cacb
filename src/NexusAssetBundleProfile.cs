/*
 * Holds a resource version number and converts it to and from JSON with Unity's JsonUtility.
 */
using UnityEngine;

public class NexusAssetBundleProfile
{
    public int resourceVersion;

    public string ToJson()
    {
        return JsonUtility.ToJson(this);
    }

    public static NexusAssetBundleProfile FromJson(string json)
    {
        return JsonUtility.FromJson<NexusAssetBundleProfile>(json);
    }
}
