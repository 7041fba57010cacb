/*
 * Singleton holding the home world's scene groups, locked-area covers, quest slots keyed by quest
 * index, and the gary object. UnlockAnimation replays an area's tweens and fades its sprites over
 * two seconds, then hides the area through Unlock. MakeSlot and MakeGary instantiate prefabs and
 * record the results.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Linq;

public class WorldController : NexusSingleton<WorldController>
{
    public Transform slotGroup;
    public Transform characterGroup;
    public Transform ambientSoundGroup;
    
    public BoxCollider2D worldSize;
    
    public List<GameObject> locked = new List<GameObject>();
    public Dictionary<string, SlotSelector> slots = new Dictionary<string, SlotSelector>();
    
    public GameObject gary;

    public IEnumerator UnlockAnimation(int idx)
    {
        locked[idx].transform.GetComponentsInChildren<UITweener>().ToList().ForEach(item =>
        {
            item.ResetToBeginning();
            item.PlayForward();
        });
        var clouds = locked[idx].transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (var s in clouds)
            DOTween.ToAlpha(() => new Color(Color.white.r, Color.white.g, Color.white.b, 1), x => s.color = x, 0, 2);
        yield return new WaitForSeconds(2);
        Unlock(idx);
    }
    
    public void Unlock(int idx)
    {
        locked[idx].SetActive(false);
    }

    public SlotSelector MakeSlot(Quest quest)
    {
        SlotSelector ss = Instantiate(NexusResources.Load(NexusHomeConstants.NEXUS_PREFAB_SLOT_PATH + "Slot") as GameObject).GetComponent<SlotSelector>();
        // Registers through the singleton Instance and replaces any slot already stored under the
        // same quest index.
        NexusSingleton<WorldController>.Instance.slots[quest.index] = ss;
        ss.SetSlot(quest);
        return ss;
    }

    public GarySelector MakeGary()
    {
        GarySelector ss = Instantiate(NexusResources.Load(NexusHomeConstants.NEXUS_PREFAB_PATH + "Characters/gary") as GameObject).GetComponent<GarySelector>();
        // gary is overwritten on each call, so it refers only to the most recently made instance.
        gary = ss.gameObject;
        return ss;
    }
}
