/*
 * Drives a pet that follows the current hero at a per-state offset, on one side of the hero or the
 * other. Initialize stores the owner, attaches a grade aura, sets the side and marks the pet
 * ready; until then Update does nothing. Each Update builds a target point from the hero's
 * transform and vecCurrentFollowPosition, then turns and moves the pet toward it according to
 * currentStatusType. The Motion, Jump and DoActionDead calls only swap that offset or the status,
 * and Update does the moving. SetVisible separately slides the local position between its start
 * and a point ahead of it, through a coroutine guarded by MoveState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SBRunGame {
    public class SBPetController : MonoBehaviour {
        //기본 오프셋
        public Vector3 vecCurrentFollowPosition = new Vector3(0.6f, 1.5f, 1f);
        //기본 달리는 상태에서의 오프셋
        public Vector3 vecFollowRunPosition = new Vector3(0.6f, 1.5f, 1f);
        //기본 뛰어오른 상태에서의 오프셋
        public Vector3 vecFollowJumpPosition = new Vector3(0.6f, 1.0f, 1f);
        //미끌어지는 상태에서의 오프셋
        public Vector3 vecFollowSlidingPosition = new Vector3(0.6f, 0.5f, 1f);
        //죽어버리는 상태에서의 포지션
        public Vector3 vecFollowDeadPosition = new Vector3(15, 16, 1);

        private string _petID = "0";
        /// <summary>
        /// Either 1 or -1. It multiplies the hero-right part of the follow offset, so -1 puts the
        /// pet on the hero's other side.
        /// </summary>
        public int petPosDirection = 1;
        /// <summary>
        /// Set by Initialize; Update returns at once while this is false.
        /// </summary>
        public bool isReady = false;
        public bool isDead = false;

        /// <summary>
        /// Every Animator on this object and its children, gathered in Awake. Update,
        /// MotionRunTrigger_2, MotionItemTrigger and MotionBooster use only element 0, so at least
        /// one Animator must exist before they run.
        /// </summary>
        protected Animator[] _Animator;
        /// <summary>
        /// The Animator on this object itself. It may be null, and the Play calls check for that.
        /// </summary>
        public Animator unitAnimator;

        protected bool _IsInTransition = false;

        protected AnimatorStateInfo _PrevMecanimStateInfo;
        protected AnimatorStateInfo _CurrentMecanimStateInfo;
        protected AnimatorStateInfo _NextMecanimStateInfo;

        protected AnimatorClipInfo[] _PrevAnimationClipState = null;
        protected AnimatorClipInfo[] _CurrentAnimationClipState = null;
        protected AnimatorClipInfo[] _NextAnimationClipState = null;

        protected int _PrevMecanimState;
        protected int _CurrentMecanimState;
        protected int _NextMecanimState;

        int _petLevel = 0;

        float _multiplyValue = 0f;

        public Vector3 OrgPosition = Vector3.zero;
        public Vector3 DestPosition = Vector3.zero;

        public Vector3 OrgScale = Vector3.one;
        public float applyMoveSpeed = 20f;
        /// <summary>
        /// Distance band, in world units, between the pet and its target point. Below the minimum
        /// the pet slows, above the maximum it jumps halfway, and in between it speeds up.
        /// </summary>
        public float checkDistanceMin = 1f;
        public float checkDistanceMax = 4f;
        /// <summary>
        /// Added to the hero's move_speed in the near and middle bands. With the defaults the pet
        /// runs at hero speed -1 when close and +1 within the band.
        /// </summary>
        public float subMoveSpeed = -1f;
        public float addMoveSpeed = 1f;
        public StatusType currentStatusType;
        /// <summary>
        /// Interpolation factor handed to Quaternion.Slerp each frame, not a rate per second. At
        /// 0.25 the pet covers a quarter of the remaining angle per frame.
        /// </summary>
        public float rotateSpeed = 0.25f;
        /// <summary>
        /// Candidates for DoAnimationAuto; the first entry is its fallback.
        /// </summary>
        public string[] idleAnimationNameList = new string[]{ "Idle" };

        /// <summary>
        /// The current Show or Hide target. A MovePosition coroutine stops as soon as this no
        /// longer matches its own state.
        /// </summary>
        MOVE_STATE MoveState;

        public SBHeroUnitController Owner; 

        public string petID
        {
            get
            {
                return _petID;
            }

            set
            {
                _petID = value;
            }
        }

        public int petLevel
        {
            get
            {
                return _petLevel;
            }

            set
            {
                _petLevel = value;
            }
        }

        public float multiplyValue
        {
            get
            {
                return _multiplyValue;
            }

            set
            {
                _multiplyValue = value;
            }
        }

        private void Awake()
        {
            // Runs before Start and Update, so _Animator is filled before any movement code
            // indexes it.
            _Animator = GetComponentsInChildren<Animator>();
            unitAnimator = GetComponent<Animator>();
        }

        private void Start()
        {
            // Captured once. OrgPosition is the spot ShowToCharacter returns to, and DestPosition
            // is 10 units along the pet's forward axis from it, where HideFromCharacter sends it.
            OrgPosition = transform.localPosition;
            DestPosition = transform.localPosition + transform.forward * 10f;
            OrgScale = transform.localScale;


            if( unitAnimator != null )
            {
                unitAnimator.Play( "Idle" );
            }
        }

        public SBRunDataPet data { get; protected set; }
        public void OnSpawn(SBRunDataPet petData)
        {
            // Only stores the data; the grade aura is looked up by petID, not from this object.
            data = petData;
        }

        public void SetVisible(bool isVisible)
        {
            if( isVisible )
            {
                ShowToCharacter();
            }
            else
            {
                HideFromCharacter();
            }
        }

        void HideFromCharacter()
        {
            // Repeated hides are ignored. A hide during a running show changes MoveState, which
            // stops the show coroutine, and the new slide starts from the current position.
            if(MoveState == MOVE_STATE.HIDE)
            {
                return;
            }

            MoveState = MOVE_STATE.HIDE;
            StartCoroutine(MovePosition(transform.localPosition, DestPosition, 1, MoveState));
        }

        void ShowToCharacter()
        {
            if(MoveState == MOVE_STATE.SHOW)
            {
                return;
            }

            MoveState = MOVE_STATE.SHOW;
            StartCoroutine(MovePosition(transform.localPosition, OrgPosition, 1, MoveState));
        }

        /// <summary>
        /// Lerps the local position from start to end over duration units of room time, and stops
        /// early once MoveState changes.
        /// </summary>
        IEnumerator MovePosition(Vector3 start, Vector3 end, float duration, MOVE_STATE state)
        {
            float elapsed_time = 0f;
            
            while(elapsed_time < duration)
            {
                if(MoveState != state)
                {
                    break;
                }

                // The step is Room.smoothDeltaTime, so with duration 1 and 0.02 per frame the
                // slide takes about 50 frames.
                elapsed_time += SBRunGameManager.Room.smoothDeltaTime;


                float ratio = elapsed_time / duration;
                ratio = Mathf.Min(ratio, 1);
                transform.localPosition = Vector3.Lerp(start, end, ratio);

                yield return 0;
            }

            // A finished show drops back to NONE so a later ShowToCharacter is not ignored. A
            // finished hide stays HIDE, so repeated hides stay ignored until a show.
            if(state == MoveState && state == MOVE_STATE.SHOW)
            {
                MoveState = MOVE_STATE.NONE;
            }
        }

        /// <param name="inPetPosNo">In pet position no.</param>
        /// <param name="_owner">Owner.</param>
        public void Initialize(int inPetPosNo,SBHeroUnitController _owner)
        {
            Owner = _owner;

            ShowUnitGradeEffect();

            // Position 1 gives the pet direction -1; every other number gives 1.
            if (inPetPosNo == 1)
            {
                petPosDirection = -1;
            }
            else
            {
                petPosDirection = 1;
            }


            isReady = true;
        }

        /// <summary>
        /// 펫 등급을 출력해준다
        /// </summary>
        public void ShowUnitGradeEffect()
        {
            // The aura is looked up by petID, so petID must be set before Initialize. No table row
            // means no effect.
            RunPetInfoData petdata = GameDataTableDic.GetTable<RunPetInfoDataTable>().GetDataByIndex(petID);

            if( petdata == null )
            {
                return;
            }

            Transform parent_transform = transform;
            if( transform.FindChild("bone_root") )
            {
                parent_transform = transform.FindChild("bone_root");
            }

            string fx_name = null;
            // Only grades 3 and 4 have an aura. Any other grade leaves fx_name null, and nothing
            // is created.
            switch( petdata.grade )
            {
                case 3:
                    fx_name = "fx_pet_aura_cls3";
                    break;
                case 4:
                    fx_name = "fx_pet_aura_cls4";
                    break;
            }

            if (fx_name != null)
            {
                GameObject fx_object = Utility.instance.InstantiateForCacheByEffect(fx_name, parent_transform);
                if (fx_object != null)
                {
                    // Kept only when creation succeeded, so an earlier effect reference is not
                    // replaced by null.
                    fxGradeObject = fx_object;
                }
            }
        }

        public GameObject fxGradeObject;

        private void Update()
        {
            if(isReady == false)
            {
                return;
            }
            // 플레이어가 읎으면 리턴
            if (SBHeroUnitController.currentHeroUnitController == null)
            {
                return;
            }


            //새로운 펫을 움직이기 위해
            SBHeroUnitController unitController = SBHeroUnitController.currentHeroUnitController;
            //펫 값 셋팅(셋팅이 다 되있는 상태)
            GameObject obj = gameObject;

            //캐릭터 값 셋팅(셋팅이 다 되있는 상태)
            GameObject targetObj = SBHeroUnitController.currentHeroUnitController.gameObject;

            //펫을 특정 위치로 이동 하게 하기
            Vector3 destpos = targetObj.transform.position + (targetObj.transform.right * vecCurrentFollowPosition.x * petPosDirection ) + (targetObj.transform.up * vecCurrentFollowPosition.y) + ((-targetObj.transform.forward) * vecCurrentFollowPosition.z);
            
            //펫을 센터가 바라보고 있는 방향으로 회전 시키기위해 보고 잇는 방향을 바라보는 Quaternion 생성
            Quaternion lookAtCenterPos = Quaternion.LookRotation(destpos - obj.transform.position);

            // The target point is the hero position plus offset.x times direction along the hero's
            // right, offset.y along its up, and offset.z behind it. With the run offset and
            // direction -1 that is 0.6 left, 1.5 up and 1 behind. In the dead state the dead
            // offset is used, and the pet turns toward the point at rotateSpeed and flies forward
            // at a fixed 5 per unit of room time.
            if (currentStatusType == StatusType.Dead)
            {
                //움직일 위치 값 바꿈
                if(vecCurrentFollowPosition != vecFollowDeadPosition)
                {
                    vecCurrentFollowPosition = vecFollowDeadPosition;
                }
                applyMoveSpeed = 5f;
                //회전 값 보정
                obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, lookAtCenterPos, rotateSpeed);

                //피곘의 전방으로 값 보정
                Vector3 movedist = obj.transform.forward * SBRunGameManager.Room.smoothDeltaTime * applyMoveSpeed;
                obj.transform.position += movedist;
            }
            else if (currentStatusType == StatusType.Move)
            {
                float applyRotateSpeed = rotateSpeed;

                // On each side, a look rotation whose w has the listed sign raises the Slerp
                // factor to 10. Quaternion.Slerp clamps that to 1, so the pet faces its target at
                // once instead of turning a quarter per frame.
                if( petPosDirection == -1 )
                {
                    if( lookAtCenterPos.w > 0f )
                    {
                        applyRotateSpeed = 10f;
                    }
                }
                else if( petPosDirection == 1 )
                {
                    if( lookAtCenterPos.w < 0f )
                    {
                        applyRotateSpeed = 10f;
                    }
                }
                
                // Animation speed follows the room's GetRoomTime value every frame.
                _Animator[0].speed = SBRunGameManager.Room.GetRoomTime();
                // The base speed is the hero's move_speed. Each band below either keeps it or
                // recomputes it before moving.
                applyMoveSpeed = SBHeroUnitController.currentHeroUnitController.UnitStatObject.currentUnitStat.move_speed;

                float distanceBetweenPet = Vector3.Distance(destpos, obj.transform.position); // 펫과 캐릭터 간의 거리를 구한다
                //펫이 너무 가까울때는 펫을 서서히 멈추도록
                if (checkDistanceMin > distanceBetweenPet)
                {
                    // When the hero has no speed or its no-move switch is on, a pet already close
                    // to its target stays put.
                    if (applyMoveSpeed == 0 || unitController.UnitNoUseSwitchObject.currentNoUseSwitch.isNoMove)
                    {
                        //아무것도 안함
                    }
                    else
                    {
                        applyMoveSpeed = SBHeroUnitController.currentHeroUnitController.UnitStatObject.currentUnitStat.move_speed + subMoveSpeed;
                        //회전 값 보정
                        obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, lookAtCenterPos, applyRotateSpeed);
                        //피곘의 전방으로 값 보정
                        Vector3 movedist = obj.transform.forward * SBRunGameManager.Room.smoothDeltaTime * applyMoveSpeed;
                        obj.transform.position += movedist;
                    }
                //펫이 너무 멀때는 빠르게 그 위치로 가게 하기위해
                }
                else if (checkDistanceMax < distanceBetweenPet)
                {
                    //회전 값을 한번에 변경함
                    obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, Quaternion.LookRotation(destpos - obj.transform.position), 1000f);
                    // Not scaled by frame time. After facing the target the pet covers half the
                    // gap in one frame, so at 8 units away it moves 4 this frame.
                    Vector3 movedist = obj.transform.forward * (distanceBetweenPet / 2);
                    obj.transform.position += movedist;
                }
                else
                {
                    // Between the limits the pet runs at hero speed plus addMoveSpeed, 1 faster by
                    // default, so it closes on the target.
                    applyMoveSpeed = SBHeroUnitController.currentHeroUnitController.UnitStatObject.currentUnitStat.move_speed + addMoveSpeed;
                    //회전 값 보정
                    obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, lookAtCenterPos, applyRotateSpeed);
                    //피곘의 전방으로 값 보정
                    Vector3 movedist = obj.transform.forward * SBRunGameManager.Room.smoothDeltaTime * applyMoveSpeed;
                    obj.transform.position += movedist;
                }
            }
        }

        void OnEnterTransition()
        {

        }

        void OnEnterState()
        {
        }

        /// <summary>
        /// 펫의 모션을 달리기로 전환
        /// </summary>
        public void MotionRunTrigger()
        {
            //펫의 상태를 달리기 상태로 바꿈
            currentStatusType = StatusType.Move;

            if( unitAnimator != null )
            {
                // The pet with direction -1 starts its run animation only after a delay of 1
                // through SBRunGameTimeEventObject.Delay. The offset switch below happens at once
                // for both sides.
                if (petPosDirection != 1)
                {
                    SBRunGameTimeEventObject.Delay(1f, () =>
                        {
                            unitAnimator.Play("Run");
                        });
                }
                else
                {
                    unitAnimator.Play("Run");
                }
            }

            //달리는 상태의 위치로 값 셋팅
            vecCurrentFollowPosition = vecFollowRunPosition;
        }

        public void MotionRunTrigger_2()
        {
            _Animator[0].SetTrigger("Run");
        }

        public void MotionItemTrigger()
        {
            _Animator[0].SetTrigger("Item");
        }

        public void MotionBooster(bool isPlay)
        {
            // Cross-fades over 0.1 into "Booster" while on, and back to "Run" when off.
            _Animator[0].CrossFade(isPlay == true ? "Booster" : "Run", 0.1f);
        }

        /// <summary>
        /// 미끌어지는 상태의 오프셋으로 변경
        /// </summary>
        /// <param name="isPlay">If set to <c>true</c> is play.</param>
        public void MotionSlide(bool isPlay)
        {
            // The new offset takes effect on the next Update, which steers toward the new target
            // point.
            if (isPlay == true)
            {
                vecCurrentFollowPosition = vecFollowSlidingPosition;
            }
            else
            {
                vecCurrentFollowPosition = vecFollowRunPosition;
            }
        }

        public void MotionSlide_2(bool isPlay)
        {
        }
        /// <summary>
        /// Raised while OnStartSlide runs, so OnEndSlide waits for the start turn to finish before
        /// turning back.
        /// </summary>
        bool WaitStartSlide = false;
        IEnumerator OnStartSlide(float duration)
        {
            WaitStartSlide = true;

            Quaternion StartQuat = Quaternion.Euler(Vector3.zero);
            Quaternion EndQuat = Quaternion.Euler(Vector3.right * -90f);

            float elapsed_time = 0f;
            // The ratio is clamped to 1 and EndQuat is set after the loop, so the pitch ends at
            // exactly -90 degrees even if the last step overshoots.
            while (elapsed_time <= duration)
            {
                elapsed_time += SBRunGameManager.Room.smoothDeltaTime;

                float ratio = elapsed_time / duration;
                if (1 < ratio)
                    ratio = 1;

                transform.localRotation = Quaternion.Lerp(StartQuat, EndQuat, ratio);

                yield return 0;
            }

            transform.localRotation = EndQuat;

            WaitStartSlide = false;

            yield break;
        }

        IEnumerator OnEndSlide(float duration)
        {
            // Polls each frame until the start turn ends, so the return turn always begins from
            // -90 degrees.
            while (WaitStartSlide)
            {
                yield return 0;
            }

            Quaternion StartQuat = Quaternion.Euler(Vector3.right * -90f);
            Quaternion EndQuat = Quaternion.Euler(Vector3.zero);

            float elapsed_time = 0f;
            while (elapsed_time <= duration)
            {
                elapsed_time += SBRunGameManager.Room.smoothDeltaTime;

                float ratio = elapsed_time / duration;
                if (1 < ratio)
                    ratio = 1;

                transform.localRotation = Quaternion.Lerp(StartQuat, EndQuat, ratio);

                yield return 0;
            }

            transform.localRotation = EndQuat;
        }

        /// <summary>
        /// 점프하는 펫의 방향을 준비하게 한다 (캐릭터의 어깨위에 있을때만)
        /// </summary>
        public void JumpDirection()
        {
            // Jump offset plus up to 0.2 of random jitter along the pet's up and right vectors.
            // After a 0.5 delay the callback sets the run offset back.
            vecCurrentFollowPosition = vecFollowJumpPosition + (transform.up * Random.Range(-0.2f, 0.2f)) + (-transform.right * Random.Range(-0.2f,  0.2f));
            SBRunGameTimeEventObject.Delay(0.5f, () =>
                {
                    vecCurrentFollowPosition = vecFollowRunPosition;
                });
        }

        public void JumpDirection_2()
        {
            StartCoroutine(StartDirection());
        }

        /// <summary>
        /// Turns to 180° over 0.2 s, holds for 0.4 s, turns back to 0° over 0.1 s, then resets to
        /// identity. About 0.7 s of room time in all.
        /// </summary>
        IEnumerator StartDirection()
        {
            
            float elapsed_time = 0f;
            while (elapsed_time <= 0.2f)
            {
                elapsed_time += SBRunGameManager.Room.smoothDeltaTime;

                float ratio = elapsed_time / 0.2f;
                if (1 < ratio)
                    ratio = 1;
                
                transform.localRotation = Quaternion.Euler( Vector3.up * 180f * ratio);

                yield return 0;
            }

            elapsed_time = 0f;
            while (elapsed_time <= 0.4f)
            {
                elapsed_time += SBRunGameManager.Room.smoothDeltaTime;
                yield return 0;
            }

            elapsed_time = 0f;
            while (elapsed_time <= 0.1f)
            {
                elapsed_time += SBRunGameManager.Room.smoothDeltaTime;

                float ratio = elapsed_time / 0.1f;
                if (1 < ratio)
                    ratio = 1;

                transform.localRotation = Quaternion.Euler(Vector3.up * (180f - 180f * ratio));

                yield return 0;
            }

            transform.localRotation = Quaternion.identity;
        }
            
        /// <summary>
        /// 캐릭터가 죽었을때 펫이 날라가버리게.
        /// </summary>
        public void DoActionDead()
        {
            //펫의 상태를 죽음 상태로 바꿈
            currentStatusType = StatusType.Dead;

            // Update's Dead branch reads both values from the next frame on, and the pet then
            // keeps flying toward the dead offset.
            vecCurrentFollowPosition = vecFollowDeadPosition;
        }

        public void DoAnimation( string inAnimationName )
        {
            if(unitAnimator == null)
            {
                return;
            }

            unitAnimator.Play( inAnimationName );
        }

        public bool isPlayingBaseAnimation;
        public SBRunGameTimeEventObject checkPlayingAnimationTimerObject;
        public string currentAnimationName;
        public void DoAnimationAuto()
        {
            // Nothing plays unless isPlayingBaseAnimation is already true.
            if (isPlayingBaseAnimation == false)
            {
                return;
            }
            List<string> playableBaseAnimationNameList = new List<string>(idleAnimationNameList);

            string animationName = null;
            if(currentAnimationName == null)
            {
                
            }
            else if(playableBaseAnimationNameList.Contains(currentAnimationName) == true)
            {
                // The current name is removed so a different one is picked when possible. With the
                // default list {"Idle"} and "Idle" current, the list empties, Random.Range(0, 0)
                // returns 0, and idleAnimationNameList[0], "Idle", is played again.
                playableBaseAnimationNameList.Remove(currentAnimationName);
            }

            int randomIndex = UnityEngine.Random.Range(0, playableBaseAnimationNameList.Count);
            animationName = playableBaseAnimationNameList.Count > 0 ? playableBaseAnimationNameList[randomIndex] : idleAnimationNameList[randomIndex];
            currentAnimationName = animationName;

            isPlayingBaseAnimation = true;
            DoAnimation(animationName);
        }

        /// <summary>
        /// NONE is the starting value, so the first SetVisible call of either kind runs.
        /// </summary>
        public enum MOVE_STATE
        {
            NONE,
            SHOW,
            HIDE
        }

        public enum StatusType
        {
            Idle,
            Move,
            Dead
        }
    }
}
