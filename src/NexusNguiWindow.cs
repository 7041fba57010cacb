/*
 * Base window for NGUI that maps Depth and Alpha onto its UIPanel. It sets up the UICamera on the
 * camera the base class allocated so that the camera takes events only from the window's layer.
 * Start parents the window under the last UIRoot and creates one if none exists. WindowRect is
 * sized from the root's manual dimensions and the camera aspect. DrawingRect is the combined
 * bounds of the direct child widgets.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class NexusNguiWindow : NexusWindow
{
	public UIPanel panel;

	public override int Depth
	{
		get
		{
			return panel.depth;
		}

		set
		{
			panel.depth = value;
		}
	}

	public override float CameraDepth
	{
		get
		{
			return base.CameraDepth;
		}

		set
		{
			base.CameraDepth = value;

			// Disabling then re-enabling the UICamera runs its disable and enable handlers again
			// after the depth change.
			if (camera != null)
			{
				// UICamera 컴포넌트 재갱신
				var uiCamera = camera.GetComponent<UICamera>();
				if (uiCamera != null)
				{
					uiCamera.enabled = false;
					uiCamera.enabled = true;
				}
			}
		}
	}

	public override float Alpha
	{
		get
		{
			return panel.alpha;
		}

		set
		{
			panel.alpha = value;
		}
	}

	public override Rect WindowRect
	{
		get
		{
			// Width comes from manualHeight and height from manualWidth through the aspect:
			// manualHeight 720 at aspect 16/9 gives width 1280, centred so x runs from -640 to
			// 640.
			var windowWidth = UIRoot.list[0].manualHeight * camera.aspect;
			var windowHeight = UIRoot.list[0].manualWidth / camera.aspect;
			return new Rect(-windowWidth / 2, -windowHeight / 2, windowWidth, windowHeight);
		}
	}

	public override Rect DrawingRect
	{
		get
		{
			if (RootTransform.childCount == 0) return Rect.zero;

			// Min starts at float.MaxValue and max at float.MinValue, the most negative float, so
			// the first widget found sets all four bounds; only direct children are checked.
			var drawingRect = new Vector4(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
			for (var i = 0; i < RootTransform.childCount; ++i)
			{
				var widget = RootTransform.GetChild(i).GetComponent<UIWidget>();
				if (widget == null) continue;

				var worldDimensions = widget.drawingDimensions;
				var min = new Vector2(worldDimensions.x, worldDimensions.y);
				var max = new Vector2(worldDimensions.z, worldDimensions.w);

				if (drawingRect.x > min.x) drawingRect.x = min.x;
				if (drawingRect.y > min.y) drawingRect.y = min.y;
				if (drawingRect.z < max.x) drawingRect.z = max.x;
				if (drawingRect.w < max.y) drawingRect.w = max.y;
			}
			return new Rect(drawingRect.x, drawingRect.y, drawingRect.z - drawingRect.x, drawingRect.w - drawingRect.y);
		}
	}

	public virtual void Reset()
	{
		panel = GetComponent<UIPanel>();
	}

	public virtual void Start()
	{
		// 패널이 최소하나도 없는 경우 경우 담을 수 있도록 바로 UIRoot 를 만든다.
		if (UIRoot.list.Count == 0) NGUITools.CreateUI(false);

		// 최하단 패널에 붙인다.
		transform.SetParent(UIRoot.list[UIRoot.list.Count - 1].transform, false);
	}

	public override void OnEnable()
	{
		base.OnEnable();

		if (camera != null)
		{
			var uiCamera = camera.GetComponent<UICamera>();
			if (uiCamera == null) uiCamera = camera.gameObject.AddComponent<UICamera>();
			uiCamera.enabled = true;

			// UICamera의 이벤트 수신 대상을 지정한 레이어만 갖도록 한다.
			uiCamera.eventReceiverMask = NexusUtility.LayerToLayerMask(layer);
		}
	}

	public override void OnDisable()
	{
		base.OnDisable();

		// OnApplicationQuit 이후에 OnDisable이 될 경우, 객체의 상대적인 기준가능이 동작하지 않는 오류가 발생한다.
		if (IsApplicationQuit) return;

		if (camera != null)
		{
			var uiCamera = camera.GetComponent<UICamera>();
			if (uiCamera != null)
			{
				uiCamera.enabled = false;
			}
		}
	}

	public override void ReorderChildrenDepth()
	{
		var depth = Depth;
		foreach (var childPanel in GetComponentsInChildren<UIPanel>(true))
		{
			// GetComponentsInChildren also returns this object's own UIPanel and includes inactive
			// panels, so with Depth 10 the window's panel becomes 11 and the next panel 12.
			childPanel.depth = ++depth;
		}
	}
}
