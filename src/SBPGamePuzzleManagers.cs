using System.Collections;
using UnityEngine;

/// <summary>
/// The puzzle play: its object pool, which keeps an "Effect" child for the effects.
/// </summary>
public class SBPGamePuzzlePlayManager : NexusSingleton<SBPGamePuzzlePlayManager>
{
    public NexusGameObjectPool ObjectPoolManager;

    public override void Awake()
    {
        base.Awake();
        if (ObjectPoolManager == null)
        {
            var pool = new GameObject("ObjectPool");
            pool.transform.SetParent(transform, false);
            new GameObject("Effect").transform.SetParent(pool.transform, false);
            ObjectPoolManager = pool.AddComponent<NexusGameObjectPool>();
        }
    }
}

/// <summary>
/// The board's layers: the tile zone behind the blocks and the effect zone above them.
/// </summary>
public class SBPGamePuzzlePanelManager : NexusSingleton<SBPGamePuzzlePanelManager>
{
    public GameObject PanelBlockTileBgZone;

    public GameObject BlockEffectZone;
}

/// <summary>
/// The board's animations: a shake moves the board around its place for a while.
/// </summary>
public class SBPGamePuzzleAnimationManager : NexusSingleton<SBPGamePuzzleAnimationManager>
{
    public Transform shakeTarget;

    [SerializeField]
    float shakeStrength = 10;

    public void ShakeScreen(float duration)
    {
        StartCoroutine(ShakeCoroutine(shakeTarget != null ? shakeTarget : transform, duration));
    }

    IEnumerator ShakeCoroutine(Transform target, float duration)
    {
        Vector3 origin = target.localPosition;
        for (float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime)
        {
            target.localPosition = origin + new Vector3(Random.Range(-shakeStrength, shakeStrength), Random.Range(-shakeStrength, shakeStrength), 0);
            yield return null;
        }
        target.localPosition = origin;
    }
}

/// <summary>
/// The puzzle's sound effects, played by the SoundController.
/// </summary>
public class SBPGameSoundManager : NexusSingleton<SBPGameSoundManager>
{
    public enum SoundEffect
    {
        BlockMatchImPossible,
        FlyMissionBlock,
        Create_SpecialBlock,
        BlockPop,
    }

    public void PlayEffect(SoundEffect soundEffect, string clipName)
    {
        NexusSingleton<SoundController>.Instance.PlayFx(clipName);
    }
}
