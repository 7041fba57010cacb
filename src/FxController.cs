using System.Collections.Generic;
using UnityEngine;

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
		// Returns null if the prefab is missing or its root has no ParticleSystem.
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
				renderers[i].sortingLayerName = "Effect";
			}

			// UI-layer effects go under the HUD root unless they use a local position.
			if (is_local_position == false && particle_system.gameObject.layer == NexusLayerMask.NameToIndex("UI"))
			{
				particle_system.gameObject.transform.parent = fxUIRoot.transform;
			}
			else
			{
				particle_system.gameObject.transform.parent = fxRoot.transform;
			}
			// Scale is reset after reparenting so the parent's scale does not carry over.
			particle_system.transform.localScale = Vector3.one;

			SetFxPosition(particle_system.gameObject, is_local_position, pos);

			GameFx fx = new GameFx();
			fx.go = particle_system.gameObject;
			fx.p = particle_system;
			fx.playTime = 0f;
			fx.fixedCenter = center_obj;
			fx.isLocalPosition = is_local_position;
			fxList.Add(fx);

            fx.go.SetActive(true);

			if (null != targetWindow) {
				fx.go.transform.position = fx.go.transform.position.ToUIPosition();
				NexusUtility.SetLayerRecursively(fx.go, targetWindow.Layer);
			}

			return fx;
		}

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

			// Looping effects are never removed here and must be stopped with StopFx. Non-looping
			// ones are destroyed once the accumulated time passes main.duration.
			if (fx.p.main.loop == false)
			{
				if (fx.playTime > fx.p.main.duration)
				{
					removeList.Add(fx);
				}
				else
				{
					fx.playTime += Time.deltaTime;
				}
			}

			// Followed targets supply their world position every frame, even when isLocalPosition
			// is set.
			if (fx.fixedCenter != null)
			{
				SetFxPosition(fx.go, fx.isLocalPosition, fx.fixedCenter.transform.position);
			}
		}

		// Removal happens after the loop because StopFx removes entries from fxList.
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

		// An effect that is not in the list is ignored, so stopping it twice does nothing.
		GameFx findFx = fxList.Find((GameFx fx_data) =>
		                                  {
			return fx_data == fx;
		});
		if (findFx != null)
		{
			if (null != findFx.go)
			{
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
