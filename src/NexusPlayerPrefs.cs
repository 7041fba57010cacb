using UnityEngine;

/// <summary>
/// The framework's settings, kept in PlayerPrefs; objects as JSON.
/// </summary>
public static class NexusPlayerPrefs
{
    /// <summary>
    /// Made once on this device and kept.
    /// </summary>
    public static string DeviceUuid
    {
        get
        {
            if (!PlayerPrefs.HasKey("DeviceUuid"))
            {
                PlayerPrefs.SetString("DeviceUuid", System.Guid.NewGuid().ToString());
            }
            return PlayerPrefs.GetString("DeviceUuid", string.Empty);
        }
    }

    public static void SetObject<T>(string key, T value)
    {
        PlayerPrefs.SetString(key, JsonUtility.ToJson(value));
    }

    /// <summary>
    /// Returns the default value when nothing is stored under the key.
    /// </summary>
    public static T GetObject<T>(string key)
    {
        return PlayerPrefs.HasKey(key) ? JsonUtility.FromJson<T>(PlayerPrefs.GetString(key, string.Empty)) : default(T);
    }

    public static bool IsFxSoundEnabled
    {
        get { return PlayerPrefs.GetInt("IsFxSoundEnabled", 1) != 0; }
    }
}
