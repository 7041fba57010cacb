/*
 * Helpers for layers, random hashes and quitting.
 */
using UnityEngine;

public static class NexusUtility
{
    public static LayerMask LayerToLayerMask(int layer)
    {
        // Layer 5 gives mask 32, that is 1 << 5.
        return 1 << layer;
    }

    public static Hash128 GetRandomHash128()
    {
        // Each word is drawn as a signed int and cast to uint.
        return new Hash128((uint)Random.Range(int.MinValue, int.MaxValue), (uint)Random.Range(int.MinValue, int.MaxValue),
            (uint)Random.Range(int.MinValue, int.MaxValue), (uint)Random.Range(int.MinValue, int.MaxValue));
    }

    public static void SetLayerRecursively(GameObject go, int layer)
    {
        // Passing true includes inactive children, and the root object itself is changed too.
        foreach (var child in go.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = layer;
        }
    }

    public static void Quit()
    {
        Application.Quit();
    }
}
