using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game's scenes by path, those of loaded asset bundles included.
/// </summary>
public static class NexusSceneManager
{
    public static void LoadScene(string scenePath)
    {
        SceneManager.LoadScene(scenePath);
    }
}
