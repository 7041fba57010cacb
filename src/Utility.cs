using UnityEngine;

/// <summary>
/// Helpers of the running game: effects come from Resources/Prefab/FX through the global pool.
/// </summary>
public class Utility : MonoSingleton<Utility>
{
    public GameObject InstantiateForCacheByEffect(string effectName, Transform parent)
    {
        var prefab = NexusResources.Load("Prefab/FX/" + effectName) as GameObject;
        if (prefab == null) return null;

        var effect = NexusGameObjectPool.Global.InstantiateAtPool(prefab);
        effect.transform.SetParent(parent, false);
        return effect;
    }
}
