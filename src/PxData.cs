/// <summary>
/// Rules and tables of the puzzle game: a heart comes back after heartCoolTime seconds.
/// </summary>
public class PxData : NexusSingleton<PxData>
{
    public long heartCoolTime = 300;

    public PopStageReferenceData GetStageDataById(string stageId)
    {
        return GameDataTableDic.GetTable<PopStageReferenceDataTable>().GetDataByIndex(stageId);
    }

    public PopCharacterSkillData GetSkillDataById(string skillId)
    {
        return GameDataTableDic.GetTable<PopCharacterSkillDataTable>().GetDataByIndex(skillId);
    }
}
