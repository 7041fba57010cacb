/*
 * Pet version of the character tab. It uses the same preview registration by GameObject name, the
 * same teamType-driven display of the equipped item and the same sortable list, but for pet data.
 * Pet previews load with the first flag false, placed further back at z 10 and scaled 1.5. Among
 * the stats it shows only the score bonus, it has no tooltip, and OnSelectPopupMenu clears the
 * list selection before re-sorting.
 */
using UnityEngine;

using System.Collections.Generic;

namespace SBRunGame {
	public class SBRunUITabWndPet : SBRunCharacterTab {

		[SerializeField]
		private SBRunGame.CharacterEquip teamType;

		[SerializeField]
		private SBRunUIPetItemList				scrollViews;
		[SerializeField]
		private UITexture						previewTexture;
		// 他の変数に合わせて
		[SerializeField]
		private SBRunGetNGUIComponent			depthPanel;
		[SerializeField]
		private GameObject						sprHidden;
		
		[SerializeField]
		private SBRunMenuPanel					menuPet;

		private SBRunPanelWindowCharacter		parentPanel;

		List<SBRunDataPet> pets = new List<SBRunDataPet>();

		private SBRunGame.SBRunPreviewTextureInfo previewInfo = null;

		public override void Initialize(System.Object obj)
		{
			base.Initialize(obj);

			if(scrollViews == null) scrollViews = GetComponentInChildren<SBRunUIPetItemList>(true);
			if(depthPanel == null) depthPanel = SBRunUtility.FindGameObject<SBRunGetNGUIComponent>(gameObject, "depthPanel", true);
			if(previewTexture == null) previewTexture = SBRunUtility.FindGameObject<UITexture>(gameObject, "previewTexture", true);
			if(sprHidden == null)sprHidden = SBRunUtility.FindGameObject(gameObject, "sprHidden", true);
			if(menuPet == null) menuPet = GetComponentInChildren<SBRunMenuPanel>(true);

			// An explicitly passed obj takes priority over the parent window; parentPanel receives
			// the level-up and buy button events.
			parentPanel = (obj != null ? obj : GetComponentInParent<SBRunGame.SBRunNexusWindow>()) as SBRunPanelWindowCharacter;
			menuPet.selected = 0;

			// Teaser に合わせて
			previewInfo = NexusSingleton<SBRunUISystem>.Instance.SetTextureToPreviewCamera(gameObject.name, previewTexture, 0, 0, 1.0f);
			NexusSingleton<SBRunUISystem>.Instance.OnBackPreview(gameObject.name);

			var petData = NexusSingleton<SBRunSystem>.Instance.characters.GetEquipPet(teamType);
			if(petData != null)
			{
				OnSelectEquipCharacter(petData);
			}

			// With no equipped pet, the preview and stats panel give way to sprHidden.
			previewTexture.gameObject.SetActive(petData != null);
			depthPanel.gameObject.SetActive(petData != null);
			sprHidden.SetActive(petData == null);

		}

		public override void Release()
		{
			// Teaser に合わせて
			NexusSingleton<SBRunUISystem>.Instance.ReleasePreview(gameObject.name);

			base.Release();
		}

		public override void OnBackWindow()
		{
			scrollViews.OnSelectedItem(null);
			// Teaser に合わせて
			NexusSingleton<SBRunUISystem>.Instance.OnBackPreview(gameObject.name);
		}

		public override void OnFocusedWindow()
		{
			// Teaser に合わせて
			NexusSingleton<SBRunUISystem>.Instance.OnFrontPreview(gameObject.name, false);
		}

		public override void Refresh()
		{
			var petData = NexusSingleton<SBRunSystem>.Instance.characters.GetEquipPet(teamType);
			if(petData != null)
			{
				// The pet preview is placed at z 10 with scale 1.5, the same values
				// OnSelectEquipCharacter uses when it loads it again.
				previewInfo.LoadPreviewCharacterObject(false, petData.id, new Vector3(0.0f, 0.0f, 10.0f) , new Vector3(0.0f, 0.0f, 0.0f), 1.5f);
				OnSelectEquipCharacter(petData);
			}

			previewTexture.gameObject.SetActive(petData != null);
			depthPanel.gameObject.SetActive(petData != null);
			sprHidden.SetActive(petData == null);
			OnSelectPopupMenu(menuPet);
		}

		// special ============
		public void OnSelectEquipCharacter(SBRunDataPet petData)
		{
			var panel = depthPanel;

			// Teaser に合わせて
			previewInfo.ClearPreviewObject();
			previewInfo.LoadPreviewCharacterObject(false, petData.id, new Vector3(0.0f, 0.0f, 10.0f) , new Vector3(0.0f, 0.0f, 0.0f), 1.5f);

			// この中の処理失敗している時はUIが表示されなくなるためTeaserを参考に修正
			panel.Get<UILabel>("labelLVPrice").text = petData.lvUPPrice.ToString("N0");
			panel.Get<UILabel>("labelName").text = petData.name;
			panel.Get<UILabel>("labelScoreBonus").text = string.Format("x{0:F1}", petData.curScoreBonus);
			
			// At max level the card count shows against Max and the slider is full; otherwise 4 of
			// 8 cards shows 4/8 and sets the slider to 0.5.
			panel.Get<UILabel>("labelExp").text = petData.isMaxLevel ? string.Format("{0}/Max", petData.curCard) : string.Format("{0}/{1}", petData.curCard, petData.lvUPCardCount);
			panel.Get<UILabel>("labelLv").text = string.Format("Lv.{0}", petData.level);
			panel.Get<UISlider>("sliderExp").Set( petData.isMaxLevel ? 1.0f : ((float)petData.curCard / (float)petData.lvUPCardCount), true);

			panel.Get<UILabel>("get_player_exp").text = petData.lvUpGetPlayerExp.ToString("N0");

			// The yellow NGUI markup shows the gain: x1.5 now and x1.8 next shows "x1.5 + x0.3".
			panel.Get<UILabel>("labelScoreBonusLvUp").text = string.Format("x{0:F1}[FFFF00] + x{1:F1}[-]", petData.curScoreBonus, petData.nxtScoreBonus - petData.curScoreBonus);
			// These conditions are opposites: freeIcon appears only when the pet is owned and the
			// level-up is free, and the price icon appears otherwise.
			panel["sprPriceType"].gameObject.SetActive(!petData.isRetained || petData.lvUPPrice > 0);
			panel["freeIcon"].gameObject.SetActive(petData.isRetained && !(petData.lvUPPrice > 0));
			// The plain score label and the level-up label with its SetImg marker use
			// complementary conditions, so exactly one form shows.
			panel["labelScoreBonus"].gameObject.SetActive(!petData.isValidateLvUp || petData.nxtScoreBonus - petData.curScoreBonus <= 0);
			panel["labelScoreBonusLvUp"].gameObject.SetActive(petData.isValidateLvUp && petData.nxtScoreBonus - petData.curScoreBonus > 0);
			panel["sprLevelUp"].gameObject.SetActive(petData.isValidateLvUp);
			panel["SetImg", "ScoreBonus"].gameObject.SetActive(petData.isValidateLvUp && petData.nxtScoreBonus - petData.curScoreBonus > 0);
			panel.Get<UILabel>("CardLabel").text = string.Format("{0} / {1}", petData.enableBuyCount, petData.sell_count);
			panel.Get<UISprite>("btnBuySprPriceIcon").spriteName = SBRunUtility.GetGoodsIcon( SBRunUtility.GetGoodsType(petData.price_type) );
			panel.Get<UILabel>("btnBuyLabelPrice").text = petData.curSellPrice.ToString();

			// grade
			var grid = panel.Get<UIGrid>("gridGrade");
			var array = grid.gameObject.GetComponentsInChildren<UISprite>(true);
			// With grade 2, only the first two grade sprites (inactive ones included in the count)
			// are shown before the grid lays itself out again.
			for (int i=0; i<array.Length; i++) {
				array[i].gameObject.SetActive(i < petData.grade);
			}
			grid.repositionNow = true;

			{
				var btn = panel.Get<UIButton>("btnLevelUP");	// レベルアップボタン
				EventDelegate evt = null;
				// The button's visibility is changed only when a level-up is possible; otherwise
				// it is disabled and has no handler, but keeps its previous visibility.
				btn.isEnabled = petData.isValidateLvUp;
				btn.onClick.Clear();

				if(petData.isValidateLvUp)
				{
					btn.gameObject.SetActive(!petData.isMaxLevel);
					btn.onClick.Add(evt = new EventDelegate(parentPanel, "OnLevelUp"));
					evt.parameters[0].value = petData;
					// Passes false as OnLevelUp's second argument, where the character tab passes
					// true.
					evt.parameters[1].value = false;
				}

				btn = panel.Get<UIButton>("btnBuy");
				if(btn != null)
				{
					btn.isEnabled = petData.enableBuyCount > 0;
					btn.onClick.Clear();

					// The buy handler always gets the pet data, but the button is enabled and
					// visible only while enableBuyCount is above zero.
					btn.onClick.Add(evt = new EventDelegate(parentPanel, "OnBuyCharacter"));
					evt.parameters[0].value = petData;
					btn.gameObject.SetActive(petData.enableBuyCount > 0);
				}
			}
		}

		public void OnSelectPopupMenu(SBRunMenuPanel menu)
		{
			// Clearing the selection before re-sorting means no stale item stays selected in the
			// new order.
			scrollViews.OnSelectedItem(null);
			int selected = menu.GetSelectedObjectIndex();
			scrollViews.Refresh(NexusSingleton<SBRunSystem>.Instance.characters.GetSortedPetList(selected).ToArray());
		}
	}

}
