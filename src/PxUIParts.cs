using System.Text;
using UnityEngine;

/// <summary>
/// A stage button of the map: its stage's data and the stars earned on it.
/// </summary>
public class PxUIStageButtonBase : NexusMonoBehaviour
{
    protected PopStageReferenceData _stageReferenceData;

    protected int m_star;
}

/// <summary>
/// The reward box popup, shown for the screen that opened it.
/// </summary>
public class PxUIRewardBoxPopup : NexusNguiWindow
{
    public enum Caller
    {
        Lobby,
        Stage,
    }

    public Caller caller;

    /// <summary>
    /// Pushes the popup (Resources/Pop/Prefabs/UI/RewardBoxPopup) over the base windows.
    /// </summary>
    public static void Show(Caller caller, int rewardIndex, object param)
    {
        var prefab = NexusResources.Load("Pop/Prefabs/UI/RewardBoxPopup") as GameObject;
        var popup = NexusGameObjectPool.Global.InstantiateAtPool(prefab).GetComponent<PxUIRewardBoxPopup>();
        popup.caller = caller;
        NexusSingleton<NexusWindowManager>.Instance.PushWindowWithAnimation(popup, NexusWindowGroupType.Foreground);
    }
}

/// <summary>
/// Builds a text piece by piece: PxString.Chain.Text(a).Text(b).Export().
/// </summary>
public class PxString
{
    StringBuilder builder = new StringBuilder();

    public static PxString Chain
    {
        get { return new PxString(); }
    }

    public PxString Text(string text)
    {
        builder.Append(text);
        return this;
    }

    public string Export()
    {
        return builder.ToString();
    }
}

/// <summary>
/// A character rendered to a texture: its animator's states are triggered by name, with a face.
/// </summary>
public class PxAnimationRenderer
{
    internal Animator animator;
    internal GameObject root;

    public RenderTexture targetTexture { get; internal set; }

    public string currentTrigger { get; private set; }

    public SBPGameCharacterFace.FaceType currentFace { get; private set; }

    /// <summary>
    /// The length of the state playing.
    /// </summary>
    public float AnimationTime
    {
        get { return animator.GetCurrentAnimatorStateInfo(0).length; }
    }

    public void AnimationResetTrigger(string trigger)
    {
        if (currentTrigger == trigger) currentTrigger = null;
    }

    public void Rebind()
    {
        animator.Update(0);
    }

    public void Play(string trigger, SBPGameCharacterFace.FaceType face)
    {
        currentTrigger = trigger;
        currentFace = face;
        animator.SetTrigger(trigger);
    }

    public void Release()
    {
        targetTexture.Release();
        Object.Destroy(root);
    }
}

/// <summary>
/// Renders characters to textures (RTT): a character's prefab is loaded under its own camera.
/// </summary>
public class PxRTT : NexusSingleton<PxRTT>
{
    public static PxRTT Execute
    {
        get { return Instance; }
    }

    /// <summary>
    /// The character's prefab (a blank object when missing) with an animator, playing the trigger.
    /// </summary>
    public PxAnimationRenderer CharacterAnimation(string id, string prefabPath, string trigger)
    {
        var root = new GameObject("RTT_" + id, typeof(Camera));
        root.transform.SetParent(transform, false);
        var prefab = NexusResources.Load(prefabPath) as GameObject;
        var character = prefab != null ? Instantiate(prefab) : new GameObject(id);
        character.transform.SetParent(root.transform, false);
        var animator = character.GetComponent<Animator>() ?? character.AddComponent<Animator>();
        var camera = root.GetComponent<Camera>();
        camera.targetTexture = new RenderTexture { name = id };
        var render = new PxAnimationRenderer { animator = animator, root = root, targetTexture = camera.targetTexture };
        render.Play(trigger, SBPGameCharacterFace.FaceType.Base);
        return render;
    }
}
