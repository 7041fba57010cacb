/*
 * Exercises the data layer with a fresh data folder and a destroyed User singleton per test. It
 * covers table lookups in DataClient, caching in GameDataTableDic, User state built from response
 * packets, special offer filtering, and values saved through AutoLoginData and
 * SecurityPlayerPrefs. Restart is used to show which saved values outlive a restart and which
 * clears reach storage.
 */
using System;
using UnityEngine;
using Xunit;

public class DataTests : SceneTest
{
    public DataTests()
    {
        UseFreshDataFolder();
        User.DestroyInstance();
    }

    [Fact]
    public void DataClientFindsRowsFromTheTables()
    {
        Assert.Equal(-8f, DataClient.GetQuestReferenceData("quest_002").camera_position_x);
        Assert.Contains(DataClient.GetRandomCharacterVoiceByType("patrick"), new[] { "pt_hello", "pt_huh" });
        // A type with no voices is expected to give the text none rather than null, while lookups
        // with no match, such as Shell and gary_009, give null.
        Assert.Equal("none", DataClient.GetRandomCharacterVoiceByType("squid"));
        Assert.Equal("bad", DataClient.GetBanWordReferenceDataByWord("MyBadName").desc);
        Assert.Null(DataClient.GetBanWordReferenceDataByWord("Shell"));
        Assert.Equal("change_001", DataClient.GetNicknameChangeReferenceData().index);
        Assert.Equal("story_002", DataClient.GetStoryReferenceData("story_002").index);
        Assert.Equal(new[] { "reward_001", "reward_002" }, Array.ConvertAll(DataClient.GetHomeRewardReferences(), r => r.index));
        Assert.Null(DataClient.GetGaryPositionReferenceData("gary_009"));
        // The nickname is random, so it is drawn twenty times. The same name must come out every
        // time, so the names passed in are never chosen.
        for (int i = 0; i < 20; ++i)
        {
            Assert.Equal("Clawfish", DataClient.GetRandomNickname(new[] { "Jellyfish", "Seahorse" }, "eng"));
            Assert.Equal("해파리", DataClient.GetRandomNickname(new[] { "집게" }, "kor"));
        }
    }

    [Fact]
    public void TablesAreCachedOnceLoadedButAFailedLoadIsTriedAgain()
    {
        // The second fetch must return the very same instance, showing that the first load was
        // cached.
        var table = GameDataTableDic.GetTable<RunInitReferenceDataTable>();
        Assert.Equal(5, table.array[0].init_heart);
        Assert.Same(table, GameDataTableDic.GetTable<RunInitReferenceDataTable>());

        // The quest table is missing at first. After it is registered under DataTableAsset, the
        // next call finds it, so the failed load was not cached.
        Assert.Null(GameDataTableDic.GetTable<QuestReferenceDataTable>());
        Resources.Register("DataTableAsset/QuestReferenceDataTable", ScriptableObject.CreateInstance<QuestReferenceDataTable>());
        Assert.NotNull(GameDataTableDic.GetTable<QuestReferenceDataTable>());
    }

    [Fact]
    public void UserTakesItsStateFromThePackets()
    {
        var user = User.Instance;
        user.SetUser(new NexusResPacket.GetUser
        {
            user_game_property = new NexusInfo.UserGamePropertyInfo { nickname = "Bob", coin = 120, free_diamond = 3, cash_diamond = 4 },
        });
        Assert.Equal("Bob", user.nickname);
        // diamond sums free and cash diamonds: 3 + 4 = 7.
        Assert.Equal(7, user.diamond);

        user.SetReward(new[]
        {
            new CommonInfo.RewardCommonInfo { type = CommonType.REWARD_TYPE.coin, value = 30 },
            new CommonInfo.RewardCommonInfo { type = CommonType.REWARD_TYPE.cash_diamond, value = 2 },
            new CommonInfo.RewardCommonInfo { type = CommonType.REWARD_TYPE.key, value = 1 },
        });
        // Rewards add to the totals: coin 120 + 30 = 150 and diamond 7 + 2 = 9. Each compare is
        // true at the total and false one above it, and the key reward gives key 1.
        Assert.True(user.CompareCoin(150) && !user.CompareCoin(151));
        Assert.True(user.CompareDiamond(9) && !user.CompareDiamond(10));
        Assert.Equal(1, user.key);

        // Seconds since the Unix epoch by the server clock, so the quest's expire_time lies 60 s
        // ahead of it.
        long now = (long)(ServerTime.Instance.GetUTCTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        user.SetHomeInfo(new NexusResPacket.GetHomeInfo
        {
            game_info = new NexusInfo.GameInfo { quest = new NexusInfo.QuestInfo { id = "quest_001", state = NexusType.QUEST_STATE.progress, expire_time = now + 60 } },
        });
        // The camera position comes from the quest_001 reference row, not from the packet.
        Assert.Equal(new Vector2(12.5f, -4f), user.questInfo.cameraPosition);
        Assert.True(user.questInfo.remainTime > TimeSpan.FromSeconds(50));
        // Moving server time 120 s ahead puts expiry 60 s in the past, so remainTime turns
        // negative. The clock is then set back to the original time.
        ServerTime.Instance.SetUTCTime((int)now + 120);
        Assert.True(user.questInfo.remainTime < TimeSpan.Zero);
        ServerTime.Instance.SetUTCTime((int)now);

        user.SetUserExchangeInfos(new[] { new NexusInfo.UserExchangeInfo { game_type = CommonType.GAME_NAME.pop, game_coin = 5 } });
        user.SetUserExchangeInfos(new[] { new NexusInfo.UserExchangeInfo { game_type = CommonType.GAME_NAME.pop, game_coin = 500 } });
        // A second exchange info for the same game replaces the first rather than adding a row.
        Assert.Single(user.exchanges);
        Assert.Equal(500, user.GetExchange(CommonType.GAME_NAME.pop).game_coin);
    }

    [Fact]
    public void SpecialOffersKeepOffersWithPurchasesLeftAndFlagBonusesBySlot()
    {
        User.Instance.SetSpecialOfferShopData(new CommonResPacket.CommonStoreShopData
        {
            new_shop = new[]
            {
                new CommonInfo.CommonStoreShopTable { id = "n1", buy_count = 1, is_bonus_position_1 = 1, is_bonus_position_2 = 1,
                    reward_type = new[] { "coin", "none", "diamond" }, reward_id = new[] { "c", "x", "d" }, reward_value = new long[] { 100, 0, 5 } },
                new CommonInfo.CommonStoreShopTable { id = "n2", buy_count = 0, reward_type = new string[0] },
            },
            append_shop = new[] { new CommonInfo.CommonAppendShopTable { id = "a1", price_type = new[] { "diamond" }, price_value = new long[] { 30 } } },
        });

        var data = User.Instance.m_specialOfferShopData;
        // n2 has buy_count 0 and is dropped, leaving only n1.
        var offer = Assert.Single(data.specialOfferDatas);
        // The none reward is skipped, leaving c and d. Bonus flags follow the original slots: c
        // sits in slot 0, which has no flag, and d in slot 2, which is flagged by
        // is_bonus_position_2, giving 0 and 1.
        Assert.Equal(new[] { "c", "d" }, offer.items.ConvertAll(item => item.id));
        Assert.Equal(new[] { 0, 1 }, offer.items.ConvertAll(item => item.bonus));
        Assert.Equal(30, Assert.Single(data.commonShopItemDatas).price_value[0]);
    }

    [Fact]
    public void SavedDataSurvivesARestart()
    {
        AutoLoginData.Init();
        AutoLoginData.Instance.platformType = AutoLoginData.PlatformType.Guest;
        AutoLoginData.Instance.accountIdForPC = "pc-42";
        AutoLoginData.Save();
        SecurityPlayerPrefs.SetString("PopGameData", "<x/>");
        SecurityPlayerPrefs.SetInt("Count", 3);

        // The values must be read back after Restart. The Count key is absent from plain
        // PlayerPrefs, so SecurityPlayerPrefs does not store it under the plain key name.
        Restart();
        Assert.Equal("pc-42", AutoLoginData.Load().accountIdForPC);
        Assert.Equal("<x/>", SecurityPlayerPrefs.GetString("PopGameData", null));
        Assert.Equal(3, SecurityPlayerPrefs.GetInt("Count", 0));
        Assert.False(PlayerPrefs.HasKey("Count"));

        // Clearing and deleting must also persist: after another restart, Load returns null and
        // the int falls back to its default of 0.
        AutoLoginData.Clear();
        SecurityPlayerPrefs.DeleteKey("Count");
        Restart();
        Assert.Null(AutoLoginData.Load());
        Assert.Equal(0, SecurityPlayerPrefs.GetInt("Count", 0));
    }
}
