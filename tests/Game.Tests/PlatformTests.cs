/*
 * Drives the platform test scenes through their controllers' button handlers: Facebook friends and
 * requests, game service sign-in and reporting, the in-app store, and push and local
 * notifications. Results are read from scene UI objects and from the ordered text lines in
 * EngineLoop.Records. Each test loads its scene with the inherited Load and calls handlers in the
 * order a user would. It lets time pass with Frames or Seconds before it compares. Rows gathers
 * components under Canvas so friend and product rows can be read in hierarchy order.
 */
using System.Linq;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PlatformTests : SceneTest
{
    /// <summary>
    /// Returns every T on Canvas or its descendants in hierarchy order; GetComponentsInChildren
    /// without the inactive flag skips inactive objects, so hidden rows are not counted.
    /// </summary>
    static T[] Rows<T>() where T : Component
    {
        return GameObject.Find("Canvas").GetComponentsInChildren<T>().ToArray();
    }

    [Fact]
    public void FacebookListsFriendsAndSendsRequestsToTheCheckedOnes()
    {
        var controller = Load<FacebookTestSceneController>("FacebookTest");
        controller.OnConnectButtonClicked();
        Frames(3);
        // The friend handlers below rely on this connection having completed within the three
        // frames.
        Assert.True(NexusFacebook.Instance.IsConnected);

        controller.OnLoadFriendsInfoButtonClicked();
        Frames(3);
        Assert.Equal(new[] { "Ana Ruiz", "Ben Okafor" }, Rows<FacebookTestFriendUI>().Select(row => row.userInfo.Name));
        // Every RawImage under Canvas must carry a 128-pixel-wide texture, so each row's picture
        // is loaded by this point.
        Assert.All(Rows<RawImage>(), image => Assert.Equal(128, image.texture.width));

        controller.OnLoadInvitableFriendsInfoButtonClicked();
        Frames(3);
        var rows = Rows<FacebookTestFriendUI>();
        // Three rows rather than five shows the invitable list replaces the earlier friend rows
        // instead of adding to them.
        Assert.Equal(3, rows.Length);

        controller.OnSendGiftButtonClicked();
        // With no toggle checked yet, sending a gift records nothing.
        Assert.Empty(EngineLoop.Records);
        // Checking the first and third rows selects inv-1 and inv-3; the second row's id must not
        // appear in any request below.
        rows[0].GetComponentInChildren<Toggle>().isOn = true;
        rows[2].GetComponentInChildren<Toggle>().isOn = true;
        controller.OnSendGiftButtonClicked();
        controller.OnAskGiftButtonClicked();
        controller.OnAppInviteButtonClicked();
        // Request lines carry the kind, title, message and object id, plus the ids of checked rows
        // only; the invite line carries the app link. All three appear in call order.
        Assert.Equal(new[]
        {
            "facebook app request SEND \"하트 보내기\" \"하트를 받으세요\" object YOUR_FACEBOOK_APP_REQUEST_ID to [inv-1, inv-3]",
            "facebook app request ASKFOR \"하트 조르기\" \"하트 주세요\" object YOUR_FACEBOOK_APP_REQUEST_ID to [inv-1, inv-3]",
            "facebook app invite fb-standin:app-link",
        }, EngineLoop.Records);

        controller.OnDisconnectButtonClicked();
        Assert.False(NexusFacebook.Instance.IsConnected);
    }

    [Fact]
    public void GameServiceConnectsOnceAndReportsScoresAndProgress()
    {
        var controller = Load<GameServiceTestSceneController>("GameServiceTest");
        // The second click arrives before any frame passes, while IsConnecting is still true; the
        // single sign-in record below shows it starts no second connection.
        controller.OnClickConnectButton();
        controller.OnClickConnectButton();
        Assert.True(NexusGameService.Instance.IsConnecting);
        Frames(2);
        // A further click after two frames still adds no second sign-in line to the records.
        controller.OnClickConnectButton();
        Frames(2);
        Assert.True(NexusGameService.Instance.IsConnected);

        GameObject.Find("ScoreInput").GetComponent<InputField>().text = "1234";
        controller.OnClickSubmitScore();
        // Text that does not parse is submitted as a score of 0, as the third expected record
        // shows.
        GameObject.Find("ScoreInput").GetComponent<InputField>().text = "abc";
        controller.OnClickSubmitScore();
        GameObject.Find("PercentageInput").GetComponent<InputField>().text = "12.5";
        // Each click adds the 12.5 entered, so the two clicks report 12.5% and then 25%.
        controller.OnClickIncrementAchievement();
        controller.OnClickIncrementAchievement();
        controller.OnClickShowLeaderBoards();
        controller.OnClickShowAchievements();
        controller.OnClickDisconnectButton();

        Assert.Equal(new[]
        {
            "game service: signed in",
            "game service: score 1234 on leaderboard_high_score",
            "game service: score 0 on leaderboard_high_score",
            "game service: achievement achievement_runner at 12.5%",
            "game service: achievement achievement_runner at 25%",
            "game service: leaderboards shown",
            "game service: achievements shown",
        }, EngineLoop.Records);
        // Disconnect adds no record but clears IsConnected.
        Assert.False(NexusGameService.Instance.IsConnected);
    }

    /// <summary>
    /// Initializes twice with a frame between; the next test's three distinct rows show that a
    /// repeated initialize lists no product twice.
    /// </summary>
    static TestIAPProductUI[] InitializedStore()
    {
        var controller = Load<IAPTestSceneController>("IAPTest");
        controller.OnClickInitializeIAP();
        Frames(1);
        controller.OnClickInitializeIAP();
        Frames(1);
        return Rows<TestIAPProductUI>();
    }

    [Fact]
    public void StoreListsEachProductOnceAndDeclinesAnUnpaidPurchase()
    {
        var rows = InitializedStore();
        Assert.Equal(new[] { "coin_pack", "diamond_pack", "no_ads" }, rows.Select(row => row.product.id));
        Assert.All(rows, row => Assert.Equal("구매하기", row.purchaseButtonText.text));
        // Every row starts with the purchase label, and the first row's localized price is $0.99.
        Assert.Equal("$0.99", rows[0].product.localizedPriceString);

        // no_ads was never marked paid, so the purchase is declined and the product stays
        // available to purchase.
        rows[2].OnClickPurchase();
        Frames(1);
        Assert.Equal(new[] { "store: purchase of no_ads declined" }, EngineLoop.Records);
        Assert.True(rows[2].product.availableToPurchase);

        // A host step reaches no stand-in's test switch: marking the product paid fails, the store declines.
        EngineLoop.Quit();
        // Cleared so that the Contains check sees only lines produced by the entry-point run.
        EngineLoop.Records.Clear();
        // The argument list is the scene name followed by call and wait steps, each naming a
        // target and member; ProductRow#3 addresses the third row, matching rows[2] above.
        typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "IAPTest", "call", "Controller", "OnClickInitializeIAP", "wait", "0.1", "call", "UnityPurchasing.MarkPaidForTest", "no_ads", "call", "ProductRow#3", "OnClickPurchase" } });
        Assert.Contains("store: purchase of no_ads declined", EngineLoop.Records);
    }

    [Fact]
    public void APaidPurchaseCompletesAndTheRowsRelabel()
    {
        var rows = InitializedStore();
        UnityPurchasing.MarkPaidForTest("coin_pack");
        UnityPurchasing.MarkPaidForTest("no_ads");
        rows[0].OnClickPurchase();
        rows[2].OnClickPurchase();
        Frames(1);

        // After both paid purchases, coin_pack shows the purchase label again and stays
        // purchasable, while no_ads switches to the consume label, so the two products end in
        // different states.
        Assert.Equal("구매하기", rows[0].purchaseButtonText.text);
        Assert.True(rows[0].product.availableToPurchase);
        Assert.Equal("소비하기", rows[2].purchaseButtonText.text);
    }

    [Fact]
    public void PushShowsReadinessMessagesAndDueLocalNotifications()
    {
        Load<PushNotificationTestSceneController>("PushNotificationTest");
        var text = GameObject.Find("Message").GetComponent<Text>();
        Assert.Equal("Not Ready", text.text);
        Seconds(0.6f);
        // The text reads Not Ready at load and Ready by 0.6 seconds, so readiness arrives within
        // that window.
        Assert.Equal("Ready", text.text);

        FirebaseMessaging.Send(new FirebaseMessage { Notification = new FirebaseNotification { Title = "Hello", Body = "World" } });
        Frames(1);
        // Title and body are shown on two lines; the next send has no notification at all and
        // clears the text to empty.
        Assert.Equal("Title : Hello\nBody : World", text.text);
        FirebaseMessaging.Send(new FirebaseMessage());
        Frames(1);
        Assert.Equal("", text.text);

        var controller = GameObject.Find("Controller").GetComponent<PushNotificationTestSceneController>();
        controller.OnPushLocalMessage();
        // The local notification falls due between 9.5 and 10.1 seconds after scheduling and is
        // recorded once.
        Seconds(9.5f);
        Assert.Empty(EngineLoop.Records);
        Seconds(0.6f);
        Assert.Equal(new[] { "notification shown: Title! / Body!" }, EngineLoop.Records);

        controller.OnPushLocalMessage();
        // Cancelling right after scheduling drops the new notification, so after 11 seconds the
        // single record is still the earlier one.
        controller.OnCancelAllLocalMessage();
        Seconds(11f);
        Assert.Single(EngineLoop.Records);

        UnityEngine.Object.Destroy(controller.gameObject);
        Frames(1);
        FirebaseMessaging.Send(new FirebaseMessage { Notification = new FirebaseNotification { Title = "Gone", Body = "Scene" } });
        Frames(1);
        // After the controller's object is destroyed, a received message no longer changes the
        // text, which stays empty.
        Assert.Equal("", text.text);
    }
}
