using System;

namespace SBRunGame
{
    /// <summary>
    /// A pet of the runner by its id, from Resources/DataTableAsset/RunPetInfoDataTable.
    /// </summary>
    [Serializable]
    public class RunPetInfoData : NexusIndexedData<string>
    {
        public int grade;
    }

    public class RunPetInfoDataTable : NexusIndexedDataTable<string, RunPetInfoData>
    {
    }

    /// <summary>
    /// The player's pet in the running game.
    /// </summary>
    public class SBRunDataPet
    {
    }
}
