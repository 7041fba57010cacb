using System.Linq;
using UnityEngine;

public class PoolController : NexusSingleton<PoolController>
{
    NexusGameObjectPool pool;

    public override void Awake()
    {
        base.Awake();

        pool = NexusSingleton<PoolController>.Instance.gameObject.AddComponent<NexusGameObjectPool>();
    }

    public GameObject InstantiateAtPool(GameObject sourceGameObject)
{
return pool.InstantiateAtPool(sourceGameObject);
}
	public void Unload()
	{
		// ToList takes a snapshot of the slots before any building is destroyed.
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
