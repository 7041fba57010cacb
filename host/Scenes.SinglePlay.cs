// The offline play scene: NexusSinglePlay with the singletons it drives, the main menu's and
// the puzzle top menu's labels, a window manager for its alerts, and the server stand-in.
using UnityEngine;

public static partial class Scenes
{
    public static void SinglePlay()
    {
        StartHomeServer();
        var scene = Make("Scene");
        WindowManager(scene, true);
        Make<UIRoot>("UI Root", scene.transform).gameObject.SetActive(true);
        var mainMenu = Make<MainMenuUIController>("MainMenu", scene.transform);
        foreach (var label in new[] { "coin", "diamond", "key", "nickname" })
            Set(mainMenu, label + "Label", Child<UILabel>(mainMenu.gameObject, label));
        var topMenu = Make<SBPGameTopMenuGoodsManager>("TopMenu", scene.transform);
        Set(topMenu, "heartLabel", Child<UILabel>(topMenu.gameObject, "heart"));
        Set(topMenu, "coinLabel", Child<UILabel>(topMenu.gameObject, "coin"));
        var singletons = new[] { typeof(NexusSinglePlay), typeof(PxUser), typeof(PxData), typeof(SBPGameDataDefine), typeof(SBRunSystem) };
        foreach (var type in singletons)
            Make(type.Name, scene.transform, type).SetActive(true);
        Activate(mainMenu.gameObject, topMenu.gameObject, scene);
    }
}
