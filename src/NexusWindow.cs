/*
 * Base class for windows. On enable each window takes a camera and a layer from the window manager
 * and limits the camera's culling to that layer; on disable it returns both. Subclasses map Depth,
 * Alpha and the rects onto their UI system. The default escape action pops the window with
 * animation. PlayAnimation plays an Animator state named by a prefix plus an NGUI or UGUI suffix
 * and runs a callback when it ends. NexusWindowGroup holds the windows of one group type together
 * with an extra depth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NexusWindow : NexusMonoBehaviour
{
	public delegate void AnimationEndCallback();

	[System.NonSerialized]
	public NexusWindow prevWindow;

	[SerializeField]
	NexusWindowEscapeActionType escapeActionType;

	protected int layer;

	protected Camera camera;

	Animator animator;

	public virtual Transform RootTransform
	{
		get
		{
			return transform;
		}
	}

	public virtual int Depth { get; set; }

    public int Layer
    {
        get
        {
            return layer;
        }
    }

    public Camera CurrentCamera
    {
        get
        {
            return camera;
        }
    }

	public virtual float CameraDepth
	{
		get
		{
			// Without a camera the getter reports the manager's initial depth, and the setter
			// ignores the value.
			return camera != null ? camera.depth : NexusSingleton<NexusWindowManager>.Instance.initialCameraDepth;
		}

		set
		{
			if (camera != null) camera.depth = value;
		}
	}

	public virtual float Alpha { get; set; }

	public bool IsAnimating
	{
		get
		{
			// normalizedTime below 1 means the current state on layer 0 has not finished one pass;
			// a looping state passes 1 and counts as done.
			return (animator != null && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);
		}
	}

	public NexusWindowGroupType GroupType { get; set; }

	public NexusWindowEscapeActionType EscapeActionType
	{
		get
		{
			return escapeActionType;
		}

		set
		{
			escapeActionType = value;
		}
	}

	public System.Action CustomEscapeAction { get; set; }

	public virtual Rect WindowRect
	{
		get { return Rect.zero; }
	}

	public virtual Rect DrawingRect
	{
		get { return Rect.zero; }
	}

	public virtual void OnPushWindow()
	{
	}

	public override void Awake()
	{
		base.Awake();
		// Assigned in Awake, so subclasses can replace it later, as the permission window does in
		// Init.
		CustomEscapeAction = new System.Action(() =>
		{
			NexusSingleton<NexusWindowManager>.Instance.PopWindowWithAnimation(this);
			return;
		});
	}

	public virtual void OnEnable()
	{
		camera = NexusSingleton<NexusWindowManager>.Instance.AllocateCamera();
		layer = NexusSingleton<NexusWindowManager>.Instance.AllocateLayer();

		if (camera != null) camera.cullingMask = NexusUtility.LayerToLayerMask(layer);
	}

	public virtual void OnDisable()
	{
		// OnApplicationQuit 이후에 OnDisable이 될 경우, 객체의 상대적인 기준가능이 동작하지 않는 오류가 발생한다.
		if (IsApplicationQuit) return;

		// 카메라가 존재하지 않을 경우 오류가 발생하기 때문에 camera 존재 여부를 확인한다.
		if (camera != null) NexusSingleton<NexusWindowManager>.Instance.DeallocateCamera(camera);
		// Layer 0 counts as none allocated and is not handed back.
		if (layer != 0) NexusSingleton<NexusWindowManager>.Instance.DeallocateLayer(layer);
	}

	public virtual void ReorderChildrenDepth()
	{
	}

	/// <summary>
	/// 해당 Window의 Animator를 활성화시키고 재생시킨다. NexusNguiWindow의 경우 접미어 NGUI가, NexusUguiWindow의 경우 접미어 UGUI가 자동으로 붙는다.
	/// </summary>
	/// <param name="animationNamePrefix">애니메이션 이름</param>
	public void PlayAnimation(string animationNamePrefix)
	{
		PlayAnimation(animationNamePrefix, null);
	}

	/// <summary>
	/// 해당 Window의 Animator를 활성화시키고 재생시킨다. NexusNguiWindow의 경우 접미어 NGUI가, NexusUguiWindow의 경우 접미어 UGUI가 자동으로 붙는다.
	/// </summary>
	/// <param name="animationNamePrefix">애니메이션 이름</param>
	/// <param name="animationEndCallback">애니메이션이 끝났을 때 호출되는 콜백</param>
	public void PlayAnimation(string animationNamePrefix, AnimationEndCallback animationEndCallback)
	{
		StartCoroutine(PlayAnimationCoroutine(animationNamePrefix, animationEndCallback));
	}

	public IEnumerator PlayAnimationCoroutine(string animationNamePrefix, AnimationEndCallback animationEndCallback)
	{
		if (animator == null)
		{
			animator = GetComponent<Animator>();
			if (animator == null)
			{
				// An Animator added here takes its controller from the manager's animator.
				animator = gameObject.AddComponent<Animator>();
				animator.runtimeAnimatorController = NexusSingleton<NexusWindowManager>.Instance.animator.runtimeAnimatorController;
			}
		}

		animator.enabled = true;
		animator.Play(animationNamePrefix + (this is NexusNguiWindow ? "NGUI" : "UGUI"));
		// Update(0) applies the new state at once, so the first IsAnimating check reads it rather
		// than the previous state.
		animator.Update(0);

		while (IsAnimating)
		{
			yield return null;
		}
		// The Animator stays disabled until the next PlayAnimation turns it back on.
		animator.enabled = false;

		if (animationEndCallback != null) animationEndCallback();
	}
}

[System.Serializable]
public class NexusWindowGroup
{
	public NexusWindowGroupType type;

	public int additiveDepth;

	[System.NonSerialized]
	public List<NexusWindow> windows = new List<NexusWindow>();
}
