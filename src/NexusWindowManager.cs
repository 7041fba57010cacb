using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Stacks windows in groups, Top above Foreground above Base above Background. A pushed window
/// goes on top of its group and gets the depths that put it there. While enabled, windows hold a
/// camera and a layer from the manager's pools. Also shows message boxes, toasts, notification
/// windows, the dim window and the loading progress, and runs the back key.
/// </summary>
public class NexusWindowManager : NexusSingleton<NexusWindowManager>
{
	public float initialCameraDepth = 10;

	/// <summary>
	/// Holds the controller whose "Open" and "Close" states windows play.
	/// </summary>
	public Animator animator;

	[SerializeField]
	NexusWindowGroup[] windowGroups =
	{
		new NexusWindowGroup { type = NexusWindowGroupType.Top, additiveDepth = 3000 },
		new NexusWindowGroup { type = NexusWindowGroupType.Foreground, additiveDepth = 2000 },
		new NexusWindowGroup { type = NexusWindowGroupType.Base, additiveDepth = 1000 },
		new NexusWindowGroup { type = NexusWindowGroupType.Background, additiveDepth = 0 },
	};

	/// <summary>
	/// Depth between two windows of a group, room for the panels inside a window.
	/// </summary>
	[SerializeField]
	int depthPerWindow = 100;

	[SerializeField]
	int firstWindowLayer = 8;

	[SerializeField]
	int lastWindowLayer = 31;

	[SerializeField]
	GameObject nguiMessageBoxPrefab;

	[SerializeField]
	GameObject uguiMessageBoxPrefab;

	[SerializeField]
	GameObject toastPrefab;

	[SerializeField]
	float toastTime = 2;

	[SerializeField]
	GameObject nguiDimWindowPrefab;

	[SerializeField]
	GameObject uguiDimWindowPrefab;

	[SerializeField]
	GameObject nguiLoadingProgressPrefab;

	[SerializeField]
	GameObject uguiLoadingProgressPrefab;

	List<Camera> freeCameras = new List<Camera>();

	List<int> usedLayers = new List<int>();

	NexusWindow dimWindow;

	NexusWindow loadingProgress;

	int loadingProgressCount;

	public Camera AllocateCamera()
	{
		Camera camera;
		if (freeCameras.Count > 0)
		{
			camera = freeCameras[freeCameras.Count - 1];
			freeCameras.RemoveAt(freeCameras.Count - 1);
		}
		else
		{
			camera = new GameObject("WindowCamera", typeof(Camera)).GetComponent<Camera>();
			camera.orthographic = true;
			camera.transform.SetParent(transform, false);
		}
		camera.gameObject.SetActive(true);
		camera.depth = initialCameraDepth;
		return camera;
	}

	public void DeallocateCamera(Camera camera)
	{
		camera.gameObject.SetActive(false);
		freeCameras.Add(camera);
	}

	/// <summary>
	/// Returns 0 when every window layer is taken.
	/// </summary>
	public int AllocateLayer()
	{
		for (int layer = firstWindowLayer; layer <= lastWindowLayer; ++layer)
		{
			if (!usedLayers.Contains(layer))
			{
				usedLayers.Add(layer);
				return layer;
			}
		}
		return 0;
	}

	public void DeallocateLayer(int layer)
	{
		usedLayers.Remove(layer);
	}

	NexusWindowGroup GetGroup(NexusWindowGroupType groupType)
	{
		return windowGroups.First(group => group.type == groupType);
	}

	/// <summary>
	/// Windows that went back to a pool or were destroyed without a pop leave their groups.
	/// </summary>
	void RemoveClosedWindows()
	{
		foreach (var group in windowGroups)
		{
			group.windows.RemoveAll(window => window == null || !window.gameObject.activeSelf);
		}
	}

	void PushWindow(NexusWindow window, NexusWindowGroupType groupType)
	{
		RemoveClosedWindows();
		foreach (var anyGroup in windowGroups)
		{
			anyGroup.windows.Remove(window);
		}
		var group = GetGroup(groupType);
		window.prevWindow = group.windows.LastOrDefault();
		group.windows.Add(window);
		window.GroupType = groupType;
		window.gameObject.SetActive(true);
		if (window.Layer != 0) NexusUtility.SetLayerRecursively(window.gameObject, window.Layer);

		window.Depth = group.additiveDepth + group.windows.Count * depthPerWindow;
		window.CameraDepth = initialCameraDepth + (float)window.Depth / depthPerWindow;
		window.ReorderChildrenDepth();
		window.OnPushWindow();
	}

	public void PushWindowWithAnimation(NexusWindow window, NexusWindowGroupType groupType)
	{
		PushWindow(window, groupType);
		window.PlayAnimation("Open");
	}

	public void PopWindowWithAnimation(NexusWindow window)
	{
		window.PlayAnimation("Close", () => PopWindow(window));
	}

	/// <summary>
	/// A pooled window goes back to its pool; any other is destroyed.
	/// </summary>
	public void PopWindow(NexusWindow window)
	{
		foreach (var group in windowGroups)
		{
			group.windows.Remove(window);
		}
		window.DestroyGameObject();
	}

	public void PopWindow(NexusWindowGroupType groupType)
	{
		RemoveClosedWindows();
		var windows = GetGroup(groupType).windows;
		if (windows.Count > 0)
		{
			PopWindow(windows[windows.Count - 1]);
		}
	}

	public void PopAllWindows(NexusWindowGroupType groupType)
	{
		RemoveClosedWindows();
		var windows = GetGroup(groupType).windows;
		while (windows.Count > 0)
		{
			PopWindow(windows[windows.Count - 1]);
		}
	}

	public INexusMessageBox PushMessageBox(bool isNgui, NexusWindowGroupType groupType)
	{
		var messageBox = NexusGameObjectPool.Global.InstantiateAtPool(isNgui ? nguiMessageBoxPrefab : uguiMessageBoxPrefab).GetComponent<INexusMessageBox>();
		PushWindowWithAnimation(messageBox.Window, groupType);
		return messageBox;
	}

	/// <summary>
	/// One button that pops the box, then calls onClose when there is one.
	/// </summary>
	public void PushAlertMessageBox(string message, System.Action onClose, NexusWindowGroupType groupType)
	{
		var messageBox = PushMessageBox(true, groupType);
		messageBox.Description = message;
		messageBox.ButtonType = NexusMessageBoxButtonType.OneButton;
		messageBox.Button1Text = NexusText.Get("Popup_OK");
		messageBox.Button1Callback = () =>
		{
			PopWindow(messageBox.Window);
			if (onClose != null) onClose();
		};
	}

	/// <summary>
	/// The toast shows on top of everything and goes after toastTime seconds.
	/// </summary>
	public void AddToast(string text)
	{
		var toast = NexusGameObjectPool.Global.InstantiateAtPool(toastPrefab).GetComponent<INexusToast>();
		toast.Text = text;
		PushWindow(toast.Window, NexusWindowGroupType.Top);
		toast.Window.StartCoroutine(PopToastCoroutine(toast.Window));
	}

	IEnumerator PopToastCoroutine(NexusWindow toast)
	{
		yield return new WaitForSeconds(toastTime);
		PopWindow(toast);
	}

	public void AddNotificationWindow(NexusWindow window)
	{
		PushWindowWithAnimation(window, NexusWindowGroupType.Foreground);
	}

	public void PushDimWindow(bool isNgui)
	{
		if (dimWindow != null && dimWindow.gameObject.activeSelf) return;
		dimWindow = NexusGameObjectPool.Global.InstantiateAtPool(isNgui ? nguiDimWindowPrefab : uguiDimWindowPrefab).GetComponent<NexusWindow>();
		PushWindow(dimWindow, NexusWindowGroupType.Foreground);
	}

	public void PopDimWindow()
	{
		if (dimWindow != null && dimWindow.gameObject.activeSelf) PopWindow(dimWindow);
		dimWindow = null;
	}

	/// <summary>
	/// Pushes are counted: the loading progress stays until as many pops, or a forced one.
	/// </summary>
	public void PushLoadingProgress(bool isNgui)
	{
		++loadingProgressCount;
		if (loadingProgress != null && loadingProgress.gameObject.activeSelf) return;
		loadingProgress = NexusGameObjectPool.Global.InstantiateAtPool(isNgui ? nguiLoadingProgressPrefab : uguiLoadingProgressPrefab).GetComponent<NexusWindow>();
		PushWindow(loadingProgress, NexusWindowGroupType.Top);
	}

	public void PopLoadingProgress(bool isForce)
	{
		loadingProgressCount = isForce ? 0 : Mathf.Max(loadingProgressCount - 1, 0);
		if (loadingProgressCount > 0 || loadingProgress == null || !loadingProgress.gameObject.activeSelf) return;
		PopWindow(loadingProgress);
		loadingProgress = null;
	}

	/// <summary>
	/// The back key goes to the topmost window that does not ignore it: Blocking stops there, and
	/// BlockingWithCustomAction also runs the window's CustomEscapeAction.
	/// </summary>
	void Update()
	{
		RemoveClosedWindows();
		if (!Input.GetKeyDown(KeyCode.Escape)) return;

		foreach (var group in windowGroups.OrderBy(group => group.type))
		{
			for (int i = group.windows.Count - 1; i >= 0; --i)
			{
				var window = group.windows[i];
				if (window.EscapeActionType == NexusWindowEscapeActionType.Ignored) continue;
				if (window.EscapeActionType == NexusWindowEscapeActionType.BlockingWithCustomAction && window.CustomEscapeAction != null)
				{
					window.CustomEscapeAction();
				}
				return;
			}
		}
	}
}
