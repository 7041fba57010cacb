using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stage of the puzzle game, from Resources/DataTableAsset/PopStageReferenceDataTable.
/// </summary>
[Serializable]
public class PopStageReferenceData : NexusIndexedData<string>
{
}

public class PopStageReferenceDataTable : NexusIndexedDataTable<string, PopStageReferenceData>
{
}

/// <summary>
/// A puzzle character, from Resources/DataTableAsset/PopCharacterReferenceDataTable: its text id, level, the stage that opens it, its price and reward, and
/// its skill.
/// </summary>
[Serializable]
public class PopCharacterReferenceData : NexusIndexedData<string>
{
    public string pop_id;
    public int level;
    public int open_level;
    public long price;
    public string price_type;
    public string reward_type;
    public long reward_value;
    public string skill_id;
}

public class PopCharacterReferenceDataTable : NexusIndexedDataTable<string, PopCharacterReferenceData>
{
}

/// <summary>
/// A character's skill lines, from Resources/DataTableAsset/PopCharacterSkillDataTable: a
/// skill type with its parameters per line.
/// </summary>
[Serializable]
public class PopCharacterSkillData : NexusIndexedData<string>
{
    public string[] skill_type;
    public float[] param_a;
    public string[] param_b;
    public int[] param_c;
}

public class PopCharacterSkillDataTable : NexusIndexedDataTable<string, PopCharacterSkillData>
{
}

/// <summary>
/// A character cell's data: its status (PxUICharacterCell.Const.Status), index and character.
/// </summary>
public class CharacterStatusData
{
    public int m_status;
    public int m_index;
    public PopCharacterReferenceData m_characterData;
}

/// <summary>
/// A bonus stage cell's data.
/// </summary>
public class PxBonusStageLockData
{
    public string m_stageId;
    public int m_stage;
    public int m_star;
}

/// <summary>
/// Faces of the puzzle characters.
/// </summary>
public class SBPGameCharacterFace : MonoBehaviour
{
    public enum FaceType
    {
        Base,
        Happy,
    }
}
