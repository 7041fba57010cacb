using UnityEngine;

/// <summary>
/// The slot of a quest's building in the town: it stands at the quest's building position, and a
/// tap on it moves the camera to the quest's camera position.
/// </summary>
public class SlotSelector : NexusMonoBehaviour, ISelector
{
    public GameObject needBuilding;

    public GameObject rewardBuilding;

    Quest quest;

    public void SetSlot(Quest quest)
    {
        this.quest = quest;
        transform.SetParent(NexusSingleton<WorldController>.Instance.slotGroup, false);
        transform.position = quest.buildingPosition;
        needBuilding = transform.Find("NeedBuilding").gameObject;
        rewardBuilding = transform.Find("RewardBuilding").gameObject;
    }

    public void OnClick(GameObject go)
    {
        StartCoroutine(NexusSingleton<CameraController>.Instance.GoPosition(quest.cameraPosition, 1f));
    }
}
