using UnityEngine;

/// <summary>
/// The framework's settings, kept in PlayerPrefs.
/// </summary>
public static class NexusPlayerPrefs
{
    public static bool IsFxSoundEnabled
    {
        get { return PlayerPrefs.GetInt("IsFxSoundEnabled", 1) != 0; }
    }
}
