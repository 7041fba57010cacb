/*
 * Base window for uGUI: Depth maps onto the Canvas sorting order and Alpha onto the CanvasGroup.
 * On enable, the canvas draws through the camera the base class allocated. RootTransform is the
 * RectTransform of the first child, which Reset picks up. DrawingRect combines the local rects of
 * that child's own children.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasGroup))]
public class NexusUguiWindow : NexusWindow
{
	public Canvas canvas;

	public CanvasGroup canvasGroup;

	public RectTransform rectTransform;

	public override Transform RootTransform
	{
		get
		{
			return rectTransform;
		}
	}

	public override int Depth
	{
		get
		{
			return canvas.sortingOrder;
		}

		set
		{
			// A nested Canvas follows its own sortingOrder only when overrideSorting is on.
			canvas.overrideSorting = true;
			canvas.sortingOrder = value;
		}
	}

	public override float Alpha
	{
		get
		{
			return canvasGroup.alpha;
		}

		set
		{
			canvasGroup.alpha = value;
		}
	}

	public override Rect WindowRect
	{
		get
		{
			// This local hides the field; the result is the canvas size centred on the origin, so
			// a 1080×1920 canvas gives x from -540 to 540.
			var rectTransform = canvas.transform as RectTransform;
			return new Rect(-rectTransform.sizeDelta.x / 2, -rectTransform.sizeDelta.y / 2, rectTransform.sizeDelta.x, rectTransform.sizeDelta.y);
		}
	}

	public override Rect DrawingRect
	{
		get
		{
			if (RootTransform.childCount == 0) return Rect.zero;

			var drawingRect = Rect.zero;
			for (var i = 0; i < RootTransform.childCount; ++i)
			{
				var childRectTransform = RootTransform.GetChild(i) as RectTransform;
				if (childRectTransform == null) continue;

				// Rect.zero marks the bounds as not yet set, so the first child with a
				// RectTransform supplies them whole and later children only widen them.
				if (drawingRect == Rect.zero)
				{
					drawingRect = childRectTransform.rect;
				}
				else
				{
					if (drawingRect.xMin > childRectTransform.rect.xMin) drawingRect.xMin = childRectTransform.rect.xMin;
					if (drawingRect.yMin > childRectTransform.rect.yMin) drawingRect.yMin = childRectTransform.rect.yMin;
					if (drawingRect.xMax < childRectTransform.rect.xMax) drawingRect.xMax = childRectTransform.rect.xMax;
					if (drawingRect.yMax < childRectTransform.rect.yMax) drawingRect.yMax = childRectTransform.rect.yMax;
				}
			}
			return drawingRect;
		}
	}

	public virtual void Reset()
	{
		canvas = GetComponent<Canvas>();
		canvasGroup = GetComponent<CanvasGroup>();
		// With no children this stays null, and RootTransform then returns null.
		rectTransform = transform.childCount > 0 ? transform.GetChild(0) as RectTransform : null;
	}

	public override void OnEnable()
	{
		base.OnEnable();

		// 레이어에 담을 수 있도록 Canvas의 기본 설정을 정해준다.
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.worldCamera = camera;
		canvas.planeDistance = 0;
	}

	public override void ReorderChildrenDepth()
	{
		var depth = Depth;
		foreach (var childCanvas in GetComponentsInChildren<Canvas>())
		{
			childCanvas.overrideSorting = true;
			childCanvas.sortingOrder = ++depth;
		}
	}
}
