/*
 * Registers the game object of each GameSingleton<T> in one static list when it awakes, so that
 * DestroyAllSingletonObjects can destroy them all together and then empty the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSingleton<T> : NexusSingleton<T> where T : NexusMonoBehaviour
{
    public override void Awake()
    {
        base.Awake();
        GameSingleton.AddSingletonObject(this.gameObject);
    }
}

public class GameSingleton
{
    static List<GameObject> gameSingletonObjects = new List<GameObject>();

    public static void AddSingletonObject(GameObject gameObject)
    {
        gameSingletonObjects.Add(gameObject);
    }

    public static void DestroyAllSingletonObjects()
    {
        foreach (var go in gameSingletonObjects)
        {
            // Destroyed entries compare equal to null in Unity and are skipped. Child objects are
            // also skipped, because destroying their root object destroys them too.
            if (null != go && null == go.transform.parent)
            {
                Object.Destroy(go);
            }
        }
        gameSingletonObjects.Clear();
    }
}
