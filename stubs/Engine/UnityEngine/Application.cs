// Stand-in for UnityEngine.Application: the data folder is GAME_DATA_DIR, else a folder under
// the user's local application data.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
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
