/*
 * Drives the RunGame scene in SceneTest's fixed 1/30 s frames and checks the runner's rules: hero
 * lane switching, speed and part crossing, NPC spawning, pet follow offsets and animations, a pet
 * missile, the boss gauge, the camera rig's observers, a timed effect, and status, timer and
 * forced-stat rules. Times and distances count from the state the constructor leaves.
 */
using System;
using System.Collections.Generic;
using SBRunGame;
using UnityEngine;
using Xunit;

public class RunTests : SceneTest
{
    readonly SBHeroUnitController hero;

    public RunTests()
    {
        // Load also runs the first frame, so the hero has already moved before any test measures.
        Load<Component>("RunGame");
        hero = GameObject.Find("Hero").GetComponent<SBHeroUnitController>();
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so a missing or inactive name throws rather than
    /// returning null.
    /// </summary>
    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Logs each Initialize with the handed component's name and each Release, so the rig test can
    /// check both calls and their order.
    /// </summary>
    class Observer : SBRunBehaviorBase
    {
        public List<string> calls = new List<string>();
        public override void Initialize(object obj) { calls.Add("Initialize " + ((Component)obj).name); }
        public override void Release() { calls.Add("Release"); }
    }

    [Fact]
    public void TheHeroRunsItsLanesIntoTheNextSegment()
    {
        // At the default speed of 10 per second, 30 frames add 10.
        float start = hero.GetElapsedPathLength();
        Seconds(1f);
        Assert.Equal(start + 10f, hero.GetElapsedPathLength(), 1);
        Assert.Equal(0f, hero.transform.position.x, 3);

        // From the center the test expects a left request refused and a right one accepted; 15
        // frames later the hero sits one side distance from x = 0.
        Assert.False(hero.OnSwitchingPathSide(SBPath.PATH_SIDE.LEFT));
        Assert.True(hero.OnSwitchingPathSide(SBPath.PATH_SIDE.RIGHT));
        Seconds(0.5f);
        Assert.Equal(SBPath.PATH_SIDE.RIGHT, hero.GetPathSide());
        Assert.Equal(SBPath.pathSideDistance, hero.transform.position.x, 1);

        // A switch cancelled two frames in leaves the hero on its old side.
        Assert.True(hero.OnSwitchingPathSide(SBPath.PATH_SIDE.LEFT));
        Frames(2);
        hero.CancelSwitching();
        Seconds(0.5f);
        Assert.Equal(SBPath.PATH_SIDE.RIGHT, hero.GetPathSide());

        // About 2.9 seconds in, the hero is past z = 20 in the second part, and a switch begun
        // there still completes.
        Seconds(0.8f);
        var track = Find<SBPartsManager>("Track");
        Assert.Same(track.parts[1], hero.GetCurrentPartsHandler());
        Assert.True(hero.transform.position.z > 20f);
        Assert.True(hero.OnSwitchingPathSide(SBPath.PATH_SIDE.LEFT));
        Seconds(0.5f);
        Assert.Equal(SBPath.PATH_SIDE.CENTER, hero.GetPathSide());
        Assert.Equal(0f, hero.transform.position.x, 1);

        // Unlike GetElapsedPathLength, the total keeps counting across parts; speed 20 for 15
        // frames adds 10.
        hero.SetMoveSpeed(20f);
        float before = hero._TotalElapsedPathLength;
        Seconds(0.5f);
        Assert.Equal(before + 10f, hero._TotalElapsedPathLength, 1);
        hero.InitMoveSpeed();
        Assert.Equal(10f, hero.GetMoveSpeed());
    }

    [Fact]
    public void TheNpcSpawnsAheadOfTheHero()
    {
        var npc = Find<SBNPCUnitController>("NPC");
        Assert.Equal(new Vector3(0f, 0f, 15f), npc.transform.position);
        Assert.Equal(SBPath.PATH_SIDE.CENTER, npc.GetPathSide());

        Seconds(1f);
        // The NPC lands in the second part, so its expected length drops that part's 20-unit
        // start: hero near 10, plus 15, less 20, gives about 5.
        npc.DistFromHero = 15f;
        npc.Spawn(15f);
        Assert.Same(Find<SBPartsManager>("Track").parts[1], npc.GetCurrentPartsHandler());
        Assert.Equal(hero.GetElapsedPathLength() + 15f - 20f, npc.GetElapsedPathLength(), 3);
    }

    [Fact]
    public void PetsFollowAtTheirSidesAndTakeTheirMotions()
    {
        var right = Find<SBPetController>("PetRight");
        var left = Find<SBPetController>("PetLeft");
        // Triggered together, only the right pet is in Run after one frame; the left stays Idle
        // and reaches Run within 1.1 seconds.
        right.MotionRunTrigger();
        left.MotionRunTrigger();
        Frames(1);
        Assert.True(right.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Run"));
        Assert.True(left.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        Seconds(1.1f);
        Assert.True(left.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Run"));
        Assert.True(right.transform.position.x > hero.transform.position.x && left.transform.position.x < hero.transform.position.x);
        Assert.InRange(right.transform.position.z, hero.transform.position.z - 2f, hero.transform.position.z);

        right.MotionSlide(true);
        Assert.Equal(right.vecFollowSlidingPosition, right.vecCurrentFollowPosition);
        right.MotionSlide(false);
        right.JumpDirection();
        Assert.Equal(1f, right.vecCurrentFollowPosition.y, 0);
        Seconds(0.6f);
        Assert.Equal(right.vecFollowRunPosition, right.vecCurrentFollowPosition);
        right.MotionBooster(true);
        Frames(1);
        Assert.True(right.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Booster"));
        right.DoActionDead();
        Assert.Equal(right.vecFollowDeadPosition, right.vecCurrentFollowPosition);
    }

    [Fact]
    public void APetsJumpTurnGoesRoundAndBackWithoutASnap()
    {
        var left = Find<SBPetController>("PetLeft");
        var turns = new List<float>();
        left.JumpDirection_2();
        for (int i = 0; i < 30; ++i)
        {
            Frames(1);
            turns.Add(left.transform.localEulerAngles.y);
        }
        for (int i = 1; i < turns.Count; ++i)
            Assert.InRange(Math.Abs(((turns[i] - turns[i - 1]) % 360f + 540f) % 360f - 180f), 0f, 90f);
    }

    [Fact]
    public void AMissileRunsAheadKnocksTheBoxAndIsGone()
    {
        Scenes.Spawn("Prefab/Run/PetMissile");
        Frames(1);
        var missile = UnityEngine.Object.FindObjectOfType<SBPetMissileController>();
        Assert.InRange(missile.GetElapsedPathLength() - hero.GetElapsedPathLength(), 1.5f, 2.5f);
        Seconds(1.5f);
        Assert.Equal(20f, missile.GetMoveSpeed());
        Assert.True(missile.transform.position.z > hero.transform.position.z + 10f);

        var box = Find<Rigidbody>("Box");
        Assert.False(box.isKinematic);
        Assert.Equal(LayerMask.NameToLayer("OBJECT_IGNORE_COLLISION_WITH_UNIT"), box.gameObject.layer);
        Assert.True(box.velocity.z > 0f);
        Assert.Contains("sound throw_object", EngineLoop.Records);

        // Held before it goes, since the destroyed component then compares equal to null through
        // Unity's overloaded equality.
        var missileObject = missile.gameObject;
        Seconds(1.6f);
        Assert.False(missileObject.activeSelf);
        Assert.True(missile == null);
    }

    [Fact]
    public void TheBossGaugeFillsAndFlashesTheBumpIcon()
    {
        var gauge = Find<SBRunBossHPGauge>("BossGauge");
        gauge.SetGauge(50f);
        Assert.Equal(0.5f, GameObject.Find("Boss_HpGauge_Foreground").GetComponent<UISprite>().fillAmount);
        gauge.SetGauge(150f);
        Assert.Equal(1f, GameObject.Find("Boss_HpGauge_Foreground").GetComponent<UISprite>().fillAmount);

        // GameObject.Find returns only active objects, so null means hidden: the bump icon
        // replaces the idle one for under 0.15 seconds.
        gauge.DoActionBossIdleIcon(SBRunBossHPGauge.bossIconActionType.Idle_Normal);
        Assert.NotNull(GameObject.Find("icon_boss_idle_normal"));
        gauge.DoActionBossActionIcon(SBRunBossHPGauge.bossIconActionType.Bump);
        Assert.Null(GameObject.Find("icon_boss_idle_normal"));
        Assert.NotNull(GameObject.Find("icon_boss_bump"));
        Seconds(0.15f);
        Assert.NotNull(GameObject.Find("icon_boss_idle_normal"));
        Assert.Null(GameObject.Find("icon_boss_bump"));
    }

    [Fact]
    public void TheCameraRigServesItsObserversAndAddsTheTargetLayer()
    {
        var rig = new GameObject("Rig");
        // Inactive while its camera, observer and mask are set, so the camera component first runs
        // with all of them present.
        rig.SetActive(false);
        new GameObject("Camera", typeof(Camera)).transform.SetParent(rig.transform, false);
        var observer = new GameObject("Observer", typeof(Observer)).GetComponent<Observer>();
        observer.transform.SetParent(rig.transform, false);
        var camera = rig.AddComponent<SBRunCameraBase>();
        // A mask of 1 gives a known base, so adding a layer must yield 1 | (1 << layer).
        rig.GetComponentInChildren<Camera>(true).cullingMask = 1;
        rig.SetActive(true);
        Frames(1);
        Assert.Equal(new[] { "Initialize Rig" }, observer.calls);

        camera.SetRenderTargetLayer("OBJECT");
        Assert.Equal(1 | (1 << LayerMask.NameToLayer("OBJECT")), camera.cullingMask);
        UnityEngine.Object.DestroyImmediate(rig);
        Assert.Equal(new[] { "Initialize Rig", "Release" }, observer.calls);
    }

    [Fact]
    public void TheMultiplyEffectShowsItsValueForItsTime()
    {
        // Transform.Find reaches the child even while it is inactive, unlike GameObject.Find.
        var effect = GameObject.Find("RunGame").transform.Find("MultiplyEffect").GetComponent<SBRunAddMultiplyEffect>();
        effect.Initialize(new WinInitParameter("value", "x2"));
        Assert.Equal("x2", effect.GetComponentInChildren<UILabel>().text);
        Assert.True(effect.transform.Find("Effect").gameObject.activeSelf);
        Seconds(1.1f);
        Assert.False(effect.gameObject.activeSelf);
    }

    [Fact]
    public void SwitchingTakesLongerAtLowSpeedAndCarriesTheOvershoot()
    {
        hero.OnSwitchingPathSide(SBPath.PATH_SIDE.RIGHT);
        Frames(1);
        Assert.Equal(hero._MaxSwitchingTime, hero._ApplySwitchingTime, 4);
        Seconds(0.5f);
        hero.SetMoveSpeed(30f);
        hero.OnSwitchingPathSide(SBPath.PATH_SIDE.LEFT);
        Frames(1);
        Assert.Equal(hero._MinSwitchingTime, hero._ApplySwitchingTime, 4);

        float beforeCrossing = hero.GetElapsedPathLength();
        // At speed 30 each frame adds 1 unit, so these frames cross the 20-unit part end and the
        // overshoot carries over: from 16.5, 4 frames give 20.5, expected 0.5.
        int frames = (int)Math.Ceiling((20f - beforeCrossing) / 1f);
        Frames(frames);
        Assert.Equal(beforeCrossing + frames * 1f - 20f, hero.GetElapsedPathLength(), 2);
    }

    [Fact]
    public void StatusFlagsTimersAndForcedStatsFollowTheirRules()
    {
        // HUNGRY counts as dead, a DEAD unit does not match HUNGRY, and FEVER makes the hero
        // throwable but not collidable.
        hero._Status = SBBaseUnitController.STATUS.HUNGRY;
        Assert.True(hero.IsDead);
        hero._Status = SBBaseUnitController.STATUS.DEAD;
        Assert.False(SBRunPartsObjectUtils.IsUnitState(hero, SBBaseUnitController.STATUS.HUNGRY));
        hero._Status = SBBaseUnitController.STATUS.FEVER;
        Assert.True(hero.IsThrowable && !hero.IsCollidable());

        var percents = new List<float>();
        int finished = 0;
        // The loop count stops it at two finishes within 1.5 seconds; ticks each 0.25 of a 0.5
        // finish read about 50 then 100 percent.
        var timer = new SBRunGameTimeEventObject { finishTime = 0.5f, loop = 2, tickTime = 0.25f };
        timer.onTickTimeListener = () => percents.Add(timer.percent);
        timer.onFinishTimeListener = () => finished++;
        timer.Start();
        Seconds(1.5f);
        Assert.Equal(2, finished);
        Assert.Equal(100f, percents[1], 0);
        Assert.InRange(percents[0], 45f, 55f);

        // The latest forced value wins; removing by name clears both, so move_speed returns to 10,
        // not 15.
        var stats = new SBRunGameUnitStatObject { sumUnitStat = new SBRunGameUnitStatStruct { move_speed = 10f, fever_speed = 30f } };
        stats.AddForceUnitStat(new SBRunGameForceUnitStatStruct { name = "move_speed", value = 15f, sender = this });
        stats.AddForceUnitStat(new SBRunGameForceUnitStatStruct { name = "move_speed", value = 25f, sender = this });
        Assert.Equal(25f, stats.currentUnitStat.move_speed);
        Assert.Equal(30f, stats.currentUnitStat.fever_speed);
        stats.SubForceUnitStat("move_speed");
        Assert.Equal(10f, stats.currentUnitStat.move_speed);

        bool blinked = false;
        // Two blinks 0.2 seconds apart: not done at 0.35 seconds, done by about 0.45.
        hero.DoAnimationCharacterBlink(0.2f, 2, () => blinked = true);
        Seconds(0.35f);
        Assert.False(blinked);
        Seconds(0.1f);
        Assert.True(blinked);
    }
}
