// The lane runner: a track of three linked segments of three lanes (the first without its left
// lane), the hero on it with a pet on each side, an NPC ahead, a collidable box on the center
// lane, the boss gauge, the camera rig with an observer, the multiply HUD effect, and the pet
// missile prefab that `call Scenes.Spawn Prefab/Run/PetMissile` fires.
using SBRunGame;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A step: instantiates the prefab at that resource path, as the game's spawners do.</summary>
    public static void Spawn(string resourcePath)
    {
        Object.Instantiate(Resources.Load(resourcePath));
    }

    public static void RunGame()
    {
        var scene = Make("RunGame");
        var track = Make<SBPartsManager>("Track", scene.transform);
        for (int i = 0; i < 3; ++i)
        {
            var part = Make<SBPartsHandler>("Part" + i, track.transform);
            part.gameObject.SetActive(true);
            foreach (var side in new[] { SBPath.PATH_SIDE.LEFT, SBPath.PATH_SIDE.CENTER, SBPath.PATH_SIDE.RIGHT })
            {
                if (i == 0 && side == SBPath.PATH_SIDE.LEFT)
                    continue;
                var path = Child<SBPath>(part.gameObject, side.ToString());
                path.NextPathSide = side;
                float x = ((int)side - 1) * SBPath.pathSideDistance;
                for (int n = 0; n < 3; ++n)
                    new GameObject("Node" + n).transform.SetParent(path.transform, false);
                for (int n = 0; n < 3; ++n)
                    path.transform.GetChild(n).position = new Vector3(x, 0f, i * 20f + n * 10f);
                if (side == SBPath.PATH_SIDE.LEFT) part.LeftPath = path;
                else if (side == SBPath.PATH_SIDE.CENTER) part.CenterPath = path;
                else part.RightPath = path;
            }
            track.parts.Add(part);
        }

        var hero = Make<SBHeroUnitController>("Hero", scene.transform);
        hero.tag = "Player";
        hero.Description = new SBRunGameUnitStatStruct { move_speed = 10f };
        hero._PartsManager = track;
        // The first pet follows on the hero's right, the second on its left.
        foreach (var name in new[] { "PetRight", "PetLeft" })
        {
            var pet = Make(name, scene.transform, typeof(Animator), typeof(SBPetController));
            pet.GetComponent<Animator>().runtimeAnimatorController = Animations("Pet", ("Idle", 1f), ("Run", 1f), ("Booster", 1f), ("Item", 1f));
            pet.GetComponent<SBPetController>().petID = name == "PetRight" ? "pet_gary" : "pet_snail";
            hero.pets.Add(pet.GetComponent<SBPetController>());
        }
        var aura = Prefab("fx_pet_aura_cls3", typeof(ParticleSystem));
        Resources.Register("Prefab/FX/fx_pet_aura_cls3", aura);

        Make<SBNPCUnitController>("NPC", scene.transform).DistFromHero = 15f;

        var box = Make("Box", scene.transform, typeof(BoxCollider), typeof(Rigidbody));
        box.layer = LayerMask.NameToLayer("OBJECT");
        box.transform.position = new Vector3(0f, 0.5f, 30f);
        box.GetComponent<Rigidbody>().isKinematic = true;

        var missile = Prefab("PetMissile", typeof(CharacterController), typeof(Rigidbody), typeof(SBPetMissileController));
        missile.GetComponent<Rigidbody>().isKinematic = true;
        var missileController = missile.GetComponent<SBPetMissileController>();
        missileController.AddSpeed = 10f;
        missileController.DistFromHero = 2f;
        missileController.LifeTime = 3f;
        missileController.IsReady = true;
        Resources.Register("Prefab/Run/PetMissile", missile);

        var gauge = Make<SBRunBossHPGauge>("BossGauge", scene.transform);
        foreach (var name in new[] { "Boss_HpGauge_Foreground", "icon_boss_idle_normal", "icon_boss_idle_groggy", "icon_boss_idle_angle", "icon_boss_bump", "icon_boss_bump_angle" })
            Child<UISprite>(gauge.gameObject, name).gameObject.SetActive(name == "Boss_HpGauge_Foreground");

        var rig = Make<SBRunCameraBase>("RunCamera", scene.transform);
        var moveFrame = Child<Transform>(rig.gameObject, "moveFrame");
        var rotationFrame = Child<Transform>(moveFrame.gameObject, "rotaionFrame");
        // The rig's camera draws the Default layer; SetRenderTargetLayer adds its target layer.
        Child<Camera>(rotationFrame.gameObject, "Camera").cullingMask = 1;
        Child<SBRunBehaviorBase>(rig.gameObject, "Observer");

        var effect = Make<SBRunAddMultiplyEffect>("MultiplyEffect", scene.transform);
        Set(effect, "value", Child<UILabel>(effect.gameObject, "Value"));
        var effectObject = new GameObject("Effect");
        effectObject.transform.SetParent(effect.transform, false);
        effectObject.SetActive(false);
        Set(effect, "Effect", effectObject);

        foreach (Transform child in scene.transform)
            child.gameObject.SetActive(child.name != "MultiplyEffect");
        Activate(scene);
    }
}
