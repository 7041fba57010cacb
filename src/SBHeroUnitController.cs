using System.Collections.Generic;
using UnityEngine;
using SBRunGame;

/// <summary>
/// The runner the player controls: it takes its segment from the track, runs when started, and
/// moves to the position and rotation the unit computes each frame, on the lane's height. Its
/// pets follow it.
/// </summary>
public class SBHeroUnitController : SBBaseUnitController
{
    public static SBHeroUnitController currentHeroUnitController;

    public List<SBPetController> pets = new List<SBPetController>();

    public bool IsDead
    {
        get { return SBRunPartsObjectUtils.IsUnitState(this, STATUS.DEAD); }
    }

    protected override void Awake()
    {
        UnitStatObject.sumUnitStat = Description;
        base.Awake();
        currentHeroUnitController = this;
    }

    protected virtual void Start()
    {
        if (_PartsHandler == null && _PartsManager != null && _PartsManager.parts.Count > 0)
        {
            SetParts(_PartsManager.parts[0]);
        }
        for (int i = 0; i < pets.Count; ++i)
        {
            pets[i].Initialize(i, this);
        }
        IsReady = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (currentHeroUnitController == this) currentHeroUnitController = null;
    }

    protected override void UpdateMovement()
    {
        base.UpdateMovement();
        if (!IsReady) return;

        transform.rotation = NewRotation;
        transform.position = new Vector3(NewPosition.x, _BottomHeight, NewPosition.z);
    }
}
