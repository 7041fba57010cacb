using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SinglePlayTests : SceneTest
{
    /// <summary>
    /// Each test gets an empty prefs folder and its own port before the scene starts, so no saved
    /// data or server is shared; the port must be registered before the load that starts the
    /// server.
    /// </summary>
    public SinglePlayTests()
    {
        UseFreshDataFolder();
        UseFreeServerPort();
        User.DestroyInstance();
        Load<Component>("SinglePlay");
    }

    static NexusSinglePlay SinglePlay
    {
        get { return NexusSinglePlay.Instance; }
    }

    /// <summary>
    /// Writes pop then run data through their converters and saves each; secondsLeft is stored as
    /// the heart recharge time of both.
    /// </summary>
    static void SaveGames(long popHearts, long runHearts, long secondsLeft)
    {
        PxUser.Instance.ConvertGameData(new PopInfo.Game
        {
            property = new PopInfo.Property { heart = popHearts, coin = 900, last_heart_recharge_time = secondsLeft },
            stage_list = new[] { new PopInfo.Stage() },
            item_list = new[] { new PopInfo.Item { id = "bomb", stack = 2 } },
        });
        SinglePlay.SavePopData();
        SBRunSystem.Instance.ConvertGameData(new RunInfo.Game
        {
            property = new RunInfo.Property { heart = runHearts, hamburger = 3, last_heart_recharge_time = secondsLeft },
            scenario_mode = new RunInfo.ScenarioMode { open_stage = 2 },
        });
        SinglePlay.SaveRunData();
    }

    /// <summary>A new process: the scene again over the same saved prefs, after the time away.</summary>
    static void ReloadAfter(int secondsAway)
    {
        // DateTime ticks are 100 ns, so this is the current time less secondsAway, stored as the
        // last heart time of both games.
        string then = (DateTime.Now.Ticks - TimeSpan.FromSeconds(secondsAway).Ticks).ToString();
        SinglePlay.SetData(NexusSinglePlay.DataKey.PopHeartTime, then);
        SinglePlay.SetData(NexusSinglePlay.DataKey.RunHeartTime, then);
        // Restart must come after Quit and before the load so the scene reads the prefs file
        // again.
        EngineLoop.Quit();
        Restart();
        Load<Component>("SinglePlay");
        SinglePlay.LoadPopGameData();
        SinglePlay.LoadRunGameData();
    }

    static void Login()
    {
        bool loggedIn = false;
        NexusHomeServer.Instance.RequestLoginForGuest("guest-7", result => loggedIn = true);
        FramesUntil(() => loggedIn);
    }

    static void QueueEvents()
    {
        SinglePlay.AddPopData(0, new PopReqPacket.StartGame { stage_id = "stage_1" }.XMLSerialize_ToString());
        SinglePlay.AddPopData(1, new PopReqPacket.EndGame { stage_id = "stage_1", score = 1200, turn = 7 }.XMLSerialize_ToString());
        SinglePlay.AddPopData(2, new PopReqPacket.FailedGame { stage_id = "stage_2" }.XMLSerialize_ToString());
        SinglePlay.AddPopData(3, new PopReqPacket.ContinueGame().XMLSerialize_ToString());
        SinglePlay.AddPopData(4, new PopReqPacket.UseItem { item_id = "bomb" }.XMLSerialize_ToString());
        SinglePlay.AddPopData(5, new PopReqPacket.StartTutorial { tutorial_id = "t1" }.XMLSerialize_ToString());
        SinglePlay.AddPopData(6, new PopReqPacket.EndTutorial { tutorial_id = "t1" }.XMLSerialize_ToString());
        SinglePlay.AddRunData(0, new RunReqPacket.StartScenarioModeWithBoostItem { stage_num = 2 }.XMLSerialize_ToString());
        SinglePlay.AddRunData(1, new RunInfo.EndScenarioModeResultInfo { stage_id = 2, is_clear = true, score = 5000 }.XMLSerialize_ToString());
        SinglePlay.AddRunData(2, new RunReqPacket.RelayScenarioMode { id = "relay" }.XMLSerialize_ToString());
    }

    static string[] Received()
    {
        // Keeps only the action name, the text before the first space of each logged request.
        return Scenes.HomeServer.Received.Select(r => r.Split(' ')[0]).ToArray();
    }

    static string ReceivedBody(string action)
    {
        // Single also fails the test if the action was sent more than once or not at all.
        return Scenes.HomeServer.Received.Single(r => r.StartsWith(action + " "));
    }

    static void SyncFromSingleMode()
    {
        Assert.True(SinglePlay.StartSingleMode(CommonType.GAME_NAME.none));
        // Frames for 5.1 seconds, then waits in real time until single mode has ended and
        // run_get_run, the last request of the refresh, has arrived.
        Seconds(5.1f);
        FramesUntil(() => !SinglePlay.IsSinglePlayMode && Received().Contains("run_get_run"));
    }

    [Fact]
    public void SavedGamesComeBackWithTheHeartsRegainedWhileAway()
    {
        // With 100 seconds left on the next heart, 700 seconds away regain two hearts in each
        // game, clear the recharge time and leave coins and hamburgers alone.
        SaveGames(2, 2, 100);
        ReloadAfter(700);

        var pop = SBPGameDataDefine.Instance.PopGameInfo.property;
        Assert.Equal(new long[] { 4, 0, 900 }, new[] { pop.heart, pop.last_heart_recharge_time, pop.coin });
        var run = NexusHomeServer.Instance.RunGameInfo.property;
        Assert.Equal(new long[] { 4, 0, 3 }, new[] { run.heart, run.last_heart_recharge_time, run.hamburger });
        // The run data held by the server client and the converter's result must be the same
        // object.
        Assert.Same(NexusHomeServer.Instance.RunGameInfo, SBRunSystem.Instance.ConvertGameData());
    }

    [Fact]
    public void HeartsStopAtTheCap()
    {
        // Four hearts and 2000 seconds away stop at five; at five the recharge time is cleared
        // even with no time away.
        SaveGames(4, 4, 100);
        ReloadAfter(2000);
        Assert.Equal(new long[] { 5, 0 }, new[] { SBPGameDataDefine.Instance.PopGameInfo.property.heart, SBPGameDataDefine.Instance.PopGameInfo.property.last_heart_recharge_time });
        Assert.Equal(5, NexusHomeServer.Instance.RunGameInfo.property.heart);

        SaveGames(5, 5, 100);
        ReloadAfter(0);
        Assert.Equal(0, SBPGameDataDefine.Instance.PopGameInfo.property.last_heart_recharge_time);
        Assert.Equal(0, NexusHomeServer.Instance.RunGameInfo.property.last_heart_recharge_time);
    }

    [Fact]
    public void SingleModeNeedsSavedProgressAndWarnsOfTheMissingConnection()
    {
        Login();
        // Logged in but with nothing saved, single mode refuses to start, the login response is
        // null and the check reports false.
        Assert.False(SinglePlay.StartSingleMode(CommonType.GAME_NAME.none));
        Assert.Null(NexusHomeServer.Instance.LoginResponseData);
        Assert.False(SinglePlay.CheckSinglePlay());

        SaveGames(3, 3, 100);
        // With saved games it starts and shows the connection warning box.
        Assert.True(SinglePlay.StartSingleMode(CommonType.GAME_NAME.pop));
        Assert.True(SinglePlay.CheckSinglePlay());
        var box = UnityEngine.Object.FindObjectOfType<NexusNguiMessageBox>();
        Assert.Equal("Connect to the network to play on.", box.Description);
    }

    [Fact]
    public void BackOnlineTheQueuedEventsGoUpAndTheGameIsRefreshed()
    {
        Login();
        SaveGames(3, 4, 100);
        QueueEvents();
        SyncFromSingleMode();

        // The order runs from login through both sync uploads to the refresh of home, user, shop
        // and both games.
        Assert.Equal(new[] { "login", "lookup", "update_device", "current_time", "pop_sync_single_play", "run_sync_single_play", "get_home_info", "get_user", "common_store_shop_data", "pop_get_game_info", "run_get_run" }, Received());
        string pop = ReceivedBody("pop_sync_single_play");
        // The queued pop entries go up with these event ids in this order, and the two tutorial
        // entries appear as a start and an end of t1.
        Assert.Equal(new[] { 1, 3, 4, 2, 5 }, System.Text.RegularExpressions.Regex.Matches(pop, "\"event_id\":(\\d)").Select(m => int.Parse(m.Groups[1].Value)));
        Assert.Contains("{\"tutorial_id\":\"t1\",\"kind\":\"start\"},{\"tutorial_id\":\"t1\",\"kind\":\"end\"}", pop);
        Assert.Equal(new[] { 1, 3, 2 }, System.Text.RegularExpressions.Regex.Matches(ReceivedBody("run_sync_single_play"), "\"event_id\":(\\d)").Select(m => int.Parse(m.Groups[1].Value)));
        Assert.Equal("Guest1", GameObject.Find("nickname").GetComponent<UILabel>().text);
        // Both queue counts are back to 0 once the upload succeeds.
        Assert.Equal(0, SecurityPlayerPrefs.GetInt("PopDataCnt", -1));
        Assert.Equal(0, SecurityPlayerPrefs.GetInt("RunDataCnt", -1));
    }

    [Fact]
    public void MainSyncUploadsOnlyTheQueuesThenCallsBack()
    {
        Login();
        SaveGames(3, 4, 100);
        SyncFromSingleMode();
        int calls = 0;
        // With empty queues MainSync calls back at once, before any frame runs; with one pop entry
        // only that upload is sent and the callback waits for its answer.
        SinglePlay.MainSync(() => calls++);
        Assert.Equal(1, calls);

        int sent = Scenes.HomeServer.Received.Count;
        SinglePlay.AddPopData(0, new PopReqPacket.StartGame { stage_id = "stage_3" }.XMLSerialize_ToString());
        SinglePlay.MainSync(() => calls++);
        FramesUntil(() => calls == 2);
        Assert.Equal(new[] { "pop_sync_single_play" }, Received().Skip(sent));
    }

    [Fact]
    public void EntriesOfAnUnknownKindAreDropped()
    {
        Login();
        SaveGames(3, 4, 100);
        SinglePlay.AddPopData(0, new PopReqPacket.StartGame { stage_id = "stage_1" }.XMLSerialize_ToString());
        // Overwrites the first character of the stored entry, so only the second entry, event id
        // 5, goes up.
        SecurityPlayerPrefs.SetString("PopGameData_0", "x" + SecurityPlayerPrefs.GetString("PopGameData_0", null).Substring(1));
        SinglePlay.AddPopData(4, new PopReqPacket.UseItem { item_id = "bomb" }.XMLSerialize_ToString());
        SyncFromSingleMode();

        Assert.Equal(new[] { 5 }, System.Text.RegularExpressions.Regex.Matches(ReceivedBody("pop_sync_single_play"), "\"event_id\":(\\d)").Select(m => int.Parse(m.Groups[1].Value)));
    }

    [Fact]
    public void OneSavedGameIsEnoughToSync()
    {
        Login();
        // Only pop data is saved, with no run data, and the sync still completes and empties the
        // pop queue.
        PxUser.Instance.ConvertGameData(new PopInfo.Game { property = new PopInfo.Property(), stage_list = new[] { new PopInfo.Stage() }, item_list = new PopInfo.Item[0] });
        SinglePlay.SavePopData();
        SinglePlay.AddPopData(0, new PopReqPacket.StartGame { stage_id = "stage_1" }.XMLSerialize_ToString());
        SyncFromSingleMode();
        Assert.Equal(0, SecurityPlayerPrefs.GetInt("PopDataCnt", -1));
    }

    [Fact]
    public void TheServerBackAfterAFailedSyncSyncsOnce()
    {
        Login();
        SaveGames(3, 4, 100);
        QueueEvents();
        // Stopped before single mode starts, so the first sync fails; restarted after 7 seconds,
        // the retried sync must send update_device only once.
        Scenes.StopHomeServer();
        Assert.True(SinglePlay.StartSingleMode(CommonType.GAME_NAME.none));
        Seconds(7f);

        Scenes.StartHomeServer();
        FramesUntil(() => !SinglePlay.IsSinglePlayMode && Received().Contains("run_get_run"));
        Assert.Equal(1, Received().Count(r => r == "update_device"));
    }

    [Fact]
    public void OpenContentsStoresItsMarkerOnce()
    {
        // A second open of the same content adds no new entry.
        SinglePlay.OpenContents(NexusSinglePlay.DataKey.OpenHome);
        SinglePlay.OpenContents(NexusSinglePlay.DataKey.OpenHome);
        Assert.Equal(1, SecurityPlayerPrefs.GetInt("PlayDataCnt", 0));
        Assert.Equal("1", SinglePlay.GetData(NexusSinglePlay.DataKey.OpenHome));
    }

    [Fact]
    public void AValueSetBackToItsFirstIsStoredAgain()
    {
        // The last write wins even when it equals an earlier value.
        SinglePlay.SetData(NexusSinglePlay.DataKey.PopHeartTime, "100");
        SinglePlay.SetData(NexusSinglePlay.DataKey.PopHeartTime, "200");
        SinglePlay.SetData(NexusSinglePlay.DataKey.PopHeartTime, "100");
        Assert.Equal("100", SinglePlay.GetData(NexusSinglePlay.DataKey.PopHeartTime));
    }

    [Fact]
    public void WithTheServerDownTheSyncKeepsTheQueueAndStopsAfterFiveAttempts()
    {
        Login();
        SaveGames(3, 4, 100);
        QueueEvents();
        Scenes.StopHomeServer();
        Assert.True(SinglePlay.StartSingleMode(CommonType.GAME_NAME.none));
        // _syncRetryCnt is private, so reflection reads it; after five retries, 30 more seconds
        // must bring no sixth retry, no message box and no lost entries.
        var retries = typeof(NexusSinglePlay).GetField("_syncRetryCnt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        FramesUntil(() => (int)retries.GetValue(SinglePlay) == 5 && SinglePlay.CheckNetworkNow());
        Seconds(30f);

        Assert.True(SinglePlay.IsSinglePlayMode);
        Assert.Null(UnityEngine.Object.FindObjectOfType<NexusNguiMessageBox>());
        Assert.Equal(7, SecurityPlayerPrefs.GetInt("PopDataCnt", 0));
        Assert.Equal(5, (int)retries.GetValue(SinglePlay));
        int calls = 0;
        // With the sync given up, MainSync calls back at once, before any frame.
        SinglePlay.MainSync(() => calls++);
        Assert.Equal(1, calls);
    }
}
