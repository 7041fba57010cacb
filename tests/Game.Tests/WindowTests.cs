/*
 * Tests for the window manager: each test loads a scene, drives its controller or windows through
 * their handlers, advances time with the inherited frame and second helpers, and then checks what
 * is left in the active scene. Windows() is the common view of the scene for every assertion, and
 * Manager reaches the singleton manager directly for message boxes and loading progress.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WindowTests : SceneTest
{
    /// <summary>
    /// Looked up on each access, so every test gets the instance of its freshly loaded scene.
    /// </summary>
    static NexusWindowManager Manager
    {
        get { return NexusSingleton<NexusWindowManager>.Instance; }
    }

    /// <summary>The active windows, pooled copies back in their pool left out.</summary>
    static NexusWindow[] Windows()
    {
        // GetComponentsInChildren is called without includeInactive, so only active windows under
        // each root are counted.
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(root => root.GetComponentsInChildren<NexusWindow>()).ToArray();
    }

    static INexusMessageBox PushTestMessageBox(bool isNgui)
    {
        if (isNgui)
            Load<NguiPushWindowTestSceneController>("NguiPushWindowTest").OnClickPushMessageBoxButton();
        else
            Load<UguiPushWindowTestSceneController>("UguiPushWindowTest").OnClickPushMessageBoxButton();
        // Single throws unless the push leaves exactly one window, which has to be the message
        // box.
        return (INexusMessageBox)Windows().Single();
    }

    [Theory]
    [InlineData("NguiPushWindowTest")]
    [InlineData("UguiPushWindowTest")]
    public void PushedWindowsStackInBaseAndPopFromTheTop(string scene)
    {
        var controller = Load<MonoBehaviour>(scene);
        Call(controller, "OnClickPushWindowButton");
        Call(controller, "OnClickPushWindowButton");
        // Sorting by Depth makes windows[0] the one that must survive the single pop below.
        var windows = Windows().OrderBy(w => w.Depth).ToArray();

        Assert.Equal(2, windows.Length);
        Assert.All(windows, w => Assert.Equal(NexusWindowGroupType.Base, w.GroupType));
        Assert.True(windows[1].CameraDepth > windows[0].CameraDepth);
        Assert.NotEqual(windows[0].CurrentCamera, windows[1].CurrentCamera);
        Assert.NotEqual(windows[0].Layer, windows[1].Layer);
        // The true argument includes inactive children, so even hidden parts must be on their
        // window's layer.
        Assert.All(windows, w => Assert.All(w.GetComponentsInChildren<Transform>(true), t => Assert.Equal(w.Layer, t.gameObject.layer)));

        Call(controller, "OnClickPopWindowButton");
        Assert.Equal(new[] { windows[0] }, Windows());
        Call(controller, "OnClickPopAllWindows");
        Assert.Empty(Windows());
    }

    [Theory]
    [InlineData(true, "NGUI TEST")]
    [InlineData(false, "UGUI TEST")]
    public void MessageBoxShowsItsTextAndItsButtonClosesIt(bool isNgui, string text)
    {
        var box = PushTestMessageBox(isNgui);
        Assert.Equal(text, box.Description);
        Assert.Equal("Close", box.Button1Text);
        Assert.Equal(NexusMessageBoxButtonType.OneButton, box.ButtonType);

        // The close button is clicked one frame after the box is shown.
        Frames(1);
        var parent = box.Window.transform.parent;
        Call(box.Window, "OnButton1Click");
        Assert.Empty(Windows());
        // A box pushed after the first one closed must sit under the same parent as the closed
        // one.
        Assert.Same(parent, Manager.PushMessageBox(isNgui, NexusWindowGroupType.Base).Window.transform.parent);
    }

    [Fact]
    public void ToastShowsItsTextUntilItsTimeIsUp()
    {
        var controller = Load<NguiPushWindowTestSceneController>("NguiPushWindowTest");
        controller.OnClickAddToastButton();
        var toast = (INexusToast)Windows().Single();
        Assert.Equal("Toast test", toast.Text);
        Assert.Equal(NexusWindowGroupType.Top, toast.Window.GroupType);

        // The closed toast's timer leaves the next showing of its copy alone.
        Input.PressKey(KeyCode.Escape);
        // Escape closes the toast, and the toast is added again half a second later.
        Seconds(0.5f);
        controller.OnClickAddToastButton();
        // 1.6 s after being added again the toast must still be shown, and 0.5 s after that it
        // must be gone, so its lifetime counts from the second showing.
        Seconds(1.6f);
        Assert.Single(Windows());
        Seconds(0.5f);
        Assert.Empty(Windows());
    }

    [Fact]
    public void EscapeClosesTheTopWindowWithItsAnimationAndPassesIgnoredOnes()
    {
        var controller = Load<NguiPushWindowTestSceneController>("NguiPushWindowTest");
        controller.OnClickPushWindowButton();
        controller.OnClickAddNotificationWindowButton();
        controller.OnClickPushDimWindowButton();
        Seconds(0.5f);

        // Pressed after the three pushes and half a second of waiting.
        Input.PressKey(KeyCode.Escape);
        Frames(2);
        // Two frames later nothing has been removed yet, and a Foreground window is still
        // animating.
        Assert.Equal(3, Windows().Length);
        Assert.StartsWith("Notification", Windows().Single(w => w.GroupType == NexusWindowGroupType.Foreground && w.IsAnimating).name);

        Seconds(0.5f);
        // Sorting descending and expecting Base first requires Base to compare greater than
        // Foreground.
        Assert.Equal(new[] { NexusWindowGroupType.Base, NexusWindowGroupType.Foreground }, Windows().Select(w => w.GroupType).OrderBy(g => g).Reverse());
    }

    [Fact]
    public void LoadingProgressBlocksTheBackKeyUntilPoppedAsOftenAsPushed()
    {
        var controller = Load<NguiPushWindowTestSceneController>("NguiPushWindowTest");
        controller.OnClickPushWindowButton();
        Manager.PushLoadingProgress(true);
        Manager.PushLoadingProgress(true);
        // After two pushes and one pop, one loading progress is still open.
        Manager.PopLoadingProgress(false);
        Input.PressKey(KeyCode.Escape);
        Seconds(0.5f);
        // Escape closed nothing, so the pushed window and the loading progress both remain.
        Assert.Equal(2, Windows().Length);

        Manager.PopLoadingProgress(false);
        // Only the second pop removes the loading progress.
        Assert.Single(Windows());
    }

    [Fact]
    public void DropdownListsTheAnimationsAndPlaysThemOnBothWindowsThenDisablesTheAnimators()
    {
        var controller = Load<AnimationTestSceneController>("AnimationTest");
        // Index 1 therefore selects Close.
        Assert.Equal(new[] { "Open", "Close" }, controller.dropdown.options.Select(o => o.text));

        controller.OnDropdownValueChanged(1);
        Frames(1);
        var ngui = controller.nguiWindow.GetComponent<Animator>();
        var ugui = controller.uguiWindow.GetComponent<Animator>();
        Assert.True(ngui.GetCurrentAnimatorStateInfo(0).IsName("CloseNGUI") && ngui.enabled);
        Assert.True(ugui.GetCurrentAnimatorStateInfo(0).IsName("CloseUGUI"));

        Seconds(0.4f);
        // After 0.4 s both animators are disabled again.
        Assert.False(ngui.enabled || ugui.enabled);
    }

    [Fact]
    public void PermissionWindowStepsThroughThePermissionsThenPopsBeforeCallingBack()
    {
        Load<Component>("PermissionWindow");
        var window = GameObject.Find("Window").GetComponent<NexusNguiAndroidPermissionWindow>();
        bool calledBack = false;
        window.Init(new[]
        {
            new NexusAndroidPermission.DangerousPermission { informationLocalizeTextId = "Permission_Storage", informationSpriteName = "icon_storage" },
            new NexusAndroidPermission.DangerousPermission { informationLocalizeTextId = "Permission_Phone", informationSpriteName = "icon_phone" },
        }, () => calledBack = true);

        // The first permission shows its localized text and sprite, and the skip button is
        // present.
        Assert.Equal("The game saves its data on your device.", GameObject.Find("Information").GetComponent<UILabel>().text);
        Assert.Equal("icon_storage", GameObject.Find("Picture").GetComponent<UISprite>().spriteName);
        Assert.NotNull(GameObject.Find("SkipButton"));

        window.OnConfirmButtonClicked();
        Assert.Equal("icon_phone", GameObject.Find("Picture").GetComponent<UISprite>().spriteName);
        // On the second permission the skip button is gone.
        Assert.Null(GameObject.Find("SkipButton"));

        window.CustomEscapeAction();
        Assert.True(calledBack);
        Frames(1);
        // Unity's overloaded == reports a destroyed object as null, so the window has been
        // destroyed one frame after escape.
        Assert.True(window == null);
    }
}
