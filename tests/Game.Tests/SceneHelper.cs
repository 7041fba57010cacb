using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds scene objects as the host does and clears the scene after each test.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        EngineLoop.Records.Clear();
    }

    protected static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    protected static void Set(object target, string field, object value)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var f = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(field);
    }

    /// <summary>Loads a host scene, runs its first frame and returns the component on "Controller".</summary>
    protected static T Load<T>(string scene) where T : Component
    {
        Assert.True(Scenes.Load(scene));
        Frames(1);
        var controller = GameObject.Find("Controller");
        return controller == null ? null : controller.GetComponent<T>();
    }

    /// <summary>What a button does: calls the named method.</summary>
    protected static void Call(object target, string method)
    {
        target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance).Invoke(target, null);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
            EngineLoop.Frame(1f / 30f);
    }

    protected static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds * 30f));
    }

    public virtual void Dispose()
    {
        EngineLoop.Quit();
    }
}
