using System.Collections;
using UnityEngine;

/// <summary>
/// A pooled effect: it shows after its start delay and goes back to the puzzle's pool after its
/// life (a life of 0 lasts until it is released).
/// </summary>
public class SBPGamePuzzleEffectBaseCtrl : MonoBehaviour
{
    public void PlayEffect(float startDelay, float lifeDuration)
    {
        StopAllCoroutines();
        StartCoroutine(PlayCoroutine(startDelay, lifeDuration));
    }

    IEnumerator PlayCoroutine(float startDelay, float lifeDuration)
    {
        SetVisible(false);
        if (startDelay > 0) yield return new WaitForSeconds(startDelay);
        SetVisible(true);
        if (lifeDuration <= 0) yield break;

        yield return new WaitForSeconds(lifeDuration);
        ReturnToPool(gameObject);
    }

    void SetVisible(bool visible)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Draws the effect's renderers at that order, above the block widgets.
    /// </summary>
    public void SetEffectSortingOrder(int order)
    {
        foreach (var effectRenderer in GetComponentsInChildren<Renderer>(true))
        {
            effectRenderer.sortingOrder = order;
        }
    }

    public static void ReturnToPool(GameObject effect)
    {
        NexusSingleton<SBPGamePuzzlePlayManager>.Instance.ObjectPoolManager.DestroyAtPool(effect, true);
    }
}

/// <summary>
/// A block's burst, in the block's colour.
/// </summary>
public class SBPGamePuzzleBoomBlockEffectCtrl : SBPGamePuzzleEffectBaseCtrl
{
    public SBPGamePuzzleDefine.BlockType blockType;

    public void SetBlockType(SBPGamePuzzleDefine.BlockType blockType)
    {
        this.blockType = blockType;
    }
}

/// <summary>
/// A board tile that flashes: it fades in and out over a second, then goes back to the pool.
/// </summary>
public class SBPGamePuzzleBoardBgEffectTile : MonoBehaviour
{
    const float FadeSeconds = 0.5f;

    public void EffectStart()
    {
        StartCoroutine(FadeCoroutine());
    }

    IEnumerator FadeCoroutine()
    {
        TweenAlpha.Begin(gameObject, FadeSeconds, 1, 0);
        yield return new WaitForSeconds(FadeSeconds);
        TweenAlpha.Begin(gameObject, FadeSeconds, 0, 0);
        yield return new WaitForSeconds(FadeSeconds);
        SBPGamePuzzleEffectBaseCtrl.ReturnToPool(gameObject);
    }
}

/// <summary>
/// A special block's missile: it flies from its start across the board along its line for two
/// seconds, then goes back to the pool.
/// </summary>
public class SBPGameSpecialPangMissileEffectCtrl : MonoBehaviour
{
    const float Speed = 1000;
    const float LifeSeconds = 2;

    public void EffectStart(Vector3 startLocalPosition, SBPGamePuzzleDefine.BlockType blockType, SBPGamePuzzleDefine.BlockOption blockOption)
    {
        Vector3 direction;
        switch (blockOption)
        {
        case SBPGamePuzzleDefine.BlockOption.LandscapePang: direction = new Vector3(1, 0, 0); break;
        case SBPGamePuzzleDefine.BlockOption.LDigonalPang: direction = new Vector3(-1, 1, 0).normalized; break;
        case SBPGamePuzzleDefine.BlockOption.RDigonalPang: direction = new Vector3(1, 1, 0).normalized; break;
        default: direction = new Vector3(0, 1, 0); break;
        }
        transform.localPosition = startLocalPosition;
        TweenPosition.Begin(gameObject, LifeSeconds, startLocalPosition + direction * Speed * LifeSeconds);
        StartCoroutine(EndCoroutine());
    }

    IEnumerator EndCoroutine()
    {
        yield return new WaitForSeconds(LifeSeconds);
        SBPGamePuzzleEffectBaseCtrl.ReturnToPool(gameObject);
    }
}

/// <summary>
/// A score that floats up from a burst in the block's colour, then goes back to the pool.
/// </summary>
public class SBPGameScoreEffectCtrl : MonoBehaviour
{
    const float ShowSeconds = 1;

    public void RunScore(SBPGamePuzzleDefine.BlockType blockType, int score)
    {
        var label = GetComponentInChildren<UILabel>(true);
        label.text = score.ToString();
        label.color = blockType == SBPGamePuzzleDefine.BlockType.Empty ? Color.white : Color.yellow;
        TweenPosition.Begin(gameObject, ShowSeconds, transform.localPosition + new Vector3(0, 50, 0));
        StartCoroutine(EndCoroutine());
    }

    IEnumerator EndCoroutine()
    {
        yield return new WaitForSeconds(ShowSeconds);
        SBPGamePuzzleEffectBaseCtrl.ReturnToPool(gameObject);
    }
}

/// <summary>
/// The notice of turns added (by a character's skill or otherwise): shown after the start
/// delay for the duration, then the callback runs and it goes back to the pool.
/// </summary>
public class SBPGameAddTurnCountEffectCtrl : MonoBehaviour
{
    public void Run(bool fromCharacter, int addTurnCount, float startDelay, float duration, System.Action callback)
    {
        StartCoroutine(RunCoroutine(fromCharacter, addTurnCount, startDelay, duration, callback));
    }

    IEnumerator RunCoroutine(bool fromCharacter, int addTurnCount, float startDelay, float duration, System.Action callback)
    {
        var label = GetComponentInChildren<UILabel>(true);
        label.gameObject.SetActive(false);
        if (startDelay > 0) yield return new WaitForSeconds(startDelay);
        label.gameObject.SetActive(true);
        label.text = (fromCharacter ? "Skill +" : "+") + addTurnCount;
        yield return new WaitForSeconds(duration);
        if (callback != null) callback();
        SBPGamePuzzleEffectBaseCtrl.ReturnToPool(gameObject);
    }
}

/// <summary>
/// A mission block's row in the stage popup.
/// </summary>
public class SBPGameMissionBlocksListItem : MonoBehaviour
{
}

/// <summary>
/// A friend's rank row in the stage popup.
/// </summary>
public class SBPGameFriendRankListItem : MonoBehaviour
{
}
