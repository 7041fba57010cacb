/*
 * Loops a patron-mode tutorial forever: a block drops into a row of three, the row slides up to
 * (0,72) and fades, and the patron's count label gives way to its check mark before its box fades
 * out. Awake builds the patron once, and InitObject resets the blocks and the patron widgets at
 * the start of every cycle.
 */
using UnityEngine;
using System.Collections;

public class SBPGamePuzzleTutorialAnimation_01 : SBPGamePuzzleTutorialAnimationBase
{
	public UISprite[] BlockSprite;

	private SBPGamePatronCtrl PatronCtrl;

	private void Awake()
	{
		SetAnimationBackground(TutorialAnimationBoardBg.PatronMode);

		LoadPatronNpc();

		// LoadPatronNpc must run first, because InitObject, called at the top of every cycle,
		// reads PatronCtrl's label, check and box.
		PlayAnimation(0);
	}

	// Npc 캐릭터 및 NPC 요구 사항 뷰 셋팅
	private void LoadPatronNpc()
	{
		GameObject patronObj = NGUITools.AddChild(gameObject, NexusResources.Load("Pop/Prefabs/PuzzlePlay/Charecter/Puzzle_PatronForm") as GameObject);
		PatronCtrl = patronObj.gameObject.GetComponent<SBPGamePatronCtrl>();
		PatronCtrl.CreateTutorialPatron(NexusResources.Load("Pop/Prefabs/Charecter/CH_sponge_001") as GameObject, new Vector3(-87f, -85f, 0f), SBPGamePuzzleDefine.BlockType.Food1, 3);
	}

	// 배경 애니메이션 (3번째 타일 다른 타일들 좌우 이동 끝난 후 튕겨져 나옴)
	public override IEnumerator RunAnimation()
	{
		// Only the first pass skips the fade-in and its 0.6 s wait, because InitObject then leaves
		// the blocks at alpha 1 instead of 0.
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

			// Block 1 drops from y -151 to -228, closing the row with blocks 0 and 2 at x -74 and
			// 74.
			TweenPosition.Begin(BlockSprite[1].gameObject, BlockSwapSeconds, new Vector3(0f, -228f, 0f));
			NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.BlockMatchImPossible, "se004");

			yield return new WaitForSeconds(0.6f + 0.1f);

			ATweenPosition(BlockSprite, 0.4f, new Vector3(0f, 72f, 0f));
			yield return new WaitForSeconds(0.4f);

			NexusSingleton<SBPGameSoundManager>.Instance.PlayEffect(SBPGameSoundManager.SoundEffect.FlyMissionBlock, "se017");

			//튕겨져 나갈때 사라짐
			ATweenAlpha(BlockSprite, FadeActionSeconds, 0.0f);
			yield return new WaitForSeconds(BlockSwapSeconds);
			// Once the blocks have faded, the count label is hidden and the check shown;
			// InitObject swaps them back on the next pass.
			PatronCtrl.LabelBlockCount.gameObject.SetActive(false);
			PatronCtrl.TutorialCheck.SetActive(true);

			yield return new WaitForSeconds(1f);
			// The box stays faded until the next InitObject, which sets its alpha to 0 and tweens
			// it back to 1.
			TweenAlpha.Begin(PatronCtrl.SprBlockBox.gameObject, FadeActionSeconds, 0, 0);

			yield return new WaitForSeconds(NextSceneWaitSeconds);
		}
	}

	//오브젝트 초기값 설정
	private void InitObject(bool IsFirst)
	{
		BlockSprite[0].gameObject.transform.localPosition = new Vector3(-74f, -228f, -500f);
		BlockSprite[1].gameObject.transform.localPosition = new Vector3(0f, -151f, -500f);
		BlockSprite[2].gameObject.transform.localPosition = new Vector3(74f, -228f, -500f);

		for (int i = 0; i < 3; i++)
		{
			BlockSprite[i].alpha = (IsFirst) ? 1f : 0;
		}

		PatronCtrl.LabelBlockCount.gameObject.SetActive(true);
		PatronCtrl.TutorialCheck.SetActive(false);

		if (IsFirst)
		{
			PatronCtrl.SprBlockBox.alpha = 1f;
		}
		else
		{
			PatronCtrl.SprBlockBox.alpha = 0;
			TweenAlpha.Begin(PatronCtrl.SprBlockBox.gameObject, FadeActionSeconds, 1f, 0f);
		}
	}
}
