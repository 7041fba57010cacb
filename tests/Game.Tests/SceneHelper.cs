using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds scene objects as the host does and clears the scene after each test.</summary>
public abstract class SceneTest : IDisposable
{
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

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
            EngineLoop.Frame(1f / 30f);
    }

    public void Dispose()
    {
        EngineLoop.Quit();
    }
}
