/*
 * Keeps one shared auto-login record (the chosen platform, per-service login flags and a PC
 * account ID) and stores it in player prefs with the class name as the key. Init starts a blank
 * record, Load replaces the shared one with the stored copy, Save writes it back, and Clear drops
 * both the record and the stored key.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoLoginData
{
	public enum PlatformType
	{
        Android, // 구글
        iOS, // 게임 센터
        Facebook, // 페이스북
        Guest, // 게스트
        PC
	}

    public PlatformType platformType;
    public bool googleLogIn;
    public bool gameCenterLogIn;
    public bool facebookLogIn;

    public string accountIdForPC;

    static AutoLoginData instance;
    /// <summary>
    /// Private, so records come only through Init or Load.
    /// </summary>
    AutoLoginData()
    {

    }
    public static AutoLoginData Instance
    {
        get
        {
            return instance;
        }
    }
    public static void Init()
    {
        instance = new AutoLoginData();
    }
    public static AutoLoginData Load()
    {
        // Load overwrites instance even when nothing is stored, so Instance then holds whatever
        // GetObject returned.
        return instance = NexusPlayerPrefs.GetObject<AutoLoginData>(typeof(AutoLoginData).Name);
    }
    public static void Save()
    {
        // Before Init or Load, or after Clear, nothing is written.
        if (instance == null) return;
        NexusPlayerPrefs.SetObject<AutoLoginData>(typeof(AutoLoginData).Name, instance);
    }
    public static void Clear()
    {
        instance = null;
        PlayerPrefs.DeleteKey(typeof(AutoLoginData).Name);
    }
}
