/*
 * Declares the plain serializable data shapes of the runner game's state and of its sync and
 * result messages, with public fields and no behaviour. Game nests one Property, one ScenarioMode
 * and arrays of Unit for characters and pets. SyncInfo repeats Property's three fields and adds
 * bonus_time_list.
 */
using System;

namespace RunInfo {
    [Serializable]
    public class Game
    {
        public Property property;
        public ScenarioMode scenario_mode;
        public Unit[] character_list;
        public Unit[] pet_list;
    }

    /// <summary>
    /// A runner or pet the player has: equip is the CharacterEquip slot (0 for none).
    /// </summary>
    [Serializable]
    public class Unit
    {
        public string id;
        public long level;
        public long card;
        public long buy_count;
        public long equip;
    }

    [Serializable]
    public class Property
    {
        public long heart;
        public long hamburger;
        public long last_heart_recharge_time;
    }

    [Serializable]
    public class ScenarioMode
    {
        public long open_stage;
    }

    [Serializable]
    public class SyncInfo
    {
        public long heart;
        public long hamburger;
        public long last_heart_recharge_time;
        public long[] bonus_time_list;
    }

    [Serializable]
    public class SyncList
    {
        /// <summary>
        /// event_id is the only int among the numeric fields here; every other count, id and score
        /// is a long.
        /// </summary>
        public int event_id;
        public long stage_num;
        public string[] boost_items;
        public string[] glass_bottle_id_list;
        public bool is_clear;
        public long score;
        public string id;
    }

    [Serializable]
    public class EndScenarioModeResultInfo
    {
        /// <summary>
        /// stage_id here and stage_num in SyncList are both longs, and both messages carry
        /// is_clear, score and glass_bottle_id_list.
        /// </summary>
        public long stage_id;
        public bool is_clear;
        public long score;
        public string[] glass_bottle_id_list;
    }

    /// <summary>
    /// This type and SlotInfo declare no fields.
    /// </summary>
    [Serializable]
    public class EndRankingModeResultInfo
    {
    }

    [Serializable]
    public class SlotInfo
    {
    }
}
