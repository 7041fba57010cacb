/*
 * Exercises the puzzle tutorial pages and the puzzle effect manager in loaded scenes. Results are
 * read from the Board zones, the tutorial block sprites and EngineLoop.Records. Effects, Zone,
 * Shown and Block look objects up by path on each call, so they read the current scene, never one
 * cached from an earlier test. Tutorial tests load PuzzleTutorial with a page argument and sample
 * block positions, effects and sounds frame by frame. Effect tests load PuzzleEffects and check
 * where effect objects are placed, when they leave their zone and how many may show at once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : SceneTest
{
    static SBPGamePuzzleEffectManager Effects
    {
        get { return GameObject.Find("EffectManager").GetComponent<SBPGamePuzzleEffectManager>(); }
    }

    static Transform Zone(string name)
    {
        return GameObject.Find("Board/" + name).transform;
    }

    static string[] Shown(string zone)
    {
        // Keeps only direct children of the zone, because GetComponentsInChildren also returns the
        // zone itself and deeper descendants; inactive children are skipped, so an effect counts
        // as shown only while active.
        return Zone(zone).GetComponentsInChildren<Transform>().Where(t => t.parent == Zone(zone)).Select(t => t.name).ToArray();
    }

    static UISprite Block(int i)
    {
        // Sprite of tutorial block i; the tests use blocks 0 to 2.
        return GameObject.Find("Tutorial/Block" + i).GetComponent<UISprite>();
    }

    [Theory]
    [InlineData(1, "se017")]
    [InlineData(2, "se012")]
    [InlineData(3, "se005")]
    [InlineData(4, "se005")]
    public void EachTutorialPageLoopsItsAnimationWithEffectsAndSounds(int page, string sound)
    {
        // The page number travels as a string argument, and the load must report success.
        Assert.True(Scenes.Load("PuzzleTutorial", page.ToString()));
        Frames(1);
        // Starting positions of the three blocks, compared on every sampled frame to detect
        // movement.
        var start = Enumerable.Range(0, 3).Select(i => Block(i).transform.localPosition).ToArray();
        bool moved = false, effectShown = false;
        // 300 frames are sampled; moved and effectShown are OR-accumulated, so a single frame of
        // movement or of any EffectZone child is enough.
        for (int frame = 0; frame < 300; ++frame)
        {
            Frames(1);
            moved |= Enumerable.Range(0, 3).Any(i => Block(i).transform.localPosition != start[i]);
            effectShown |= Shown("EffectZone").Length > 0;
        }
        Assert.True(moved);
        // Each page's sound is recorded at 1, with pages 3 and 4 sharing se005.
        Assert.Contains("sound " + sound + " at 1", EngineLoop.Records);
        // Page 1 is not required to show an effect.
        if (page > 1)
            Assert.True(effectShown);
        Seconds(3f);
        // Record count after three more seconds is a baseline; growth over the next ten seconds
        // shows the animation loops and plays sound again.
        int sounds = EngineLoop.Records.Count;
        Seconds(10f);
        Assert.True(EngineLoop.Records.Count > sounds);
    }

    [Fact]
    public void ThePatronsCountTurnsIntoTheCheckMark()
    {
        Assert.True(Scenes.Load("PuzzleTutorial", "1"));
        Frames(1);
        var patron = Object.FindObjectOfType<SBPGamePatronCtrl>();
        // Page 1 starts with a count of 3 on the t1 block box and no check mark; by 3.4 seconds
        // the check mark is shown and the count label hidden.
        Assert.Equal("3", patron.LabelBlockCount.text);
        Assert.Equal("puzzle_block_base_t1", patron.SprBlockBox.spriteName);
        Assert.False(patron.TutorialCheck.activeSelf);
        Seconds(3.4f);
        Assert.True(patron.TutorialCheck.activeSelf);
        Assert.False(patron.LabelBlockCount.gameObject.activeSelf);
    }

    [Fact]
    public void PageThreesOtherPageDrawsTheXBlock()
    {
        Assert.True(Scenes.Load("PuzzleTutorial", "3"));
        Frames(1);
        var names = new HashSet<string>();
        // Switches page 3's animation to its other variant; 150 frames of sampling collect every
        // sprite block 1 takes.
        Object.FindObjectOfType<SBPGamePuzzleTutorialAnimation_03>().PlayAnimation(1);
        for (int frame = 0; frame < 150; ++frame)
        {
            Frames(1);
            names.Add(Block(1).spriteName);
        }
        Assert.DoesNotContain("puzzle_block_base_t2_bomb", names);
        // That variant must show some t2 sprite other than the bomb, and the bomb must never
        // appear.
        Assert.Contains(names, name => name != null && name.StartsWith("puzzle_block_base_t2_") && name != "puzzle_block_base_t2_bomb");
    }

    [Fact]
    public void EffectsComeFromThePoolAndGoBackAfterTheirLife()
    {
        // Only loads the scene; the returned component is unused.
        Load<Component>("PuzzleEffects");
        Effects.AddBlockItemCreateEffect(new Vector3(10f, 20f, 0f));
        Effects.AddBlockBgTileEffect(Vector3.zero);
        var effect = Zone("EffectZone").GetChild(0);
        // x and y are kept as given, while the z of 0 becomes -800.
        Assert.Equal(new Vector3(10f, 20f, -800f), effect.localPosition);
        // The tile effect goes to TileZone, not EffectZone.
        Assert.Equal(new[] { "Board_EffectBgTile(Clone)" }, Shown("TileZone"));
        Seconds(0.6f);
        // The create effect has left its zone by 0.6 seconds but the tile effect only by 1.1, so
        // their lifetimes differ.
        Assert.Empty(Shown("EffectZone"));
        Seconds(0.5f);
        Assert.Empty(Shown("TileZone"));
        var tileZone = Zone("TileZone").gameObject;
        // With the panel manager's tile zone null, adding a tile effect must not throw; the zone
        // is restored for the rest of the test.
        NexusSingleton<SBPGamePuzzlePanelManager>.Instance.PanelBlockTileBgZone = null;
        Effects.AddBlockBgTileEffect(Vector3.zero);
        NexusSingleton<SBPGamePuzzlePanelManager>.Instance.PanelBlockTileBgZone = tileZone;

        Effects.AddBlockItemCreateEffect(Vector3.zero);
        // The same Transform returns, so an expired effect is reused from the pool rather than
        // recreated.
        Assert.Same(effect, Zone("EffectZone").GetChild(0));

        var parent = new GameObject("Block");
        var aura = Effects.AddBlockGoldPangAuraEffect(new Vector3(1f, 2f, 3f), parent);
        var warning = Effects.AddBlockBombPieWarningEffect(new Vector3(1f, 2f, 3f), parent, 5);
        var fire = Effects.AddBlockBombFireEffect(new Vector3(1f, 2f, 3f), parent);
        Seconds(5f);
        // Aura, warning and fire take the given local position under the Block parent. They are
        // still active after five seconds, so they have no timed life.
        Assert.All(new[] { aura.transform, warning.transform, fire.transform }, t => Assert.Equal(new Vector3(1f, 2f, 3f), t.localPosition));
        Assert.All(new[] { aura.gameObject, warning.gameObject, fire }, go => Assert.True(go.activeSelf));
        // Every renderer under the warning, inactive ones included, takes the sorting order 5 that
        // was passed in.
        Assert.All(warning.GetComponentsInChildren<Renderer>(true), r => Assert.Equal(5, r.sortingOrder));

        bool calledBack = false;
        Effects.AddScoreEffect(Vector3.zero, SBPGamePuzzleDefine.BlockType.Food1, 120);
        Effects.AddTurnCountEffect(false, 3, 0f, 0.5f, () => calledBack = true);
        // The score label shows 120 at once, but the turn-count label +3 appears only after a
        // frame.
        Assert.Contains(Zone("EffectZone").GetComponentsInChildren<UILabel>(), label => label.text == "120");
        Frames(1);
        Assert.Contains(Zone("EffectZone").GetComponentsInChildren<UILabel>(), label => label.text == "+3");
        Seconds(0.6f);
        // With a 0.5 second duration, the turn-count callback has run by 0.6 seconds.
        Assert.True(calledBack);
    }

    [Fact]
    public void TheGoldPangChainRunsItsThreeEffectsAndShakesTheBoard()
    {
        Load<Component>("PuzzleEffects");
        // One call places three effects in EffectZone.
        Effects.Add_GoldPang_x_GoldPang_BoomEffect(Vector3.zero);
        var names = Shown("EffectZone");
        Assert.Equal(3, names.Length);
        var board = Zone("EffectZone").parent;
        bool shook = false;
        // EffectZone's parent is the board; it must leave the origin during 45 frames and be
        // exactly back at zero after a further second.
        for (int frame = 0; frame < 45; ++frame)
        {
            Frames(1);
            shook |= board.localPosition != Vector3.zero;
        }
        Assert.True(shook);
        Seconds(1f);
        Assert.Equal(Vector3.zero, board.localPosition);
    }

    [Fact]
    public void BurstsFollowTheBlockTypeAndStarBoomsAreCapped()
    {
        Load<Component>("PuzzleEffects");
        // Expected burst per block type: Clam and BoatCar share the wood burst, and Food4 gets the
        // plain match effect.
        var expected = new Dictionary<SBPGamePuzzleDefine.BlockType, string>
        {
            { SBPGamePuzzleDefine.BlockType.Pickle, "Fx_cookie_boom(Clone)" },
            { SBPGamePuzzleDefine.BlockType.Clam, "Fx_wood_boom(Clone)" },
            { SBPGamePuzzleDefine.BlockType.BoatCar, "Fx_wood_boom(Clone)" },
            { SBPGamePuzzleDefine.BlockType.Freeze, "Fx_frozen_boom(Clone)" },
            { SBPGamePuzzleDefine.BlockType.Food4, "Fx_Effect_block_match(Clone)" },
        };
        foreach (var pair in expected)
        {
            Effects.AddBlockBasicBoomEffect(Vector3.zero, 0f, pair.Key);
            // Last() is the newest child; the one-second wait lets this burst leave before the
            // next type is checked.
            Assert.Equal(pair.Value, Shown("EffectZone").Last());
            Seconds(1f);
        }

        // Seven star booms in one frame leave only five shown, so the manager caps them at five.
        for (int i = 0; i < 7; ++i)
            Effects.AddBlockStarBoomEffect(Vector3.zero, 0f, SBPGamePuzzleDefine.BlockType.Food1);
        Assert.Equal(5, Shown("EffectZone").Count(name => name == "Fx_star_boom(Clone)"));
        Seconds(1f);
        // After a second the capped booms are gone and a new one shows alone, so the cap frees as
        // effects end.
        Effects.AddBlockStarBoomEffect(Vector3.zero, 0f, SBPGamePuzzleDefine.BlockType.Food1);
        Assert.Single(Shown("EffectZone"));
    }

    [Theory]
    [InlineData(SBPGamePuzzleDefine.BlockOption.LandscapePang, -1000f, 0f)]
    [InlineData(SBPGamePuzzleDefine.BlockOption.PortraitPang, 76f, -1000f)]
    [InlineData(SBPGamePuzzleDefine.BlockOption.LDigonalPang, 76f + 1000f, 0f - 1000f)]
    [InlineData(SBPGamePuzzleDefine.BlockOption.RDigonalPang, 76f - 1076f, 0f - 1076f)]
    public void AMissileStartsOffScreenByItsOption(SBPGamePuzzleDefine.BlockOption option, float x, float y)
    {
        Load<Component>("PuzzleEffects");
        // Grid (5, 4) and Food1 are fixed, so within this data only the option moves the start
        // position.
        Effects.AddMissileBlockBoomEffect(new SBPGamePuzzleMapGrid(5, 4), SBPGamePuzzleDefine.BlockType.Food1, option);
        var missile = Zone("EffectZone").GetChild(0);
        Assert.Equal(new Vector3(x, y, 0f), missile.localPosition);
    }
}
