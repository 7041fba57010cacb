// The window scenes: a window manager with its prefabs (windows, message boxes, toasts, dim
// window, loading progress), a UI root and the test controllers.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// A single holder shared by every Prefab call in every scene. It is static, so it outlives a
    /// scene.
    /// </summary>
    static GameObject prefabHolder;

    /// <summary>A prefab: kept under an inactive holder, so it never wakes, as an asset would not.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        // Unity's overloaded == treats a destroyed holder as null, so a new holder is made in that
        // case.
        if (prefabHolder == null)
        {
            prefabHolder = new GameObject("Prefabs");
            // Because the holder is inactive, everything parented under it is inactive in the
            // hierarchy. Components added there do not get Awake or OnEnable.
            prefabHolder.SetActive(false);
        }
        var go = new GameObject(name);
        go.transform.SetParent(prefabHolder.transform, false);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// When the parent has a RectTransform and T is another type, the child first gets a
    /// RectTransform, keeping UI children in the rect hierarchy. Asking for RectTransform itself
    /// converts the child's transform. Returns the added T.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        if (typeof(T) != typeof(RectTransform) && parent.transform is RectTransform)
            go.AddComponent<RectTransform>();
        return go.AddComponent<T>();
    }

    /// <summary>An animator controller with these states, each of a length in seconds.</summary>
    static RuntimeAnimatorController Animations(string name, params (string state, float length)[] states)
    {
        // Each (state, length) pair becomes a clip of that name and length, in the given order.
        // For example, ("OpenNGUI", 0.3f) gives a 0.3 second clip named OpenNGUI.
        return new RuntimeAnimatorController { name = name, animationClips = states.Select(s => new AnimationClip { name = s.state, length = s.length }).ToArray() };
    }

    static NexusNguiWindow NguiWindow(string name, Type type, string text)
    {
        var go = Prefab(name, type);
        // The cast throws if the type does not derive from NexusNguiWindow. Reset runs before the
        // Label is added, and the Label exists only when text is not null.
        var window = (NexusNguiWindow)go.GetComponent(type);
        window.Reset();
        if (text != null)
            Child<UILabel>(go, "Label").text = text;
        return window;
    }

    static NexusUguiWindow UguiWindow(string name, Type type, string text)
    {
        var go = Prefab(name);
        // The RectTransform is added before the window component. Text, when given, goes under the
        // Content child rather than on the root. Reset runs only after those children exist.
        go.AddComponent<RectTransform>();
        go.AddComponent(type);
        var content = Child<RectTransform>(go, "Content");
        if (text != null)
            Child<Text>(content.gameObject, "Text").text = text;
        var window = (NexusUguiWindow)go.GetComponent(type);
        window.Reset();
        return window;
    }

    static NexusWindowManager WindowManager(GameObject scene, bool isNgui)
    {
        var manager = Make<NexusWindowManager>("WindowManager", scene.transform);
        manager.gameObject.SetActive(true);
        // Four 0.3 second states for opening and closing NGUI and UGUI windows, with the animator
        // left disabled.
        manager.animator = manager.gameObject.AddComponent<Animator>();
        manager.animator.runtimeAnimatorController = Animations("WindowAnimations", ("OpenNGUI", 0.3f), ("CloseNGUI", 0.3f), ("OpenUGUI", 0.3f), ("CloseUGUI", 0.3f));
        manager.animator.enabled = false;
        string kind = isNgui ? "ngui" : "ugui";
        // Only one kind's prefabs are set, chosen by field prefix. For example, isNgui true sets
        // nguiMessageBoxPrefab, nguiDimWindowPrefab and nguiLoadingProgressPrefab. toastPrefab has
        // the same name for both kinds.
        Set(manager, kind + "MessageBoxPrefab", isNgui ? NguiMessageBox().gameObject : UguiMessageBox().gameObject);
        Set(manager, "toastPrefab", Toast(isNgui));
        // The dim window ignores escape and has no text. The loading window blocks escape and
        // shows "Loading...". Other windows default to BlockingWithCustomAction.
        Set(manager, kind + "DimWindowPrefab", Window("DimWindow", isNgui, null, NexusWindowEscapeActionType.Ignored));
        Set(manager, kind + "LoadingProgressPrefab", Window("LoadingProgress", isNgui, "Loading...", NexusWindowEscapeActionType.Blocking));
        return manager;
    }

    static GameObject Window(string name, bool isNgui, string text, NexusWindowEscapeActionType escapeActionType = NexusWindowEscapeActionType.BlockingWithCustomAction)
    {
        NexusWindow window = isNgui ? (NexusWindow)NguiWindow(name, typeof(NexusNguiWindow), text) : UguiWindow(name, typeof(NexusUguiWindow), text);
        window.EscapeActionType = escapeActionType;
        return window.gameObject;
    }

    static GameObject Toast(bool isNgui)
    {
        if (isNgui)
        {
            var toast = NguiWindow("Toast", typeof(NexusNguiToast), null);
            Set(toast, "label", Child<UILabel>(toast.gameObject, "Label"));
            return toast.gameObject;
        }
        var uguiToast = UguiWindow("Toast", typeof(NexusUguiToast), null);
        // The UGUI toast's text goes under the window's RootTransform object rather than on the
        // root.
        Set(uguiToast, "text", Child<Text>(uguiToast.RootTransform.gameObject, "Text"));
        return uguiToast.gameObject;
    }

    static NexusNguiMessageBox NguiMessageBox()
    {
        var box = (NexusNguiMessageBox)NguiWindow("MessageBox", typeof(NexusNguiMessageBox), null);
        Set(box, "titleLabel", Child<UILabel>(box.gameObject, "Title"));
        Set(box, "descriptionLabel", Child<UILabel>(box.gameObject, "Description"));
        var grid = Child<UIGrid>(box.gameObject, "Buttons");
        Set(box, "buttonGrid", grid);
        // Two buttons, Button1 and Button2, each handed over with its label as button1,
        // button1Label, button2 and button2Label.
        for (int i = 1; i <= 2; ++i)
        {
            var button = Child<UIButton>(grid.gameObject, "Button" + i);
            Set(box, "button" + i, button);
            Set(box, "button" + i + "Label", Child<UILabel>(button.gameObject, "Label"));
        }
        // The click sound is a bare AudioClip carrying only the name button_click.
        Set(box, "buttonClickSound", new AudioClip { name = "button_click" });
        return box;
    }

    static NexusUguiMessageBox UguiMessageBox()
    {
        var box = (NexusUguiMessageBox)UguiWindow("MessageBox", typeof(NexusUguiMessageBox), null);
        var content = box.RootTransform.gameObject;
        Set(box, "titleText", Child<Text>(content, "Title"));
        Set(box, "descriptionText", Child<Text>(content, "Description"));
        var buttons = Child<RectTransform>(content, "Buttons");
        for (int i = 1; i <= 2; ++i)
        {
            var button = Child<Button>(buttons.gameObject, "Button" + i);
            Set(box, "button" + i, button);
            Set(box, "button" + i + "Text", Child<Text>(button.gameObject, "Text"));
        }
        return box;
    }

    /// <summary>
    /// Only NGUI scenes get a UI root. The controller's two random windows and its notification
    /// window keep the default escape action.
    /// </summary>
    static void PushWindowTest(Type controllerType, bool isNgui)
    {
        var scene = Make("Scene");
        WindowManager(scene, isNgui);
        if (isNgui)
            Make<UIRoot>("UI Root", scene.transform).gameObject.SetActive(true);
        // The controller's object is made from the given type, and its component is fetched again
        // by that type.
        var controller = Make("Controller", scene.transform, controllerType).GetComponent(controllerType);
        Set(controller, "randomWindowPrefabs", new[] { Window("WindowA", isNgui, "Window A"), Window("WindowB", isNgui, "Window B") });
        Set(controller, "notificationWindowPrefab", Window("NotificationWindow", isNgui, "Notification"));
        controller.gameObject.SetActive(true);
        Activate(scene);
    }

    public static void NguiPushWindowTest()
    {
        PushWindowTest(typeof(NguiPushWindowTestSceneController), true);
    }

    public static void UguiPushWindowTest()
    {
        PushWindowTest(typeof(UguiPushWindowTestSceneController), false);
    }

    public static void AnimationTest()
    {
        var scene = Make("Scene");
        WindowManager(scene, true);
        Make<UIRoot>("UI Root", scene.transform).gameObject.SetActive(true);
        var controller = Make<AnimationTestSceneController>("Controller", scene.transform);
        controller.dropdown = controller.gameObject.AddComponent<Dropdown>();
        controller.nguiWindow = NguiWindow("NguiWindow", typeof(NexusNguiWindow), "NGUI window");
        controller.uguiWindow = UguiWindow("UguiWindow", typeof(NexusUguiWindow), "UGUI window");
        // Both windows move from the inactive prefab holder into the scene, so they are no longer
        // kept asleep by it.
        controller.nguiWindow.transform.SetParent(scene.transform, false);
        controller.uguiWindow.transform.SetParent(scene.transform, false);
        controller.gameObject.SetActive(true);
        Activate(scene);
    }

    public static void PermissionWindow()
    {
        var scene = Make("Scene");
        WindowManager(scene, true);
        Make<UIRoot>("UI Root", scene.transform).gameObject.SetActive(true);
        var window = (NexusNguiAndroidPermissionWindow)NguiWindow("Window", typeof(NexusNguiAndroidPermissionWindow), null);
        // The permission window is likewise moved into the scene. Its confirm label is the Label
        // under ConfirmButton, and the skip button is handed over as a GameObject together with
        // its own label.
        window.transform.SetParent(scene.transform, false);
        Set(window, "informationTextLabel", Child<UILabel>(window.gameObject, "Information"));
        Set(window, "informationSprite", Child<UISprite>(window.gameObject, "Picture"));
        var skip = Child<UIButton>(window.gameObject, "SkipButton");
        Set(window, "skipButtonObject", skip.gameObject);
        Set(window, "skipLabel", Child<UILabel>(skip.gameObject, "Label"));
        Set(window, "confirmLabel", Child<UILabel>(Child<UIButton>(window.gameObject, "ConfirmButton").gameObject, "Label"));
        Activate(scene);
    }
}
