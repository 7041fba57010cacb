/*
 * Opens the run game's character window with a fresh data folder, a free server port and a
 * recreated User. Tests then check tab contents, sorting, server-backed level-ups and purchases,
 * popups and their callbacks, Escape handling, and delayed calls on windows. The constructor does
 * this setup for each test and steps frames until CharacterWindow exists, so every test starts
 * with the window shown. Label and Rows read NGUI labels by tab path. Listener records each
 * notification as message, popup and object, and Counter forwards Count to an assignable action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SBRunGame;
using UnityEngine;
using Xunit;

public class RunMenuTests : SceneTest
{
    /// <summary>
    /// Found once in the constructor, after the window has appeared.
    /// </summary>
    readonly SBRunPanelWindowCharacter window;

    public RunMenuTests()
    {
        // Setup precedes the scene load so the window reads starting values; for example, 1000
        // coins drop to 900 after one level-up priced at 100.
        UseFreshDataFolder();
        UseFreeServerPort();
        User.DestroyInstance();
        Load<Component>("RunCharacterWindow");
        FramesUntil(() => GameObject.Find("CharacterWindow") != null);
        window = GameObject.Find("CharacterWindow").GetComponent<SBRunPanelWindowCharacter>();
    }

    static string Label(string tab, string name)
    {
        // Reads the named UILabel through the tab's SBRunGetNGUIComponent lookup.
        return GameObject.Find(tab).GetComponent<SBRunGetNGUIComponent>().Get<UILabel>(name).text;
    }

    static string[] Rows(string tab)
    {
        // Row labels by object name, active ones only, in hierarchy order.
        return GameObject.Find(tab + "/list").GetComponentsInChildren<UILabel>().Select(label => label.name).ToArray();
    }

    /// <summary>
    /// Records three items per notification; val is cast to WinInitParameter, so any other value
    /// would throw before anything is added.
    /// </summary>
    class Listener : SBRunNexusNGUIWindow
    {
        public List<object> heard = new List<object>();
        public override void OnSubjectNotify(Enum notMsg, object val)
        {
            var parameter = (WinInitParameter)val;
            heard.Add(notMsg);
            heard.Add(parameter["popup"]);
            heard.Add(parameter["object"]);
        }
    }

    [Fact]
    public void OpeningTheWindowFillsTheTabsAndTheSortMenuReorders()
    {
        Assert.Equal("Equip", GameObject.Find("CharacterWindow/title").GetComponent<UILabel>().text);
        Assert.Equal("Cook", Label("TabRunner/depthPanel", "labelName"));
        Assert.Equal("Lv.1", Label("TabRunner/depthPanel", "labelLv"));
        // Current strength followed by the next level's gain in colored markup.
        Assert.Equal("10.0[FFFF00] + 2.0[-]", Label("TabRunner/depthPanel", "labelStrengthLvUp"));
        Assert.Equal("100", Label("TabRunner/depthPanel", "labelLVPrice"));
        Assert.Equal(new[] { "patrick", "spongebob", "sandy" }, Rows("TabRunner"));
        Assert.Equal("Shell", Label("TabPet/depthPanel", "labelName"));
        Assert.Equal(new[] { "pet_gary", "pet_rocky", "pet_snail" }, Rows("TabPet"));
        // While the window is open the top menu sits under topMenu. Only the selected tab's
        // preview exists, and clicking the pet tab swaps them.
        Assert.Equal("topMenu", NexusSingleton<SBRunUISystem>.Instance.topMenu.transform.parent.name);
        Assert.NotNull(GameObject.Find("Preview_TabRunner"));
        Assert.Null(GameObject.Find("Preview_TabPet"));
        Call(GameObject.Find("btnTabPet").GetComponent<UIButton>(), "OnClick");
        Assert.Null(GameObject.Find("Preview_TabRunner"));
        Assert.NotNull(GameObject.Find("Preview_TabPet"));

        GameObject.Find("TabRunner/menu").GetComponent<SBRunMenuPanel>().selected = 1;
        Frames(1);
        Assert.Equal(new[] { "patrick", "spongebob", "sandy" }, Rows("TabRunner"));
        GameObject.Find("TabRunner/menu").GetComponent<SBRunMenuPanel>().selected = 2;
        Frames(1);
        // Sort 2 expects sandy after the others; OrderBy on a bool puts false first and is stable,
        // so with this list the order is unchanged.
        Assert.Equal(new[] { "patrick", "spongebob", "sandy" }.OrderBy(id => id == "sandy").ToArray(), Rows("TabRunner"));
    }

    [Fact]
    public void LevelUpAndPurchasesGoThroughTheServerAndRefreshTheTabs()
    {
        var levelUp = GameObject.Find("TabRunner/depthPanel/btnLevelUP").GetComponent<UIButton>();
        Call(levelUp, "OnClick");
        // The level-up finishes only after the server replies, so frames are stepped until Lv.2
        // shows; the button is then disabled and 100 coins are spent.
        FramesUntil(() => Label("TabRunner/depthPanel", "labelLv") == "Lv.2");
        Assert.False(levelUp.isEnabled);
        Assert.Equal(900, User.Instance.coin);

        var sandy = NexusSingleton<SBRunSystem>.Instance.characters.GetSortedCharacterList(0).Single(c => c.id == "sandy");
        Assert.False(sandy.isRetained);
        window.OnBuyCharacter(sandy);
        // Buying the unowned sandy is confirmed by polling the sorted list until sandy is
        // retained.
        FramesUntil(() => NexusSingleton<SBRunSystem>.Instance.characters.GetSortedCharacterList(0).Single(c => c.id == "sandy").isRetained);

        User.Instance.coin = 50;
        var pet = GameObject.Find("TabPet").GetComponent<SBRunUITabWndPet>();
        pet.Refresh();
        // With only 50 coins, refreshing the pet tab disables its level-up button.
        Assert.False(GameObject.Find("TabPet/depthPanel/btnLevelUP").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void ACustomPopupRunsTheClickedButtonsCallbackThenCloses()
    {
        var lobby = GameObject.Find("Lobby").GetComponent<Scenes.RunMenuLoader>();
        lobby.ShowCustomPopup();
        var popup = GameObject.Find("CallbackPopup");
        Assert.NotNull(popup);
        Call(popup.transform.Find("btnNo").GetComponent<UIButton>(), "OnClick");
        Frames(2);
        // The No callback records within two frames, but the popup stays active until 0.1 seconds
        // later.
        Assert.Equal(new[] { "popup answered no" }, EngineLoop.Records);
        Assert.True(popup.activeSelf);
        Seconds(0.1f);
        Assert.False(popup.activeSelf);

        var tutorial = NexusSingleton<SBRunTutorialManager>.Instance;
        lobby.ShowCustomPopup();
        // While a tutorial id is in progress Escape leaves the popup open; with the id set to "0"
        // Escape closes it.
        Scenes.Set(tutorial, "progressingTutorialID", "tutorial_1");
        Input.PressKey(KeyCode.Escape);
        Frames(2);
        Assert.True(popup.activeSelf);
        Scenes.Set(tutorial, "progressingTutorialID", "0");
        Input.PressKey(KeyCode.Escape);
        Frames(2);
        Assert.False(popup.activeSelf);

        // While the home server is processing, Escape leaves the window open. Once it is not,
        // Escape closes the window and returns the top menu under RunUISystem.
        NexusHomeServer.Instance.isProcessing = true;
        Input.PressKey(KeyCode.Escape);
        Frames(2);
        Assert.True(window.gameObject.activeSelf);
        NexusHomeServer.Instance.isProcessing = false;
        Input.PressKey(KeyCode.Escape);
        Frames(2);
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal("RunUISystem", NexusSingleton<SBRunUISystem>.Instance.topMenu.transform.parent.name);
    }

    [Fact]
    public void APopupTellsItsTargetWindowOfItsButtons()
    {
        var listener = new GameObject("Listener", typeof(UIPanel), typeof(Listener)).GetComponent<Listener>();
        var popupObject = new GameObject("PlainPopup", typeof(UIPanel), typeof(SBRunNexusPopupWnd));
        var yes = new GameObject("btnYes", typeof(UIButton));
        yes.transform.SetParent(popupObject.transform, false);
        // A bare popup with a single yes button is shown with the listener as its target window.
        NexusSingleton<SBRunUISystem>.Instance.ShowPopupUI("PlainPopup", true, new WinInitParameter { targetWnd = listener });
        var popup = popupObject.GetComponent<SBRunNexusPopupWnd>();
        popup.HandleEvent(NexusWndMsg.OnButtonClick, yes);

        // Clicking yes forwards OnSubWndButtonClick with the popup and the button to the target.
        Assert.Equal(new object[] { NexusWndMsg.OnSubWndButtonClick, popup, yes }, listener.heard);
    }

    [Fact]
    public void WindowParametersInitializeAndDelayedCallsKeepTheirRules()
    {
        var listener = new GameObject("Listener", typeof(UIPanel), typeof(Listener)).GetComponent<Listener>();
        var subject = new SBRunSubjectBase();
        // AddSubject sits between two Initialize calls; heard staying empty checks what the second
        // Initialize leaves linked.
        listener.Initialize(null);
        listener.AddSubject(subject);
        listener.Initialize(null);
        subject.Notify(NexusWndMsg.OnButtonClick, new WinInitParameter());
        Assert.Empty(listener.heard);

        int calls = 0;
        var counter = new GameObject("Counter", typeof(Counter)).GetComponent<Counter>();
        counter.onCount = () => calls++;
        // The window-side InvokeParams runs the target's Count after 0.2 seconds: not at 0.15,
        // once by 0.3.
        listener.InvokeParams(counter, "Count", 0.2f);
        Seconds(0.15f);
        Assert.Equal(0, calls);
        Seconds(0.15f);
        Assert.Equal(1, calls);
        listener.InvokeParams(counter, "Count", 0.2f);
        // Cancelling by method name drops the pending Count, so calls stays at 1.
        listener.CancelInvokeParam("Count");
        Seconds(0.4f);
        Assert.Equal(1, calls);

        listener.InvokeParams(counter, "Count", 0.1f);
        listener.Release();
        listener.InvokeParams(counter, "Missing", 0.1f);
        listener.InvokeParams(counter, "Count", 0.1f);
        Seconds(0.3f);
        // As with behaviours, exactly one more Count runs across Release and an unknown name,
        // ending at 2.
        Assert.Equal(2, calls);
    }

    [Fact]
    public void AReusedPopupRunsOnlyItsOwnCallbacksAndTabsNeedNoBuyButton()
    {
        var lobby = GameObject.Find("Lobby").GetComponent<Scenes.RunMenuLoader>();
        lobby.ShowCustomPopup();
        // The popup is reshown first with no parameter and then with a new title and message; Yes
        // then records nothing, so the earlier custom callbacks do not carry over.
        NexusSingleton<SBRunUISystem>.Instance.ShowPopupUI("CallbackPopup", false, null);
        NexusSingleton<SBRunUISystem>.Instance.ShowPopupUI("CallbackPopup", true, new WinInitParameter("popup", new SBRunPopupArg("Title", "Message")));
        Call(GameObject.Find("CallbackPopup/btnYes").GetComponent<UIButton>(), "OnClick");
        Frames(2);
        Assert.Empty(EngineLoop.Records);

        foreach (var tab in new[] { "TabRunner", "TabPet" })
        {
            // With each tab's buy button removed, Refresh still rebuilds the same rows.
            UnityEngine.Object.DestroyImmediate(GameObject.Find(tab + "/depthPanel/btnBuy"));
            GameObject.Find(tab).GetComponent<SBRunCharacterTab>().Refresh();
        }
        Assert.Equal(new[] { "patrick", "spongebob", "sandy" }, Rows("TabRunner"));
        Assert.Equal(new[] { "pet_gary", "pet_rocky", "pet_snail" }, Rows("TabPet"));
    }

    class Counter : NexusMonoBehaviour
    {
        public Action onCount;
        /// <summary>
        /// Calls onCount without a null check, so onCount must be assigned before any Count runs.
        /// </summary>
        public void Count() { onCount(); }
    }
}
