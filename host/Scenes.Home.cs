// The home town: the world with its bounds, slots and locked areas, the camera rig, the effect
// roots, an ambient sound object and the prefabs the town loads by resource path.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    /// <summary>
    /// Builds the town's objects and prefab templates first, then switches the objects on from the
    /// top down, with the scene itself last.
    /// </summary>
    public static void Home()
    {
        var scene = Make("Home");
        var world = Make<WorldController>("World", scene.transform);
        // The collider holds the world's size only. Disabled, it takes no part in collisions.
        world.worldSize = world.gameObject.AddComponent<BoxCollider2D>();
        // 100 wide by 60 high, in world units.
        world.worldSize.size = new Vector2(100f, 60f);
        world.worldSize.enabled = false;
        world.slotGroup = Make("Slots", world.transform).transform;
        world.ambientSoundGroup = Make("AmbientSounds", world.transform).transform;
        // Makes two areas, LockedArea0 and LockedArea1, each with two cloud sprites.
        for (int i = 0; i < 2; ++i)
        {
            // Each tween is set to move from the origin to 2 units up but left disabled, so it
            // does not play on its own.
            var area = Make("LockedArea" + i, world.transform, typeof(TweenPosition));
            var tween = area.GetComponent<TweenPosition>();
            tween.from = new Vector3(0f, 0f, 0f);
            tween.to = new Vector3(0f, 2f, 0f);
            tween.enabled = false;
            Child<SpriteRenderer>(area, "Cloud1");
            Child<SpriteRenderer>(area, "Cloud2");
            world.locked.Add(area);
        }

        var rig = Make("CameraRig", scene.transform);
        var camera = Make("Main Camera", rig.transform, typeof(Camera), typeof(TweenPosition), typeof(SepiaTone), typeof(VignetteAndChromaticAberration), typeof(CameraController));
        // The "MainCamera" tag is what Camera.main looks for.
        camera.tag = "MainCamera";
        camera.GetComponent<Camera>().orthographic = true;
        camera.GetComponent<TweenPosition>().enabled = false;
        var controller = camera.GetComponent<CameraController>();
        // initCameraPos places the camera 30 units back on z from the origin.
        Set(controller, "initCameraPos", new Vector3(0f, 0f, -30f));
        Set(controller, "sepiaTone", camera.GetComponent<SepiaTone>());
        Set(controller, "vignetteAndChromaticAberration", camera.GetComponent<VignetteAndChromaticAberration>());
        Make("PreviewCamera", camera.transform, typeof(Camera)).GetComponent<Camera>().orthographic = true;

        var uiRoot = Make<UIRoot>("UI Root", scene.transform);
        // UICamera must be the first child of UI Root, because the activation list below reaches
        // it with GetChild(0).
        Make("UICamera", uiRoot.transform, typeof(Camera), typeof(UICamera)).GetComponent<Camera>().orthographic = true;
        Make("GroupOfEffects", scene.transform);
        Make("GroupOfHuds", scene.transform);
        var ambient = Make<AmbientObject>("Ambient", world.ambientSoundGroup);
        Child<AudioSource>(ambient.gameObject, "Waves");
        Child<AudioSource>(ambient.gameObject, "Birds");
        var sound = Make<SoundController>("SoundController", scene.transform);
        sound.ambientVolume = 50;

        // Prefabs are templates registered under resource paths, so the town can load them by path
        // as on a device.
        var slot = Prefab("Slot", typeof(BoxCollider2D), typeof(SlotSelector));
        // The slot template gets the "Building" tag and the Gary template gets "NPC". Each has a
        // 2D collider.
        slot.tag = "Building";
        slot.GetComponent<BoxCollider2D>().size = new Vector2(4f, 4f);
        Child<SpriteRenderer>(slot, "NeedBuilding");
        Child<SpriteRenderer>(slot, "RewardBuilding");
        Resources.Register(NexusHomeConstants.NEXUS_PREFAB_SLOT_PATH + "Slot", slot);
        var gary = Prefab("Gary", typeof(BoxCollider2D), typeof(GarySelector));
        gary.tag = "NPC";
        Resources.Register(NexusHomeConstants.NEXUS_PREFAB_PATH + "Characters/gary", gary);
        var sparkle = Prefab("Sparkle", typeof(ParticleSystem));
        Child<Renderer>(sparkle, "Particles");
        Resources.Register("Prefab/FX/Sparkle", sparkle);
        var hud = Prefab("HudStars", typeof(ParticleSystem));
        // HudStars goes on the "UI" layer, apart from the world effects.
        hud.layer = LayerMask.NameToLayer("UI");
        Resources.Register("Prefab/FX/HudStars", hud);
        var fire = Prefab("Fire", typeof(ParticleSystem));
        fire.GetComponent<ParticleSystem>().loop = true;
        Resources.Register("Prefab/FX/Fire", fire);

        // First the scene's direct children are switched on, then the nested objects the town
        // uses. Objects named in neither list, such as PreviewCamera and the clouds, keep the
        // state they were made with.
        foreach (Transform child in scene.transform)
            child.gameObject.SetActive(true);
        foreach (var go in new[] { world.slotGroup, world.ambientSoundGroup, camera.transform, ambient.transform, uiRoot.transform.GetChild(0) })
            go.gameObject.SetActive(true);
        foreach (var area in world.locked)
            area.SetActive(true);
        // The scene root comes last, after every child under it is set.
        Activate(scene);
    }
}
