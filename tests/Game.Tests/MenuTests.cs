/*
 * Tests the main menu scene's lobby widgets: exchange rows, the game carousel, shop rows, stage,
 * character, first-character and friend cells, and the reward box. Each test gets fresh saved
 * data, a free server port and a destroyed User singleton before MainMenu loads, so the lobby
 * fills from the local home server. Buttons are pressed by invoking OnClick through Call. Sounds,
 * analytics and store outcomes are checked in EngineLoop.Records.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    public MenuTests()
    {
        UseFreshDataFolder();
        UseFreeServerPort();
        User.DestroyInstance();
        Load<Component>("MainMenu");
    }

    static void WaitForLobby()
    {
        // The label starts empty, so a non-empty text means the exchange data has been applied.
        FramesUntil(() => Find<UILabel>("ExchangeTsum/ExCoin").text != "");
    }

    static T Find<T>(string path) where T : Component
    {
        // Throws when the path or component is missing, so a wrong path fails the test at that
        // line.
        return GameObject.Find(path).GetComponent<T>();
    }

    static bool Shown(string path)
    {
        var go = GameObject.Find(path);
        // GameObject.Find does not return inactive objects, so a hidden object yields false either
        // way.
        return go != null && go.activeInHierarchy;
    }

    static void Click(string path)
    {
        // Invokes the button's OnClick directly through Call instead of simulating a touch.
        Call(Find<UIButton>(path), "OnClick");
    }

    [Fact]
    public void ExchangeRowsShowTheOffersAndAnAffordableClickExchanges()
    {
        WaitForLobby();
        // Values are shown with comma grouping. The pop row's button is enabled, while the run row
        // shows its Disabled overlay.
        Assert.Equal("1,000", Find<UILabel>("ExchangePop/ExCoin").text);
        Assert.Equal("100", Find<UILabel>("ExchangePop/HomeCoin").text);
        Assert.Equal("pop_coin", Find<UISprite>("ExchangePop/Icon").spriteName);
        Assert.False(Shown("ExchangePop/ButtonExchange/Disabled"));
        Assert.True(Shown("ExchangeRun/ButtonExchange/Disabled"));
        Assert.Equal(new Vector3(1.5f, 1.5f, 1f), GameObject.Find("ExchangeTsum/Icon").transform.localScale);

        // Clicking the disabled run row first must send nothing. Only the pop exchange reaches the
        // server, which raises coin from 1,000 to 1,100 and zeroes pop's game_coin.
        Click("ExchangeRun/ButtonExchange");
        Click("ExchangePop/ButtonExchange");
        FramesUntil(() => User.Instance.coin == 1100);
        Assert.Equal(0, User.Instance.GetExchange(CommonType.GAME_NAME.pop).game_coin);
        Assert.Equal("1,100", Find<UILabel>("TopBar/coin").text);
        Assert.True(Shown("ExchangePop/ButtonExchange/Disabled"));
        Assert.Single(Scenes.HomeServer.Received, request => request.StartsWith("exchange_coin"));

        // Calling ExchangeCoin for run directly does send a second request, but coin stays at
        // 1,100 after the reply.
        Find<MainMenuUIWindowExchangeCenter>("ExchangeCenter").ExchangeCoin(CommonType.GAME_NAME.run);
        FramesUntil(() => Scenes.HomeServer.Received.Count(request => request.StartsWith("exchange_coin")) == 2);
        Frames(3);
        Assert.Equal(1100, User.Instance.coin);
    }

    [Fact]
    public void CarouselItemsScaleAndFadeByDistanceClampedAt260AndTheCentredOnePlaysOnTop()
    {
        // After one frame, the centred GamePop has depth 10 and plays, while GameRun sits at depth
        // 2 and stays stopped.
        Frames(1);
        Assert.Equal(10, Find<UIPanel>("GamePop").depth);
        Assert.True(Find<Animator>("GamePop/Character").GetCurrentAnimatorStateInfo(0).IsName("Play"));
        Assert.Equal(2, Find<UIPanel>("GameRun").depth);
        Assert.True(Find<Animator>("GameRun/Character").GetCurrentAnimatorStateInfo(0).IsName("Stop"));

        // Shifting the clip by 130 moves GamePop 130 away from the centre. The expected values fit
        // a linear fall from 1 to 0.55 over 0 to 260: 1 − 0.45·130/260 = 0.775. GameTsum's
        // distance is clamped to 260, giving 0.55.
        Find<UIPanel>("GameList").clipOffset = new Vector2(130f, 0f);
        Frames(1);
        Assert.Equal(0.775f, GameObject.Find("GamePop").transform.localScale.x, 4);
        Assert.Equal(0.775f, Find<UISprite>("GamePop/Icon").alpha, 4);
        Assert.Equal(2, Find<UIPanel>("GamePop").depth);
        Assert.Equal(260f, Find<MainMenuGameItemList>("GameTsum").dist);
        Assert.Equal(0.55f, GameObject.Find("GameTsum").transform.localScale.x, 4);

        // At offset 250, GameRun becomes centred, gets depth 10 and plays, and its normalized time
        // must keep advancing over later frames.
        Find<UIPanel>("GameList").clipOffset = new Vector2(250f, 0f);
        Frames(1);
        Assert.Equal(10, Find<UIPanel>("GameRun").depth);
        Assert.True(Find<Animator>("GameRun/Character").GetCurrentAnimatorStateInfo(0).IsName("Play"));
        float played = Find<Animator>("GameRun/Character").GetCurrentAnimatorStateInfo(0).normalizedTime;
        Frames(3);
        Assert.True(Find<Animator>("GameRun/Character").GetCurrentAnimatorStateInfo(0).normalizedTime > played);

        // Clicking an item plays the slide_icon sound at volume 1.
        Call(Find<MainMenuGameItemList>("GameRun"), "OnClick");
        Assert.Contains("sound slide_icon at 1", EngineLoop.Records);
    }

    [Fact]
    public void ShopRowsShowPricesRewardsAndBannersAndAClickBuys()
    {
        WaitForLobby();
        // Item 1 is priced in free diamonds, so its icon buy button shows and the plain one is
        // hidden. Item 2 shows a store price instead.
        Assert.False(Shown("ShopItem1/ButtonBuy"));
        Assert.Equal("30", Find<UILabel>("ShopItem1/ButtonBuyIcon/Price").text);
        Assert.Equal("icon_free_diamond", Find<UISprite>("ShopItem1/ButtonBuyIcon/Currency").spriteName);
        Assert.Equal("1,000", Find<UILabel>("ShopItem1/Amount").text);
        Assert.Equal("icon_coin_pack", Find<UISprite>("ShopItem1/Icon").spriteName);
        Assert.False(Shown("ShopItem1/Bonus"));
        Assert.True(Shown("ShopItem1/Effect1"));
        Assert.False(Shown("ShopItem1/Effect2"));

        Assert.False(Shown("ShopItem2/ButtonBuyIcon"));
        Assert.Equal("$0.99", Find<UILabel>("ShopItem2/ButtonBuy/Price").text);
        Assert.Equal("100", Find<UILabel>("ShopItem2/Amount").text);
        Assert.True(Shown("ShopItem2/BannerBestSeller"));
        Assert.False(Shown("ShopItem2/BannerBestPrice"));
        Assert.Equal("10", Find<UILabel>("ShopItem2/Bonus/Value").text);
        Assert.True(Shown("ShopItem2/Effect2"));

        Click("ShopItem1/ButtonBuyIcon");
        // The last two records must be the click sound and then the shop analytics event, in that
        // order.
        Assert.Equal(new[] { "sound Btn_Click at 1", "analytics: bb_shop_buy {ITEM_ID=coin_pack}" }, EngineLoop.Records.TakeLast(2));
        FramesUntil(() => User.Instance.coin == 2000);
        Assert.Equal("2,000", Find<UILabel>("TopBar/coin").text);
        Assert.Equal("0", Find<UILabel>("TopBar/diamond").text);

        // The store declines this purchase, so coin is unchanged 0.3 s later.
        Click("ShopItem2/ButtonBuy");
        Assert.Contains("store: purchase of diamond_100 declined", EngineLoop.Records);
        Seconds(0.3f);
        Assert.Equal(2000, User.Instance.coin);
    }

    [Fact]
    public void ShopRowsTakeTheTablePriceWithoutTheStoreAndShowBannersAndBonusByFormat()
    {
        // SetUI is called with a table row directly. With no store price, the cash price 899 shows
        // as 8.99.
        var row = Find<MainMenuShopItemList>("ShopItem3");
        var item = new CommonShopItemData { index = "diamond_box", group = "diamond", format = "best_price", bonus_count = 0, icon = "diamond_box", iap_product_id = "diamond_550", price_type = new[] { "cash" }, price_value = new[] { 899 } };
        row.SetUI(5, item, item);
        Assert.Equal("8.99", Find<UILabel>("ShopItem3/ButtonBuy/Price").text);
        Assert.False(Shown("ShopItem3/BannerBestSeller"));
        Assert.True(Shown("ShopItem3/BannerBestPrice"));
        Assert.False(Shown("ShopItem3/Bonus"));
        Assert.False(Shown("ShopItem3/Effect3"));

        // Format hot drops the best-price banner, and bonus_count 7 shows as the bonus value. With
        // group event, the bonus group shows even at count 0.
        item.format = "hot";
        item.bonus_count = 7;
        row.SetUI(2, item, item);
        Assert.False(Shown("ShopItem3/BannerBestPrice"));
        Assert.Equal("7", Find<UILabel>("ShopItem3/Bonus/Value").text);

        item.group = "event";
        item.bonus_count = 0;
        row.SetUI(2, item, item);
        Assert.True(Shown("ShopItem3/Bonus"));
    }

    [Fact]
    public void BonusStageCellShowsItsStageAndStarsGreysWhenLockedAndCallsBackOncePerTap()
    {
        Frames(1);
        // Stage 6 with two small stars earned; the third shows ui_star_big_bg.
        Assert.Equal("6 STAGE", Find<UILabel>("BonusStage/Stage").text);
        Assert.Equal(new[] { "ui_star_small", "ui_star_small", "ui_star_big_bg" }, GameObject.Find("BonusStage/Stars").GetComponentsInChildren<UISprite>().Select(star => star.spriteName));

        var cell = Find<PxUIBonusStageLockCell>("BonusStage");
        var pressed = new List<PxUIStageButtonBase>();
        cell.SetCallback(button => pressed.Add(button));
        // Two clicks add the cell only once.
        Click("BonusStage/CellButton");
        Click("BonusStage/CellButton");
        Assert.Equal(new PxUIStageButtonBase[] { cell }, pressed);

        // When the cell is locked, a click with a fresh callback adds nothing, the Lock group
        // shows, and the stage label turns grey.
        cell.SetStatus(false);
        cell.SetCallback(button => pressed.Add(button));
        Click("BonusStage/CellButton");
        Assert.Single(pressed);
        Assert.True(Shown("BonusStage/Lock"));
        Assert.Equal(Color.gray, Find<UILabel>("BonusStage/Stage").color);
    }

    [Fact]
    public void CharacterCellShowsItsCharacterAndCallsBackWithTypeAndIndex()
    {
        FramesUntil(() => Find<UILabel>("CharacterCell/Name").text != "");
        Assert.Equal("Diver", Find<UILabel>("CharacterCell/Name").text);
        Assert.Equal("Lv.2", Find<UILabel>("CharacterCell/Level").text);
        Assert.Equal("Opens at level 3", Find<UILabel>("CharacterCell/Lock/Complete").text);
        Assert.Equal("30", Find<UILabel>("CharacterCell/Lock/ButtonLevelUp/Price").text);
        Assert.Equal("Ui_character_diamond", Find<UISprite>("CharacterCell/Lock/ButtonLevelUp/PriceIcon").spriteName);
        Assert.Equal("x5", Find<UILabel>("CharacterCell/Key/Amount").text);
        // One line per skill, each ending with a newline.
        Assert.Equal("Bomb burger at start x1\nMoves +3 on continue\nMoves diagonally\n", Find<UILabel>("CharacterCell/Skill").text);
        Assert.IsType<RenderTexture>(Find<UITexture>("CharacterCell/Character").mainTexture);

        var pressed = new List<(int, int)>();
        // The level-up button calls back with click type LevelUp and the cell's index 1.
        Find<PxUICharacterCell>("CharacterCell").SetOnPressed((type, index) => pressed.Add((type, index)));
        Click("CharacterCell/Lock/ButtonLevelUp");
        Assert.Equal(new[] { (PxUICharacterCell.Const.ClickType.LevelUp, 1) }, pressed);
    }

    [Fact]
    public void CharacterCellStatusChoosesItsGroupsAndTheUnlockTextFollowsTheLastClearedStage()
    {
        FramesUntil(() => Find<UILabel>("CharacterCell/Name").text != "");
        var cell = Find<PxUICharacterCell>("CharacterCell");
        Assert.True(Shown("CharacterCell/Lock"));
        Assert.False(Shown("CharacterCell/Open"));
        Assert.True(Find<UIButton>("CharacterCell/Lock/ButtonLevelUp").isEnabled);

        // Lock disables level-up, shows UnComplete and draws the character black. Open shows the
        // Open group, and selecting the cell swaps Open for Select.
        cell.SetStatus(PxUICharacterCell.Const.Status.Lock);
        Assert.False(Find<UIButton>("CharacterCell/Lock/ButtonLevelUp").isEnabled);
        Assert.True(Shown("CharacterCell/UnComplete"));
        Assert.Equal(Color.black, Find<UITexture>("CharacterCell/Character").color);

        cell.SetStatus(PxUICharacterCell.Const.Status.Open);
        Assert.True(Shown("CharacterCell/Open"));
        Assert.False(Shown("CharacterCell/Lock"));
        cell.SetSelected(true);
        Assert.False(Shown("CharacterCell/Open"));
        Assert.True(Shown("CharacterCell/Select"));

        // PxUser gets game data whose stages have stars 3, 1, 2 and none, after which a Complete
        // cell for ch_002 shows Open as its unlock text.
        PxUser.Instance.ConvertGameData(new PopInfo.Game { stage_list = new[] { new PopInfo.Stage { star = 3 }, new PopInfo.Stage { star = 1 }, new PopInfo.Stage { star = 2 }, new PopInfo.Stage() } });
        var character = GameDataTableDic.GetTable<PopCharacterReferenceDataTable>().GetDataByIndex("ch_002");
        cell.SetData(new CharacterStatusData { m_status = PxUICharacterCell.Const.Status.Complete, m_index = 1, m_characterData = character }, null, 0);
        Assert.Equal("Open", Find<UILabel>("CharacterCell/Lock/Complete").text);

        // A clone set to Lock shows only its own Lock group, so cells keep separate state.
        var copy = Object.Instantiate(cell.gameObject).GetComponent<PxUICharacterCell>();
        copy.SetData(new CharacterStatusData { m_status = PxUICharacterCell.Const.Status.Lock, m_index = 2, m_characterData = character }, null, 0);
        Frames(1);
        Assert.True(Shown("CharacterCell(Clone)/Lock"));
        Assert.False(Shown("CharacterCell(Clone)/Open"));
    }

    [Fact]
    public void FirstCharacterItemGrowsAndPlaysWhenCentredAndCallsBackAfterPlaying()
    {
        Frames(1);
        var item = Find<PxUIFirstCharacterItem>("FirstCharacter");
        // Reads the private m_render field by reflection to check its texture, triggers and faces.
        var render = (PxAnimationRenderer)typeof(PxUIFirstCharacterItem).GetField("m_render", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(item);
        Assert.Same(render.targetTexture, Find<UITexture>("FirstCharacter/Character").mainTexture);

        // Centring scales the item to 1 and plays GOOD with the Happy face, returning to IDLE and
        // Base after 1.3 s. Uncentring halves the scale and hides the effect.
        item.OnCenter();
        Assert.Equal(Vector3.one, item.transform.localScale);
        Assert.Equal(("GOOD", SBPGameCharacterFace.FaceType.Happy), (render.currentTrigger, render.currentFace));
        Seconds(1.3f);
        Assert.Equal(("IDLE", SBPGameCharacterFace.FaceType.Base), (render.currentTrigger, render.currentFace));

        item.UnCenter();
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), item.transform.localScale);
        Assert.False(Shown("FirstCharacter/Effect"));

        int pressed = 0;
        item.SetOnPressed(() => ++pressed);
        // The OnPlay callback arrives between 1.3 s and 1.7 s after playing, not at once.
        item.OnPlay();
        Assert.Equal("HAPPY", render.currentTrigger);
        Seconds(1.3f);
        Assert.Equal(0, pressed);
        Seconds(0.4f);
        Assert.Equal(1, pressed);

        // Releasing removes the render-to-texture object for ch_001 after a frame.
        item.OnRelease();
        Frames(1);
        Assert.Null(GameObject.Find("RTT_ch_001"));
    }

    [Fact]
    public void FriendCellShowsTheFriendsNameAndThumbnail()
    {
        Frames(1);
        Assert.Equal("Jun", Find<UILabel>("FriendCell/Name").text);
        Assert.Equal("icon_02", Find<UITexture>("FriendCell/Photo").mainTexture.name);
    }

    static PxUIFriendRankingCell FriendCell()
    {
        // Builds a bare cell and sets its private label and thumbnail fields through Scenes.Set,
        // so no prefab is needed.
        var cell = Scenes.Make("Cell", null, typeof(PxUIFriendRankingCell)).GetComponent<PxUIFriendRankingCell>();
        Scenes.Set(cell, "_labelName", new GameObject("Name").AddComponent<UILabel>());
        Scenes.Set(cell, "_textureThumbnail", new GameObject("Photo").AddComponent<UITexture>());
        return cell;
    }

    [Fact]
    public void FriendCellsOfAStageTakeDifferentFriendsAndUseFacebookPhotosWhenConnected()
    {
        NexusFacebook.Instance.Connect(null);
        FramesUntil(() => NexusFacebook.Instance.IsConnected);
        bool loaded = false;
        NexusFacebook.Instance.LoadFriendsInfo(NexusFacebook.FriendsType.GameFriends, (ok, type) => loaded = true);
        FramesUntil(() => loaded);
        var friend = NexusFacebook.Instance.Friends.First();

        var stage = GameDataTableDic.GetTable<PopStageReferenceDataTable>().GetDataByIndex("stage_003");
        var friends = new List<PxUser.FriendData>
        {
            new PxUser.FriendData { _stage_id = "stage_003", _nickname = "Ann#1", _facebook_id = friend.Id },
            new PxUser.FriendData { _stage_id = "stage_003", _nickname = "Bo", _facebook_id = "unknown" },
        };
        var first = FriendCell();
        var second = FriendCell();
        // Cells 0 and 1 of the same stage take different friends, and both friends end up marked
        // as equipped.
        first.SetData(0, 2, stage, friends);
        second.SetData(1, 2, stage, friends);
        Assert.True(friends.All(f => f._isEquip));
        Assert.Equal("Bo", ((UILabel)typeof(PxUIFriendRankingCell).GetField("_labelName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(second)).text);

        var photo = (UITexture)typeof(PxUIFriendRankingCell).GetField("_textureThumbnail", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(first);
        // The first cell's friend is a connected Facebook friend, so its photo becomes that
        // friend's square50x50 profile image once loaded.
        FramesUntil(() => photo.mainTexture != null);
        Assert.Same(friend.GetProfileImage(FB_ProfileImageSize.square50x50), photo.mainTexture);

        var closed = FriendCell();
        closed.gameObject.SetActive(true);
        closed.SetData(0, 1, stage, new List<PxUser.FriendData> { new PxUser.FriendData { _stage_id = "stage_003", _nickname = "Cy", _facebook_id = friend.Id } });
        var closedPhoto = (UITexture)typeof(PxUIFriendRankingCell).GetField("_textureThumbnail", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(closed);
        // A cell destroyed before its photo arrives leaves the thumbnail texture unset.
        Object.DestroyImmediate(closed.gameObject);
        Frames(2);
        Assert.Null(closedPhoto.mainTexture);
    }

    [Fact]
    public void RewardBoxOpensTheRewardBoxPopupFromTheLobby()
    {
        Frames(1);
        Click("RewardBox/BoxButton");
        Frames(1);
        var popup = GameObject.Find("RewardBoxPopup(Clone)").GetComponent<PxUIRewardBoxPopup>();
        // A popup opened from the lobby records Lobby as its caller and sits in the foreground
        // group.
        Assert.Equal(PxUIRewardBoxPopup.Caller.Lobby, popup.caller);
        Assert.Equal(NexusWindowGroupType.Foreground, popup.GroupType);
    }
}
