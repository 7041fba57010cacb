using System;

namespace SBRunGame
{
    /// <summary>
    /// A pet of the runner by its id, from Resources/DataTableAsset/RunPetInfoDataTable: its shop
    /// terms and, per level, its score bonus and what the next level-up costs.
    /// </summary>
    [Serializable]
    public class RunPetInfoData : NexusIndexedData<string>
    {
        public string name;
        public int grade;
        public int max_level;
        public string price_type;
        public long sell_price;
        public int sell_count;
        public float[] score_bonus;
        public long[] lvup_price;
        public int[] lvup_card;
        public long[] lvup_player_exp;
    }

    public class RunPetInfoDataTable : NexusIndexedDataTable<string, RunPetInfoData>
    {
    }

    /// <summary>
    /// A runner by its id, from Resources/DataTableAsset/RunCharacterInfoDataTable: a pet's terms
    /// and, per level, its strength and item time too.
    /// </summary>
    [Serializable]
    public class RunCharacterInfoData : RunPetInfoData
    {
        public string skill_icon;
        public float[] strength;
        public float[] item_time;
    }

    public class RunCharacterInfoDataTable : NexusIndexedDataTable<string, RunCharacterInfoData>
    {
    }
}
