using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base behaviour of the framework: an event bus between behaviours (AddEvent subscribes,
/// SendEvent calls HandleEvent on every live subscriber), the quit flag and object teardown.
/// </summary>
public class NexusMonoBehaviour : MonoBehaviour
{
    static Dictionary<Enum, List<NexusMonoBehaviour>> eventListeners = new Dictionary<Enum, List<NexusMonoBehaviour>>();

    /// <summary>
    /// Set when the application quits, so teardown code can skip handing things back.
    /// </summary>
    public bool IsApplicationQuit { get; private set; }

    public virtual void Awake()
    {
    }

    public virtual void OnDestroy()
    {
    }

    void OnApplicationQuit()
    {
        IsApplicationQuit = true;
    }

    public virtual void HandleEvent(Enum eventType, object param)
    {
    }

    public void AddEvent(Enum eventType)
    {
        List<NexusMonoBehaviour> listeners;
        if (!eventListeners.TryGetValue(eventType, out listeners))
        {
            listeners = new List<NexusMonoBehaviour>();
            eventListeners.Add(eventType, listeners);
        }

        if (!listeners.Contains(this))
        {
            listeners.Add(this);
        }
    }

    /// <summary>
    /// Destroyed listeners are dropped here.
    /// </summary>
    public static void SendEvent(Enum eventType, object param)
    {
        List<NexusMonoBehaviour> listeners;
        if (!eventListeners.TryGetValue(eventType, out listeners))
        {
            return;
        }

        listeners.RemoveAll(listener => listener == null);
        foreach (var listener in listeners.ToArray())
        {
            if (listener != null)
            {
                listener.HandleEvent(eventType, param);
            }
        }
    }

    public void DestroyGameObject()
    {
        DestroyGameObject(gameObject);
    }

    /// <summary>
    /// A pooled object goes back to its pool; any other is destroyed.
    /// </summary>
    public static void DestroyGameObject(GameObject go)
    {
        if (!NexusGameObjectPool.Release(go))
        {
            Destroy(go);
        }
    }
}
