/*
 * Defines the Pop game data shapes used by the Pop packets: user property, items, characters,
 * stages, event timers, package state, friend and ranking rows, and the sync records sent with
 * PopReqPacket.SyncSinglePlay. All are plain serializable field holders with no logic, and every
 * time, count and score is a long.
 */
using System;

namespace PopInfo {
    [Serializable]
    public class Property {
        /// <summary>
        /// SyncInfo below carries the heart, coin and last_heart_recharge_time subset of these
        /// fields.
        /// </summary>
        public long last_access_time;
        public long create_time;
        public long heart;
        public long coin;
        public string equip_character_id;
        public long last_heart_recharge_time;
        public long expire_exchange_time;
    }

    [Serializable]
    public class Item {
        public string id;
        /// <summary>
        /// stack holds a long count for the item named by id; Item arrays are reused in the reward
        /// and sync classes below.
        /// </summary>
        public long stack;
    }

    [Serializable]
    public class Character {
        /// <summary>
        /// Holds both a string id and a numeric num_id for one character.
        /// </summary>
        public string id;
        public long num_id;
    }

    [Serializable]
    public class Stage {
        /// <summary>
        /// Stage and BonusStage have identical fields but are separate types, so a field added to
        /// one does not appear in the other.
        /// </summary>
        public string id;
        public long star;
        public long score;
        public long acquired_key;
        public long try_count;
    }

    [Serializable]
    public class BonusStage {
        public string id;
        public long star;
        public long score;
        public long acquired_key;
        public long try_count;
    }

    [Serializable]
    public class EventTime {
        /// <summary>
        /// Groups the two timer objects, GiftBox and FreeItemGacha, into one value.
        /// </summary>
        public GiftBox gift_box;
        public FreeItemGacha free_item_gacha;
    }

    [Serializable]
    public class GiftBox {
        public long turn;
        public long cooltime;
        public long daily_expire_time;
    }

    [Serializable]
    public class FreeItemGacha {
        public long expire_time;
    }

    [Serializable]
    public class RankingForHomeLobby : CommonInfo.FriendsRankCommonInfo {
        /// <summary>
        /// Adds level to the fields of CommonInfo.FriendsRankCommonInfo.
        /// </summary>
        public long level;
    }

    [Serializable]
    public class Tutorial {
        public string id;
        public CommonType.TUTORIAL_STATE state;
    }

    [Serializable]
    public class UpdateMissionInfo {
        public string mission_id;
        public long value;
    }

    [Serializable]
    public class TreasureBoxReward {
        public long diamond;
        public Item[] item_list;
    }

    [Serializable]
    public class BonusStageReward {
        public long diamond;
        public long pop_coin;
        public Item[] item_list;
    }

    [Serializable]
    public class Product {
        public string reward_type;
        public string reward_id;
        public long reward_value;
    }

    [Serializable]
    public class Product30DaysPackage {
        /// <summary>
        /// All the dates are long values, with remain_count next to them.
        /// </summary>
        public long purchase_date;
        public long receive_date;
        public long receive_next_date;
        public long ui_activation_start_date;
        public long ui_activation_end_date;
        public long remain_count;
    }

    [Serializable]
    public class ProductSuperPackage {
        public long purchase_date;
        public long ui_activation_start_date;
        public long ui_activation_end_date;
    }

    [Serializable]
    public class RandomFriends {
        public long cooltime;
    }

    [Serializable]
    public class FriendsInfo {
        /// <summary>
        /// StageRankingInfo below has these same fields minus stage_id and profile_icon.
        /// </summary>
        public string facebook_id;
        public string user_uuid;
        public string nickname;
        public string equip_character_id;
        public string stage_id;
        public long score;
        public string profile_icon;
    }

    [Serializable]
    public class StageRankingInfo {
        public string facebook_id;
        public string user_uuid;
        public string nickname;
        public string equip_character_id;
        public long score;
    }
    
    [Serializable]
    public class SyncInfo
    {
        public long heart;
        public long coin;
        public long last_heart_recharge_time;
        public Item[] item_list;
    }

    [Serializable]
    public class SyncList
    {
        /// <summary>
        /// One record holds the fields of several kinds of event together, mirroring the StartGame,
        /// ContinueGame, EndGame and BuyItem requests, with event_id beside them.
        /// </summary>
        public long event_id;
        public string stage_id;
        public string[] boost_item_id;
        public long continue_count;
        public long score;
        public long turn;
        public string item_id;
    }

    [Serializable]
    public class SyncTutorial
    {
        /// <summary>
        /// kind is a free string, not the TUTORIAL_STATE enum that Tutorial uses.
        /// </summary>
        public string tutorial_id;
        public string kind;
    }
}
