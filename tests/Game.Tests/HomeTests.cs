/*
 * Tests the home scene's camera, tap routing, effects, world objects and ambient sound through the
 * Main Camera's CameraController. TapAt turns a world point into a screen point through the main
 * camera, taps it, and waits two frames and 1.1 s so a camera move started by the tap can finish.
 * IsLocked reads the controller's private isLock field by reflection, which is how the tests see
 * whether a move or zoom is still running.
 */
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

public class HomeTests : SceneTest
{
    readonly CameraController cameraController;
    readonly Camera mainCamera;

    public HomeTests()
    {
        Load<Component>("Home");
        cameraController = GameObject.Find("Main Camera").GetComponent<CameraController>();
        mainCamera = cameraController.GetComponent<Camera>();
    }

    static Quest Quest(string index, float x, float y)
    {
        // The camera target is offset from the build position by +2.5 in x and −2 in y, so a slot
        // at (10, −2) sends the camera to (12.5, −4).
        return new Quest(new QuestReferenceData { index = index, build_position_x = x, build_position_y = y, camera_position_x = x + 2.5f, camera_position_y = y - 2f });
    }

    static GarySelector GaryAt(Vector3 position, string tag)
    {
        var gary = WorldController.Instance.MakeGary();
        gary.transform.position = position;
        gary.tag = tag;
        return gary;
    }

    void TapAt(Vector3 world, bool overGui = false)
    {
        Vector3 screen = mainCamera.WorldToScreenPoint(world);
        EasyTouch.Tap(screen.x, screen.y, overGui);
        Frames(2);
        Seconds(1.1f);
    }

    static bool IsLocked(CameraController controller)
    {
        return (bool)typeof(CameraController).GetField("isLock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(controller);
    }

    [Fact]
    public void ATapGoesToTheTopPrioritySelectorOnlyAndNotOverTheGuiOrWhileLocked()
    {
        WorldController.Instance.MakeSlot(Quest("quest_001", 10f, -2f));
        GaryAt(new Vector3(10f, -2f, 0f), "NPC");

        // A tap over the GUI is ignored and the camera stays at (0, 0, −30). Without the GUI, the
        // NPC-tagged gary wins over the slot, so the camera goes to (10, −2).
        TapAt(new Vector3(10f, -2f, 0f), overGui: true);
        Assert.Equal(new Vector3(0f, 0f, -30f), cameraController.transform.position);

        TapAt(new Vector3(10f, -2f, 0f));
        Assert.Equal(new Vector3(10f, -2f, -30f), cameraController.transform.position);

        // While a 5 s move runs the camera is locked, and a tap at the current view centre must
        // leave it locked.
        StartGo(new Vector3(0f, 0f, -30f), 5f);
        TapAt(new Vector3(0f, 0f, 0f) + cameraController.transform.position - new Vector3(0f, 0f, -30f));
        Assert.True(IsLocked(cameraController));
    }

    void StartGo(Vector3 target, float duration)
    {
        cameraController.StartCoroutine(cameraController.GoPosition(target, duration));
    }

    [Fact]
    public void UntaggedSelectorsComeAfterEveryTag()
    {
        WorldController.Instance.MakeSlot(Quest("quest_001", 10f, -2f));
        // With the gary untagged, the slot wins, so the camera goes to the quest's camera position
        // (12.5, −4).
        GaryAt(new Vector3(10f, -2f, 0f), "Untagged");

        TapAt(new Vector3(10f, -2f, 0f));
        Assert.Equal(new Vector3(12.5f, -4f, -30f), cameraController.transform.position);
    }

    [Fact]
    public void SwipeAndPinchMoveTheCameraWithinTheWorld()
    {
        cameraController.Swipe(new Gesture { position = new Vector2(400f, 360f), deltaPosition = new Vector2(-320f, 0f) });
        Assert.True(cameraController.transform.position.x > 0f);
        cameraController.Swipe(new Gesture { position = new Vector2(100f, 360f), deltaPosition = new Vector2(-6000f, 0f) });
        // However far the swipe goes, camera x is expected to stop at 50 − 10·1280/720 ≈ 32.22.
        float maxX = 50f - 10f * 1280f / 720f;
        Assert.Equal(maxX, cameraController.transform.position.x, 3);

        // A larger view leaves less room: the camera is pulled back inside the new bounds.
        cameraController.Pinch(new Gesture { deltaPinch = -250f });
        // A pinch of −250 grows the size from 10 to 20, and x is pulled in to 50 − 20·1280/720 ≈
        // 14.44.
        Assert.Equal(20f, mainCamera.orthographicSize, 3);
        Assert.Equal(50f - 20f * 1280f / 720f, cameraController.transform.position.x, 3);
        // Huge pinches clamp the size to the range 10 to 60.
        cameraController.Pinch(new Gesture { deltaPinch = -100000f });
        Assert.Equal(60f, mainCamera.orthographicSize);
        cameraController.Pinch(new Gesture { deltaPinch = 100000f });
        Assert.Equal(10f, mainCamera.orthographicSize);
    }

    [Fact]
    public void GoPositionMovesWithinBoundsAndUnlocksAfterItsDuration()
    {
        StartGo(new Vector3(-100f, 3f, -30f), 1f);
        Assert.True(IsLocked(cameraController));
        Seconds(1.1f);

        Assert.False(IsLocked(cameraController));
        // A target x of −100 is clamped to −50 + 10·1280/720 ≈ −32.22, while y and z are kept.
        Assert.Equal(new Vector3(-50f + 10f * 1280f / 720f, 3f, -30f), cameraController.transform.position);
    }

    [Fact]
    public void ZoomsAndStoryPinchesRestoreTheSavedSize()
    {
        cameraController.SetOutStoryPinch();
        // ZoomOut with no earlier ZoomIn leaves the camera unlocked.
        cameraController.ZoomOut(0.5f);
        Assert.False(IsLocked(cameraController));

        cameraController.Pinch(new Gesture { deltaPinch = -1000f });
        float size = mainCamera.orthographicSize;
        // ZoomIn goes to size 10, and ZoomOut returns to the size saved from the pinch. ZoomOut
        // keeps the camera locked until its 0.5 s have run.
        cameraController.ZoomIn(0.5f);
        Seconds(0.6f);
        Assert.Equal(10f, mainCamera.orthographicSize);
        cameraController.ZoomOut(0.5f);
        Assert.True(IsLocked(cameraController));
        Seconds(0.6f);
        Assert.Equal(size, mainCamera.orthographicSize);
        Assert.False(IsLocked(cameraController));

        // The story pinch switches to size 10 and back to the saved size. The preview camera is
        // then shown with that same saved size.
        cameraController.SetInStoryPinch();
        Assert.Equal(10f, mainCamera.orthographicSize);
        cameraController.SetOutStoryPinch();
        Assert.Equal(size, mainCamera.orthographicSize);

        cameraController.TurnOnPreviewCamera();
        var preview = cameraController.transform.Find("PreviewCamera");
        Assert.True(preview.gameObject.activeSelf);
        Assert.Equal(size, preview.GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void EffectsPlayUnderTheirRootAndGoWhenDone()
    {
        var sparkle = FxController.Instance.PlayFx("Sparkle", new Vector3(1f, 2f, 0f));
        var hud = FxController.Instance.PlayFx("HudStars", Vector3.zero);
        var fire = FxController.Instance.PlayFx("Fire", Vector3.zero);
        // An unknown effect gives null. A registered Plain prefab also gives null, and no clone of
        // it is left in the scene.
        Assert.Null(FxController.Instance.PlayFx("Missing", Vector3.zero));
        Resources.Register("Prefab/FX/Plain", Scenes.Make("Plain"));
        Assert.Null(FxController.Instance.PlayFx("Plain", Vector3.zero));

        Assert.Equal("GroupOfEffects", sparkle.go.transform.parent.name);
        Assert.Equal("GroupOfHuds", hud.go.transform.parent.name);
        Assert.Equal("Effect", sparkle.go.GetComponentInChildren<Renderer>().sortingLayerName);
        // After 1.2 s Sparkle is gone, while Fire keeps playing until StopFx. A second StopFx on
        // the same effect must not throw.
        Seconds(1.2f);
        Assert.True(sparkle.go == null);
        Assert.Null(Scenes.FindInactive("Plain(Clone)"));
        Assert.False(fire.go == null);

        FxController.Instance.StopFx(fire);
        FxController.Instance.StopFx(fire);
        Frames(1);
        Assert.True(fire.go == null);
    }

    [Fact]
    public void TheWorldMakesSlotsAndGaryUnlocksAreasAndUnloadsBuildings()
    {
        var slot = WorldController.Instance.MakeSlot(Quest("quest_001", 10f, -2f));
        Assert.Same(slot, WorldController.Instance.slots["quest_001"]);
        Assert.Equal(new Vector3(10f, -2f, 0f), slot.transform.position);
        var gary = WorldController.Instance.MakeGary();
        Assert.Same(gary.gameObject, WorldController.Instance.gary);

        // Midway through the unlock animation the clouds are partly transparent, and after about 2
        // s the area is switched off.
        var area = WorldController.Instance.locked[0];
        WorldController.Instance.StartCoroutine(WorldController.Instance.UnlockAnimation(0));
        Seconds(1f);
        Assert.True(area.activeSelf);
        Assert.All(area.GetComponentsInChildren<SpriteRenderer>(), cloud => Assert.InRange(cloud.color.a, 0.01f, 0.99f));
        Seconds(1.1f);
        Assert.False(area.activeSelf);

        // Unloading the pool clears both building references of the slot after one frame.
        PoolController.Instance.Unload();
        Frames(1);
        Assert.True(slot.needBuilding == null && slot.rewardBuilding == null);
    }

    [Fact]
    public void AmbientSoundFollowsTheFxSoundSetting()
    {
        var ambient = GameObject.Find("Ambient").GetComponent<AmbientObject>();
        // Ambient sources start at volume 0.5 and go silent when the option is turned off.
        Assert.All(ambient.GetComponentsInChildren<AudioSource>(), source => Assert.Equal(0.5f, source.volume));
        ambient.SetAmbientSoundOption(false);
        Assert.All(ambient.GetComponentsInChildren<AudioSource>(), source => Assert.Equal(0f, source.volume));
    }
}
