using UnityEngine;

/// <summary>
/// One instance per type: the one in the scene, else a new GameObject that holds T.
/// </summary>
public class NexusSingleton<T> : NexusMonoBehaviour where T : NexusMonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
                }
            }
            return instance;
        }
    }

    public static bool HasInstance
    {
        get { return instance != null; }
    }

    public override void Awake()
    {
        base.Awake();
        if (instance == null)
        {
            instance = this as T;
        }
    }
}
