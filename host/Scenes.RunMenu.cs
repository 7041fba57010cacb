// The runner's character window: the UI system with its top menu bar, the window (its menu
// roots, the runner tab and the pet tab with their named widgets, lists and sort menus, the tab
// switch with a button per tab), a callback popup, and the server stand-in. The scene logs in,
// loads the user and the run game info, then opens the window, as the lobby does.
using System.Collections;
using SBRunGame;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The lobby's part: log in, load the user and the runner's game, open the window.</summary>
    public sealed class RunMenuLoader : MonoBehaviour
    {
        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine. Each request waits on the done flag,
        /// polled once per frame, so login, user load and run-info load happen strictly in that
        /// order before the window opens.
        /// </summary>
        IEnumerator Start()
        {
            // The flag is shared by all three callbacks, so it is cleared before each request.
            bool done = false;
            // The login callback sets done whatever the result, so the sequence goes on even after
            // a failed login.
            NexusHomeServer.Instance.RequestLoginForGuest("guest-run", result => done = true);
            while (!done) yield return null;
            done = false;
            // The success callback stores the user; the failure callback only ends the wait,
            // leaving User unchanged.
            NexusHomeServer.Instance.RequestGetUser((user, result) => { User.Instance.SetUser(user); done = true; }, () => done = true);
            while (!done) yield return null;
            done = false;
            // On success, the run game data is converted into the SBRunSystem singleton before the
            // window is shown.
            NexusHomeServer.Instance.RequestGetRunInfo(game => { NexusSingleton<SBRunSystem>.Instance.ConvertGameData(game); done = true; }, () => done = true);
            while (!done) yield return null;
            // The name matches the CharacterWindow object that RunCharacterWindow builds.
            NexusSingleton<SBRunUISystem>.Instance.ShowPopupUI("CharacterWindow", true, null);
        }

        /// <summary>A custom popup whose "btnYes" calls Answer("yes") and "btnNo" Answer("no").</summary>
        public void ShowCustomPopup()
        {
            // A Custom-type popup. The btnYes and btnNo entries map those button names to
            // delegates that call Answer on this loader with "yes" or "no".
            var param = new WinInitParameter("popup", new SBRunPopupArg("Title", "Message", RunPopUPType.Custom));
            param["btnYes"] = new SBRunPopupEventDelegate(this, "Answer", "yes");
            param["btnNo"] = new SBRunPopupEventDelegate(this, "Answer", "no");
            // Shown in the CallbackPopup object that RunCharacterWindow builds, which has btnYes
            // and btnNo buttons.
            NexusSingleton<SBRunUISystem>.Instance.ShowPopupUI("CallbackPopup", true, param);
        }

        public void Answer(string answer)
        {
            // For example, pressing btnNo appends "popup answered no" to the records.
            EngineLoop.Records.Add("popup answered " + answer);
        }
    }

    /// <summary>
    /// The tab must carry an SBRunCharacterTab, because its OnSelectPopupMenu is the target. The
    /// menu panel is passed as the delegate's first parameter, so the tab learns which menu
    /// changed.
    /// </summary>
    static void SortMenu(GameObject tab)
    {
        var menu = Child<SBRunMenuPanel>(tab, "menu");
        var del = new EventDelegate(tab.GetComponent<SBRunCharacterTab>(), "OnSelectPopupMenu");
        del.parameters[0].value = menu;
        menu.onChange.Add(del);
    }

    /// <summary>
    /// Builds the named widgets under depthPanel. The runner tab gets 13 labels and the pet tab 9;
    /// the runner alone has labelStrength, labelItemTime, labelStrengthLvUp and labelItemTimeLvUp.
    /// </summary>
    static void TabWidgets(GameObject tab, bool isRunner)
    {
        Child<UITexture>(tab, "previewTexture");
        Child<UIPanel>(tab, "tooltip");
        Child<Transform>(tab, "sprHidden");
        var panel = Child<SBRunGetNGUIComponent>(tab, "depthPanel").gameObject;
        string[] labels = isRunner
            ? new[] { "labelLVPrice", "labelName", "labelStrength", "labelScoreBonus", "labelItemTime", "labelExp", "labelLv", "labelStrengthLvUp", "labelScoreBonusLvUp", "labelItemTimeLvUp", "get_player_exp", "CardLabel", "btnBuyLabelPrice" }
            : new[] { "labelLVPrice", "labelName", "labelScoreBonus", "labelExp", "labelLv", "labelScoreBonusLvUp", "get_player_exp", "CardLabel", "btnBuyLabelPrice" };
        foreach (var name in labels)
            Child<UILabel>(panel, name);
        Child<UISlider>(panel, "sliderExp");
        foreach (var name in new[] { "btnSpAbility", "sprPriceType", "freeIcon", "sprLevelUp" })
            Child<Transform>(panel, name);
        // Both tabs get all three SetImg children, including Strength and ItemTime, even though
        // the pet tab has no labels for those stats.
        var images = Child<Transform>(panel, "SetImg").gameObject;
        foreach (var name in new[] { "Strength", "ScoreBonus", "ItemTime" })
            Child<Transform>(images, name);
        Child<UISprite>(panel, "btnBuySprPriceIcon");
        Child<UISprite>(panel, "abiltyIcon");
        var grid = Child<UIGrid>(panel, "gridGrade").gameObject;
        // Five grade stars, named star0 to star4.
        for (int i = 0; i < 5; ++i)
            Child<UISprite>(grid, "star" + i);
        Child<UIButton>(panel, "btnLevelUP");
        Child<UIButton>(panel, "btnBuy");
    }

    public static void RunCharacterWindow()
    {
        StartHomeServer();
        var scene = Make("RunMenu");
        Make<UIRoot>("UI Root", scene.transform).gameObject.SetActive(true);
        var ui = Make<SBRunUISystem>("RunUISystem", scene.transform);
        ui.topMenu = Child<SBRunPanelTopMenu>(ui.gameObject, "TopMenuBar");

        var window = Make<SBRunPanelWindowCharacter>("CharacterWindow", scene.transform);
        // Reset runs on the window before any of its children exist.
        window.Reset();
        Child<Transform>(window.gameObject, "topMenu");
        Child<Transform>(window.gameObject, "bottomMenu");
        Child<UILabel>(window.gameObject, "title").text = "$storage_equip";
        var runner = Child<SBRunUITabWndCharacter>(window.gameObject, "TabRunner");
        // The runner tab uses equip slot Slot1 and the pet tab PetSlot1.
        Set(runner, "teamType", CharacterEquip.Slot1);
        Child<SBRunUICharacterItemList>(runner.gameObject, "list");
        SortMenu(runner.gameObject);
        TabWidgets(runner.gameObject, true);
        var pet = Child<SBRunUITabWndPet>(window.gameObject, "TabPet");
        Set(pet, "teamType", CharacterEquip.PetSlot1);
        Child<SBRunUIPetItemList>(pet.gameObject, "list");
        SortMenu(pet.gameObject);
        TabWidgets(pet.gameObject, false);
        var tabs = Child<SBRunTabWnd>(window.gameObject, "tabs");
        // The array order sets each tab's index. Component.name is the GameObject name, so the
        // loop wires btnTabRunner to SelectTab(0) and btnTabPet to SelectTab(1).
        tabs.tabs = new SBRunCharacterTab[] { runner, pet };
        for (int i = 0; i < tabs.tabs.Length; ++i)
        {
            // A new delegate is made on each pass, so each button keeps its own index.
            var select = new EventDelegate(tabs, "SelectTab");
            select.parameters[0].value = i;
            Child<UIButton>(tabs.gameObject, "btn" + tabs.tabs[i].name).onClick.Add(select);
        }

        // The name matches the one ShowCustomPopup passes to ShowPopupUI.
        var popup = Make<SBRunNexusCallBackPopup>("CallbackPopup", scene.transform);
        popup.Reset();
        Child<UIButton>(popup.gameObject, "btnYes");
        Child<UIButton>(popup.gameObject, "btnNo");

        ui.gameObject.SetActive(true);
        // The lobby loader is made last, after the UI system is switched on. Its Start then logs
        // in and opens the window.
        Activate(Make<RunMenuLoader>("Lobby", scene.transform).gameObject, scene);
    }
}
