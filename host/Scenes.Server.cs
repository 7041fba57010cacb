// The scenes that talk to the server: they start its stand-in in this process, at the address
// the client's settings (src/Resources/NexusHomeServerSettings.json) name.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static HomeServer HomeServer { get; private set; }

    /// <summary>Starts the server stand-in at the lookup address's port, unless it runs already.</summary>
    public static void StartHomeServer()
    {
        if (HomeServer == null)
            HomeServer = new HomeServer(new Uri(Resources.Load<NexusHomeServerSettings>("NexusHomeServerSettings").lookupAddress).Port);
    }

    /// <summary>A step: the server goes away, so requests fail from now on.</summary>
    public static void StopHomeServer()
    {
        if (HomeServer != null)
            HomeServer.Dispose();
        HomeServer = null;
    }

    public static void NexusHomeServerTest()
    {
        StartHomeServer();
        Activate(Make<NexusHomeServerTestSceneController>("Controller").gameObject);
    }
}
