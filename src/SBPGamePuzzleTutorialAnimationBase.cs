using System.Collections;
using UnityEngine;

/// <summary>
/// A page of the puzzle tutorial: RunAnimation loops the page's animation on the tutorial board,
/// over the board background the page needs. The subclasses declare their own Awake.
/// </summary>
public abstract class SBPGamePuzzleTutorialAnimationBase : MonoBehaviour
{
    public enum TutorialAnimationBoardBg
    {
        PatronMode,
        BlockMatchMode,
    }

    [SerializeField]
    GameObject patronModeBg;

    [SerializeField]
    GameObject blockMatchModeBg;

    protected float FadeActionSeconds = 0.5f;

    protected float BlockSwapSeconds = 0.3f;

    protected float NextSceneWaitSeconds = 1.5f;

    protected int AniPageNumber;

    public abstract IEnumerator RunAnimation();

    protected void SetAnimationBackground(TutorialAnimationBoardBg boardBg)
    {
        if (patronModeBg != null) patronModeBg.SetActive(boardBg == TutorialAnimationBoardBg.PatronMode);
        if (blockMatchModeBg != null) blockMatchModeBg.SetActive(boardBg == TutorialAnimationBoardBg.BlockMatchMode);
    }

    /// <summary>
    /// Starts the page's animation over, for that page number.
    /// </summary>
    public void PlayAnimation(int pageNumber)
    {
        AniPageNumber = pageNumber;
        StopAllCoroutines();
        StartCoroutine(RunAnimation());
    }

    protected void ATweenAlpha(UISprite[] sprites, float duration, float alpha)
    {
        foreach (var sprite in sprites)
        {
            TweenAlpha.Begin(sprite.gameObject, duration, alpha, 0);
        }
    }

    protected void ATweenPosition(UISprite[] sprites, float duration, Vector3 position)
    {
        foreach (var sprite in sprites)
        {
            TweenPosition.Begin(sprite.gameObject, duration, position);
        }
    }

    /// <summary>
    /// A position on this board as a position in the puzzle's effect zone.
    /// </summary>
    protected Vector3 GetRealPosition(Vector3 localPosition)
    {
        var zone = NexusSingleton<SBPGamePuzzlePanelManager>.Instance.BlockEffectZone.transform;
        return zone.InverseTransformPoint(transform.TransformPoint(localPosition));
    }
}

/// <summary>
/// The patron (an NPC who orders blocks) on the puzzle board: the character, the ordered block
/// and its count, and the check mark of a fulfilled order.
/// </summary>
public class SBPGamePatronCtrl : MonoBehaviour
{
    public UILabel LabelBlockCount;

    public GameObject TutorialCheck;

    public UISprite SprBlockBox;

    public void CreateTutorialPatron(GameObject characterPrefab, Vector3 localPosition, SBPGamePuzzleDefine.BlockType orderBlock, int orderCount)
    {
        var character = characterPrefab != null ? NGUITools.AddChild(gameObject, characterPrefab) : null;
        if (character != null) character.transform.localPosition = localPosition;
        SprBlockBox.spriteName = "puzzle_block_base_t" + ((int)orderBlock - (int)SBPGamePuzzleDefine.BlockType.Food1 + 1);
        LabelBlockCount.text = orderCount.ToString();
    }
}
