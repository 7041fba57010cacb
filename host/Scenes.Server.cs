// The scenes that talk to the server: they start its stand-in in this process, at the address
// the client's settings (src/Resources/NexusHomeServerSettings.json) name.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static HomeServer HomeServer { get; private set; }
    static HomeServer lastServer;

    /// <summary>Starts the server stand-in at the lookup address's port, unless it runs already; one
    /// stopped at that port comes back with its accounts.</summary>
    public static void StartHomeServer()
    {
        if (HomeServer != null)
            return;
        int port = new Uri(Resources.Load<NexusHomeServerSettings>("NexusHomeServerSettings").lookupAddress).Port;
        if (lastServer != null && lastServer.Port == port)
            lastServer.Start();
        else
        {
            if (lastServer != null)
                lastServer.Dispose();
            lastServer = new HomeServer(port);
        }
        HomeServer = lastServer;
    }

    /// <summary>A step: the server goes away, so requests fail from now on.</summary>
    public static void StopHomeServer()
    {
        if (HomeServer != null)
            HomeServer.Stop();
        HomeServer = null;
    }

    public static void NexusHomeServerTest()
    {
        StartHomeServer();
        Activate(Make<NexusHomeServerTestSceneController>("Controller").gameObject);
    }
}
