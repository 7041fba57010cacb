/*
 * Test buttons for the window manager with UGUI windows: push a random window taken from the
 * global object pool, push a one-button message box, pop one or all windows, add a toast or a
 * notification window, and push or pop the dim layer and the loading indicator. Pushed windows are
 * looked up as NexusUguiWindow, and every push and pop here targets the Base group. The message
 * box, dim and loading pushes pass false, where the NGUI scene passes true.
 */
using UnityEngine;

public class UguiPushWindowTestSceneController : NexusMonoBehaviour {

    public GameObject[] randomWindowPrefabs;
    public GameObject notificationWindowPrefab;

    public void OnClickPushWindowButton()
    {
        // With int bounds Random.Range excludes the maximum, so three prefabs give index 0, 1 or
        // 2; the array must not be empty.
        var randomWindowPrefab = randomWindowPrefabs[Random.Range(0, randomWindowPrefabs.Length)];
        var window = NexusGameObjectPool.Global.InstantiateAtPool(randomWindowPrefab).GetComponent<NexusUguiWindow>();
        // A prefab without a NexusUguiWindow component is skipped and not pushed.
        if(window != null)
        {
            NexusSingleton<NexusWindowManager>.Instance.PushWindowWithAnimation(window, NexusWindowGroupType.Base);
            // The position is set after the push and places the window up to 200 units from its
            // parent's origin on each axis, chosen at random.
            window.RootTransform.localPosition = new Vector3(Random.Range(-200f, 200f), Random.Range(-200f, 200f));
        }
    }

    public void OnClickPushMessageBoxButton()
    {
        INexusMessageBox messageBox = NexusSingleton<NexusWindowManager>.Instance.PushMessageBox(false, NexusWindowGroupType.Base);
        messageBox.Description = "UGUI TEST";
        messageBox.ButtonType = NexusMessageBoxButtonType.OneButton;
        messageBox.Button1Text = "Close";
        // The callback captures messageBox and destroys its window's game object when the single
        // button is pressed.
        messageBox.Button1Callback = () =>
        {
            messageBox.Window.DestroyGameObject();
        };
    }

    public void OnClickPopWindowButton()
    {
        // Pops only from the Base group.
        NexusSingleton<NexusWindowManager>.Instance.PopWindow(NexusWindowGroupType.Base);
    }

    public void OnClickPopAllWindows()
    {
        NexusSingleton<NexusWindowManager>.Instance.PopAllWindows(NexusWindowGroupType.Base);
    }

    public void OnClickAddToastButton()
    {
        NexusSingleton<NexusWindowManager>.Instance.AddToast("Toast test");
    }

    public void OnClickAddNotificationWindowButton()
    {
        // The notification window also comes from the global pool.
        NexusSingleton<NexusWindowManager>.Instance.AddNotificationWindow(NexusGameObjectPool.Global.InstantiateAtPool(notificationWindowPrefab).GetComponent<NexusWindow>());
    }

    public void OnClickPushDimWindowButton()
    {
        NexusSingleton<NexusWindowManager>.Instance.PushDimWindow(false);
    }

    public void OnClickPopDimWindowButton()
    {
        NexusSingleton<NexusWindowManager>.Instance.PopDimWindow();
    }

    public void OnClickPushLoadingProgress()
    {
        NexusSingleton<NexusWindowManager>.Instance.PushLoadingProgress(false);
    }

    public void OnClickPopLoadingProgress()
    {
        NexusSingleton<NexusWindowManager>.Instance.PopLoadingProgress(true);
    }
}
