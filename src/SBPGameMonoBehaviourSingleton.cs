using UnityEngine;

/// <summary>
/// Singleton base of the puzzle game's behaviours: the one in the scene, else a new GameObject
/// that holds T.
/// </summary>
public class SBPGameMonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static bool hasInstance
    {
        get { return instance != null || (instance = (T)FindObjectOfType(typeof(T))) != null; }
    }

    public static T Instance
    {
        get
        {
            if (!hasInstance)
            {
                instance = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
            }
            return instance;
        }
    }
}
