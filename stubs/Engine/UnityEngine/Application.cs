// Stand-in for UnityEngine.Application: the data folder is GAME_DATA_DIR, else a folder under
// the user's local application data; the network is reachable; Quit ends the player after the
// frame.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        /// <summary>This machine reaches its network; the servers it talks to may still be down.</summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>The player quits at the end of the frame, as Unity's does.</summary>
        public static void Quit()
        {
            EngineLoop.Record("application quit");
            EngineLoop.quitRequested = true;
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameStandIn");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
