using UnityEngine;

/// <summary>
/// Loads the game's assets by their Resources path.
/// </summary>
public static class NexusResources
{
    public static Object Load(string path)
    {
        return Resources.Load(path);
    }

    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
