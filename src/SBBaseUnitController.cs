/*
 * Moves a runner unit along three parallel lanes (left, center, right) of chained track parts and
 * lets it slide between neighbouring lanes. Each frame Update calls UpdateMovement and then
 * UpdateStatus. UpdateMovement advances a distance along the current part, hands over to the next
 * parts handler at the part's end, samples the center lane, offsets sideways for the unit's lane,
 * and leaves the result in NewPosition, NewRotation and DeltaPosition instead of writing the
 * transform. OnSwitchingPathSide starts a timed lane change, UpdateMovement advances it, and
 * CancelSwitching reverses it mid-way. Move speed lives in UnitStatObject as a forced stat, and
 * the static Center* fields publish the current hero's track frame to other code.
 */
using UnityEngine;
using System.Collections.Generic;
using SBRunGame;

public class SBBaseUnitController : SBRunBehaviorBase
{
	/// <summary>
	/// Bit flags combined in _Status; tests use masks such as (_Status &amp; FEVER) == FEVER.
	/// </summary>
	[System.FlagsAttribute]
	public enum STATUS
	{
		NONE			= 0,
		MAGNETIC        = (1 << 0),
		FEVER			= (1 << 1),
		GIANT			= (1 << 2),
		BARRIER			= (1 << 3),
		BOOSTER			= (1 << 4),
		DEAD			= (1 << 5),
		FLY				= (1 << 6),
		GHOST			= (1 << 7),
		GROGGY			= (1 << 8),
		DOUBLE_DISTANCE	= (1 << 9),
		DOUBLE_COIN		= (1 << 10),	
		TIMER_ITEM		= (1 << 11),
		/// <summary>
		/// HUNGRY is 4096 + 32, so it carries the DEAD bit as well: setting HUNGRY also makes a
		/// DEAD mask test succeed, and a HUNGRY mask test needs both bits.
		/// </summary>
		HUNGRY			= (1 << 12)+ (1<<5),
		CLEAR_STAGE		= (1 << 13),
        TUTORIAL_CLEARSTAGE = (1 << 14),
    }

	/// <summary>
	/// Shared by every instance. UpdateMovement writes them only for the Player-tagged unit that is
	/// SBHeroUnitController.currentHeroUnitController: the smoothed center-lane point plus the
	/// track rotation applied to forward, up and right.
	/// </summary>
	public static Vector3 CenterPos = Vector3.zero;
	public static Vector3 CenterView = Vector3.forward;
	public static Vector3 CenterUp = Vector3.up;
	public static Vector3 CenterRight = Vector3.right;

	public bool IsReady;
	public bool IsGamePlay;
	public bool isShowTestDrawLineCurrentPosition = false;
	public bool isShowTestDrawLineNextPosition = false;

	/// <summary>
	/// Lane the unit counts as being on; movement samples are offset from the center lane by this
	/// side.
	/// </summary>
	public SBPath.PATH_SIDE _CurrentPathSide = SBPath.PATH_SIDE.CENTER;
    /// <summary>
    /// INVALID whenever no lane change is pending; OnSwitchingPathSide sets it and the switch's
    /// completion resets it.
    /// </summary>
    public SBPath.PATH_SIDE _NextPathSide = SBPath.PATH_SIDE.INVALID;

	public STATUS _Status;

	/// <summary>
	/// Holds the handler that was current before the last GetPartsInfo call.
	/// </summary>
	public SBPartsHandler _PrePartsHandler;
	public SBPartsHandler _PartsHandler;

    public SBPartsManager _PartsManager;

	/// <summary>
	/// Switch state: _ElapsedSwitchingTime grows by smoothDeltaTime while _IsSwitching, and
	/// _SwitchingRatio is that time over _ApplySwitchingTime. IsCancelSwitching blocks new switches
	/// until the reversed switch completes.
	/// </summary>
	public bool _IsSwitching;
	public float _ElapsedSwitchingTime;
	public float _SwitchingRatio;
	public bool IsCancelSwitching;
	[HideInInspector]
	public float _LastSwitchingTime;


	/// <summary>
	/// Per-lane node objects, node lengths and total lengths, copied by reference from the parts
	/// handler in GetPartsInfo.
	/// </summary>
	protected List<GameObject> _LeftPathList;
	protected List<GameObject> _CenterPathList;
	protected List<GameObject> _RightPathList;

	protected List<float> _LeftNodeLengthList;
	protected List<float> _CenterNodeLengthList;
	protected List<float> _RightNodeLengthList;

	protected float _LeftPathLength;
	protected float _CenterPathLength;
	protected float _RightPathLength;

	/// <summary>
	/// Per-frame movement outputs; the transform itself is not written in this class.
	/// </summary>
	protected Vector3 NewPosition = Vector3.zero;
	protected Quaternion NewRotation = Quaternion.identity;
	protected Vector3 DeltaPosition = Vector3.zero;

	public  float switchNodeMoveSpeed = 5.0f; //전환시에 움직이는 스피드.
	public  float switchNodeMoveTime = 1.0f;  //전환시에 움직이는 시간.

	/// <summary>
	/// _ElapsedPathLength is the distance into the current part and restarts (with carry-over) on
	/// each part change; _TotalElapsedPathLength is never reset here.
	/// </summary>
	public float _TotalElapsedPathLength;
	public float _ElapsedPathLength;
	/// <summary>
	/// Progress through the current part, 0 at its start and reaching 1 at its end.
	/// </summary>
	protected float _ReachRatio;

	/// <summary>
	/// Recomputed on every switching frame to lie between _MinSwitchingTime and _MaxSwitchingTime
	/// depending on move speed.
	/// </summary>
	public float _ApplySwitchingTime = 0.15f; // 노드간의 전환 총 소요 시간.
	public float _MaxSwitchingTime = 0.15f;
	public float _MinSwitchingTime = 0.13f;
	[HideInInspector]
	public float _BottomHeight;

	protected SBPath _LeftPath;
	protected SBPath _CenterPath;
	protected SBPath _RightPath;

	protected bool IsFreezeY = true;

	/// <summary>
	/// Smoothed center-lane position; UpdateMovement treats Vector3.zero as not set yet and jumps
	/// straight to the sample.
	/// </summary>
	public Vector3 UnitCenterPos = Vector3.zero;
    /// <summary>
    /// _MoveSpeed reads currentUnitStat.move_speed from here and writes by adding a forced stat
    /// named "move_speed".
    /// </summary>
    public SBRunGameUnitStatObject UnitStatObject = new SBRunGameUnitStatObject();  //유닛 스펙
    /// <summary>
    /// CancelSwitching reads currentNoUseSwitch.isNoPathSwitchCancel from here.
    /// </summary>
    public SBRunGameUnitNoUseSwitchObject UnitNoUseSwitchObject = new SBRunGameUnitNoUseSwitchObject();  //유닛 스펙

    /// <summary>
    /// Filled once in Awake.
    /// </summary>
    protected List<SkinnedMeshRenderer> listSkinnedMeshRenderer = new List<SkinnedMeshRenderer>();

	/// <summary>
	/// Empty hook for subclasses; nothing in this class calls it.
	/// </summary>
	virtual protected void InitStat() {
		
	}



    virtual protected void Awake() {
		// Copies the current move speed into Description.move_speed through the setter, which
		// does nothing while Description is null.
		_InitialMoveSpeed = _MoveSpeed;
		// GetComponentsInChildren without includeInactive also returns this object's own transform
		// but skips inactive children, and renderers added later are not picked up.
		InitSkinnedMeshRenderer();
	}


    /// <summary>
    /// The follow object is parented to this unit's parent, not to the unit, so it would outlive
    /// the unit unless destroyed here.
    /// </summary>
    virtual protected void OnDestroy()
    {
        if(FollowPartsCenterPathObject != null )
        {
            DestroyImmediate(FollowPartsCenterPathObject);
            FollowPartsCenterPathObject = null;
        }
    }

	protected void InitSkinnedMeshRenderer() {
		Transform[] components = this.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform t in components) {
			GameObject obj = t.gameObject;
			SkinnedMeshRenderer renderer = obj.GetComponent<SkinnedMeshRenderer>();
			if(renderer != null) {
				listSkinnedMeshRenderer.Add(renderer);
			}
		}
	}

	public void DoSetCharacterSkinnedMeshColor(float inPercent) {
	}

    /// <summary>
    /// Splits each blink into two phases of inTime/2 and asks the timer for inCount*2 loops;
    /// lIsBlink flips on every phase end so phases alternate ramping up and down. The timer's
    /// percent is treated as a 0–100 value.
    /// </summary>
    public void DoAnimationCharacterBlink(float inTime, int inCount = 1, System.Action inOnFinish = null) {
		// Replaces any blink still running so two timers never drive the color at once.
		if(animationCharacterBlinkTimerObject != null) {
			animationCharacterBlinkTimerObject.Remove();
			animationCharacterBlinkTimerObject = null;
		}
		{
			// Starts from 0 so the first phase ramps upward from a known value.
			DoSetCharacterSkinnedMeshColor(0.0f);
			bool lIsBlink = true;
			int lFinishedLoops = 0;
			SBRunGameTimeEventObject lTimerObject = new SBRunGameTimeEventObject();
			animationCharacterBlinkTimerObject = lTimerObject;

			lTimerObject.finishTime = inTime/2.0f;
			lTimerObject.loop = inCount*2;
			lTimerObject.tickTime = 0.01f;

			lTimerObject.onTickTimeListener = () => {
				float lPercent = lTimerObject.percent;
				// Ramping phase maps percent 0–100 to 0–1; the other branch maps it to 1–0.
				if(lIsBlink) {
					lPercent *= 0.01f;
					DoSetCharacterSkinnedMeshColor(lPercent);
				}else {
					lPercent = (100.0f - lPercent) * 0.01f;
					DoSetCharacterSkinnedMeshColor(lPercent);
				}
				
			};
			// Snaps to the phase's end value and reverses direction for the next phase.
			lTimerObject.onFinishTimeListener = () => {
				if(lIsBlink) {
					lIsBlink = false;
					DoSetCharacterSkinnedMeshColor(1.0f);
				}else {
					lIsBlink = true;
					DoSetCharacterSkinnedMeshColor(0.0f);
				}

				// The last loop ends the blink.
				if(++lFinishedLoops == lTimerObject.loop && inOnFinish != null) {
					inOnFinish();
				}
			};


			lTimerObject.Start();
		}

	}

    /// <summary>
    /// One second and four blinks: phases of 0.5 seconds, eight loops, and inOnFinish after the
    /// eighth phase end.
    /// </summary>
    public void AutoAnimationCharacterBlink(System.Action inOnFinish = null) {
		DoAnimationCharacterBlink(1.0f, 4, inOnFinish);
	}

    /// <summary>
    /// The bool result of GetPartsInfo is dropped; a null handler still triggers OnUnMovablePath.
    /// </summary>
    public void SetParts(SBPartsHandler parts)
    {
        GetPartsInfo(parts);
    }

    /// <summary>
    /// This and the following lane-selection properties map a side to the matching lane field;
    /// INVALID or any other value yields null, 0 or false.
    /// </summary>
    protected List<GameObject> _CurrentPathList
    {
    	get {
    		switch ( _CurrentPathSide )
	        {
	            case SBPath.PATH_SIDE.LEFT:
		            	return _LeftPathList;
	            case SBPath.PATH_SIDE.CENTER:
		            	return _CenterPathList;
	            case SBPath.PATH_SIDE.RIGHT:
		            	return _RightPathList;
            }
            return null;
    	}
    }

    /// <summary>
    /// Uses _NextPathSide, which is INVALID outside a switch, so it returns null then.
    /// </summary>
    protected List<GameObject> _NextPathList
    {
    	get {
    		switch ( _NextPathSide )
	        {
	            case SBPath.PATH_SIDE.LEFT:
		            	return _LeftPathList;
	            case SBPath.PATH_SIDE.CENTER:
		            	return _CenterPathList;
	            case SBPath.PATH_SIDE.RIGHT:
		            	return _RightPathList;
            }
            return null;
    	}
    }

    protected List<float> _CurrentNodeLengthList
    {
        get
        {
            switch (_CurrentPathSide)
            {
                case SBPath.PATH_SIDE.LEFT:
                    return _LeftNodeLengthList;
                case SBPath.PATH_SIDE.CENTER:
                    return _CenterNodeLengthList;
                case SBPath.PATH_SIDE.RIGHT:
                    return _RightNodeLengthList;
            }
            return null;
        }
    }

    protected List<float> _NextNodeLengthList
    {
        get
        {
            switch (_NextPathSide)
            {
                case SBPath.PATH_SIDE.LEFT:
                    return _LeftNodeLengthList;
                case SBPath.PATH_SIDE.CENTER:
                    return _CenterNodeLengthList;
                case SBPath.PATH_SIDE.RIGHT:
                    return _RightNodeLengthList;
            }
            return null;
        }
    }

    protected float _CurrentPathLength
    {
        get
        {
            switch (_CurrentPathSide)
            {
                case SBPath.PATH_SIDE.LEFT:
                    return _LeftPathLength;
                case SBPath.PATH_SIDE.CENTER:
                    return _CenterPathLength;
                case SBPath.PATH_SIDE.RIGHT:
                    return _RightPathLength;
            }
            return 0;
        }
    }

    protected float _NextPathLength
    {
        get
        {
            switch (_NextPathSide)
            {
                case SBPath.PATH_SIDE.LEFT:
                    return _LeftPathLength;
                case SBPath.PATH_SIDE.CENTER:
                    return _CenterPathLength;
                case SBPath.PATH_SIDE.RIGHT:
                    return _RightPathLength;
            }
            return 0;
        }
    }

    /// <summary>
    /// Maps current progress onto the next lane, whose length can differ. Example: _ReachRatio 0.5
    /// and a next lane 40 long give 20. UpdateMovement measures _ReachRatio against the center
    /// lane, UpdateMovement_2 against the current lane.
    /// </summary>
    protected float _ElapsedNextPathLength
    {
        get
        {
            if( _NextPathSide == SBPath.PATH_SIDE.INVALID )
            {
                return 0;
            }
            return _NextPathLength * _ReachRatio;
        }
    }

    /// <summary>
    /// Movability is decided by the current parts handler; with no handler every lane counts as
    /// blocked.
    /// </summary>
    protected bool _IsLeftPathMovable
    {
        get
        {
            if ( _PartsHandler == null )
            {
                return false;
            }
            return _PartsHandler.IsMovable(SBPath.PATH_SIDE.LEFT);
        }
    }

    protected bool _IsCenterPathMovable
    {
        get
        {
            if (_PartsHandler == null)
            {
                return false;
            }
            return _PartsHandler.IsMovable(SBPath.PATH_SIDE.CENTER);
        }
    }

    protected bool _IsRightPathMovable
    {
        get
        {
            if (_PartsHandler == null)
            {
                return false;
            }
            return _PartsHandler.IsMovable(SBPath.PATH_SIDE.RIGHT);
        }
    }

    /// <summary>
    /// Checked together with _IsNextPathMovable in the movement methods: they stop only when both
    /// are false.
    /// </summary>
    protected bool _IsCurrentPathMovable
    {
        get
        {
            switch (_CurrentPathSide)
            {
                case SBPath.PATH_SIDE.LEFT:
                    return _IsLeftPathMovable;
                case SBPath.PATH_SIDE.CENTER:
                    return _IsCenterPathMovable;
                case SBPath.PATH_SIDE.RIGHT:
                    return _IsRightPathMovable;
            }
            return false;
        }
    }

    protected bool _IsNextPathMovable
    {
        get
        {
            switch (_NextPathSide)
            {
                case SBPath.PATH_SIDE.LEFT:
                    return _IsLeftPathMovable;
                case SBPath.PATH_SIDE.CENTER:
                    return _IsCenterPathMovable;
                case SBPath.PATH_SIDE.RIGHT:
                    return _IsRightPathMovable;
            }
            return false;
        }
    }

	public float GetMoveSpeed() {
		return _MoveSpeed;
	}

	/// <summary>
	/// Reads sumUnitStat, not the forced current value that GetMoveSpeed returns.
	/// </summary>
	public float GetInitialMoveSpeed() {
		return _InitialMoveSpeed;
	}

    /// <summary>
    /// Goes through the _MoveSpeed setter, which adds a forced stat rather than storing a field.
    /// </summary>
    public void SetMoveSpeed(float speed)
    {
        _MoveSpeed = speed;
    }

    /// <summary>
    /// Calls SubForceUnitStat with the same "move_speed" key the _MoveSpeed setter adds.
    /// </summary>
    public void InitMoveSpeed()
    {
        UnitStatObject.SubForceUnitStat("move_speed");
    }

	protected SBPath _CurrentPath {
		get {
			switch ( _CurrentPathSide )
	        {
	            case SBPath.PATH_SIDE.LEFT:
		            	return _LeftPath;
	            case SBPath.PATH_SIDE.CENTER:
		            	return _CenterPath;
	            case SBPath.PATH_SIDE.RIGHT:
		            	return _RightPath;
            }
            return null;
		}
	}

	protected SBPath _NextPath {
		get {
			switch ( _NextPathSide )
	        {
	            case SBPath.PATH_SIDE.LEFT:
		            	return _LeftPath;
	            case SBPath.PATH_SIDE.CENTER:
		            	return _CenterPath;
	            case SBPath.PATH_SIDE.RIGHT:
		            	return _RightPath;
            }
            return null;
		}
	}

	/// <summary>
	/// 0 while Description is null.
	/// </summary>
	public float _MaxFeverSpeed {
		get {
            if (Description != null)
            {
                return Description.fever_speed;
            }
            return 0;
		}
	}

    /// <summary>
    /// Reads back through currentUnitStat, so a written value shows up only as far as
    /// UnitStatObject folds forced stats into it.
    /// </summary>
    public float _MoveSpeed
    {
        get
        {
            if (UnitStatObject != null && UnitStatObject.currentUnitStat != null)
            {
                return UnitStatObject.currentUnitStat.move_speed;
            }
            return 0;
        }
        set
        {
            if (UnitStatObject != null)
            {
                // Each assignment builds a new forced entry tagged with this unit as sender and
                // its name.
                SBRunGameForceUnitStatStruct lForceStat = new SBRunGameForceUnitStatStruct();
                lForceStat.name = "move_speed";
                lForceStat.value = value;
                lForceStat.sender = this;
                lForceStat.senderName = this.name;

                UnitStatObject.AddForceUnitStat(lForceStat);
            }
        }
    }

    /// <summary>
    /// Getter and setter touch different objects: reads sumUnitStat.move_speed, writes
    /// Description.move_speed, so a set does not have to change what get returns.
    /// </summary>
    public float _InitialMoveSpeed
    {
        get
        {
            if (UnitStatObject != null && UnitStatObject.sumUnitStat != null)
            {
                return UnitStatObject.sumUnitStat.move_speed;
            }
            return 0;
        }
		set {
            if (Description != null)
            {
                Description.move_speed = value;
            }
		}
	}



	private float stamina;

	public float _Stamina {
		get {
			return stamina;
		} 
		set {
			stamina = value;
		}
	}

	/// <summary>
	/// Fixed at 1 in this class.
	/// </summary>
	public int _JumpCount
    {
		get {
			return 1;
		}
	}
	 
	public SBRunGameUnitStatStruct OrgDescription;
	
	/// <summary>
	/// May be null; _MaxFeverSpeed and the _InitialMoveSpeed setter check for that.
	/// </summary>
	public SBRunGameUnitStatStruct Description; //캐릭터 파라미터

	public SBRunGameUnitStatStruct UnitStat = null;

	protected SBRunGameTimeEventObject animationCharacterBlinkTimerObject;

	/// <summary>
	/// Diagnostics reset at the start of every movement frame and refilled from the slot object
	/// returned by SBPath.GetMovementByLength.
	/// </summary>
	public GameObject nextPathSlotObject;
	public Vector3 nextPathSlotPosition = Vector3.zero;
	public Vector3 nextMovePosition = Vector3.zero;
	public Vector3 nextPathSlotEulerAngles = Vector3.zero;
	public float nextPathSlotDistance = 0;
	public float testMoveDistanceOnUpdate = 0;
	/// <summary>
	/// Used as the rotation lerp rate in UpdateMovement_2.
	/// </summary>
	public float testMoveRotateSpeed = 5;

	public List<Vector3> testMovePositionList = new List<Vector3>();

	int testMovePositionListMax = 200;

    /// <summary>
    /// Trails fed every frame by UpdateMovement; drawing them depends on the isShowTestDrawLine
    /// flags.
    /// </summary>
    DebugDrawLineMovePositionList debugMoveCenterPosition = new DebugDrawLineMovePositionList();
    DebugDrawLineMovePositionList debugMovePosition = new DebugDrawLineMovePositionList();
    DebugDrawLineMovePositionList debugNextMovePosition = new DebugDrawLineMovePositionList();

    /// <summary>
    /// During a switch this is still the lane being left; after CancelSwitching it is the swapped
    /// side.
    /// </summary>
    public SBPath.PATH_SIDE GetPathSide()
    {
        return _CurrentPathSide;
    }

	public bool IsSwitching
	{
		get	{
			return _IsSwitching;
		}
	}

	[HideInInspector]
	public float SwitchingRatio {
		get {
			return _SwitchingRatio;
		}
	}

    /// <summary>
    /// Created in UpdateMovement as a sibling of the unit and moved each frame to UnitCenterPos
    /// with the track rotation; its right vector places the side lane when switching back to
    /// center.
    /// </summary>
    public GameObject FollowPartsCenterPathObject;

    /// <summary>
    /// With null parts this keeps the old lane data, calls OnUnMovablePath and returns false.
    /// </summary>
    protected bool GetPartsInfo(SBPartsHandler parts)
    {
        if (parts == null)
        {
            OnUnMovablePath();
            return false;
        }

        // Before the swap, the side is re-mapped through the current path's NextPathSide so the
        // unit carries on in whichever lane that path leads to in the next part.
        if( _CurrentPath != null )
        {
            _CurrentPathSide = _CurrentPath.NextPathSide;
        }


        // The old handler is kept before being replaced so the previous part is still reachable.
        _PrePartsHandler = _PartsHandler;
        _PartsHandler = parts;

        _LeftPath 		= parts.LeftPath;
        _CenterPath 	= parts.CenterPath;
        _RightPath 		= parts.RightPath;

        _LeftPathList 		= parts.LeftPathList;
        _CenterPathList 	= parts.CenterPathList;
        _RightPathList 		= parts.RightPathList;

        _LeftPathLength 	= parts.LeftPathLength;
        _CenterPathLength 	= parts.CenterPathLength;
        _RightPathLength 	= parts.RightPathLength;

        _LeftNodeLengthList 	= parts.LeftNodeLengthList;
        _CenterNodeLengthList 	= parts.CenterNodeLengthList;
        _RightNodeLengthList 	= parts.RightNodeLengthList;

        // Only Player-tagged units get the OnRenewalPartsInfo hook.
        if (CompareTag("Player"))
        {
            OnRenewalPartsInfo();
        }

        return true;
    }

    public SBPartsHandler GetCurrentPartsHandler()
    {
        return _PartsHandler;
    }

	public float GetElapsedPathLength() {
		return _ElapsedPathLength;
	}

    virtual protected void OnRenewalPartsInfo()
    {

    }

	// Update is called once per frame
	virtual protected void Update ()
	{
		UpdateMovement();
		
		UpdateStatus();
	}

	protected void FixedUpdate () {

	}

	virtual protected void UpdateControl() {
		
	}


	virtual protected void UpdateStatus() {

	}

	
	
	/// <summary>
	/// True when the FEVER or GIANT bit is set; IsCollidable returns the opposite for the same
	/// bits.
	/// </summary>
	public bool IsThrowable {
		get {
			if((_Status & STATUS.FEVER) == STATUS.FEVER || (_Status & STATUS.GIANT) == STATUS.GIANT) {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// These flags are resolved through SBRunPartsObjectUtils.IsUnitState instead of masking
	/// _Status directly.
	/// </summary>
	public bool _IsFever {
		get {
			return SBRunPartsObjectUtils.IsUnitState(this, STATUS.FEVER);
		}
	}

	public bool _IsGiant {
		get {
			return SBRunPartsObjectUtils.IsUnitState(this, STATUS.GIANT);
		}
	}

	public bool _IsMagnetic {
		get {
			return SBRunPartsObjectUtils.IsUnitState(this, STATUS.MAGNETIC);
		}
	}

	public bool _IsBarrier {
		get {
			return SBRunPartsObjectUtils.IsUnitState(this, STATUS.BARRIER);
		}
	}

	public bool _IsBooster {
		get {
			return SBRunPartsObjectUtils.IsUnitState(this, STATUS.BOOSTER);
		}
	}

	public bool _IsGroggy {
		get {
			return SBRunPartsObjectUtils.IsUnitState(this, STATUS.GROGGY);
		}
	}

	virtual public bool IsCollidable() {
		if((_Status & STATUS.FEVER) == STATUS.FEVER || (_Status & STATUS.GIANT) == STATUS.GIANT) {
			return false;
		}
		return true;
	}
	
	public void UpdateViewTestMovePosition () {
	}

	virtual protected void UpdateMovement() {
        // Nothing moves, not even the follow object, until IsReady is set.
        if (!IsReady)
        {
            return;
        }

        // Created once, copying this unit's parent and pose so it lives in the same space as the
        // unit.
        if( FollowPartsCenterPathObject == null )
        {
            FollowPartsCenterPathObject = new GameObject(name+ "_FollowPartsCenterPathObject");
            FollowPartsCenterPathObject.transform.parent = transform.parent;
            FollowPartsCenterPathObject.transform.eulerAngles = transform.eulerAngles;
            FollowPartsCenterPathObject.transform.position = transform.position;
            FollowPartsCenterPathObject.transform.localScale = Vector3.one;
        }

        // Defaults to the current pose; on the early return below, DeltaPosition keeps last
        // frame's value.
        NewPosition = transform.position;
        NewRotation = transform.rotation;

        // Outside a switch _NextPathSide is INVALID, so this reduces to the current lane's
        // movability.
        if (!_IsCurrentPathMovable && !_IsNextPathMovable)
        {
            OnUnMovablePath();
            return;
        }

		// Saved so NewPosition keeps this frame's starting height; track height is reported
		// through _BottomHeight instead.
		var lBeforeTransformPositionY = transform.position.y;

		nextPathSlotObject = null;
		nextPathSlotPosition = Vector3.zero;
		nextPathSlotEulerAngles = Vector3.zero;
		nextMovePosition = Vector3.zero;
		nextPathSlotDistance = 0;
        testMoveDistanceOnUpdate = 0;

        Vector3 lCenterPathPosition = Vector3.zero;
        Quaternion lCenterPathRotation = Quaternion.identity;

		// Negative speed is clamped at 0 for the part-local distance, but the total below is not
		// clamped.
		_ElapsedPathLength += _MoveSpeed * SBRunGameManager.Room.smoothDeltaTime;
		if( _ElapsedPathLength < 0 ) {
			_ElapsedPathLength = 0;
		}
		_TotalElapsedPathLength += _MoveSpeed * SBRunGameManager.Room.smoothDeltaTime;
		// Progress is measured against the center lane because every lane is sampled along the
		// center list here. Example: center length 50 and elapsed 52 give ratio 1.04 and a carry
		// of 2.
		_ReachRatio = _ElapsedPathLength/_CenterPathLength;
		if(_ReachRatio >= 1.0f) {

            // Carry-over is taken before GetPartsInfo replaces _CenterPathLength.
            var lStep = _ElapsedPathLength - _CenterPathLength;

            // A null next handler leaves the old lanes in place and calls OnUnMovablePath, while
            // the carry is still applied against the old center length.
            GetPartsInfo(_PartsHandler.GetNextPartsHandler(_CurrentPathSide));

            _ElapsedPathLength = lStep;
			_ReachRatio = _ElapsedPathLength/_CenterPathLength;
		}

		if(_IsSwitching) {
			float lSwitchingTimeRatio = 1.0f;
			
			float lSwitchingTimeRatioMaxSpeed = 20.0f;
			float lSwitchingTimeRatioMinSpeed = 30.0f;
			// Maps speed 20–30 to 0–1 and clamps it, so with the default 0.13/0.15 limits speed 20
			// or less takes 0.15 s, 25 takes 0.14 s and 30 or more takes 0.13 s.
			lSwitchingTimeRatio = (_MoveSpeed - lSwitchingTimeRatioMaxSpeed)/(lSwitchingTimeRatioMinSpeed - lSwitchingTimeRatioMaxSpeed);
			if(lSwitchingTimeRatio < 0.0f) {
				lSwitchingTimeRatio = 0.0f;
			}
			if(lSwitchingTimeRatio > 1.0f) {
				lSwitchingTimeRatio = 1.0f;
			}

			_ApplySwitchingTime = _MinSwitchingTime + (_MaxSwitchingTime - _MinSwitchingTime) * (1.0f - lSwitchingTimeRatio);

			_ElapsedSwitchingTime += SBRunGameManager.Room.smoothDeltaTime;
			_SwitchingRatio 	   = _ElapsedSwitchingTime/_ApplySwitchingTime;
			// Completes before sampling, so the finishing frame already uses the new lane through
			// the non-switching branch.
			if(_SwitchingRatio >= 1.0f) {

				_SwitchingRatio = 0.0f;
				_ElapsedSwitchingTime = 0.0f;
				_IsSwitching = false;
				IsCancelSwitching = false;
				_LastSwitchingTime = Time.time;
				_CurrentPathSide = _NextPathSide;
                _NextPathSide = SBPath.PATH_SIDE.INVALID;
				OnFinishSwitchPathSide();
			}
		}
		
			
		if( _IsSwitching && _NextPathSide != SBPath.PATH_SIDE.INVALID ) {


            // The center lane is sampled at the part-local distance; side lanes are derived from
            // it by offsetting.
            if (SBPath.GetMovementByLength(_CenterPathList, _CenterNodeLengthList, _ElapsedPathLength, out lCenterPathPosition, out lCenterPathRotation, out nextPathSlotObject))
            {

                if (UnitCenterPos == Vector3.zero)
                {
                    UnitCenterPos = lCenterPathPosition;
                }
                else
                {
                    // t = smoothDeltaTime * _MoveSpeed; Vector3.Lerp clamps t to 1, so at speed 20
                    // and 0.02 s the point closes 40% of the gap.
                    UnitCenterPos = Vector3.Lerp(UnitCenterPos, lCenterPathPosition, SBRunGameManager.Room.smoothDeltaTime * _MoveSpeed);
                }


                if (nextPathSlotObject != null)
                {
                    nextPathSlotPosition = nextPathSlotObject.transform.position;
                    nextPathSlotEulerAngles = lCenterPathRotation.eulerAngles;
                    nextPathSlotDistance = Vector3.Distance(nextPathSlotPosition, transform.position);
                }
                else
                {
                }

                var nextPosition = Vector3.zero;

                int lPathSideSign = 0;

                // Sign -1 for left, +1 for right, 0 when the target is center.
                if (_NextPathSide == SBPath.PATH_SIDE.LEFT)
                {
                    lPathSideSign = -1;
                }
                else if (_NextPathSide == SBPath.PATH_SIDE.RIGHT)
                {
                    lPathSideSign = 1;
                }
                else if (_NextPathSide == SBPath.PATH_SIDE.CENTER)
                {

                }



                if (lPathSideSign != 0)
                {
                    // Switching toward a side always starts from center, so the center sample is
                    // the start and the side offset along the unit's right vector is the target.
                    nextPosition = lCenterPathPosition + transform.right * lPathSideSign * SBPath.pathSideDistance;
                }
                else
                {
                    // Switching back to center: the target is the center sample and the start is
                    // moved to the side being left, using the follow object's right vector.
                    nextPosition = lCenterPathPosition;

                    if (_CurrentPathSide == SBPath.PATH_SIDE.LEFT)
                    {
                        lCenterPathPosition += FollowPartsCenterPathObject.transform.right * -SBPath.pathSideDistance;
                    }
                    else if (_CurrentPathSide == SBPath.PATH_SIDE.RIGHT)
                    {
                        lCenterPathPosition += FollowPartsCenterPathObject.transform.right * SBPath.pathSideDistance;

                    }
                }


                nextMovePosition = nextPosition;


                // Blends start and target by switch progress, then chases that point with the
                // speed-scaled lerp; rotation stays the center lane's.
                var lPos = Vector3.Lerp(lCenterPathPosition, nextPosition, _SwitchingRatio);
                NewPosition = Vector3.Lerp(transform.position, lPos, SBRunGameManager.Room.smoothDeltaTime * _MoveSpeed);
                NewRotation = lCenterPathRotation;



                _BottomHeight = lPos.y;
                nextPathSlotEulerAngles = NewRotation.eulerAngles;
                testMoveDistanceOnUpdate = Vector3.Distance(transform.position, NewPosition);

            }
            else
            {
            }
		}else {
			// No switch in progress: the center sample is shifted to the current lane.
			if(SBPath.GetMovementByLength(_CenterPathList, _CenterNodeLengthList, _ElapsedPathLength, out lCenterPathPosition, out lCenterPathRotation, out nextPathSlotObject)) {

                if (UnitCenterPos == Vector3.zero)
                {
                    UnitCenterPos = lCenterPathPosition;
                }
                else
                {
                    UnitCenterPos = Vector3.Lerp(UnitCenterPos, lCenterPathPosition, SBRunGameManager.Room.smoothDeltaTime * _MoveSpeed);
                }


				if( nextPathSlotObject != null ) {
                    nextPathSlotPosition = nextPathSlotObject.transform.position;
					nextPathSlotEulerAngles = lCenterPathRotation.eulerAngles;
					nextPathSlotDistance = Vector3.Distance(nextPathSlotPosition, transform.position);
					nextMovePosition = lCenterPathPosition;
				}else {
                    
				}

                int lPathSideSign = 0;

                if (_CurrentPathSide == SBPath.PATH_SIDE.LEFT)
                {
                    lPathSideSign = -1;
                }
                else if(_CurrentPathSide == SBPath.PATH_SIDE.RIGHT)
                {
                    lPathSideSign = 1;
                }else if(_CurrentPathSide == SBPath.PATH_SIDE.CENTER)
                {

                }
                
                

                if(lPathSideSign != 0)
                {
                    // Uses the unit's own right vector, so the offset follows the unit's facing
                    // rather than the track's.
                    lCenterPathPosition += transform.right * lPathSideSign * SBPath.pathSideDistance;
                }else
                {

                }

                nextMovePosition = lCenterPathPosition;


                NewPosition = Vector3.Lerp(transform.position, lCenterPathPosition, SBRunGameManager.Room.smoothDeltaTime * _MoveSpeed);
                NewRotation = lCenterPathRotation;


				_BottomHeight = lCenterPathPosition.y;
				nextPathSlotEulerAngles = NewRotation.eulerAngles;
				testMoveDistanceOnUpdate = Vector3.Distance(transform.position, NewPosition);
			}
		}


        // Follows the smoothed center point with the track rotation.
        if (FollowPartsCenterPathObject != null)
        {
            FollowPartsCenterPathObject.transform.position = UnitCenterPos;
            FollowPartsCenterPathObject.transform.eulerAngles = lCenterPathRotation.eulerAngles;
            FollowPartsCenterPathObject.transform.localScale = Vector3.one;
        }

        // Only the active hero publishes the shared track frame.
        if (CompareTag("Player") && SBHeroUnitController.currentHeroUnitController == this)
        {
            CenterPos = UnitCenterPos;
            CenterView = lCenterPathRotation * Vector3.forward;
            CenterUp = lCenterPathRotation * Vector3.up;
            CenterRight = lCenterPathRotation * Vector3.right;
        }


		// Measured before the height is restored, so DeltaPosition still includes vertical motion
		// toward the track while NewPosition keeps the old y.
		DeltaPosition = NewPosition - transform.position;
        NewPosition.y = lBeforeTransformPositionY;


        if( debugMovePosition != null )
        {
            // Trail points are drawn 1.5 units above the computed position.
            debugMovePosition.AddPosition(NewPosition + Vector3.up * 1.5f);
            if (isShowTestDrawLineCurrentPosition==true)
            {
                debugMovePosition.DoShowDrawLine();
            }
            

            debugNextMovePosition.pathColor = Color.red;
            debugNextMovePosition.pointColor = Color.yellow;
            debugNextMovePosition.AddPosition(nextMovePosition );
            if (isShowTestDrawLineNextPosition==true)  
            {
                debugNextMovePosition.DoShowDrawLine();
            }
            
        }


        if (debugMoveCenterPosition != null)
        {
            debugMoveCenterPosition.pathColor = Color.white;
            debugMoveCenterPosition.pathColor = Color.white;
            debugMoveCenterPosition.AddPosition(FollowPartsCenterPathObject.transform.position );
            if (isShowTestDrawLineNextPosition==true)  
            {
            debugMoveCenterPosition.DoShowDrawLine();
            }
            
        }
    }



    /// <summary>
    /// Alternative movement that Update in this class does not call: it samples each lane's own
    /// node list, measures progress against the current lane, carries distance across lanes on
    /// completion, blends rotation, and writes the shared frame for any Player-tagged unit.
    /// </summary>
    virtual protected void UpdateMovement_2()
    {
        if (!IsReady)
        {
            return;
        }

        NewPosition = transform.position;
        NewRotation = transform.rotation;

        if (!_IsCurrentPathMovable && !_IsNextPathMovable)
        {
            OnUnMovablePath();
            return;
        }

        var lBeforeTransformPositionY = transform.position.y;

        nextPathSlotObject = null;
        nextPathSlotPosition = Vector3.zero;
        nextPathSlotEulerAngles = Vector3.zero;
        nextMovePosition = Vector3.zero;
        nextPathSlotDistance = 0;
        testMoveDistanceOnUpdate = 0;

        Vector3 lCenterPathPosition = Vector3.zero;
        Quaternion lCenterPathRotation = Quaternion.identity;

        _ElapsedPathLength += _MoveSpeed * SBRunGameManager.Room.smoothDeltaTime;
        if (_ElapsedPathLength < 0)
        {
            _ElapsedPathLength = 0;
        }
        _TotalElapsedPathLength += _MoveSpeed * SBRunGameManager.Room.smoothDeltaTime;
        // Measured against the current lane, unlike UpdateMovement which always uses the center
        // lane.
        _ReachRatio = _ElapsedPathLength / _CurrentPathLength;
        if (_ReachRatio >= 1.0f)
        {

            var lStep = _ElapsedPathLength - _CurrentPathLength;

            GetPartsInfo(_PartsHandler.GetNextPartsHandler(_CurrentPathSide));

            _ElapsedPathLength = lStep;
            _ReachRatio = _ElapsedPathLength / _CurrentPathLength;
        }

        if (_IsSwitching)
        {
            float lSwitchingTimeRatio = 1.0f;

            float lSwitchingTimeRatioMaxSpeed = 20.0f;
            float lSwitchingTimeRatioMinSpeed = 30.0f;
            lSwitchingTimeRatio = (_MoveSpeed - lSwitchingTimeRatioMaxSpeed) / (lSwitchingTimeRatioMinSpeed - lSwitchingTimeRatioMaxSpeed);
            if (lSwitchingTimeRatio < 0.0f)
            {
                lSwitchingTimeRatio = 0.0f;
            }
            if (lSwitchingTimeRatio > 1.0f)
            {
                lSwitchingTimeRatio = 1.0f;
            }

            _ApplySwitchingTime = _MinSwitchingTime + (_MaxSwitchingTime - _MinSwitchingTime) * (1.0f - lSwitchingTimeRatio);

            _ElapsedSwitchingTime += SBRunGameManager.Room.smoothDeltaTime;
            _SwitchingRatio = _ElapsedSwitchingTime / _ApplySwitchingTime;
            if (_SwitchingRatio >= 1.0f)
            {
                // Converts the distance to the new lane before _NextPathSide is cleared;
                // afterwards _ElapsedNextPathLength would return 0. Example: ratio 0.4 and a next
                // lane 60 long give 24.
                _ElapsedPathLength = _ElapsedNextPathLength;
                _ElapsedSwitchingTime = 0.0f;
                _IsSwitching = false;
                IsCancelSwitching = false;
                _LastSwitchingTime = Time.time;
                _CurrentPathSide = _NextPathSide;
                _NextPathSide = SBPath.PATH_SIDE.INVALID;
                OnFinishSwitchPathSide();
            }
        }


        if (_IsSwitching && _NextPathSide != SBPath.PATH_SIDE.INVALID)
        {


            var nextPosition = Vector3.zero;
            var nextRotation = Quaternion.identity;

            // Both lanes must yield a sample; the second call overwrites nextPathSlotObject with
            // the next lane's slot.
            if (SBPath.GetMovementByLength(_CurrentPathList, _CurrentNodeLengthList, _ElapsedPathLength, out lCenterPathPosition, out lCenterPathRotation, out nextPathSlotObject)
               && SBPath.GetMovementByLength(_NextPathList, _NextNodeLengthList, _ElapsedNextPathLength, out nextPosition, out nextRotation, out nextPathSlotObject))
            {

                if (nextPathSlotObject != null)
                {
                    nextPathSlotPosition = nextPathSlotObject.transform.position;
                    nextPathSlotEulerAngles = lCenterPathRotation.eulerAngles;
                    nextPathSlotDistance = Vector3.Distance(nextPathSlotPosition, transform.position);
                    nextMovePosition = nextPosition;
                }
                else
                {

                }


                var lPos = Vector3.Lerp(lCenterPathPosition, nextPosition, _SwitchingRatio);
                NewPosition = Vector3.Lerp(transform.position, lPos, SBRunGameManager.Room.smoothDeltaTime * _MoveSpeed);
                // Blends between the two lanes' rotations with testMoveRotateSpeed rather than
                // starting from the transform's rotation.
                NewRotation = Quaternion.Lerp(lCenterPathRotation, nextRotation, SBRunGameManager.Room.smoothDeltaTime * testMoveRotateSpeed);



                _BottomHeight = lPos.y;
                nextPathSlotEulerAngles = NewRotation.eulerAngles;
                testMoveDistanceOnUpdate = Vector3.Distance(transform.position, NewPosition);

            }
        }
        else
        {
            if (SBPath.GetMovementByLength(_CurrentPathList, _CurrentNodeLengthList, _ElapsedPathLength, out lCenterPathPosition, out lCenterPathRotation, out nextPathSlotObject))
            {

                if (nextPathSlotObject != null)
                {
                    nextPathSlotPosition = nextPathSlotObject.transform.position;
                    nextPathSlotEulerAngles = lCenterPathRotation.eulerAngles;
                    nextPathSlotDistance = Vector3.Distance(nextPathSlotPosition, transform.position);
                    nextMovePosition = lCenterPathPosition;
                }
                else
                {

                }
                NewPosition = Vector3.Lerp(transform.position, lCenterPathPosition, SBRunGameManager.Room.smoothDeltaTime * _MoveSpeed);
                // Outside a switch the rotation eases from the transform's current rotation toward
                // the lane's.
                NewRotation = Quaternion.Lerp(transform.rotation, lCenterPathRotation, SBRunGameManager.Room.smoothDeltaTime * testMoveRotateSpeed);


                _BottomHeight = lCenterPathPosition.y;
                nextPathSlotEulerAngles = NewRotation.eulerAngles;
                testMoveDistanceOnUpdate = Vector3.Distance(transform.position, NewPosition);
            }
        }

        // On the center lane the sample is used directly; otherwise the center lane is resampled
        // at the same ratio. Example: _ReachRatio 0.5 on a 50-long center lane samples at 25.
        if( _CurrentPathSide == SBPath.PATH_SIDE.CENTER)
        {
            UnitCenterPos = lCenterPathPosition; //보정을 안해주는경우는 바로 넣어준다.

            if (CompareTag("Player"))
            {
                CenterPos = lCenterPathPosition;
                CenterView = lCenterPathRotation * Vector3.forward;
                CenterUp = lCenterPathRotation * Vector3.up;
                CenterRight = lCenterPathRotation * Vector3.right;
            }
        }else if (SBPath.GetMovementByLength(_CenterPathList, _CenterNodeLengthList, _CenterPathLength * _ReachRatio, out lCenterPathPosition, out lCenterPathRotation))
        {
            UnitCenterPos = lCenterPathPosition;

            if (CompareTag("Player"))
            {
                CenterPos = lCenterPathPosition;
                CenterView = lCenterPathRotation * Vector3.forward;
                CenterUp = lCenterPathRotation * Vector3.up;
                CenterRight = lCenterPathRotation * Vector3.right;
            }
        }

        DeltaPosition = NewPosition - transform.position;
        NewPosition.y = lBeforeTransformPositionY;


        // These trails draw every frame, without the isShowTestDrawLine flags.
        if( debugMovePosition != null )
        {
            debugMovePosition.AddPosition(NewPosition);
            debugMovePosition.DoShowDrawLine();

            debugNextMovePosition.pathColor = Color.red;
            debugNextMovePosition.pointColor = Color.yellow;
            debugNextMovePosition.AddPosition(nextMovePosition );
            debugNextMovePosition.DoShowDrawLine();
            
        }

    }




	/// <summary>
	/// Called after the new side is committed and _NextPathSide is back to INVALID.
	/// </summary>
	virtual protected void OnFinishSwitchPathSide() {
		
	}




	/// <summary>
	/// Called from GetPartsInfo on a null handler and from UpdateMovement when neither lane is
	/// movable.
	/// </summary>
	virtual protected void OnUnMovablePath() {

	}

	/// <summary>
	/// Moves one lane in the requested direction: left from center gives LEFT, left from RIGHT
	/// gives CENTER, and requests past the edge return false. Calls during a switch or a pending
	/// cancel are refused.
	/// </summary>
	public virtual bool OnSwitchingPathSide(SBPath.PATH_SIDE side) {
		if(_IsSwitching || IsCancelSwitching) {
			return false;
		}
		

		if(side == SBPath.PATH_SIDE.CENTER) {
			return false;
		}


		if(side == SBPath.PATH_SIDE.LEFT) {
			if(_CurrentPathSide == SBPath.PATH_SIDE.CENTER) {
				_NextPathSide = SBPath.PATH_SIDE.LEFT;
			}else if(_CurrentPathSide == SBPath.PATH_SIDE.RIGHT) {
				_NextPathSide = SBPath.PATH_SIDE.CENTER;
			}else {
				return false;
			}
		}else if(side == SBPath.PATH_SIDE.RIGHT) {
			if(_CurrentPathSide == SBPath.PATH_SIDE.CENTER) {
				_NextPathSide = SBPath.PATH_SIDE.RIGHT;
			}else if(_CurrentPathSide == SBPath.PATH_SIDE.LEFT) {
				_NextPathSide = SBPath.PATH_SIDE.CENTER;
			}else {
				return false;
			}
		}
		

		// Tests the target lane just chosen; on refusal _NextPathSide keeps that value while
		// _IsSwitching stays false.
		if(!_IsNextPathMovable) {
            return false;	
		}
			
		

		// Only flags the start; UpdateMovement advances and completes the switch.
		_IsSwitching = true;
		_ElapsedSwitchingTime = 0.0f;
		return true;
	}

	public void CancelSwitching() {

        // Returns with no effect while the no-cancel option is active.
        if (UnitNoUseSwitchObject.currentNoUseSwitch.isNoPathSwitchCancel) return;

		// Mirrors the elapsed time and swaps sides so the reverse move starts where the unit is.
		// Example: apply 0.15 and elapsed 0.05 (ratio 0.33 from center to left) become 0.10 (ratio
		// 0.67 from left to center), the same blended point.
		_ElapsedSwitchingTime = _ApplySwitchingTime - _ElapsedSwitchingTime;
		var lCurrentPathSide = _NextPathSide;
		_NextPathSide = _CurrentPathSide;
		_CurrentPathSide = lCurrentPathSide;
		IsCancelSwitching = true;
		
		OnCancelSwitching();
	}
	


	/// <summary>
	/// Called after the sides are swapped and IsCancelSwitching is set.
	/// </summary>
	virtual protected void OnCancelSwitching() {

	}

}
