/*
 * Character tab of a window. It shows the character equipped in the slot given by teamType as a 3D
 * preview rendered into a texture, together with its stats, level-up and buy buttons, and a
 * sortable list of characters. Initialize fills in missing references, registers the preview with
 * the UI system under this GameObject's name and fills the panel. Release, OnBackWindow and
 * OnFocusedWindow pass that same name, so the preview is freed, sent back or brought forward along
 * with the window. Refresh reads the equipped character again and re-sorts the list using the
 * popup menu's current index.
 */
using UnityEngine;


namespace SBRunGame {
	public class SBRunUITabWndCharacter : SBRunCharacterTab
	{

		[SerializeField]
		private SBRunGame.CharacterEquip teamType;

		[SerializeField]
		private SBRunUICharacterItemList		scrollViews;
		[SerializeField]
		private SBRunMenuPanel					menuRunner;
		[SerializeField]
		private UITexture						previewTexture;
		[SerializeField]
		private SBRunGetNGUIComponent			depthPanel;
		[SerializeField]
		private GameObject						tooltip;
		[SerializeField]
		private GameObject						sprHidden;

		private SBRunPanelWindowCharacter		parentPanel;

		private SBRunGame.SBRunPreviewTextureInfo previewInfo = null;

		public override void Initialize(System.Object obj)
		{
			base.Initialize(obj);

			if(scrollViews == null) scrollViews = GetComponentInChildren<SBRunUICharacterItemList>(true);
			if(menuRunner == null) menuRunner = GetComponentInChildren<SBRunMenuPanel>(true);
			if(depthPanel == null) depthPanel = SBRunUtility.FindGameObject<SBRunGetNGUIComponent>(gameObject, "depthPanel", true);

			if(previewTexture == null) previewTexture = SBRunUtility.FindGameObject<UITexture>(gameObject, "previewTexture", true);
			// The tooltip is found through its UIPanel component, so that child needs a UIPanel
			// for the lookup to succeed.
			if(tooltip == null) tooltip = SBRunUtility.FindGameObject<UIPanel>(gameObject, "tooltip", true).gameObject;
			if(sprHidden == null)sprHidden = SBRunUtility.FindGameObject(gameObject, "sprHidden", true);

			// An explicitly passed obj takes priority over the nearest parent window; parentPanel
			// becomes the target of the level-up and buy button events wired in
			// OnSelectEquipCharacter.
			parentPanel = (obj != null ? obj : GetComponentInParent<SBRunGame.SBRunNexusWindow>()) as SBRunPanelWindowCharacter;
			// Each initialization resets the sort menu to its first entry.
			menuRunner.selected = 0;

			// Teaser に合わせて
			previewInfo = NexusSingleton<SBRunUISystem>.Instance.SetTextureToPreviewCamera(gameObject.name, previewTexture, 0, 0, 1.0f);
			NexusSingleton<SBRunUISystem>.Instance.OnBackPreview(gameObject.name);

			var characterData = NexusSingleton<SBRunSystem>.Instance.characters.GetEquipCharacter(teamType);

			if(characterData != null)
			{
				OnSelectEquipCharacter(characterData);
			}

			// With no equipped character, the preview and stats panel are hidden and sprHidden is
			// shown in their place; the tooltip always starts hidden.
			previewTexture.gameObject.SetActive(characterData != null);
			depthPanel.gameObject.SetActive(characterData != null);
			sprHidden.SetActive(characterData == null);
			tooltip.SetActive(false);
		}

		public override void Release()
		{
			// Teaser に合わせて
			NexusSingleton<SBRunUISystem>.Instance.ReleasePreview(gameObject.name);

			base.Release();
		}

		public override void OnBackWindow()
		{
			// Going to the back clears the list's item selection before the preview is sent back.
			scrollViews.OnSelectedItem(null);
			// Teaser に合わせて
			NexusSingleton<SBRunUISystem>.Instance.OnBackPreview(gameObject.name);
		}

		public override void OnFocusedWindow()
		{
			// Teaser に合わせて
			NexusSingleton<SBRunUISystem>.Instance.OnFrontPreview(gameObject.name, false);
		}

		public void OnSelectPopupMenu(SBRunMenuPanel menu)
		{
			int selected = menu.GetSelectedObjectIndex();
			// The menu's selected index is passed straight through as the sort key for the
			// character list.
			scrollViews.Refresh( NexusSingleton<SBRunSystem>.Instance.characters.GetSortedCharacterList(selected).ToArray() );
		}

		public override void Refresh()
		{
			var characterData = NexusSingleton<SBRunSystem>.Instance.characters.GetEquipCharacter(teamType);
			if(characterData != null)
			{
				previewInfo.LoadPreviewCharacterObject(true, characterData.id, new Vector3(0.0f, 0.0f, 6.0f) , new Vector3(0.0f, 0.0f, 0.0f), 1.0f);
				OnSelectEquipCharacter(characterData);
			}

			previewTexture.gameObject.SetActive(characterData != null);
			depthPanel.gameObject.SetActive(characterData != null);
			sprHidden.SetActive(characterData == null);

			// Re-sorts the list with the menu's current selection, so list entries pick up any
			// changed data as well.
			OnSelectPopupMenu(menuRunner);
		}

		// special ============
		public void OnSelectEquipCharacter(SBRunDataCharacter characterData)
		{
			var panel = depthPanel;

			// Teaser に合わせて
			previewInfo.ClearPreviewObject();
			previewInfo.LoadPreviewCharacterObject(true, characterData.id, new Vector3(0.0f, 0.0f, 6.0f) , new Vector3(0.0f, 0.0f, 0.0f), 1.0f);

			// この中の処理失敗している時はUIが表示されなくなるためTeaserを参考に修正
			panel.Get<UILabel>("labelLVPrice").text = characterData.lvUPPrice.ToString("N0");
			panel.Get<UILabel>("labelName").text = characterData.name;
			panel.Get<UILabel>("labelStrength").text = characterData.curStrength.ToString();
			// F1 keeps one decimal place, so a bonus of 2 shows as x2.0.
			panel.Get<UILabel>("labelScoreBonus").text = string.Format("x{0:F1}", characterData.curScoreBonus);
			panel.Get<UILabel>("labelItemTime").text = string.Format("+{0:F1}", characterData.curItemTime);
			// At max level the card count is shown against Max and the slider is full. Otherwise
			// it is curCard over lvUPCardCount: 3 of 10 shows 3/10 and sets the slider to 0.3.
			panel.Get<UILabel>("labelExp").text = characterData.isMaxLevel ? string.Format("{0}/Max", characterData.curCard) : string.Format("{0}/{1}", characterData.curCard, characterData.lvUPCardCount);
			panel.Get<UILabel>("labelLv").text = string.Format("Lv.{0}", characterData.level);
			panel.Get<UISlider>("sliderExp").Set( characterData.isMaxLevel ? 1.0f : ((float)characterData.curCard / (float)characterData.lvUPCardCount), true);
			panel["btnSpAbility"].gameObject.SetActive(!characterData.skillIconName.isNullOrEmpty());

			// [FFFF00] … [-] is NGUI colour markup, so the gain is drawn in yellow; a current
			// value of 10 with a next value of 12.5 shows "10.0 + 2.5".
			panel.Get<UILabel>("labelStrengthLvUp").text = string.Format("{0:F1}[FFFF00] + {1:F1}[-]", characterData.curStrength, characterData.nxtStrength - characterData.curStrength);
			panel.Get<UILabel>("labelScoreBonusLvUp").text = string.Format("x{0:F1}[FFFF00] + x{1:F1}[-]", characterData.curScoreBonus, characterData.nxtScoreBonus - characterData.curScoreBonus);
			panel.Get<UILabel>("labelItemTimeLvUp").text = string.Format("+{0:F1}[FFFF00] + {1:F1}[-]", characterData.curItemTime, characterData.nxtItemTime - characterData.curItemTime);

			// The two conditions are exact opposites, so exactly one is visible: freeIcon when the
			// character is owned and the level-up costs nothing, and the price-type icon in every
			// other case.
			panel["sprPriceType"].gameObject.SetActive(!characterData.isRetained || characterData.lvUPPrice > 0);
			panel["freeIcon"].gameObject.SetActive(characterData.isRetained && !(characterData.lvUPPrice > 0));

			panel["sprLevelUp"].gameObject.SetActive(characterData.isValidateLvUp);
			// For each stat, the level-up label and its SetImg marker appear only when a level-up
			// is possible and the next value is higher. The plain label uses the opposite
			// condition, so exactly one of the two labels shows.
			panel["labelStrengthLvUp"].gameObject.SetActive(characterData.isValidateLvUp && characterData.nxtStrength - characterData.curStrength > 0);
			panel["labelScoreBonusLvUp"].gameObject.SetActive(characterData.isValidateLvUp && characterData.nxtScoreBonus - characterData.curScoreBonus > 0);
			panel["labelItemTimeLvUp"].gameObject.SetActive(characterData.isValidateLvUp && characterData.nxtItemTime - characterData.curItemTime > 0);

			panel["labelStrength"].gameObject.SetActive(!characterData.isValidateLvUp || characterData.nxtStrength - characterData.curStrength <= 0);
			panel["labelScoreBonus"].gameObject.SetActive(!characterData.isValidateLvUp || characterData.nxtScoreBonus - characterData.curScoreBonus <= 0);
			panel["labelItemTime"].gameObject.SetActive(!characterData.isValidateLvUp || characterData.nxtItemTime - characterData.curItemTime <= 0);

			panel["SetImg", "Strength"].gameObject.SetActive(characterData.isValidateLvUp && characterData.nxtStrength - characterData.curStrength > 0);
			panel["SetImg", "ScoreBonus"].gameObject.SetActive(characterData.isValidateLvUp && characterData.nxtScoreBonus - characterData.curScoreBonus > 0);
			panel["SetImg", "ItemTime"].gameObject.SetActive(characterData.isValidateLvUp && characterData.nxtItemTime - characterData.curItemTime > 0);

			panel.Get<UILabel>("get_player_exp").text = characterData.lvUpGetPlayerExp.ToString("N0");
			panel.Get<UILabel>("CardLabel").text = string.Format("{0} / {1}", characterData.enableBuyCount, characterData.sell_count);

			// The price type is first mapped to a goods type, then to that goods type's icon
			// sprite name.
			panel.Get<UISprite>("btnBuySprPriceIcon").spriteName = SBRunUtility.GetGoodsIcon( SBRunUtility.GetGoodsType(characterData.price_type) );
			panel.Get<UILabel>("btnBuyLabelPrice").text = characterData.curSellPrice.ToString();

			// The ability button and its icon are set only when the character has a skill icon
			// name.
			panel["btnSpAbility"].gameObject.SetActive(characterData.skillIconName.isNOTNullOrEmpty());
			if(characterData.skillIconName.isNOTNullOrEmpty())
			{
				panel.Get<UISprite>("abiltyIcon").spriteName = characterData.skillIconName;
			}

			// grade
			var grid = panel.Get<UIGrid>("gridGrade");
			// Inactive children are included, so every grade sprite is counted: with grade 3 and
			// five sprites, the first three are shown and the rest hidden. repositionNow makes the
			// grid lay out the shown ones again.
			var array = grid.gameObject.GetComponentsInChildren<UISprite>(true);
			for (int i=0; i<array.Length; i++) {
				array[i].gameObject.SetActive(i < characterData.grade);
			}
			grid.repositionNow = true;

			{
				// The button is hidden at max level; otherwise it is visible but clickable and
				// wired only when a level-up is possible.
				var btn = panel.Get<UIButton>("btnLevelUP");	// レベルアップボタン
				if(btn != null)
				{
					btn.gameObject.SetActive(!characterData.isMaxLevel);
					EventDelegate evt = null;
					btn.isEnabled = characterData.isValidateLvUp;
					// Clearing onClick first stops handlers bound to a previously shown character
					// from piling up.
					btn.onClick.Clear();

					if(characterData.isValidateLvUp)
					{
						// The handler is found by name on parentPanel. Parameter 0 carries the
						// character data, and parameter 1 is true for this character tab.
						btn.onClick.Add(evt = new EventDelegate(parentPanel, "OnLevelUp"));
						evt.parameters[0].value = characterData;
						evt.parameters[1].value = true;
					}
				}

				btn = panel.Get<UIButton>("btnBuy");
				if(btn != null)
				{
					EventDelegate evt = null;
					// The buy handler is always rewired, but the button is enabled and visible
					// only while enableBuyCount is above zero.
					btn.isEnabled = characterData.enableBuyCount > 0;
					btn.onClick.Clear();

					btn.onClick.Add(evt = new EventDelegate(parentPanel, "OnBuyCharacter"));
					evt.parameters[0].value = characterData;
					btn.gameObject.SetActive(characterData.enableBuyCount > 0);
				}
			}
		}

		public void OnTooltipSkillDetails(SBRunGame.SBRunDataCharacter character)
		{
		}

		public void OnSelectOtherTabWnd(SBRunTabWnd wnd)
		{
			// Switching to another tab clears the list's item selection.
			scrollViews.OnSelectedItem(null);
		}
	}

}
