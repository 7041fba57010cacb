// The puzzle scenes: the board (its tile zone and effect zone) under a UI root, the panel and
// animation managers, the effect manager, and the effect prefabs it loads by path,
// registered as blank placeholders with the components the code looks up. PuzzleTutorial adds
// a tutorial page with its block sprites (and, for page 1, the patron form).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Shared prefix of the effect paths. One key, the missile effect block, sits under the Block
    /// folder instead.
    /// </summary>
    const string EffectPath = "Pop/Prefabs/PuzzlePlay/Effect/";

    /// <summary>
    /// Maps each resource path to the component type its placeholder prefab carries. A null value
    /// gives a prefab with only the Particles child. The collection initializer calls Add, so a
    /// duplicate path would throw when the class is initialized.
    /// </summary>
    static readonly Dictionary<string, Type> effectPrefabs = new Dictionary<string, Type>
    {
        { EffectPath + "Unmanaged/Fx_Effect_block_match", typeof(SBPGamePuzzleBoomBlockEffectCtrl) },
        { EffectPath + "FX_Block_Boom2", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Board_EffectBgTile", typeof(SBPGamePuzzleBoardBgEffectTile) },
        { EffectPath + "FX_Boom_exp", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Effect_block_move", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Effect_item_create", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Unmanaged/Fx_special_stick_new", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { "Pop/Prefabs/PuzzlePlay/Block/PangMissileEffectBlock", typeof(SBPGameSpecialPangMissileEffectCtrl) },
        { EffectPath + "Unmanaged/Fx_special_block_match_new", typeof(SBPGamePuzzleBoomBlockEffectCtrl) },
        { EffectPath + "Effect_Score", typeof(SBPGameScoreEffectCtrl) },
        { EffectPath + "Unmanaged/Fx_HitBoss", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Unmanaged/Fx_DestroyBoss", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Unmanaged/Fx_star_boom", typeof(SBPGamePuzzleBoomBlockEffectCtrl) },
        { EffectPath + "Unmanaged/Fx_cookie_boom", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Unmanaged/Fx_wood_boom", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Unmanaged/Fx_frozen_boom", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Unmanaged/Fx_rainbow_aura_new", typeof(SBPGamePuzzleEffectBaseCtrl) },
        { EffectPath + "Unmanaged/Fx_bomb_pie_fire", null },
        { EffectPath + "Effect_add_turn_count", typeof(SBPGameAddTurnCountEffectCtrl) },
        { EffectPath + "BlockMatch/fx_blockmatch_rainbow_x_rainbow_1", null },
        { EffectPath + "BlockMatch/fx_blockmatch_rainbow_x_rainbow_2", null },
        { EffectPath + "BlockMatch/fx_blockmatch_rainbow_x_rainbow_3", null },
        { EffectPath + "Unmanaged/Fx_bomb_pie_warning", null },
    };

    /// <summary>
    /// Each call builds and registers a fresh set of effect placeholders before it builds the board
    /// scene, so every puzzle scene starts from its own prefabs.
    /// </summary>
    static GameObject PuzzleBoard()
    {
        foreach (var prefab in effectPrefabs)
        {
            // The prefab is named after the last path segment. For example,
            // ".../Effect/Unmanaged/Fx_HitBoss" gives "Fx_HitBoss". A key with no slash gives
            // LastIndexOf -1, so the whole key is used.
            var go = Prefab(prefab.Key.Substring(prefab.Key.LastIndexOf('/') + 1));
            if (prefab.Value != null)
                go.AddComponent(prefab.Value);
            // Every effect, typed or not, gets a Particles child carrying a Renderer.
            Child<Renderer>(go, "Particles");
            // Only the score and add-turn-count effects get a Label child, and the background tile
            // gets a UISprite on its own object.
            if (prefab.Value == typeof(SBPGameScoreEffectCtrl) || prefab.Value == typeof(SBPGameAddTurnCountEffectCtrl))
                Child<UILabel>(go, "Label");
            if (prefab.Value == typeof(SBPGamePuzzleBoardBgEffectTile))
                go.AddComponent<UISprite>();
            // Registered under the full path, so a lookup must use the whole key rather than the
            // short prefab name.
            Resources.Register(prefab.Key, go);
        }

        var scene = Make("Puzzle");
        var uiRoot = Make<UIRoot>("UI Root", scene.transform);
        // The board lives under the UI root. Its TileZone and EffectZone children go to the panel
        // manager, and the board itself is the animation manager's shake target.
        var board = Child<Transform>(uiRoot.gameObject, "Board").gameObject;
        var panels = Make<SBPGamePuzzlePanelManager>("PanelManager", scene.transform);
        panels.PanelBlockTileBgZone = Child<Transform>(board, "TileZone").gameObject;
        panels.BlockEffectZone = Child<Transform>(board, "EffectZone").gameObject;
        Make<SBPGamePuzzleAnimationManager>("AnimationManager", scene.transform).shakeTarget = board.transform;
        var effects = Make<SBPGamePuzzleEffectManager>("EffectManager", scene.transform);
        // The effect camera is a child of the effect manager's own object.
        effects.EffectCamera = Child<Camera>(effects.gameObject, "EffectCamera");
        // Every direct child of the scene is switched on here: the UI root, panel, animation and
        // effect managers. The scene object itself is left to the caller.
        foreach (Transform child in scene.transform)
            child.gameObject.SetActive(true);
        return scene;
    }

    public static void PuzzleEffects()
    {
        Activate(PuzzleBoard());
    }

    /// <summary>Page 1 to 4 of the puzzle tutorial.</summary>
    public static void PuzzleTutorial(int page)
    {
        // The patron form and the sponge character prefab are built and registered whatever the
        // page is.
        var scene = PuzzleBoard();
        var patron = Prefab("Puzzle_PatronForm", typeof(SBPGamePatronCtrl));
        var patronCtrl = patron.GetComponent<SBPGamePatronCtrl>();
        patronCtrl.LabelBlockCount = Child<UILabel>(patron, "LabelBlockCount");
        patronCtrl.TutorialCheck = Child<Transform>(patron, "TutorialCheck").gameObject;
        patronCtrl.SprBlockBox = Child<UISprite>(patron, "SprBlockBox");
        Resources.Register("Pop/Prefabs/PuzzlePlay/Charecter/Puzzle_PatronForm", patron);
        Resources.Register("Pop/Prefabs/Charecter/CH_sponge_001", Prefab("CH_sponge_001"));

        // The tutorial type is looked up by name in the Game assembly. For example, page 2 gives
        // "SBPGamePuzzleTutorialAnimation_02, Game". Type.GetType returns null for a name it
        // cannot find.
        var type = Type.GetType("SBPGamePuzzleTutorialAnimation_0" + page + ", Game");
        var tutorial = Make("Tutorial", scene.transform.Find("UI Root"), type);
        var sprites = new List<UISprite>();
        // The sprite count depends on the page: page 1 gets 3, page 3 gets 5, and any other page
        // gets 7. The sprites are named Block0 up to one below the count.
        for (int i = 0; i < (page == 1 ? 3 : page == 3 ? 5 : 7); ++i)
            sprites.Add(Child<UISprite>(tutorial, "Block" + i));
        // The sprites are handed over as an array, in creation order, along with the patron-mode
        // and block-match-mode background objects.
        Set(tutorial.GetComponent(type), "BlockSprite", sprites.ToArray());
        Set(tutorial.GetComponent(type), "patronModeBg", Child<UISprite>(tutorial, "PatronModeBg").gameObject);
        Set(tutorial.GetComponent(type), "blockMatchModeBg", Child<UISprite>(tutorial, "BlockMatchModeBg").gameObject);
        Activate(tutorial, scene);
    }
}
