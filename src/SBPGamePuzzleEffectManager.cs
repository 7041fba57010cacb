/*
 * Spawns and configures pooled visual effects for puzzle play. Awake loads one prefab per effect
 * type into EffectPrefabPool, keyed by the enum name. Start then creates one instance of each
 * prefab and hands it straight back to the object pool. The public Add* methods either go through
 * AddEffect or call AddEffectObject directly. AddEffect picks the controller component for each
 * type and starts it with a delay and a lifetime taken from Effect_LifeDuration. AddEffectObject
 * takes an instance from the pool, parents it and sets its transform; the star-bomb methods also
 * share a counter that caps how many of those effects are in flight at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop Smash play의 entity 효과 매니저.<br />
/// </summary>
public class SBPGamePuzzleEffectManager : GameSingleton<SBPGamePuzzleEffectManager>
{
    /// <summary>
    /// 플레이 용 Camera의 렌더 깊이 값
    /// </summary>
    const int PLAY_EFFECT_CAMERA_DEPTH = 7;

    /// <summary>
    /// 튜토리얼 용 Camera의 렌더 깊이 값
    /// </summary>
    const int TUTORIAL_EFFECT_CAMERA_DEPTH = 91;

    /// <summary>
    /// 스타폭탄, 광선 효과 엔진 부하 방지
    /// </summary>
    const int EFFECT_STAR_BOOM_MAX_COUNT    = 5;

    // 한 턴에 동시 발동되는 스타/광선폭탄 효과 최대 갯수
    private int nEffectStarBoomCount = 0; 

    /// <summary>
    /// Play 용 Camera Controller
    /// </summary>
    public Camera EffectCamera;

    /// <summary>
    /// Play Entity 효과 객체 이름 값 enum
    /// </summary>
    public enum PuzzlePlayEffectType
    {
        /// <summary>
        /// Each member's integer value indexes Effect_LifeDuration, and its ToString() name is the
        /// key in EffectPrefabPool. Inserting, removing or reordering members therefore needs the
        /// same change in the lifetime array, which is matched purely by position. Renaming a
        /// member changes its pool key.
        /// </summary>
        BlockBasicBoom = 0,
        BlockMove,
        BlockTileFadeEffect,
        BlockBombBoom,
        BlockMoveMatch,
        BlockItemCreate,
        BlockSpecialMix,
        MissileBlockBoomEffect,
        BlockSpecialLRMatchBoom,
        AddScoreEffect,
        HitBoss,
        DestoryBoss,
        RequestBlockStartBoom,
        BlockCookieBoom,
        BlockWoodBoom,
        BlockFrozenBoom,
        BlockGoldPangAura,
        BlockBombFire,
        AddTurnCount,
        GoldPangX2Boom1,
        GoldPangX2Boom2,
        GoldPangX2Boom3,
        /// <summary>
        /// As the last member (value 22), this type reads the final entry of Effect_LifeDuration,
        /// which is 0. With 23 members, the array must keep 23 entries.
        /// </summary>
        BlockBombPieWarning
    }; // PuzzlePlayEffectType

    /// <summary>
    /// Play Entity 효과 종류 별 수명
    /// </summary>
    float[] Effect_LifeDuration =
    {
        0.6f, // BlockBasicBoom = 0,
        0.3f, // BlockMove,
        1.0f, // BlockTileFadeEffect,
        0.2f, // BlockBombBoom,
        0.15f, // BlockMoveMatch,
        0.5f, // BlockItemCreate,
        0, // BlockSpecialMix,
        2, // MissileBlockBoomEffect,
        0.9f, // BlockSpecialLRMatchBoom,
        0, // AddScoreEffect,
        0.5f, // HitBoss,
        0.5f, // DestoryBoss,
        0.9f, // RequestBlockStartBoom,
        0.8f, // BlockCookieBoom,
        0.8f, // BlockWoodBoom,
        0.8f, // BlockFrozenBoom,
        0, // BlockGoldPangAura,
        0, // BlockBombFire
        0, // AddTurnCount
        0.8f, // GoldPangX2Boom1
        2.0f, // GoldPangX2Boom2
        2.0f, // GoldPangX2Boom3
        0f, // 무한대기
        };

    /// <summary>
    /// Play Entity 효과 객체 pool
    /// </summary>
    [HideInInspector]
    Dictionary<string, GameObject> EffectPrefabPool = new Dictionary<string, GameObject>();

    /// <summary>
    /// 깊이를 뺀 효과 생성.
    /// </summary>
    /// <returns>The effect object.</returns>
    /// <param name="_Pos">Position.</param>
    /// <param name="_Rotation">Rotation.</param>
    /// <param name="_EffectType">Effect type.</param>
    private GameObject AddEffectObject(Vector3 _Pos, Vector3 _Rotation, PuzzlePlayEffectType _EffectType, GameObject _Parent = null)
    {
        // Aura, pie-warning and bomb-fire effects keep the caller's z. Every other type has its z
        // overwritten before spawning, so a caller's z has no effect for those types. _Pos is a
        // Vector3 struct, so this change stays local to this method.
        if (((_EffectType != PuzzlePlayEffectType.BlockGoldPangAura) 
            && (_EffectType != PuzzlePlayEffectType.BlockBombPieWarning)
            && (_EffectType != PuzzlePlayEffectType.BlockBombFire))
        )
        {
            _Pos.z = -800;
        }

        // The prefab is looked up by the enum's name string. The lookup relies on LoadEffectPrefab
        // having added that key.
        GameObject Instance = NexusSingleton<SBPGamePuzzlePlayManager>.Instance.ObjectPoolManager.InstantiateAtPool(SBPGamePuzzleTool.GetObjectFromPool(_EffectType.ToString(), EffectPrefabPool), _Pos);

        // Scale stays 1 for every branch except the two boss effects below. It is also 1 whenever
        // a parent is supplied.
        Vector3 vScale = new Vector3(1f, 1f, 1f);
        if(_Parent == null)
        {
            // The tile-fade effect needs PanelBlockTileBgZone as its parent. This check is made
            // only when no explicit parent is given.
            if(_EffectType == PuzzlePlayEffectType.BlockTileFadeEffect)
            {
                if(NexusSingleton<SBPGamePuzzlePanelManager>.Instance.PanelBlockTileBgZone != null)
                {
                    Instance.transform.parent = NexusSingleton<SBPGamePuzzlePanelManager>.Instance.PanelBlockTileBgZone.gameObject.transform;
                }
                else
                {
                    // With no background zone, the spawned instance goes straight back to the pool
                    // and null is returned. Callers must null-check the result; both tile-fade
                    // call paths in this class do.
                    NexusSingleton<SBPGamePuzzlePlayManager>.Instance.ObjectPoolManager.DestroyAtPool(Instance, true);
                    return null;
                }                
            }
            else if(_EffectType == PuzzlePlayEffectType.HitBoss || _EffectType == PuzzlePlayEffectType.DestoryBoss)
            {
                Instance.transform.parent = NexusSingleton<SBPGamePuzzlePanelManager>.Instance.BlockEffectZone.transform;
                // Boss hit and destroy effects share BlockEffectZone with the generic case, but
                // are scaled up 100 times on every axis.
                vScale = new Vector3(100f, 100f, 100f);
            }
            else
            {
                Instance.transform.parent = NexusSingleton<SBPGamePuzzlePanelManager>.Instance.BlockEffectZone.transform;
            }
        }
        else
        {
            // With an explicit parent, no panel-zone checks apply and the scale stays at 1.
            Instance.transform.parent = _Parent.transform;
        }
        // Setting localPosition after reparenting means _Pos, including any forced z, is read in
        // the new parent's local space. Rotation, by contrast, is set in world space.
        Instance.transform.localPosition = _Pos;
        Instance.transform.rotation = Quaternion.Euler(_Rotation);
        Instance.transform.localScale = vScale;

        return Instance;
    } // end AddEffectObject


    /// <summary>
    /// 효과 생성.
    /// </summary>
    /// <returns>The effect.</returns>
    /// <param name="_Pos">Position.</param>
    /// <param name="_EffectType">Effect type.</param>
    /// <param name="_StartDelay">Start delay.</param>
    /// <param name="_BlockType">Block type.</param>
    private GameObject AddEffect(Vector3 _Pos, PuzzlePlayEffectType _EffectType, float _StartDelay, int _SortingOrder, SBPGamePuzzleDefine.BlockType _BlockType = SBPGamePuzzleDefine.BlockType.Empty)
    {
        // Types with no case below return null: MissileBlockBoomEffect, AddScoreEffect,
        // BlockGoldPangAura, BlockBombFire, AddTurnCount and BlockBombPieWarning. Each of these is
        // spawned by its own method instead. _SortingOrder is read only by the BlockSpecialMix
        // case, and _BlockType only by the cases that use SBPGamePuzzleBoomBlockEffectCtrl.
        GameObject Instance = null;

        switch (_EffectType)
        {
            case PuzzlePlayEffectType.BlockBasicBoom:
            case PuzzlePlayEffectType.RequestBlockStartBoom:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), _EffectType);

                // Both basic and star booms use the block-aware controller, so the block type is
                // set before playing. The lifetime comes from the enum index; for example,
                // BlockBasicBoom (0) gets 0.6 s and RequestBlockStartBoom (12) gets 0.9 s.
                SBPGamePuzzleBoomBlockEffectCtrl _BoomBlockEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleBoomBlockEffectCtrl>();
                _BoomBlockEffectCtrl.SetBlockType(_BlockType);
                _BoomBlockEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.BlockCookieBoom:
            case PuzzlePlayEffectType.BlockWoodBoom:
            case PuzzlePlayEffectType.BlockFrozenBoom:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), _EffectType);
                SBPGamePuzzleEffectBaseCtrl _CookieEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                // Cookie, wood and frozen booms use the generic controller with no block type.
                // Each gets 0.8 s from indices 13–15.
                _CookieEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.BlockSpecialLRMatchBoom:
                // The constant passed here equals _EffectType, so this case behaves like the
                // shared pattern. It always uses zero rotation, unlike AddBlockLRPangBoomEffect.
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockSpecialLRMatchBoom);
                SBPGamePuzzleBoomBlockEffectCtrl _BlockSpecial_LR_Match_EffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleBoomBlockEffectCtrl>();
                _BlockSpecial_LR_Match_EffectCtrl.SetBlockType(_BlockType);
                _BlockSpecial_LR_Match_EffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.BlockMove:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockMove);
                SBPGamePuzzleEffectBaseCtrl MoveEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                MoveEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.BlockTileFadeEffect:
                // This case differs from the others in two ways. AddEffectObject can return null
                // here, and the tile controller is started with EffectStart. _StartDelay and the
                // 1.0 s table lifetime are therefore not passed on.
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockTileFadeEffect);
                // Without PanelBlockTileBgZone no tile is made.
                if (Instance == null)
                    break;
                SBPGamePuzzleBoardBgEffectTile TileEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleBoardBgEffectTile>();
                TileEffectCtrl.EffectStart();
                break;

            case PuzzlePlayEffectType.BlockBombBoom:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockBombBoom);
                SBPGamePuzzleEffectBaseCtrl BombBoomEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                BombBoomEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.BlockMoveMatch:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockMoveMatch);
                SBPGamePuzzleEffectBaseCtrl MoveMatchEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                MoveMatchEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.BlockItemCreate:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockItemCreate);
                SBPGamePuzzleEffectBaseCtrl ItemCreateEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                ItemCreateEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.BlockSpecialMix:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockSpecialMix);
                SBPGamePuzzleEffectBaseCtrl _BlockSpecialMixEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                // Sorting order is set before PlayEffect in this path. AddBlockSpecialMixEffect
                // uses the reverse order.
                _BlockSpecialMixEffectCtrl.SetEffectSortingOrder(_SortingOrder);
                _BlockSpecialMixEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.GoldPangX2Boom1:
            case PuzzlePlayEffectType.GoldPangX2Boom2:
            case PuzzlePlayEffectType.GoldPangX2Boom3:
                // The third stage ignores _Pos and always spawns at local (0, -200, 0) under the
                // effect zone. Its z is then replaced by the forced value in AddEffectObject.
                if(_EffectType == PuzzlePlayEffectType.GoldPangX2Boom3)
                {
                    Instance = AddEffectObject(new Vector3(0, -200, 0), new Vector3(0, 0, 0), _EffectType);
                }
                else
                {
                    Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), _EffectType);
                }
                
                SBPGamePuzzleEffectBaseCtrl _GoldPangX2EffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                // If a prefab has no base controller, one is added at runtime so that PlayEffect
                // can still be called.
                if(_GoldPangX2EffectCtrl == null)
                {
                    _GoldPangX2EffectCtrl = Instance.AddComponent<SBPGamePuzzleEffectBaseCtrl>();
                }
                _GoldPangX2EffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.HitBoss:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.HitBoss);
                SBPGamePuzzleEffectBaseCtrl _HitBossEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                _HitBossEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;

            case PuzzlePlayEffectType.DestoryBoss:
                Instance = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.DestoryBoss);
                SBPGamePuzzleEffectBaseCtrl _DestoryBossEffectCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
                _DestoryBossEffectCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)_EffectType]);
                break;
        }

        return Instance;
    }

    /// <summary>
    /// 블록 기본 폭발효과 생성
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_StartDelay"></param>
    /// <param name="_BlockType"></param>
    public void AddBlockBasicBoomEffect(Vector3 _Pos, float _StartDelay, SBPGamePuzzleDefine.BlockType _BlockType)
    {
        // Each special block type is mapped to its own material boom. Only the default basic boom
        // receives _BlockType; the other three get the Empty default.
        if (_BlockType == SBPGamePuzzleDefine.BlockType.Pickle)
        {
            AddEffect(_Pos, PuzzlePlayEffectType.BlockCookieBoom, _StartDelay, 0);
        }
        else if (_BlockType == SBPGamePuzzleDefine.BlockType.Clam || _BlockType == SBPGamePuzzleDefine.BlockType.BoatCar)
        {
            AddEffect(_Pos, PuzzlePlayEffectType.BlockWoodBoom, _StartDelay, 0);
        }
        else if (_BlockType == SBPGamePuzzleDefine.BlockType.Freeze)
        {
            AddEffect(_Pos, PuzzlePlayEffectType.BlockFrozenBoom, _StartDelay, 0);
        }
        else
        {
            AddEffect(_Pos, PuzzlePlayEffectType.BlockBasicBoom, _StartDelay, 0, _BlockType);
        }
        
    }

    /// <summary>
    /// 블록 scale down으로 사라지는 효과
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_StartDelay"></param>
    public void AddBlockMoveEffect(Vector3 _Pos, float _StartDelay = 0f)
    {
        // A zero sorting order is passed; AddEffect ignores it for this type.
        AddEffect(_Pos, PuzzlePlayEffectType.BlockMove, _StartDelay, 0);
    }

    /// <summary>
    /// Block 생성시 운석 칸 바탕 효과 추가
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_Parent"></param>
    public void AddBlockBgTileEffect(Vector3 _Pos, GameObject _Parent = null)
    {
        // Without a parent, the effect goes through AddEffect, and it is skipped when
        // PanelBlockTileBgZone is missing.
        if (null == _Parent)
        {
            AddEffect(_Pos, PuzzlePlayEffectType.BlockTileFadeEffect, 0f, 0);
        }
        else
        {
            // With a parent, AddEffect is bypassed. The instance is attached to _Parent directly,
            // with no background-zone check.
            GameObject _parentGo = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockTileFadeEffect, _Parent);
            if (_parentGo != null)
            {
                SBPGamePuzzleBoardBgEffectTile TileEffectCtrl = _parentGo.gameObject.GetComponent<SBPGamePuzzleBoardBgEffectTile>();
                TileEffectCtrl.EffectStart();
            }
        }
    }

    /// <summary>
    /// 스타폭탄 효과 갯수 체크(부하방지)
    /// </summary>
    /// <returns></returns>
    private bool IsAddEffectStarBoom()
    {
        // Acceptance and increment happen together, so a true result has already reserved a slot.
        // With EFFECT_STAR_BOOM_MAX_COUNT at 5, a sixth request while five are reserved returns
        // false.
        if (nEffectStarBoomCount >= EFFECT_STAR_BOOM_MAX_COUNT)
        {
            return false;
        }

        // The reserved slot is released later by RemoveEffectStarBoomCount, which
        // AddBlockStarBoomEffect schedules.
        nEffectStarBoomCount++;

        return true;
    }

    private void RemoveEffectStarBoomCount()
    {
        // The count is floored at zero, so an extra release cannot push the counter negative.
        if ((0 < nEffectStarBoomCount))
        {
            nEffectStarBoomCount--;
        }
    }

    /// <summary>
    /// 블록 스타폭탄 폭발 효과 갯수 체크(부하 방지)
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_StartDelay"></param>
    /// <param name="_BlockType"></param>
    public void AddBlockStarBoomEffect(Vector3 _Pos, float _StartDelay, SBPGamePuzzleDefine.BlockType _BlockType)
    {
        // A refused request is dropped with no effect spawned and no indication to the caller.
        if (IsAddEffectStarBoom())
        { 
            AddEffect(_Pos, PuzzlePlayEffectType.RequestBlockStartBoom, _StartDelay, 0, _BlockType);
            // Invoke finds the method by its string name, so renaming RemoveEffectStarBoomCount
            // silently stops slots from being released. The release fires 0.9 s after this call,
            // regardless of _StartDelay. For example, with a delay of 0.5, the slot frees at 0.9 s
            // while the effect runs from 0.5 s to 1.4 s.
            Invoke("RemoveEffectStarBoomCount", Effect_LifeDuration[(int)PuzzlePlayEffectType.RequestBlockStartBoom]);
        }
    }

    /// <summary>
    /// 블록 폭발 피해 효과
    /// </summary>
    /// <param name="_Pos"></param>
    public void AddBlockBombBoomEffect(Vector3 _Pos, float _StartDelay = 0f)
    {
        AddEffect(_Pos, PuzzlePlayEffectType.BlockBombBoom, _StartDelay, 0);
    }

    /// <summary>
    /// 블랙 이동시 매치되기 직전 효과
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_StartDelay"></param>
    public void AddBlockMoveMatchEffect(Vector3 _Pos, float _StartDelay = 0f)
    {
        AddEffect(_Pos, PuzzlePlayEffectType.BlockMoveMatch, _StartDelay, 0);
    }

    /// <summary>
    /// 블록 아이템 획득시 효과
    /// </summary>
    /// <param name="_Pos"></param>
    public void AddBlockItemCreateEffect(Vector3 _Pos, float _StartDelay = 0f)
    {
        AddEffect(_Pos, PuzzlePlayEffectType.BlockItemCreate, _StartDelay, 0);
    }

    /// <summary>
    /// 보스 HIT!! 효과
    /// </summary>
    /// <param name="_Pos"></param>
    public void AddHitBossEffect(Vector3 _Pos, float _StartDelay = 0f)
    {
        AddEffect(_Pos, PuzzlePlayEffectType.HitBoss, _StartDelay, 0);
    }

    /// <summary>
    /// 보스 파괴하면서 나오는 마나복충
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_StartDelay"></param>
    public void AddDestoryBossEffect(Vector3 _Pos, float _StartDelay = 0f)
    {
        AddEffect(_Pos, PuzzlePlayEffectType.DestoryBoss, _StartDelay, 0);
    }

    /// <summary>
    /// 블록 스페셜 특수 효과
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_StartDelay"></param>
    public void Add_GoldPang_x_GoldPang_BoomEffect(Vector3 _Pos, float _StartDelay = 0f)
    {
        // Each stage starts when the previous one's table lifetime ends. Boom2 waits Boom1's 0.8
        // s, and Boom3 waits a further 2.0 s. For example, with _StartDelay 0.2 the stages start
        // at 0.2 s, 1.0 s and 3.0 s.
        float _DelayTimeGoldPangX2Boom2 = Effect_LifeDuration[(int)PuzzlePlayEffectType.GoldPangX2Boom1];
        float _DelayTimeGoldPangX2Boom3 = Effect_LifeDuration[(int)PuzzlePlayEffectType.GoldPangX2Boom2];

        AddEffect(_Pos, PuzzlePlayEffectType.GoldPangX2Boom1, _StartDelay, 0);
        AddEffect(_Pos, PuzzlePlayEffectType.GoldPangX2Boom2, _StartDelay + _DelayTimeGoldPangX2Boom2, 0);
        AddEffect(_Pos, PuzzlePlayEffectType.GoldPangX2Boom3, _StartDelay + _DelayTimeGoldPangX2Boom2 + _DelayTimeGoldPangX2Boom3, 0);

        // The shake starts 0.8 + 0.1 = 0.9 s after this call and lasts 0.6 s. _StartDelay is not
        // added to that delay. StartCoroutine resolves CoShakeScreen by name and passes the object
        // array as its single argument.
        StartCoroutine("CoShakeScreen", new object[] { _DelayTimeGoldPangX2Boom2 + 0.1f , 0.6f });
    }

    private IEnumerator CoShakeScreen(object[] param)
    {
        // The array entries are unboxed directly, so both must be boxed floats. A boxed int or
        // double here would throw InvalidCastException.
        float delay = (float)param[0];
        float duration = (float)param[1];

        // A non-positive delay shakes within the same frame, skipping the wait.
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        NexusSingleton<SBPGamePuzzleAnimationManager>.Instance.ShakeScreen(duration);
    }

    /// <summary>
    /// 미사일 폭발 효과
    /// </summary>
    public void AddMissileBlockBoomEffect(SBPGamePuzzleMapGrid _TargetGridPos, SBPGamePuzzleDefine.BlockType _BlockType, SBPGamePuzzleDefine.BlockOption _BlockOption, float _StartDelay = 0f)
    {
        // The block's screen position is computed first, then moved to a start point according to
        // the pang direction.
        Vector3 _TargetPos = SBPGamePuzzleTool.GetBlockScreenPosition(_TargetGridPos, 0f);

        if (_BlockOption == SBPGamePuzzleDefine.BlockOption.LandscapePang) //미사일 가로폭발일경우 출발 위치를 화면밖으로 설정
        {
            // For a horizontal pang, only x is moved; y stays on the target row.
            _TargetPos.x = -1000;
        }
        else if (_BlockOption == SBPGamePuzzleDefine.BlockOption.LDigonalPang) //미사일 왼쪽 대각선 폭발일경우 출발 위치를 화면밖으로 설정
        {
            // The larger of the two distances is applied to both axes, so the start point lies on
            // a 45° line from the target. For example, a target of (200, 300) gives StartX 800 and
            // StartY 1300. The move of 1300 puts the start at (1500, -1000).
            float _StartX = Mathf.Abs(1000 - _TargetPos.x);
            float _StartY = Mathf.Abs(-1000 - _TargetPos.y);

            _TargetPos.x += (_StartX > _StartY) ? _StartX : _StartY;
            _TargetPos.y -= (_StartX > _StartY) ? _StartX : _StartY;
        }
        else if (_BlockOption == SBPGamePuzzleDefine.BlockOption.RDigonalPang) //미사일 오른쪽 대각선 폭발일경우 출발 위치를 화면 밖으로 설정
        {
            // This mirrors the left diagonal with x moving the other way. For example, a target of
            // (200, 300) gives StartX 1200 and StartY 1300. Subtracting 1300 from both gives
            // (-1100, -1000).
            float _StartX = Mathf.Abs(-1000 - _TargetPos.x);
            float _StartY = Mathf.Abs(-1000 - _TargetPos.y);

            _TargetPos.x -= (_StartX > _StartY) ? _StartX : _StartY;
            _TargetPos.y -= (_StartX > _StartY) ? _StartX : _StartY;
        }
        else //미사일 세로폭발일경우 출발 위치를 화면밖으로 설정
        {
            // Every option not matched above, including PortraitPang, keeps x and moves only y.
            _TargetPos.y = -1000;
        }

        // The missile object spawns at the computed start point, with its z forced in
        // AddEffectObject.
        GameObject Instance = AddEffectObject(_TargetPos, new Vector3(0, 0, 0), PuzzlePlayEffectType.MissileBlockBoomEffect);
        SBPGameSpecialPangMissileEffectCtrl pCtrl = Instance.gameObject.GetComponent<SBPGameSpecialPangMissileEffectCtrl>();

        // _TargetPos now holds the start point rather than the grid cell, and it keeps the z from
        // GetBlockScreenPosition. That z was not changed, because AddEffectObject received a copy.
        pCtrl.EffectStart(_TargetPos, _BlockType, _BlockOption);
    }

    /// <summary>
    /// 광선폭탄 폭발 효과
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_BlockType">블록 위치</param>
    /// <param name="_BlockOption">블록옵션</param>
    public void AddBlockLRPangBoomEffect(Vector3 _Pos, SBPGamePuzzleDefine.BlockType _BlockType, SBPGamePuzzleDefine.BlockOption _BlockOption)
    {
        // Options not listed below, such as LandscapePang, keep zero rotation.
        Vector3 _Rotation = new Vector3(0, 0, 0);

        if (_BlockOption == SBPGamePuzzleDefine.BlockOption.PortraitPang)
        {
            // The angles are applied as world Euler z rotations in AddEffectObject: 270° for
            // portrait, 315° for left diagonal and 45° for right diagonal.
            _Rotation = new Vector3(0, 0, 270);
        }
        else if (_BlockOption == SBPGamePuzzleDefine.BlockOption.LDigonalPang)
        {
            _Rotation = new Vector3(0, 0, 315);
        }
        else if (_BlockOption == SBPGamePuzzleDefine.BlockOption.RDigonalPang)
        {
            _Rotation = new Vector3(0, 0, 45);
        }

        GameObject Instance = AddEffectObject(_Pos, _Rotation, PuzzlePlayEffectType.BlockSpecialLRMatchBoom);
        SBPGamePuzzleBoomBlockEffectCtrl pCtrl = Instance.gameObject.GetComponent<SBPGamePuzzleBoomBlockEffectCtrl>();
        pCtrl.SetBlockType(_BlockType);
        // This effect always plays with no start delay, using the 0.9 s lifetime of the
        // BlockSpecialLRMatchBoom entry.
        pCtrl.PlayEffect(0f, Effect_LifeDuration[(int)PuzzlePlayEffectType.BlockSpecialLRMatchBoom]);
    }

    /// <summary>
    /// 특수블록 합성 시작 효과
    /// </summary>
    /// <param name="_Pos">Create Pos</param>
    public SBPGamePuzzleEffectBaseCtrl AddBlockSpecialMixEffect(Vector3 _Pos, GameObject _Parent, int Sorting, float _StartDelay = 0f)
    {
        // BlockSpecialMix is not in the z-exempt list, so its z is forced even when it is
        // parented. A null _Parent falls back to BlockEffectZone.
        GameObject _BlockSpecialMixGo = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockSpecialMix, _Parent);
        SBPGamePuzzleEffectBaseCtrl _BlockSpCtrl = _BlockSpecialMixGo.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
        // The table lifetime for this type is 0. The controller is returned so the caller can keep
        // a handle to it.
        _BlockSpCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)PuzzlePlayEffectType.BlockSpecialMix]);
        _BlockSpCtrl.SetEffectSortingOrder(Sorting);
        return _BlockSpCtrl;
    }

    public SBPGamePuzzleEffectBaseCtrl AddBlockGoldPangAuraEffect(Vector3 _Pos, GameObject _Parent, float _StartDelay = 0f)
    {
        // Aura effects keep the caller's z and are parented to _Parent, or to BlockEffectZone if
        // that is null. Unlike the pie warning, this method assumes the prefab already has a base
        // controller.
        GameObject _BlockEffectAuraGo = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockGoldPangAura, _Parent);
        SBPGamePuzzleEffectBaseCtrl _BlockSpCtrl = _BlockEffectAuraGo.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();
        _BlockSpCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)PuzzlePlayEffectType.BlockGoldPangAura]);

        return _BlockSpCtrl;
    }

    public SBPGamePuzzleEffectBaseCtrl AddBlockBombPieWarningEffect(Vector3 _Pos, GameObject _Parent, int _Sorting, float _StartDelay = 0f)
    {
        GameObject _BlockEffectAuraGo = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.BlockBombPieWarning, _Parent);
        SBPGamePuzzleEffectBaseCtrl _BlockSpCtrl = _BlockEffectAuraGo.gameObject.GetComponent<SBPGamePuzzleEffectBaseCtrl>();

        // If the prefab lacks a controller, one is added so the sorting order and playback can
        // still be set.
        if(_BlockSpCtrl == null)
        {
            _BlockSpCtrl = _BlockEffectAuraGo.AddComponent<SBPGamePuzzleEffectBaseCtrl>();
        }

        // Sorting order is applied before PlayEffect, using the 0 lifetime stored at index 22.
        _BlockSpCtrl.SetEffectSortingOrder(_Sorting);
        _BlockSpCtrl.PlayEffect(_StartDelay, Effect_LifeDuration[(int)PuzzlePlayEffectType.BlockBombPieWarning]);

        return _BlockSpCtrl;
    }

    public GameObject AddBlockBombFireEffect(Vector3 _Pos, GameObject _Parent, float _StartDelay = 0f)
    {
        // This spawn bypasses AddEffectObject entirely. The z is not forced, rotation is not reset
        // and no controller is started. The raw GameObject is returned to the caller.
        GameObject _BlockBombFireEffect = NexusSingleton<SBPGamePuzzlePlayManager>.Instance.ObjectPoolManager.InstantiateAtPool(SBPGamePuzzleTool.GetObjectFromPool(PuzzlePlayEffectType.BlockBombFire.ToString(), EffectPrefabPool), _Pos);
        // _Parent is dereferenced with no null fallback.
        _BlockBombFireEffect.transform.parent = _Parent.transform;
        _BlockBombFireEffect.transform.localPosition = _Pos;
        // The scale is 100 on x and y but 1 on z, unlike the uniform 100 used for the boss
        // effects.
        _BlockBombFireEffect.transform.localScale = new Vector3(100f, 100f, 1f);

        return _BlockBombFireEffect;
    }

    /// <summary>
    /// AddScoreEffect 생성
    /// </summary>
    /// <param name="_Pos"></param>
    /// <param name="_BlockType"></param>
    /// <param name="_Score"></param>
    public void AddScoreEffect(Vector3 _Pos, SBPGamePuzzleDefine.BlockType _BlockType, int _Score)
    {
        // The score effect spawns under BlockEffectZone with its z forced. RunScore drives it, and
        // the lifetime table is not read for this type.
        GameObject _goScoreEffect = AddEffectObject(_Pos, new Vector3(0, 0, 0), PuzzlePlayEffectType.AddScoreEffect);
        SBPGameScoreEffectCtrl _GameScoreEffectCtrl = _goScoreEffect.gameObject.GetComponent<SBPGameScoreEffectCtrl>();
        _GameScoreEffectCtrl.RunScore(_BlockType, _Score);
    }

    /// <summary>
    /// 턴 추가 Effect 생성
    /// </summary>
    /// <param name="bFromCharacter"></param>
    /// <param name="addTurnCount"></param>
    /// <param name="startDelay"></param>
    /// <param name="duration"></param>
    /// <param name="callback"></param>
    public void AddTurnCountEffect(bool bFromCharacter, int addTurnCount, float startDelay, float duration, Action callback)
    {
        // The turn-count effect always spawns at the origin of BlockEffectZone, with its z forced.
        GameObject _goEffect = AddEffectObject(new Vector3(0, 0, 0), new Vector3(0, 0, 0), PuzzlePlayEffectType.AddTurnCount);
        SBPGameAddTurnCountEffectCtrl ctrl = _goEffect.GetComponent<SBPGameAddTurnCountEffectCtrl>();
        // If the prefab has no SBPGameAddTurnCountEffectCtrl, the object stays spawned and the
        // callback is never invoked.
        if(ctrl != null)
        {
            ctrl.Run(bFromCharacter, addTurnCount, startDelay, duration, callback);
        }
    }

    /// <summary>
    /// Prefab 파일에서 로딩하는 기능.
    /// </summary>
    void LoadEffectPrefab()
    {
        // Every one of the 23 enum values gets exactly one entry. Dictionary.Add throws
        // ArgumentException on a duplicate key, so this method must run only once per instance.
        // The (GameObject) cast throws if Load returns some other non-null object type.
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockBasicBoom.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_Effect_block_match"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockMove.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/FX_Block_Boom2"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockTileFadeEffect.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Board_EffectBgTile"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockBombBoom.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/FX_Boom_exp"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockMoveMatch.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Effect_block_move"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockItemCreate.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Effect_item_create"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockSpecialMix.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_special_stick_new"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.MissileBlockBoomEffect.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Block/PangMissileEffectBlock"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockSpecialLRMatchBoom.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_special_block_match_new"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.AddScoreEffect.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Effect_Score"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.HitBoss.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_HitBoss"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.DestoryBoss.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_DestroyBoss"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.RequestBlockStartBoom.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_star_boom"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockCookieBoom.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_cookie_boom"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockWoodBoom.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_wood_boom"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockFrozenBoom.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_frozen_boom"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockGoldPangAura.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_rainbow_aura_new"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockBombFire.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_bomb_pie_fire"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.AddTurnCount.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Effect_add_turn_count"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.GoldPangX2Boom1.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/BlockMatch/fx_blockmatch_rainbow_x_rainbow_1"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.GoldPangX2Boom2.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/BlockMatch/fx_blockmatch_rainbow_x_rainbow_2"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.GoldPangX2Boom3.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/BlockMatch/fx_blockmatch_rainbow_x_rainbow_3"));
        EffectPrefabPool.Add(PuzzlePlayEffectType.BlockBombPieWarning.ToString(), (GameObject)NexusResources.Load(@"Pop/Prefabs/PuzzlePlay/Effect/Unmanaged/Fx_bomb_pie_warning"));
    }

    /// <summary>
    /// Tutorial Mode 에 따른 Play 용 Camera의 Depth 설정
    /// </summary>
    /// <param name="IsTutorialMode">True: Tutorial <br/> False : Not Tutorial</param>
    public void SetCameraDepth(bool IsTutorialMode)
    {
        // A camera with higher depth draws after ones with lower depth. The tutorial value of 91
        // therefore places effects later in the draw order than the play value of 7.
        EffectCamera.depth = (IsTutorialMode) ? TUTORIAL_EFFECT_CAMERA_DEPTH : PLAY_EFFECT_CAMERA_DEPTH;
    }

    private void Start()
    {
        // This runs after Awake has filled EffectPrefabPool. Each entry is spawned once and
        // returned at once, so the pool already holds an instance of every effect before play.
        foreach(KeyValuePair<string, GameObject> _pair in EffectPrefabPool)
        {
            GameObject _go = NexusSingleton<SBPGamePuzzlePlayManager>.Instance.ObjectPoolManager.InstantiateAtPool(_pair.Value);
            // Each instance is moved under the pool manager's child named "Effect" before being
            // returned. If no such child exists, Find returns null and the object ends up at the
            // scene root.
            _go.transform.parent = NexusSingleton<SBPGamePuzzlePlayManager>.Instance.ObjectPoolManager.transform.Find("Effect");
            NexusSingleton<SBPGamePuzzlePlayManager>.Instance.ObjectPoolManager.DestroyAtPool(_go, true);
        }
    }

    public override void Awake()
    {
        // The base singleton setup runs before the prefabs are loaded. Loading in Awake ensures
        // the dictionary is filled before this component's Start enumerates it.
        base.Awake();
        // Resource에서 Prefab 로딩
        LoadEffectPrefab();
    } // Awake()

    public override void OnDestroy()
    {
        // Teardown is only forwarded to the base class. The loaded prefabs and pooled instances
        // are not released here.
        base.OnDestroy();
    }
} // end of SBPGamePuzzleEffectManager
