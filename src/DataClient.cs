/*
 * Static accessors over reference tables loaded through NexusResources by path. Each method calls
 * NexusResources.Load on every call and then either returns the table's whole array or looks up
 * one row through GetDataByIndex. The voice, ban-word, nickname-change and random-nickname helpers
 * add small selection rules on top of that. No state is kept between calls.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 홈에서 사용되는 각종 정적 테이블 데이터를 가져올 수 있는 클래스 입니다.
/// 
/// </summary>
public class DataClient  {
    public static QuestReferenceData[]    GetQuestReferences()
    {
        QuestReferenceDataTable table = NexusResources.Load("Table/QuestReferenceDataTable") as QuestReferenceDataTable;
        return table.array;
    }

    public static QuestReferenceData   GetQuestReferenceData(string idx)
    {
        QuestReferenceDataTable table = NexusResources.Load("Table/QuestReferenceDataTable") as QuestReferenceDataTable;
        return table.GetDataByIndex(idx);
    }
    
    public static StoryReferenceData[]  GetStoryReferences()
    {
        StoryReferenceDataTable table = NexusResources.Load("Table/StoryReferenceDataTable") as StoryReferenceDataTable;
        return table.array;
    }

    public static StoryReferenceData GetStoryReferenceData(string idx)
    {
        StoryReferenceDataTable table = NexusResources.Load("Table/StoryReferenceDataTable") as StoryReferenceDataTable;
        return table.GetDataByIndex(idx);
    }

    public static HomeRewardReferenceData[] GetHomeRewardReferences()
    {
        HomeRewardReferenceDataTable table = NexusResources.Load("Table/HomeRewardReferenceDataTable") as HomeRewardReferenceDataTable;
        return table.array;
    }

    public static HomeRewardReferenceData GetHomeRewardReferenceData(string idx)
    {
        HomeRewardReferenceDataTable table = NexusResources.Load("Table/HomeRewardReferenceDataTable") as HomeRewardReferenceDataTable;
        return table.GetDataByIndex(idx);
    }
    
    public static CharacterVoiceReferenceData[] GetCharacterVoiceReferences()
    {
        CharacterVoiceReferenceDataTable table = NexusResources.Load("Table/CharacterVoiceReferenceDataTable") as CharacterVoiceReferenceDataTable;
        return table.array;
    }

    public static string GetRandomCharacterVoiceByType(string type)
    {
        CharacterVoiceReferenceDataTable table = NexusResources.Load("Table/CharacterVoiceReferenceDataTable") as CharacterVoiceReferenceDataTable;
        // Only the first row whose character_id equals type is used; later rows with the same id
        // are never consulted.
        var target = table.array.Where(item => item.character_id == type).FirstOrDefault();

        // An unknown character id yields the string "none" instead of null.
        if (target == null)
            return "none";

        // Random.Range with int arguments excludes its upper bound, so the pick is sound[0]
        // through sound[Length-1]; for example, Length 3 gives index 0, 1 or 2.
        return target.sound[UnityEngine.Random.Range(0, target.sound.Length)];
    }

    public static CharacterVoiceReferenceData GetCharacterVoiceReferenceData(string idx)
    {
        CharacterVoiceReferenceDataTable table = NexusResources.Load("Table/CharacterVoiceReferenceDataTable") as CharacterVoiceReferenceDataTable;
        return table.GetDataByIndex(idx);
    }

    public static GaryPositionReferenceData[] GetGaryPositionReferences()
    {
        GaryPositionReferenceDataTable table = NexusResources.Load("Table/GaryPositionReferenceDataTable") as GaryPositionReferenceDataTable;
        return table.array;
    }

    public static GaryPositionReferenceData GetGaryPositionReferenceData(string idx)
    {
        GaryPositionReferenceDataTable table = NexusResources.Load("Table/GaryPositionReferenceDataTable") as GaryPositionReferenceDataTable;
        return table.GetDataByIndex(idx);

    }

    /// <summary>
    /// Returns the first entry whose desc occurs anywhere inside word, ignoring case. For example,
    /// desc "bad" matches "MyBadName". Returns null when nothing matches.
    /// </summary>
    public static BanWordReferenceData GetBanWordReferenceDataByWord(string word)
    {
        BanWordReferenceDataTable table = NexusResources.Load("Table/BanWordReferenceDataTable") as BanWordReferenceDataTable;
        foreach (BanWordReferenceData d in table.array)
        {
            // Both strings are lowercased on every iteration, and table order decides which entry
            // is returned when several descs occur in word.
            if (word.ToLower().Contains(d.desc.ToLower()))
            {
                return d;
            }
        }

        return null;
    }

    public static NicknameChangeReferenceData GetNicknameChangeReferenceData()
    {
        NicknameChangeReferenceDataTable table = NexusResources.Load("Table/NicknameChangeReferenceDataTable") as NicknameChangeReferenceDataTable;
        // Only the first row of the table is read; any further rows are ignored.
        return table.array[0];
    }
	
	/// <summary>
	/// Tries up to 100 random rows, reading the kor column when language is "kor" and the eng
	/// column for any other value. It returns the first name that is non-empty and not in
	/// ignoredNicknames. If all 100 tries fail, it returns the first entry of ignoredNicknames
	/// instead.
	/// </summary>
	public static string GetRandomNickname(string[] ignoredNicknames, string language)
    {
        BasicNicknameListReferenceDataTable table = NexusResources.Load("Table/BasicNicknameListReferenceDataTable") as BasicNicknameListReferenceDataTable;

        System.Random random = new System.Random();

        for (int i = 0; i < 100; i++)
        {
            // random.Next() is never negative, so the modulo gives an index from 0 to Length-1;
            // for example, Next() = 1003 with 10 rows picks row 3.
            BasicNicknameListReferenceData d = table.array[random.Next() % table.array.Length];
            string n = language == "kor" ? d.kor : d.eng;

            if (string.IsNullOrEmpty(n) == false && !ignoredNicknames.Contains(n))
            {
                return n;
            }
        }

        return ignoredNicknames[0];
    }
}
