/*
 * Camera, effects and pooling services for the world scene. CameraController turns EasyTouch taps
 * into OnClick calls on the highest-priority ISelector under the finger. It pans and zooms an
 * orthographic camera, recomputing the allowed centre rectangle from the world size after every
 * size change and clamping the position into it. The isLock flag is set during scripted moves and
 * zoom tweens, and it blocks taps, swipes and pinches. FxController instantiates particle prefabs,
 * tracks them as GameFx records and removes non-looping ones once their duration has passed.
 * PoolController owns the object pool and hands slot buildings back to it on unload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using UnityEngine;


public class CameraController: NexusSingleton<CameraController>
{
	/// <summary>
	/// Allowed range for the camera centre, recomputed by SetSwipeArea whenever the orthographic
	/// size may have changed.
	/// </summary>
	float minX;
	float maxX;
	float minY;
	float maxY;
	TweenPosition tweenPosition;

	[SerializeField]
	Vector3 initCameraPos = new Vector3(0f, 50f, -30f);
	[SerializeField]
	float initCameraSize = 10f;
	/// <summary>
	/// minPinch and maxPinch bound the orthographic size, so a smaller size means closer zoom.
	/// </summary>
	[SerializeField]
	float minPinch = 10f;
	[SerializeField]
	float maxPinch = 60f;
	float pinchSensibility = 1.2f;
	Camera mainCamera;
	Camera previewCamera;
    [SerializeField]
    UnityStandardAssets.ImageEffects.SepiaTone sepiaTone;
    [SerializeField]
    UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignetteAndChromaticAberration;
    [SerializeField]
    bool isLock = false;
	/// <summary>
	/// Sibling of the camera that mirrors its pans and scripted targets.
	/// </summary>
	GameObject swipeDummy;
	/// <summary>
	/// Size saved before a zoom-in; it stays 0 until SetInStoryPinch or ZoomIn stores one, so the
	/// zoom-out paths do nothing before that.
	/// </summary>
	float prevPinch;

	private void Start()
	{
		transform.localPosition = initCameraPos;
		tweenPosition = GetComponent<TweenPosition>();

		mainCamera = GetComponent<Camera>();
		// The size must be set before SetSwipeArea, because the bounds are derived from it.
		mainCamera.orthographicSize = initCameraSize;

		previewCamera = transform.Find("PreviewCamera").GetComponent<Camera>();

		SetSwipeArea();

		// The dummy is created under the camera's parent with the same local pose, so later
		// world-space translations keep the two aligned.
		swipeDummy = new GameObject("Swipe Dummy");
		swipeDummy.transform.parent = transform.parent.transform;
		swipeDummy.transform.localScale = Vector3.one;
		swipeDummy.transform.localPosition = mainCamera.transform.localPosition;
		swipeDummy.transform.localRotation = mainCamera.transform.localRotation;
	}

	private void SetSwipeArea()
	{
		// Half-height and half-width of the view in world units. For example, size 10 on a
		// 1920x1080 screen gives a width of about 17.78; with a world 100 wide and offset 0, minX
		// is -32.22 and maxX is 32.22, so the view edge never passes the world edge.
		float pixelMagnifierOrthCameraSize = mainCamera.orthographicSize;
		float width = pixelMagnifierOrthCameraSize * Screen.width / Screen.height;

		minX = width - WorldController.Instance.worldSize.size.x / 2 + WorldController.Instance.worldSize.offset.x;
		maxX = WorldController.Instance.worldSize.size.x / 2 - width + WorldController.Instance.worldSize.offset.x;
		minY = pixelMagnifierOrthCameraSize - WorldController.Instance.worldSize.size.y / 2 + WorldController.Instance.worldSize.offset.y;
		maxY = WorldController.Instance.worldSize.size.y / 2 - pixelMagnifierOrthCameraSize + WorldController.Instance.worldSize.offset.y;
	}

	private void Update()
	{
		var current = EasyTouch.current;

		// Touches over GUI elements are ignored, so they never select world objects.
		if (current.isOverGui == true)
		{
			return;
		}

		if(isLock == false) {
			CheckTap(current);
			CheckLongTap(current);
			CheckDoubleTap(current);
		}
	}

    void SetLock(bool b)
	{
		isLock = b;
	}

	public void TurnOnPreviewCamera()
	{
		// The preview camera copies the current zoom so both cameras show the same extent.
		previewCamera.orthographicSize = mainCamera.orthographicSize;
		previewCamera.gameObject.SetActive(true);
	}

	public void TurnOffPreviewCamera()
	{
		previewCamera.gameObject.SetActive(false);
	}

	public IEnumerator GoPosition(Vector3 targetPosition, float duration)
	{
		// The comparison uses the unclamped target, so a target outside the bounds still runs a
		// tween even when the clamped point equals the current position.
		if(this.transform.position == targetPosition)
			yield break;

		// Input stays locked for the whole tween and is released only after the wait of the same
		// duration.
		SetLock(true);

		targetPosition = CheckBounds(targetPosition);

		swipeDummy.transform.localPosition = targetPosition;

		tweenPosition.from = this.transform.position;
		tweenPosition.to = targetPosition;
		tweenPosition.duration = duration;
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();

		yield return new WaitForSeconds(duration);

		SetLock(false);
	}

	public IEnumerator GoPosition(Vector2 targetPosition, float duration)
	{
		// The current z is kept, so only x and y move.
		yield return StartCoroutine(GoPosition(new Vector3(targetPosition.x, targetPosition.y, this.transform.position.z), duration));
	}
    public void SetSepiaTone(bool b)
    {
        sepiaTone.enabled = b;
    }

    public void SetVignette(bool b)
    {
        vignetteAndChromaticAberration.enabled = b;
    }

	void CheckTap(Gesture current)
	{
		// Double taps also select, because this branch accepts both tap types.
		if (current.type == EasyTouch.EvtType.On_SimpleTap || current.type == EasyTouch.EvtType.On_DoubleTap)
		{
			if (current.pickedObject != null)
			{
				Ray ray = current.pickedCamera.ScreenPointToRay(current.position);
				// All 2D colliders along the ray are collected, not just the nearest one.
				List<RaycastHit2D> hitsList = Physics2D.RaycastAll(ray.origin, ray.direction).ToList();

				// NPC > MapObject > Item > Character > Building
				hitsList.Sort(delegate (RaycastHit2D x, RaycastHit2D y)
				    {
				        Dictionary<string, int> tagDic = new Dictionary<string, int>() {
				            { "NPC", 0 },
				            { "MapObject", 1 },
				            { "Item", 2 },
				            { "Character", 3 },
				            { "Building", 4 }
				        };

				        // Tags not in the table get priority 5, the table's count, so they sort
				        // after Building. List.Sort is not stable, so equal tags may come out in
				        // any order.
				        int tagPriorityX = tagDic.ContainsKey(x.transform.tag) ? tagDic[x.transform.tag] : tagDic.Count;
				        int tagPriorityY = tagDic.ContainsKey(y.transform.tag) ? tagDic[y.transform.tag] : tagDic.Count;
				        return tagPriorityX.CompareTo(tagPriorityY);
				    }

				);

				// Only the first hit that carries an ISelector receives OnClick.
				foreach (RaycastHit2D hit in hitsList)
				{
					if (hit.transform.GetComponent<ISelector>() != null)
					{
						hit.transform.GetComponent<ISelector>().OnClick(hit.transform.gameObject);
						break;
					}
				}
			}
		}
	}

	void CheckLongTap(Gesture current)
	{
		if (current.type == EasyTouch.EvtType.On_LongTap)
		{
			if (current.pickedObject != null)
			{
			}
		}
	}

	void CheckDoubleTap(Gesture current)
	{
		if (current.type == EasyTouch.EvtType.On_DoubleTap)
		{
			if (current.pickedObject != null)
			{
			}
		}
	}

	public void Swipe(Gesture current)
	{
		if(isLock == true)
			return;

		float hitPrev;
		float hitCurrent;
		// Both the previous and current touch points are projected onto the z = 0 plane.
		Ray ray1 = mainCamera.ScreenPointToRay(current.position - current.deltaPosition);
		Ray ray2 = mainCamera.ScreenPointToRay(current.position);
		Plane hPlane = new Plane(Vector3.back, 0);

		if (hPlane.Raycast(ray1, out hitPrev) && hPlane.Raycast(ray2, out hitCurrent))
		{
			// The vector is previous minus current, so the camera moves against the finger and the
			// world appears to follow it.
			Vector3 difference = ray1.GetPoint(hitPrev) - ray2.GetPoint(hitCurrent);
			swipeDummy.transform.Translate(difference, Space.World);
			transform.Translate(difference, Space.World);
			SetSwipeArea();
			// The position is clamped after the translate, so a swipe past the edge stops at the
			// bound while the dummy keeps the full offset.
			transform.position = CheckBounds(transform.position);
		}

	}

	Vector3 CheckBounds(Vector3 targetPosition)
	{
		targetPosition = new Vector3(Mathf.Clamp(targetPosition.x, minX, maxX), Mathf.Clamp(targetPosition.y, minY, maxY), transform.position.z);
		return targetPosition;
	}

	public void Pinch(Gesture current)
	{
		if(isLock == true)
			return;

		// The change is scaled by frame time. For example, deltaPinch 50 at deltaTime 0.02 gives
		// 1.2, which takes a size of 20 to 18.8; a positive pinch zooms in.
		float delta = current.deltaPinch * pinchSensibility * Time.deltaTime;
		mainCamera.orthographicSize -= delta;
		// The size is clamped before the bounds are rebuilt, so the bounds always match a size
		// that is in range.
		mainCamera.orthographicSize = Mathf.Clamp(mainCamera.orthographicSize, minPinch, maxPinch);
		SetSwipeArea();
		transform.position = CheckBounds(transform.position);
	}

	public void SetInStoryPinch()
	{ 
		// Returning here keeps an earlier prevPinch from being overwritten with minPinch.
		if (mainCamera.orthographicSize == minPinch)
			return;
		
		prevPinch = mainCamera.orthographicSize;
		mainCamera.orthographicSize = minPinch;
		SetSwipeArea();
		transform.position = CheckBounds(transform.position);
	}

	public void SetOutStoryPinch()
	{ 
		if (prevPinch == 0f)
			return;
		
		mainCamera.orthographicSize = prevPinch;
		SetSwipeArea();
		transform.position = CheckBounds(transform.position);
	}

	public void ZoomIn(float duration)
	{
		if(mainCamera.orthographicSize == minPinch)
			return;

		SetLock(true);
		prevPinch = mainCamera.orthographicSize;
		// DOTween animates the size. Each frame re-clamps the position, because a larger view
		// shrinks the allowed range.
		mainCamera.DOOrthoSize(minPinch, duration).OnUpdate(() =>
		    {
				OnUpdateZoom();
		    }).OnComplete(() =>
		        {
					OnCompleteZoomIn();
		        }
		);
	}

	void OnCompleteZoomIn()
	{
		// The final size is set exactly and the lock is released only when the tween completes.
		mainCamera.orthographicSize = minPinch;
		SetLock(false);
	}

	public void ZoomOut(float duration)
	{
		if(prevPinch == 0f)
			return;

		SetLock(true);
		mainCamera.DOOrthoSize(prevPinch, duration).OnUpdate(() =>
		    {
				OnUpdateZoom();
		    }).OnComplete(() =>
		        {
					OnCompleteZoomOut();
		        }
		);
	}

	void OnCompleteZoomOut()
	{
		mainCamera.orthographicSize = prevPinch;
		SetLock(false);
	}

	void OnUpdateZoom()
	{
		SetSwipeArea();
		transform.position = CheckBounds(transform.position);
	}
}


/// <summary>
/// Record of one playing effect. playTime counts seconds since start, and fixedCenter, when set, is
/// followed each frame.
/// </summary>
public class GameFx
{
	public GameObject go;
	public ParticleSystem p;
	public float playTime;
	public GameObject fixedCenter;
	public bool isLocalPosition;
}


public class FxController : NexusSingleton<FxController>
{
	GameObject fxRoot;
	GameObject fxUIRoot;
	/// <summary>
	/// removeList collects finished effects during Update, so fxList is not changed while it is
	/// being iterated.
	/// </summary>
	List<GameFx> fxList = new List<GameFx>();
	List<GameFx> removeList = new List<GameFx>();

    public override void Awake()
    {
        base.Awake();

        fxRoot = GameObject.Find("GroupOfEffects");
        fxUIRoot = GameObject.Find("GroupOfHuds");
    }

    public GameFx PlayFx(string type, Vector3 pos, GameObject center_obj = null, bool is_local_position = false, NexusWindow targetWindow = null)
	{
		// Prefabs are looked up by name under Prefab/FX; a missing one returns null.
		GameObject fx_prefab = (GameObject)NexusResources.Load("Prefab/FX/" + type);

		if (fx_prefab == null)
		{
			return null;
		}

		GameObject go = GameObject.Instantiate(fx_prefab);
		ParticleSystem particle_system = go.GetComponent<ParticleSystem>();
		if (particle_system != null)
		{
			var renderers = particle_system.GetComponentsInChildren<Renderer>();
			for (int i = 0; i < renderers.Length; i++)
			{
				// Every renderer in the effect goes on the Effect sorting layer.
				renderers[i].sortingLayerName = "Effect";
			}

			// Only world-positioned effects on the UI layer go under the HUD root; all others go
			// under the effects root.
			if (is_local_position == false && particle_system.gameObject.layer == NexusLayerMask.NameToIndex("UI"))
			{
				particle_system.gameObject.transform.parent = fxUIRoot.transform;
			}
			else
			{
				particle_system.gameObject.transform.parent = fxRoot.transform;
			}
			particle_system.transform.localScale = Vector3.one;

			SetFxPosition(particle_system.gameObject, is_local_position, pos);

			// The effect is registered with playTime 0, so Update starts timing it from the next
			// frame.
			GameFx fx = new GameFx();
			fx.go = particle_system.gameObject;
			fx.p = particle_system;
			fx.playTime = 0f;
			fx.fixedCenter = center_obj;
			fx.isLocalPosition = is_local_position;
			fxList.Add(fx);

            fx.go.SetActive(true);

			if (null != targetWindow) {
				// With a target window, the already placed position is converted to UI space and
				// the whole hierarchy moves to that window's layer.
				fx.go.transform.position = fx.go.transform.position.ToUIPosition();
				NexusUtility.SetLayerRecursively(fx.go, targetWindow.Layer);
			}

			return fx;
		}

		// A prefab without a ParticleSystem on its root is destroyed, and the call returns null.
		Destroy(go);
		return null;
	}

	void SetFxPosition(GameObject go, bool is_local, Vector3 pos)
	{
		if (is_local)
		{
			go.transform.localPosition = pos;
		}
		else
		{
			// World positions for UI-layer objects are converted with ToUIPosition; local
			// positions are used unchanged.
			if (go.layer == NexusLayerMask.NameToIndex("UI"))
			{
				pos = pos.ToUIPosition();
			}
			go.transform.position = pos;
		}
	}

	void Update()
	{
		removeList.Clear();

		for (int i = 0; i < fxList.Count; i++)
		{
			GameFx fx = fxList[i];

			// Looping effects are never timed out; they end only through StopFx.
			if (fx.p.main.loop == false)
			{
				// An effect is removed on the first frame after its play time exceeds
				// main.duration.
				if (fx.playTime > fx.p.main.duration)
				{
					removeList.Add(fx);
				}
				else
				{
					fx.playTime += Time.deltaTime;
				}
			}

			if (fx.fixedCenter != null)
			{
				// Followed effects are repositioned even on the frame they are queued for removal.
				SetFxPosition(fx.go, fx.isLocalPosition, fx.fixedCenter.transform.position);
			}
		}

		for (int i = 0; i < removeList.Count; i++)
		{
			StopFx(removeList[i]);
		}
	}

	public void StopFx(GameFx fx)
	{
		if (fx == null)
		{
			return;
		}

		// Matching is by reference, so an effect that is not registered, or was already stopped,
		// is ignored.
		GameFx findFx = fxList.Find((GameFx fx_data) =>
		                                  {
			return fx_data == fx;
		});
		if (findFx != null)
		{
			if (null != findFx.go)
			{
				// The object goes back to its pool if it came from one; otherwise it is destroyed.
				NexusMonoBehaviour.DestroyGameObject(findFx.go);
			}

			fxList.Remove(findFx);
		}
	}

	public void SetActive(GameFx fx, bool is_show)
	{
		if (fx == null)
		{
			return;
		}

		GameFx findFx = fxList.Find((GameFx fx_data) =>
		                                  {
			return fx_data == fx;
		});
		if (findFx != null)
		{
			findFx.go.SetActive(is_show);
		}
	}
}


public class PoolController : NexusSingleton<PoolController>
{
    NexusGameObjectPool pool;

    public override void Awake()
    {
        base.Awake();

        // The pool component is added to this singleton's own object, so pooled objects live under
        // it.
        pool = NexusSingleton<PoolController>.Instance.gameObject.AddComponent<NexusGameObjectPool>();
    }

    public GameObject InstantiateAtPool(GameObject sourceGameObject)
{
return pool.InstantiateAtPool(sourceGameObject);
}
	public void Unload()
	{
		// For every world slot, each present need and reward building is moved under the pool with
		// worldPositionStays false before it is released or destroyed.
		NexusSingleton<WorldController>.Instance.slots.Select(item => item.Value).ToList().ForEach((item) => {
			if(null != item.needBuilding){ 
				item.needBuilding.transform.SetParent(pool.transform,false);
				NexusMonoBehaviour.DestroyGameObject(item.needBuilding);
			}
			if(null != item.rewardBuilding){ 
				item.rewardBuilding.transform.SetParent(pool.transform,false);
				NexusMonoBehaviour.DestroyGameObject(item.rewardBuilding);
			}
		});
	}
}
