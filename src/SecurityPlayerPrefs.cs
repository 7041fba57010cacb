/*
 * Wraps PlayerPrefs so every read, write and delete goes through Key; the same name given here and
 * straight to PlayerPrefs reaches two separate entries.
 */
using UnityEngine;

/// <summary>
/// Prefs of the saved game, kept in PlayerPrefs under keys of their own.
/// </summary>
public static class SecurityPlayerPrefs
{
    static string Key(string key)
    {
        // The prefix is fixed, so changing it would leave values saved under the old keys unread.
        return "SecurityPlayerPrefs." + key;
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(Key(key), defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(Key(key), value);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(Key(key), defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(Key(key), value);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(Key(key));
    }
}
