/*
 * Checks the window manager and message boxes in the NGUI and uGUI push-window test scenes: group
 * stacking by depth, camera and layer reuse between windows, and message box button visibility,
 * swapping, reset and callbacks.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WindowRuleTests : SceneTest
{
    static NexusWindowManager Manager
    {
        get { return NexusSingleton<NexusWindowManager>.Instance; }
    }

    /// <summary>
    /// Loads the scene for the chosen UI system, then pushes a message box into the Base group.
    /// </summary>
    static INexusMessageBox MessageBox(bool isNgui)
    {
        Load<Component>(isNgui ? "NguiPushWindowTest" : "UguiPushWindowTest");
        return Manager.PushMessageBox(isNgui, NexusWindowGroupType.Base);
    }

    /// <summary>
    /// Instantiates a pooled copy of an inactive scene object by name.
    /// </summary>
    static NexusWindow Window(string prefab)
    {
        return NexusGameObjectPool.Global.InstantiateAtPool(Scenes.FindInactive(prefab)).GetComponent<NexusWindow>();
    }

    [Fact]
    public void GroupsStackTopOverForegroundOverBaseOverBackground()
    {
        Load<Component>("NguiPushWindowTest");
        var order = new[] { NexusWindowGroupType.Background, NexusWindowGroupType.Base, NexusWindowGroupType.Foreground, NexusWindowGroupType.Top };
        // Pushed from Top down to Background, then reversed back into group order, so rising
        // depths show that groups decide stacking, not push order.
        var windows = order.Reverse().Select(group =>
        {
            var window = Window("WindowA");
            Manager.PushWindowWithAnimation(window, group);
            return window;
        }).Reverse().ToArray();

        for (int i = 1; i < windows.Length; ++i)
        {
            Assert.True(windows[i].Depth > windows[i - 1].Depth);
            Assert.True(windows[i].CameraDepth > windows[i - 1].CameraDepth);
        }

        // Closed and pushed again in one frame, the copy is listed once.
        windows[1].DestroyGameObject();
        Manager.PushWindowWithAnimation(Window("WindowA"), NexusWindowGroupType.Base);
        Assert.Equal(1101, windows[1].Depth);
    }

    [Fact]
    public void CameraAndLayerGoBackOnDisableButNotAfterQuit()
    {
        Load<Component>("NguiPushWindowTest");
        var first = Window("WindowA");
        var camera = first.CurrentCamera;
        int layer = first.Layer;

        // A destroyed window hands its camera and layer to the next window created.
        first.DestroyGameObject();
        var second = Window("WindowB");
        Assert.Same(camera, second.CurrentCamera);
        Assert.Equal(layer, second.Layer);

        // Handing back after quit would call on a manager already torn down and make a new one.
        EngineLoop.Quit();
        Assert.Empty(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ButtonTypesShowTheirButtonsAndSwappingTwiceRestoresTheOrder(bool isNgui)
    {
        var box = MessageBox(isNgui);
        // Inactive buttons are included so their hidden state can be asserted; buttons[0] starts
        // at sibling index 0.
        var buttons = box.Window.GetComponentsInChildren<Transform>(true).Where(t => t.name == "Button1" || t.name == "Button2").ToArray();

        foreach (var type in new[] { NexusMessageBoxButtonType.TwoButtons, NexusMessageBoxButtonType.OneButton, NexusMessageBoxButtonType.None })
        {
            box.ButtonType = type;
            // Button1 shows unless the type is None, Button2 only for TwoButtons.
            Assert.Equal(type != NexusMessageBoxButtonType.None, buttons[0].gameObject.activeSelf);
            Assert.Equal(type == NexusMessageBoxButtonType.TwoButtons, buttons[1].gameObject.activeSelf);
        }

        // Each swap exchanges sibling order, so two swaps restore it.
        box.SwapButtons();
        Assert.Equal(1, buttons[0].GetSiblingIndex());
        box.SwapButtons();
        Assert.Equal(0, buttons[0].GetSiblingIndex());
    }

    [Theory]
    [InlineData(true, 0)]
    [InlineData(false, 1)]
    public void OnlyTheNguiBoxResetsTheSwappedOrder(bool isNgui, int button1IndexAfterReset)
    {
        var box = MessageBox(isNgui);
        box.ButtonType = NexusMessageBoxButtonType.TwoButtons;
        box.SwapButtons();
        // After a swap, reset returns Button1 to index 0 on NGUI while uGUI keeps it at 1.
        box.ResetButtons();

        var button1 = box.Window.GetComponentsInChildren<Transform>(true).First(t => t.name == "Button1");
        Assert.Equal(button1IndexAfterReset, button1.GetSiblingIndex());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CallbacksAreDroppedOnDisable(bool isNgui)
    {
        var box = MessageBox(isNgui);
        int calls = 0;
        box.Button1Callback = () => calls++;
        box.Button2Callback = () => calls++;

        // Disabling and enabling the window drops both callbacks, so clicks invoked by reflection
        // count nothing.
        box.Window.gameObject.SetActive(false);
        box.Window.gameObject.SetActive(true);
        Call(box.Window, "OnButton1Click");
        Call(box.Window, "OnButton2Click");

        Assert.Equal(0, calls);
    }
}
