/*
 * Loops a block-match tutorial forever on seven sprites. Each cycle a four-block row collapses
 * into a special block on block 1. NextObject then lays out a second scene, block 1 swaps with
 * block 3, and all seven pop with coloured bursts. InitObject undoes the previous cycle's sprite
 * changes and hides blocks 4-6.
 */
using UnityEngine;
using System.Collections;

public class SBPGamePuzzleTutorialAnimation_02: SBPGamePuzzleTutorialAnimationBase
{
	public UISprite[] BlockSprite;

	// 폭발 이펙트 color type
	private SBPGamePuzzleDefine.BlockType[] Btype = new SBPGamePuzzleDefine.BlockType[] 
	{ SBPGamePuzzleDefine.BlockType.Food2, SBPGamePuzzleDefine.BlockType.Food2, SBPGamePuzzleDefine.BlockType.Food2, SBPGamePuzzleDefine.BlockType.Food6, SBPGamePuzzleDefine.BlockType.Food1,
	SBPGamePuzzleDefine.BlockType.Food3, SBPGamePuzzleDefine.BlockType.Food4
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

			// Block 1 drops from (0,3) to (0,-74), lining up with blocks 0, 2 and 3 at x -76, 76
			// and 152 into a row of four.
			TweenPosition.Begin(BlockSprite[1].gameObject, BlockSwapSeconds, new Vector3(0f, -74f, 0f));
			NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockMatchImPossible, "se004");

			yield return new WaitForSeconds(0.6f + 0.1f);

			// Blocks 0 and 2 are one step away and arrive in 0.15 s; block 3, two steps out at x
			// 152, takes BlockSwapSeconds, which the next wait covers.
			TweenPosition.Begin(BlockSprite[0].gameObject, 0.15f, new Vector3(0f, -74f, 0f));
			TweenPosition.Begin(BlockSprite[2].gameObject, 0.15f, new Vector3(0f, -74f, 0f));

			TweenPosition.Begin(BlockSprite[3].gameObject, BlockSwapSeconds, new Vector3(0f, -74f, 0f));

			yield return new WaitForSeconds(BlockSwapSeconds);

			ATweenAlpha(BlockSprite, FadeActionSeconds, 0.0f);
			yield return new WaitForSeconds(FadeActionSeconds);

			//스페셜 타일로 바꿈 - 튕겨져 나가는거 포함
			BlockSprite[1].spriteName = "puzzle_block_base_t2_cols";
			// Scale 0 lets the TweenScale below grow the special sprite from nothing to full size.
			BlockSprite[1].gameObject.transform.localScale = new Vector3(0f, 0f, 0f);

			TweenScale.Begin(BlockSprite[1].gameObject, FadeActionSeconds, new Vector3(1f, 1f, 1f));
			TweenAlpha.Begin(BlockSprite[1].gameObject, FadeActionSeconds, 1f, 0f);
			NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.Create_SpecialBlock, "se012");
			NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockItemCreateEffect(GetRealPosition(BlockSprite[1].gameObject.transform.localPosition), 0);
			yield return new WaitForSeconds(0.6f);


			//두번째 애니메이션
			NextObject();
			yield return new WaitForSeconds(0.6f);

			// Block 1, left at (0,-74), and block 3, placed at (0,-151) by NextObject, trade
			// places.
			TweenPosition.Begin(BlockSprite[1].gameObject, BlockSwapSeconds, new Vector3(0f, -151f, 0f));
			TweenPosition.Begin(BlockSprite[3].gameObject, BlockSwapSeconds, new Vector3(0f, -74f, 0f));

			NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockMatchImPossible, "se004");
			yield return new WaitForSeconds(0.6f + 0.1f);

			// Index i picks both the sprite and its burst colour in Btype, so both arrays need at
			// least seven entries, and Btype has exactly seven.
			for (int i = 0; i < 7; i++)
			{
				TweenAlpha.Begin(BlockSprite[i].gameObject, FadeActionSeconds, 0.0f, 0);
				NexusSingleton<SBPGamePuzzleEffectManager>.Instance.AddBlockBasicBoomEffect(GetRealPosition(BlockSprite[i].gameObject.transform.localPosition), 0.12f, Btype[i]);
				NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockPop, "se005");
			}


			yield return new WaitForSeconds(NextSceneWaitSeconds);
		}
	}

	// 두번째 애니메이션에 사용할 오브젝트 셋팅
	private void NextObject()
	{
		// Block 1 keeps its cell while blocks 0, 2 and 3 form the row at y -151, blocks 4 and 5 go
		// above and block 6 below. Every block but 1 is reactivated and faded in from alpha 0,
		// which brings back blocks 4-6.
		BlockSprite[0].gameObject.transform.localPosition = new Vector3(-76f, -151f, 0f);
		BlockSprite[2].gameObject.transform.localPosition = new Vector3(76f, -151f, 0f);
		BlockSprite[3].spriteName = "puzzle_block_base_t6";
		BlockSprite[3].gameObject.transform.localPosition = new Vector3(0f, -151f, 0f);
		BlockSprite[4].gameObject.transform.localPosition = new Vector3(0f, 3f, 0f);
		BlockSprite[5].gameObject.transform.localPosition = new Vector3(0f, 79f, 0f);
		BlockSprite[6].gameObject.transform.localPosition = new Vector3(0f, -228f, 0f);

		for (int i = 0; i < BlockSprite.Length; i++)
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
		BlockSprite[0].gameObject.transform.localPosition = new Vector3(-76f, -74f, 0f);
		BlockSprite[1].gameObject.transform.localPosition = new Vector3(0f, 3f, 0f);
		BlockSprite[2].gameObject.transform.localPosition = new Vector3(76f, -74f, 0f);

		BlockSprite[3].gameObject.transform.localPosition = new Vector3(152f, -74f, 0f);

		for (int i = 0; i < 4; i++)
		{
			// Restores the plain sprite on blocks 0-3, undoing block 1's special sprite and block
			// 3's puzzle_block_base_t6 sprite from the last cycle.
			BlockSprite[i].spriteName = "puzzle_block_base_t2";
		}

		// Blocks 4-6 stay hidden until NextObject reactivates them.
		BlockSprite[4].gameObject.SetActive(false);
		BlockSprite[5].gameObject.SetActive(false);
		BlockSprite[6].gameObject.SetActive(false);

		for (int i = 0; i < BlockSprite.Length; i++)
		{
			BlockSprite[i].alpha = (IsFirst) ? 1f : 0f;
		}
	}
}
