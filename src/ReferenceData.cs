/*
 * Declares serializable row types, each keyed by a string through NexusIndexedData<string>, and
 * for most of them a matching NexusIndexedDataTable<string, row> type that holds rows of that
 * kind. Several rows add no fields of their own, so all their content is whatever the base indexed
 * type carries. The row and table types share no state and need no particular order of calls.
 */
using System;
using UnityEngine;

/// <summary>
/// Rows of the reference tables under Resources/Table, looked up by string index.
/// </summary>
[Serializable]
public class QuestReferenceData : NexusIndexedData<string>
{
    /// <summary>
    /// The camera and build coordinates are stored as separate x and y floats, with no z component
    /// kept.
    /// </summary>
    public float camera_position_x;
    public float camera_position_y;
    public float build_position_x;
    public float build_position_y;
}

public class QuestReferenceDataTable : NexusIndexedDataTable<string, QuestReferenceData>
{
}

[Serializable]
public class StoryReferenceData : NexusIndexedData<string>
{
}

public class StoryReferenceDataTable : NexusIndexedDataTable<string, StoryReferenceData>
{
}

[Serializable]
public class HomeRewardReferenceData : NexusIndexedData<string>
{
}

public class HomeRewardReferenceDataTable : NexusIndexedDataTable<string, HomeRewardReferenceData>
{
}

[Serializable]
public class CharacterVoiceReferenceData : NexusIndexedData<string>
{
    public string character_id;
    /// <summary>
    /// Because sound is an array, one row can list several sounds for its character_id.
    /// </summary>
    public string[] sound;
}

public class CharacterVoiceReferenceDataTable : NexusIndexedDataTable<string, CharacterVoiceReferenceData>
{
}

[Serializable]
public class GaryPositionReferenceData : NexusIndexedData<string>
{
}

public class GaryPositionReferenceDataTable : NexusIndexedDataTable<string, GaryPositionReferenceData>
{
}

[Serializable]
public class BanWordReferenceData : NexusIndexedData<string>
{
    public string desc;
}

public class BanWordReferenceDataTable : NexusIndexedDataTable<string, BanWordReferenceData>
{
}

[Serializable]
public class NicknameChangeReferenceData : NexusIndexedData<string>
{
}

public class NicknameChangeReferenceDataTable : NexusIndexedDataTable<string, NicknameChangeReferenceData>
{
}

[Serializable]
public class BasicNicknameListReferenceData : NexusIndexedData<string>
{
    public string kor;
    public string eng;
}

public class BasicNicknameListReferenceDataTable : NexusIndexedDataTable<string, BasicNicknameListReferenceData>
{
}

/// <summary>
/// Runner settings under Resources/DataTableAsset: the heart cap and the minutes to regain one.
/// </summary>
[Serializable]
public class RunInitReferenceData : NexusIndexedData<string>
{
    /// <summary>
    /// Both values are longs, matching the long heart fields of the runner game's Property and
    /// SyncInfo.
    /// </summary>
    public long init_heart;
    public long heart_cooltime;
}

public class RunInitReferenceDataTable : NexusIndexedDataTable<string, RunInitReferenceData>
{
}

[Serializable]
public class RunGlassBottleInfoData : NexusIndexedData<string>
{
    public string resource_id;
    public int grade;
    /// <summary>
    /// Each price is a type string paired with an int value, one pair for buying and one for
    /// opening.
    /// </summary>
    public string buy_price_type;
    public int buy_price_value;
    public int buy_rand_percent;
    public string open_price_type;
    public int open_price_value;
    public int need_time;
    public int need_cost_discount_time;
    public int need_cost_discount_vaule;
    public int after_cool_down;
    public int give_count;
    public string group_id;
}
