/*
 * Loops a tutorial on seven sprites in which a row of five blocks collapses into a single special
 * block. Each cycle InitObject lines up four blocks around an empty centre cell with block 1 above
 * it and hides blocks 5 and 6. RunAnimation drops block 1 into the gap, pulls the four others onto
 * it and swaps in the new sprite. NextObject then scatters the other six, block 1 swaps places
 * with block 3, and all seven pop with Food1 bursts.
 */
using UnityEngine;
using System.Collections;

public class SBPGamePuzzleTutorialAnimation_04 : SBPGamePuzzleTutorialAnimationBase
{
    public UISprite[] BlockSprite;

    private void Awake()
    {
        SetAnimationBackground(TutorialAnimationBoardBg.BlockMatchMode);

        PlayAnimation(0);
    }

    // 배경 애니메이션 (첫번째 스페셜 타일 생성하고 튕겨져 나옴)
    public override IEnumerator RunAnimation()
    {
        bool IsFirst = true;

        while (true)
        {
            InitObject(IsFirst);

            yield return new WaitForSeconds(1f);

            if (!IsFirst)
            {
                ATweenAlpha(BlockSprite, FadeActionSeconds, 1f);

                yield return new WaitForSeconds(0.6f);
            }
            else
            {
                IsFirst = false;
            }

            // Block 1 drops from (0,2) to (0,-74), completing the row x -152, -76, 0, 76, 152 at y
            // -74.
            TweenPosition.Begin(BlockSprite[1].gameObject, BlockSwapSeconds, new Vector3(0f, -74f, 0f));
            NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockMatchImPossible, "se004");
            yield return new WaitForSeconds(0.6f + 0.1f);

            // Blocks 0 and 2, one step away, arrive in 0.15 s; blocks 3 and 4, two steps out, take
            // BlockSwapSeconds, which the next wait matches.
            TweenPosition.Begin(BlockSprite[0].gameObject, 0.15f, new Vector3(0f, -74f, 0f));
            TweenPosition.Begin(BlockSprite[2].gameObject, 0.15f, new Vector3(0f, -74f, 0f));
            TweenPosition.Begin(BlockSprite[3].gameObject, BlockSwapSeconds, new Vector3(0f, -74f, 0f));
            TweenPosition.Begin(BlockSprite[4].gameObject, BlockSwapSeconds, new Vector3(0f, -74f, 0f));
            yield return new WaitForSeconds(BlockSwapSeconds);

            ATweenAlpha(BlockSprite, FadeActionSeconds, 0.0f);
            yield return new WaitForSeconds(FadeActionSeconds);

            //과자폭탄으로 바꿈 - 튕겨져 나가는거 포함
            BlockSprite[1].spriteName = "puzzle_block_goldpang";
            // Scale 0 lets the TweenScale below grow the new sprite to full size.
            BlockSprite[1].gameObject.transform.localScale = new Vector3(0f, 0f, 0f);

            TweenScale.Begin(BlockSprite[1].gameObject, FadeActionSeconds, new Vector3(1f, 1f, 1f));
            TweenAlpha.Begin(BlockSprite[1].gameObject, FadeActionSeconds, 1f, 0f);
            NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.Create_SpecialBlock, "se012");
            NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockItemCreateEffect(GetRealPosition(BlockSprite[1].gameObject.transform.localPosition), 0);
            yield return new WaitForSeconds(0.6f);


            //두번째 애니메이션
            NextObject();
            yield return new WaitForSeconds(0.6f);

            // Block 1, still at (0,-74), trades places with block 3, which NextObject moved to
            // (0,-151).
            TweenPosition.Begin(BlockSprite[1].gameObject, BlockSwapSeconds, new Vector3(0f, -151f, 0f));
            TweenPosition.Begin(BlockSprite[3].gameObject, BlockSwapSeconds, new Vector3(0f, -74f, 0f));

            NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockMatchImPossible, "se004");

            yield return new WaitForSeconds(0.6f + 0.1f);

            // The loop reaches index 6, so BlockSprite needs at least seven entries; every burst
            // uses Food1, whatever each sprite shows.
            for (int i = 0; i < 7; i++)
            {
                TweenAlpha.Begin(BlockSprite[i].gameObject, FadeActionSeconds, 0.0f, 0);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(BlockSprite[i].gameObject.transform.localPosition), 0.12f, SBPGamePuzzleDefine.BlockType.Food1);
                NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockPop, "se005");
            }

            yield return new WaitForSeconds(NextSceneWaitSeconds);
        }
    }

    // 두번째 애니메이션에 사용할 오브젝트 셋팅
    private void NextObject()
    {
        // Blocks 2 and 3 land on row y -151 below block 1, and the other four go to outlying cells
        // such as (-228,78). Each block but 1 gets the puzzle_block_base_t1 sprite and is
        // reactivated and faded in from alpha 0, which brings back blocks 5 and 6.
        BlockSprite[0].gameObject.transform.localPosition = new Vector3(-228f, 78f, 0f);
        BlockSprite[2].gameObject.transform.localPosition = new Vector3(76f, -151f, 0f);
        BlockSprite[3].gameObject.transform.localPosition = new Vector3(0f, -151f, 0f);
        BlockSprite[4].gameObject.transform.localPosition = new Vector3(228f, -74f, 0f);
        BlockSprite[5].gameObject.transform.localPosition = new Vector3(76f, 79f, 0f);
        BlockSprite[6].gameObject.transform.localPosition = new Vector3(-152f, -228f, 0f);

        for (int i = 0; i < BlockSprite.Length; i++)
        {
            if (i == 1) continue;
            BlockSprite[i].spriteName = "puzzle_block_base_t1";
            BlockSprite[i].alpha = 0f;
            BlockSprite[i].gameObject.SetActive(true);
            TweenAlpha.Begin(BlockSprite[i].gameObject, FadeActionSeconds, 1f, 0f);
        }
    }

    // 초기값 셋팅
    private void InitObject(bool IsFirst)
    {
        BlockSprite[0].gameObject.transform.localPosition = new Vector3(-76f, -74f, 0f);
        BlockSprite[1].gameObject.transform.localPosition = new Vector3(0f, 2f, 0f);
        BlockSprite[2].gameObject.transform.localPosition = new Vector3(76f, -74f, 0f);
        BlockSprite[3].gameObject.transform.localPosition = new Vector3(152f, -74f, 0f);
        BlockSprite[4].gameObject.transform.localPosition = new Vector3(-152f, -74f, 0f);

        // Resets blocks 0-4 to the plain sprite, which also undoes block 1's special sprite from
        // the last cycle. Blocks 5 and 6 keep whatever NextObject set and stay hidden until it
        // runs again.
        for (int i = 0; i < 5; i++)
        {
            BlockSprite[i].spriteName = "puzzle_block_base_t2";
        }

        BlockSprite[5].gameObject.SetActive(false);
        BlockSprite[6].gameObject.SetActive(false);

        for (int i = 0; i < BlockSprite.Length; i++)
        {
            BlockSprite[i].alpha = (IsFirst) ? 1f : 0f;
        }
    }


}
