/*
 * Turns the runner and pet tables into menu display data. SBRunCharacters pairs each table row
 * with the owned unit of the same id from its game state, and Set fills one data object from that
 * pair with current-level stats, next-level stats, prices and purchase counts. Every equip lookup
 * and sorted list rebuilds all data objects from the tables, so results follow the game state at
 * the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SBRunGame
{
    /// <summary>
    /// A runner as the menus show it: its table row at the level the player has it (level 1 when
    /// not owned), the next level's stats, and whether a level-up or a purchase is possible now.
    /// </summary>
    public class SBRunDataCharacter
    {
        public string id;
        public string name;
        public int grade;
        public int level;
        public bool isRetained;
        public bool isMaxLevel;
        public bool isValidateLvUp;
        public int curCard;
        public int lvUPCardCount;
        public long lvUPPrice;
        public long lvUpGetPlayerExp;
        public float curStrength;
        public float nxtStrength;
        public float curScoreBonus;
        public float nxtScoreBonus;
        public float curItemTime;
        public float nxtItemTime;
        public string skillIconName;
        public string price_type;
        public long curSellPrice;
        public int sell_count;
        public int enableBuyCount;
        public CharacterEquip equip;

        /// <summary>
        /// Values come from row and, when owned is non-null, from that unit; an unowned row reads
        /// as level 1 with no cards and no equip slot.
        /// </summary>
        internal void Set(RunPetInfoData row, RunInfo.Unit owned)
        {
            id = row.index;
            name = row.name;
            grade = row.grade;
            isRetained = owned != null;
            level = owned != null ? (int)owned.level : 1;
            curCard = owned != null ? (int)owned.card : 0;
            equip = owned != null ? (CharacterEquip)owned.equip : CharacterEquip.None;
            isMaxLevel = level >= row.max_level;
            // now indexes the per-level arrays at the current level and next at the following one,
            // both capped at the last entry. For example, with max_level 5, level 3 gives now 2
            // and next 3, and level 5 gives 4 and 4, so at max level the next values equal the
            // current ones.
            int now = Math.Min(level, row.max_level) - 1;
            int next = Math.Min(level, row.max_level - 1);
            curScoreBonus = row.score_bonus[now];
            nxtScoreBonus = row.score_bonus[next];
            lvUPPrice = row.lvup_price[now];
            lvUPCardCount = row.lvup_card[now];
            lvUpGetPlayerExp = row.lvup_player_exp[now];
            price_type = row.price_type;
            curSellPrice = row.sell_price;
            sell_count = row.sell_count;
            enableBuyCount = row.sell_count - (owned != null ? (int)owned.buy_count : 0);
            // A level-up needs ownership, a level below max, enough cards, and a passing coin
            // check on the price.
            isValidateLvUp = isRetained && !isMaxLevel && curCard >= lvUPCardCount && User.Instance.CompareCoin((int)lvUPPrice);

            // Only character rows fill the skill icon, strength and item time; for pet rows these
            // keep what they held, which is the default for a fresh object from Make.
            var character = row as RunCharacterInfoData;
            if (character != null)
            {
                skillIconName = character.skill_icon;
                curStrength = character.strength[now];
                nxtStrength = character.strength[next];
                curItemTime = character.item_time[now];
                nxtItemTime = character.item_time[next];
            }
        }
    }

    /// <summary>
    /// A pet as the menus show it; its terms are a runner's without strength and item time.
    /// </summary>
    public class SBRunDataPet : SBRunDataCharacter
    {
    }

    /// <summary>
    /// The player's runners and pets in the runner's game info, every one of the tables listed.
    /// </summary>
    public class SBRunCharacters
    {
        RunInfo.Game game;

        public SBRunCharacters(RunInfo.Game game)
        {
            this.game = game;
        }

        static T Make<T>(RunPetInfoData row, RunInfo.Unit[] owned) where T : SBRunDataCharacter, new()
        {
            var data = new T();
            // A null owned list leaves every row unowned; otherwise the first unit whose id equals
            // the row index is used.
            data.Set(row, owned == null ? null : owned.FirstOrDefault(unit => unit.id == row.index));
            return data;
        }

        List<SBRunDataCharacter> Characters()
        {
            return GameDataTableDic.GetTable<RunCharacterInfoDataTable>().array.Select(row => Make<SBRunDataCharacter>(row, game.character_list)).ToList();
        }

        List<SBRunDataPet> Pets()
        {
            return GameDataTableDic.GetTable<RunPetInfoDataTable>().array.Select(row => Make<SBRunDataPet>(row, game.pet_list)).ToList();
        }

        public SBRunDataCharacter GetEquipCharacter(CharacterEquip slot)
        {
            return Characters().FirstOrDefault(character => character.equip == slot);
        }

        public SBRunDataPet GetEquipPet(CharacterEquip slot)
        {
            return Pets().FirstOrDefault(pet => pet.equip == slot);
        }

        /// <summary>
        /// Sort 0 is by grade, 1 by level (both highest first), 2 by name; owned ones first.
        /// </summary>
        static List<T> Sort<T>(List<T> list, int sortIdx) where T : SBRunDataCharacter
        {
            // Owned entries come first because true sorts before false when descending. sortIdx 0
            // or 1 orders by grade or level, highest first, and any other value orders by name; id
            // breaks any remaining ties.
            var owned = list.OrderByDescending(data => data.isRetained);
            var sorted = sortIdx == 0 ? owned.ThenByDescending(data => data.grade) : sortIdx == 1 ? owned.ThenByDescending(data => data.level) : owned.ThenBy(data => data.name);
            return sorted.ThenBy(data => data.id).ToList();
        }

        public List<SBRunDataCharacter> GetSortedCharacterList(int sortIdx)
        {
            return Sort(Characters(), sortIdx);
        }

        public List<SBRunDataPet> GetSortedPetList(int sortIdx)
        {
            return Sort(Pets(), sortIdx);
        }
    }
}
