using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
        target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
            EngineLoop.Frame(1f / 30f);
    }

    /// <summary>Runs frames, a little real time apart, until the condition holds (answers come over the network).</summary>
    protected static void FramesUntil(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.ElapsedMilliseconds < 10000, "timed out");
            Frames(1);
            System.Threading.Thread.Sleep(2);
        }
    }

    /// <summary>A new, empty data folder for PlayerPrefs.</summary>
    protected static void UseFreshDataFolder()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
    }

    /// <summary>PlayerPrefs reads its file again when the data folder changes, as a new process would.</summary>
    protected static void Restart()
    {
        string folder = Application.persistentDataPath;
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder + "-elsewhere");
        PlayerPrefs.HasKey("any");
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
    }

    /// <summary>Points the client's settings at a free port, where the scenes start the server stand-in.</summary>
    protected static void UseFreeServerPort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var settings = ScriptableObject.CreateInstance<NexusHomeServerSettings>();
        settings.lookupAddress = "http://127.0.0.1:" + port;
        Resources.Register("NexusHomeServerSettings", settings);
    }

    protected static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds * 30f));
    }

    public virtual void Dispose()
    {
        EngineLoop.Quit();
        Scenes.StopHomeServer();
    }
}
