// The platform service scenes: Facebook, the game service, the store and push notifications,
// each with its test controller over the SDK stand-ins.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void FacebookTest()
    {
        var scene = Make("Canvas");
        // The Facebook component is built under the canvas and gets its appLinkUrl before its own
        // object is switched on. The controller made below receives no reference to it.
        var facebook = Make<NexusFacebook>("Facebook", scene.transform);
        Set(facebook, "appLinkUrl", "fb-standin:app-link");
        facebook.gameObject.SetActive(true);
        var friends = Child<RectTransform>(scene, "Friends");
        // The friend row is a prefab kept under the inactive holder, so its FacebookTestFriendUI
        // stays asleep. Because the row has a RectTransform, Child also gives its Toggle, Picture
        // and Name children RectTransforms.
        var row = Prefab("FriendRow", typeof(RectTransform), typeof(FacebookTestFriendUI));
        var friendUI = row.GetComponent<FacebookTestFriendUI>();
        Set(friendUI, "toggle", Child<Toggle>(row, "Toggle"));
        Set(friendUI, "profileImage", Child<RawImage>(row, "Picture"));
        Set(friendUI, "userName", Child<Text>(row, "Name"));
        var controller = Make<FacebookTestSceneController>("Controller", scene.transform);
        // The controller receives the row as friendUIPrefab and the canvas's Friends RectTransform
        // as friendsRoot.
        Set(controller, "friendUIPrefab", row);
        Set(controller, "friendsRoot", friends);
        Activate(controller.gameObject, scene);
    }

    public static void GameServiceTest()
    {
        var scene = Make("Canvas");
        var controller = Make<GameServiceTestSceneController>("Controller", scene.transform);
        // The leaderboard and achievement IDs are fixed strings, and the score and percentage
        // fields are InputFields directly under the canvas.
        Set(controller, "basicLeaderBoardId", "leaderboard_high_score");
        Set(controller, "basicAchievementId", "achievement_runner");
        Set(controller, "scoreInputField", Child<InputField>(scene, "ScoreInput"));
        Set(controller, "percentageInputField", Child<InputField>(scene, "PercentageInput"));
        Activate(controller.gameObject, scene);
    }

    public static void IAPTest()
    {
        // Of these four scenes, only the store scene starts the home server. StartHomeServer
        // returns at once if a server is already running.
        StartHomeServer();
        var scene = Make("Canvas");
        var row = Prefab("ProductRow", typeof(RectTransform), typeof(TestIAPProductUI));
        var productUI = row.GetComponent<TestIAPProductUI>();
        productUI.titleText = Child<Text>(row, "Title");
        // purchaseButtonText is the Label two levels down, under the row's PurchaseButton, not a
        // direct child of the row.
        productUI.purchaseButtonText = Child<Text>(Child<Button>(row, "PurchaseButton").gameObject, "Label");
        var controller = Make<IAPTestSceneController>("Controller", scene.transform);
        // The item table is loaded from the resources path Table/TestIAPItemDataTable.
        Set(controller, "iapTable", Resources.Load<TestIAPItemDataTable>("Table/TestIAPItemDataTable"));
        Set(controller, "iapProductLayoutGroup", Child<LayoutGroup>(scene, "Products"));
        Set(controller, "iapProductUIPrefab", row);
        Activate(controller.gameObject, scene);
    }

    public static void PushNotificationTest()
    {
        var scene = Make("Canvas");
        var controller = Make<PushNotificationTestSceneController>("Controller", scene.transform);
        Set(controller, "messageText", Child<Text>(scene, "Message"));
        Activate(controller.gameObject, scene);
    }
}
