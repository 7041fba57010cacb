/*
 * Loops a special-block tutorial whose layout and result depend on AniPageNumber: page 0 produces
 * the bomb sprite and any other page the X sprite. Each cycle InitObject places five plain blocks;
 * RunAnimation drops block 1 into the centre of the group, pulls the rest onto it and swaps in the
 * special sprite. NextObject then brings back blocks 0 and 2 on a lower row, block 1 drops between
 * them, and burst effects mark the cells the special block clears. AniPageNumber is read at
 * several points in each pass, so the layout, the sprite and the burst pattern all follow the same
 * test.
 */
using UnityEngine;
using System.Collections;

public class SBPGamePuzzleTutorialAnimation_03 : SBPGamePuzzleTutorialAnimationBase
{
    public UISprite[] BlockSprite;

    // 폭발 이펙트 color type
    private SBPGamePuzzleDefine.BlockType[] Btype = new SBPGamePuzzleDefine.BlockType[] {
		SBPGamePuzzleDefine.BlockType.Food2, SBPGamePuzzleDefine.BlockType.Food2,
		SBPGamePuzzleDefine.BlockType.Food2, SBPGamePuzzleDefine.BlockType.Food6,
		SBPGamePuzzleDefine.BlockType.Food1, SBPGamePuzzleDefine.BlockType.Food3,
		SBPGamePuzzleDefine.BlockType.Food4
	};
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
            // Unlike the other tutorial steps, the cycle opens with a FadeActionSeconds pause, on
            // the first pass too, before InitObject moves anything.
            yield return new WaitForSeconds(FadeActionSeconds);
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

            // Block 1 drops from (0,78) to (0,2), the cell where the row of blocks 0 and 2 meets
            // the column of blocks 3 and 4.
            TweenPosition.Begin(BlockSprite[1].gameObject, BlockSwapSeconds, new Vector3(0f, 2f, 0f));
            NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockMatchImPossible, "se004");
            yield return new WaitForSeconds(0.6f + 0.1f);

            // 스페셜 이펙트(폭탄,엑스자)와 가운더 열 또는 행이 같은 색깔일 경우 빠른 폭발 애니메이션으로 설정 
            if (AniPageNumber == 0)
            {
                // On page 0 block 0 starts two steps right at x 152 yet still gets 0.15 s like
                // block 2; on other pages it starts one step left at x -76 and takes
                // BlockSwapSeconds.
                TweenPosition.Begin(BlockSprite[0].gameObject, 0.15f, new Vector3(0f, 2f, 0f));
            }
            else
            {
                TweenPosition.Begin(BlockSprite[0].gameObject, BlockSwapSeconds, new Vector3(0f, 2f, 0f));
            }
            // Blocks 2 and 3 are each one step from (0,2); block 4, two steps below at y -151,
            // takes BlockSwapSeconds, which is also the length of the following wait.
            TweenPosition.Begin(BlockSprite[2].gameObject, 0.15f, new Vector3(0f, 2f, 0f));
            TweenPosition.Begin(BlockSprite[3].gameObject, 0.15f, new Vector3(0f, 2f, 0f));
            TweenPosition.Begin(BlockSprite[4].gameObject, BlockSwapSeconds, new Vector3(0f, 2f, 0f));

            yield return new WaitForSeconds(BlockSwapSeconds);

            ATweenAlpha(BlockSprite, FadeActionSeconds, 0.0f);
            yield return new WaitForSeconds(FadeActionSeconds);

            //스페셜 타일로 바꿈 - 튕겨져 나가는거 포함
            if (AniPageNumber == 0)
            {
                // Page 0 gives block 1 the bomb sprite and any other page the X sprite; the same
                // AniPageNumber test later picks the matching burst pattern.
                BlockSprite[1].spriteName = "puzzle_block_base_t2_bomb";
            }
            else
            {
                BlockSprite[1].spriteName = "puzzle_block_base_t2_x";
            }

            // Scale 0 lets the TweenScale below grow the special sprite to full size.
            BlockSprite[1].gameObject.transform.localScale = new Vector3(0f, 0f, 0f);

            //튕기는 모션
            TweenScale.Begin(BlockSprite[1].gameObject, FadeActionSeconds, new Vector3(1f, 1f, 1f));
            TweenAlpha.Begin(BlockSprite[1].gameObject, FadeActionSeconds, 1f, 0f);
            NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.Create_SpecialBlock, "se012");
            NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockItemCreateEffect(GetRealPosition(BlockSprite[1].gameObject.transform.localPosition), 0);
            yield return new WaitForSeconds(0.6f);

            //두번째 애니메이션
            NextObject();
            yield return new WaitForSeconds(0.6f);

            // Block 1 drops from (0,2) to (0,-74), between blocks 0 and 2 that NextObject placed
            // at x -76 and 76 on that row.
            TweenPosition.Begin(BlockSprite[1].gameObject, BlockSwapSeconds, new Vector3(0f, -74f, 0f));
            NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockMatchImPossible, "se004");

            yield return new WaitForSeconds(0.6f + 0.1f);

            // The first three blocks pop where they stand: blocks 0 and 2 and the special block at
            // (0,-74), each with a Food2 burst.
            for (int i = 0; i < 3; i++)
            {
                TweenAlpha.Begin(BlockSprite[i].gameObject, FadeActionSeconds, 0.0f, 0f);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(BlockSprite[i].gameObject.transform.localPosition), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockPop, "se005");
            }

            // Steps are 76 in x and about 76 in y (78, 2, -74, -151, -227). On page 0 the ten
            // extra bursts fill every cell within two steps of (0,-74), counting rows plus
            // columns, such as (0,78) two rows up and (-152,-74) two columns left; with the three
            // above that makes a 13-cell diamond. Other pages burst the eight cells one and two
            // steps out on both diagonals through (0,-74), such as (76,2) and (152,78).
            if (AniPageNumber == 0)
            {
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(0f, 78f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(-76f, 2f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(0f, 2f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(76f, 2f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(-152f, -74f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(152f, -74f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(-76f, -151f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(0f, -151f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(76f, -151f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(0f, -227f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
            }
            else
            {
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(-152f, 78f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(152f, 78f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(-76f, 2f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(76f, 2f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(-76f, -151f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(76f, -151f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(-152f, -227f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
                NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(new Vector3(152f, -227f, 0f)), 0.12f, SBPGamePuzzleDefine.BlockType.Food2);
            }

            yield return new WaitForSeconds(NextSceneWaitSeconds);
        }
    }

    // 두번째 애니메이션에 사용할 오브젝트 셋팅
    private void NextObject()
    {
        // Only blocks 0 and 2 come back, placed on row y -74 either side of block 1's landing cell
        // and given the plain sprite. Block 1, skipped by the loop, keeps its special sprite and
        // its fade-in.
        BlockSprite[0].gameObject.transform.localPosition = new Vector3(-76f, -74f, 0f);
        BlockSprite[2].gameObject.transform.localPosition = new Vector3(76f, -74f, 0f);
        BlockSprite[0].spriteName = "puzzle_block_base_t2";
        BlockSprite[2].spriteName = "puzzle_block_base_t2";

        for (int i = 0; i < 3; i++)
        {
            if (i == 1) continue;
            BlockSprite[i].alpha = 0f;
            BlockSprite[i].gameObject.SetActive(true);
            TweenAlpha.Begin(BlockSprite[i].gameObject, FadeActionSeconds, 1f, 0f);
        }
    }

    // 초기값 셋팅
    private void InitObject(bool IsFirst)
    {
        // Page 0 puts two blocks right of the landing cell (0,2) and two below it; other pages
        // move block 0 to the left, giving one on each side and two below.
        if (AniPageNumber == 0)
        {
            BlockSprite[0].gameObject.transform.localPosition = new Vector3(152f, 2f, 0f);
            BlockSprite[1].gameObject.transform.localPosition = new Vector3(0f, 78f, 0f);
            BlockSprite[2].gameObject.transform.localPosition = new Vector3(76f, 2f, 0f);
            BlockSprite[3].gameObject.transform.localPosition = new Vector3(0f, -74f, 0f);
            BlockSprite[4].gameObject.transform.localPosition = new Vector3(0f, -151f, 0f);
        }
        else
        {
            BlockSprite[0].gameObject.transform.localPosition = new Vector3(-76f, 2f, 0f);
            BlockSprite[1].gameObject.transform.localPosition = new Vector3(0f, 78f, 0f);
            BlockSprite[2].gameObject.transform.localPosition = new Vector3(76f, 2f, 0f);
            BlockSprite[3].gameObject.transform.localPosition = new Vector3(0f, -74f, 0f);
            BlockSprite[4].gameObject.transform.localPosition = new Vector3(0f, -151f, 0f);
        }

        for (int i = 0; i < BlockSprite.Length; i++)
        {
            // Every sprite, including block 1 from the last cycle, gets the plain sprite back.
            BlockSprite[i].spriteName = "puzzle_block_base_t2";
        }

        for (int i = 0; i < BlockSprite.Length; i++)
        {
            // Only the first pass starts visible; later passes start at alpha 0, and RunAnimation
            // fades them in after the 1 s wait.
            BlockSprite[i].alpha = (IsFirst) ? 1f : 0f;
        }
    }
}
