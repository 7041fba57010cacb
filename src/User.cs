/*
 * Process-wide serializable store of the player's profile, currencies, home timers, current quest,
 * game-creation flags, exchange balances, popup store entries and special-offer shop. SetUser and
 * SetHomeInfo fill the lazy Instance, and each calls the narrower setters only for sub-objects
 * that are present. SetReward adjusts balances in place. Server times arrive as numbers and are
 * turned into DateTimes by ServerTime.Instance.GetUTCTime. DestroyInstance drops the instance, so
 * the next Instance access builds a fresh, empty User.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class User {
    public string countryCode = string.Empty;
    public bool isRefuseMsg;
    public DateTime lastLoginTime;
    public string mcc = string.Empty;
    public string nickname = string.Empty;
    public int nicknameChangingCount;

    public int coin;
    public int diamond;
    public int key;

    public DateTime lastAccessTime;
    public DateTime dailyRewardExpireTime;
    public DateTime garySearchTime;

    public Quest questInfo;

    public bool isCreatedRun = false;
    public bool isCreatedPop = false;
    public bool isCreatedTsum = false;

    public List<Exchange> exchanges = new List<Exchange>();
    public List<CommonInfo.HomePopupStoreInfo> homePopupStoreInfoList = new List<CommonInfo.HomePopupStoreInfo>();

    public SpecialOfferShopData m_specialOfferShopData = null;

    #region Singleton

    private static User instance;

    private User()
    { }

    public static User Instance
    {
        // Created on first access. The private constructor keeps other classes from building a
        // User with new.
        get { return instance ?? (instance = new User()); }
    }

    public static bool HasInstance
    {
        get { return instance == null ? false : true; }
    }

    public static void DestroyInstance()
    {
        if (instance != null)
        {
            instance = null;
        }
    }
    #endregion

    /// <summary>
    /// Null sections of the packet are skipped, so the matching fields keep their earlier values
    /// rather than being reset.
    /// </summary>
    public void SetUser(NexusResPacket.GetUser user)
    {
        if (user == null)
            return;

        if (user.user_property != null)
            SetUserPropertyInfo(user.user_property);

        if (user.user_game_property != null)
            SetUserGameProperty(user.user_game_property);

        if (user.created_game != null)
            SetCreatedGameInfo(user.created_game);
    }

    public void SetUserPropertyInfo(NexusInfo.UserPropertyInfo userPropertyInfo)
    {
        countryCode = userPropertyInfo.country_code;
        isRefuseMsg = userPropertyInfo.is_refuse_push_msg;
        mcc = userPropertyInfo.mcc;
        // last_login_time is converted to double and passed to ServerTime to become a UTC
        // DateTime; the other fields are copied as they are.
        lastLoginTime = ServerTime.Instance.GetUTCTime(Convert.ToDouble(userPropertyInfo.last_login_time));
    }

    public void SetUserGameProperty(NexusInfo.UserGamePropertyInfo userGameProperty)
    {
        nickname = userGameProperty.nickname;
        nicknameChangingCount = (int)userGameProperty.change_nickname_count;
        coin = Convert.ToInt32(userGameProperty.coin);
        // Free and cash diamonds are summed into one balance before the Int32 conversion; for
        // example, 30 free plus 120 cash gives 150. Convert.ToInt32 throws OverflowException when
        // the value is outside int range.
        diamond = Convert.ToInt32(userGameProperty.free_diamond + userGameProperty.cash_diamond);
    }

    public void SetCreatedGameInfo(CommonInfo.CreatedGameInfo createdGameInfo)
    {
        isCreatedRun = createdGameInfo.is_create_run;
        isCreatedPop = createdGameInfo.is_create_pop;
        isCreatedTsum = createdGameInfo.is_create_tsum;
    }

    /// <summary>
    /// Applies each reward in array order through the single-reward overload.
    /// </summary>
    public void SetReward(CommonInfo.RewardCommonInfo[] rewardList)
    {
        for (int i = 0; i < rewardList.Length; i++)
        {
            SetReward(rewardList[i]);
        }
    }

    public void SetReward(CommonInfo.RewardCommonInfo reward)
    {
        // Both diamond kinds add to the one combined diamond field, matching the sum built in
        // SetUserGameProperty. Reward types not listed here leave every balance unchanged.
        switch (reward.type)
        {
            case CommonType.REWARD_TYPE.free_diamond:
                diamond += (int)reward.value;
                break;
            case CommonType.REWARD_TYPE.cash_diamond:
                diamond += (int)reward.value;
                break;
            case CommonType.REWARD_TYPE.coin:
                coin += (int)reward.value;
                break;
            case CommonType.REWARD_TYPE.key:
                key += (int)reward.value;
                break;
        }
    }

    public void SetHomeInfo(NexusResPacket.GetHomeInfo homeInfo)
    {
        if (homeInfo == null) return;

        if (homeInfo.game_info != null) SetGameInfo(homeInfo.game_info);
    }

    public void SetGameInfo(NexusInfo.GameInfo gameInfo)
    {
        if (gameInfo == null) return;

        if (gameInfo.home_property != null) SetHomePropertyInfo(gameInfo.home_property);

        if (gameInfo.quest != null) SetQuestInfo(gameInfo.quest);
    }

    public void SetHomePropertyInfo(NexusInfo.HomePropertyInfo homePropertyInfo)
    {
        // key is overwritten with the server value here, whereas SetReward only adds to it.
        key = Convert.ToInt32(homePropertyInfo.key);

        dailyRewardExpireTime = ServerTime.Instance.GetUTCTime(Convert.ToDouble(homePropertyInfo.daily_reward_expire_time));
        garySearchTime = ServerTime.Instance.GetUTCTime(Convert.ToDouble(homePropertyInfo.gary_search_time));
        lastAccessTime = ServerTime.Instance.GetUTCTime(Convert.ToDouble(homePropertyInfo.last_access_time));
    }
    
    public void SetQuestInfo(NexusInfo.QuestInfo questInfo)
    {
        if (questInfo == null) return;

        // A new Quest replaces any previous one. Its reference row is looked up by id through
        // DataClient, and then state and expiry are filled in.
        this.questInfo = new Quest(DataClient.GetQuestReferenceData(questInfo.id));
        this.questInfo.state = questInfo.state;
        this.questInfo.expireTime = ServerTime.Instance.GetUTCTime(Convert.ToDouble(questInfo.expire_time));
    }

    /// <summary>
    /// A null or empty id leaves the stored AttendanceID as it was.
    /// </summary>
    public void SetAttendanceInfos(string id)
    {
        if (string.IsNullOrEmpty(id) == false)
            PlayerPrefs.SetString("AttendanceID", id);
    }
	
    public void SetAttendanceInfos(NexusInfo.AttendanceTableGroupInfo info)
	{
		if( info != null )
			NexusPlayerPrefs.SetObject<NexusInfo.AttendanceTableGroupInfo>("AttendanceInfo", info);
	}


    /// <summary>
    /// A null array keeps the current list. Otherwise the list is cleared and refilled in array
    /// order, so an empty array empties it.
    /// </summary>
    public void SetHomePopupStoreInfo(CommonInfo.HomePopupStoreInfo[] infos)
    {
        if (infos != null)
        {
            homePopupStoreInfoList.Clear();
            
            foreach(CommonInfo.HomePopupStoreInfo info in infos)
            {
                homePopupStoreInfoList.Add(info);
            }
        }
    }

    /// <summary>
    /// Linear search by common_shop_id that returns the first match, or null when none matches.
    /// </summary>
    public CommonInfo.HomePopupStoreInfo GetHomePopupStoreInfo(string id)
    {
        for (int i = 0; i < homePopupStoreInfoList.Count; ++i)
        {
            if (id == homePopupStoreInfoList[i].common_shop_id)
            {
                return homePopupStoreInfoList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// True when the balance covers the amount, including an exact match; for example, coin 500
    /// passes CompareCoin(500) but fails CompareCoin(501).
    /// </summary>
    public bool CompareCoin(int coin)
    {
        if (this.coin >= coin)
            return true;
        else
            return false;
    }
	
    public bool CompareDiamond(int diamond)
    {
        if (this.diamond >= diamond)
            return true;
        else
            return false;
    }

    #region 교환소
    /// <summary>
    /// Merges server balances by game type. An existing Exchange for a type is updated; otherwise a
    /// new one is appended. This keeps one entry per type for entries added through this method,
    /// even if infos repeats a type.
    /// </summary>
    public void SetUserExchangeInfos(NexusInfo.UserExchangeInfo[] infos)
    {
        for (int i = 0; i < infos.Length; i++)
        {
            Exchange exchange = GetExchange(infos[i].game_type);
            if (exchange == null)
            {
                exchange = new Exchange(infos[i].game_type);
                exchanges.Add(exchange);
            }
            SetExchange(infos[i], exchange);
        }
    }

    public Exchange GetExchange(CommonType.GAME_NAME game_type)
    {
        for (int i = 0; i < exchanges.Count; i++)
        {
            if (exchanges[i].gameType == game_type)
                return exchanges[i];
        }

        return null;
    }

    /// <summary>
    /// Copies only game_coin; gameType stays as it was set when the Exchange was created.
    /// </summary>
    Exchange SetExchange(NexusInfo.UserExchangeInfo info, Exchange exchange)
    {
        exchange.game_coin = info.game_coin;
        return exchange;
    }
    #endregion

    #region 스페셜 오퍼 상점 ( 신규 유저 상점 )
    /// <summary>
    /// Rebuilds the special-offer shop from scratch. m_specialOfferShopData is nulled first and
    /// assigned only after both loops finish. ResetCommonItemTable is then called on
    /// CommonShopManager once the new data is in place.
    /// </summary>
    public void SetSpecialOfferShopData(CommonResPacket.CommonStoreShopData data)
    {
        m_specialOfferShopData = null;
        
        SpecialOfferShopData specialOfferShopData = new SpecialOfferShopData();

        int specialOfferShopDataLength = data.new_shop.Length;

        // 신규 유저 상품 구매 횟수 체크하여 구매 가능 상점 리턴.
        for (int i=0; i < specialOfferShopDataLength; ++i)
        {
            if (data.new_shop[i].buy_count <= 0) continue;              // 최대 구매 가능 횟수가 남아 있지 않으면 skip.
            
            SpecialOfferData specialdata = new SpecialOfferData();
            specialdata.id = data.new_shop[i].id;
            specialdata.packageName = data.new_shop[i].package_name;
            specialdata.dec = data.new_shop[i].description;
            specialdata.iap_product_id = data.new_shop[i].iap_product_id;
            specialdata.buyCount = (int)data.new_shop[i].buy_count;
            specialdata.discount_rate = (int)data.new_shop[i].discount_rate;
            
            // reward_id and reward_value are read at the same index j as reward_type, so all three
            // arrays are expected to line up position by position.
            int specialOfferShopItemLength = data.new_shop[i].reward_type.Length;
            
            // 패키지 보상 리스트.
            for (int j = 0; j < specialOfferShopItemLength; ++j)
            {
                // 보상 유효성 체크.
                if (data.new_shop[i].reward_type[j].Equals("none") == false)
                {
                    SpecialOfferItem item = new SpecialOfferItem();

                    item.id = data.new_shop[i].reward_id[j];
                    item.rewardType = data.new_shop[i].reward_type[j];
                    item.amount = (int)data.new_shop[i].reward_value[j];
                    
                    // Bonus flags exist only for reward positions 1 and 2. Position 0 is never a
                    // bonus, and positions past 2 keep whatever bonus a new SpecialOfferItem
                    // starts with. Positions are counted before "none" entries are dropped.
                    if (j == 0)
                    {
                        item.bonus = 0;
                    }
                    else if (j == 1)
                    {
                        item.bonus = (int)data.new_shop[i].is_bonus_position_1;
                    }
                    else if (j == 2)
                    {
                        item.bonus = (int)data.new_shop[i].is_bonus_position_2;
                    }
                    
                    specialdata.AddItem(item);
                }
            }

            specialOfferShopData.AddSpecialOfferData(specialdata);
        }

        // 증정형 상점 데이터 세팅.
        int shopDataLength = data.append_shop.Length;
        
        for (int i = 0; i < shopDataLength; ++i)
        {
            CommonShopItemData itemData = new CommonShopItemData();

            itemData.index = data.append_shop[i].id;
            itemData.group = data.append_shop[i].group;
            itemData.format = data.append_shop[i].format;
            itemData.discount = (int)data.append_shop[i].discount;
            itemData.bonus_count = (int)data.append_shop[i].bonus_count;
            itemData.bonus_count2 = (int)data.append_shop[i].bonus_count2;
            itemData.icon = data.append_shop[i].icon;
            itemData.iap_product_id = data.append_shop[i].iap_product_id;
            itemData.buy_count = (int)data.append_shop[i].buy_count;

            int shopPriceTypeLength = data.append_shop[i].price_type.Length;
            // Both arrays are sized from price_type's length, so each price_value pairs with the
            // price_type at the same index.
            itemData.price_type = new string[shopPriceTypeLength];
            itemData.price_value = new int[shopPriceTypeLength];

            // 상점 구매 수단.
            for (int j = 0; j < shopPriceTypeLength; ++j)
            {
                itemData.price_type[j] = data.append_shop[i].price_type[j];
                itemData.price_value[j] = (int)data.append_shop[i].price_value[j];
            }
            
            specialOfferShopData.AddCommonShopItemData(itemData);
        }
        
        m_specialOfferShopData = specialOfferShopData;

        NexusSingleton<CommonShopManager>.Instance.ResetCommonItemTable();
    }
    #endregion
}
