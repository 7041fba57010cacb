using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of source objects: InstantiateAtPool activates an inactive copy of the same
/// source or instantiates a new one, and Release puts a copy back, inactive, under the pool.
/// </summary>
public class NexusGameObjectPool : NexusMonoBehaviour
{
    static NexusGameObjectPool global;

    static Dictionary<GameObject, NexusGameObjectPool> owners = new Dictionary<GameObject, NexusGameObjectPool>();

    Dictionary<GameObject, GameObject> sources = new Dictionary<GameObject, GameObject>();

    Dictionary<GameObject, Transform> parents = new Dictionary<GameObject, Transform>();

    public static NexusGameObjectPool Global
    {
        get
        {
            if (global == null)
            {
                var go = new GameObject("GlobalPool");
                DontDestroyOnLoad(go);
                global = go.AddComponent<NexusGameObjectPool>();
            }
            return global;
        }
    }

    public GameObject InstantiateAtPool(GameObject sourceGameObject)
    {
        foreach (var pair in sources)
        {
            if (pair.Value == sourceGameObject && pair.Key != null && !pair.Key.activeSelf)
            {
                pair.Key.transform.SetParent(parents.ContainsKey(pair.Key) ? parents[pair.Key] : pair.Key.transform.parent, false);
                pair.Key.SetActive(true);
                return pair.Key;
            }
        }

        var created = Instantiate(sourceGameObject);
        sources.Add(created, sourceGameObject);
        owners[created] = this;
        return created;
    }

    public GameObject InstantiateAtPool(GameObject sourceGameObject, Vector3 position)
    {
        var pooled = InstantiateAtPool(sourceGameObject);
        pooled.transform.position = position;
        return pooled;
    }

    /// <summary>
    /// Puts the copy back, inactive; under the pool when reparent is set.
    /// </summary>
    public void DestroyAtPool(GameObject pooled, bool reparent)
    {
        pooled.SetActive(false);
        parents[pooled] = pooled.transform.parent;
        if (reparent) pooled.transform.SetParent(transform, false);
    }

    /// <summary>
    /// Returns false for an object that no live pool made.
    /// </summary>
    public static bool Release(GameObject pooled)
    {
        NexusGameObjectPool pool;
        if (!owners.TryGetValue(pooled, out pool) || pool == null)
        {
            return false;
        }

        pooled.SetActive(false);
        pool.parents[pooled] = pooled.transform.parent;
        pooled.transform.SetParent(pool.transform, false);
        return true;
    }
}
