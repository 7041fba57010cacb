// The main menu: a window manager, the top bar, the exchange centre window with a row per game,
// the game carousel in a clipped panel, the shop popup with its rows, a bonus stage cell, a
// character cell, a first-character item with its character prefab, a friend cell on a stage,
// the reward box with its popup prefab, the character prefabs, and the server stand-in. The lobby
// part fills the cells from the data files, logs in, loads the user and the shop, readies the
// store and fills the shop and exchange rows.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The lobby's part: what the main menu's missing lists and maps hand their cells.</summary>
    public sealed class MainMenuLoader : MonoBehaviour
    {
        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so each wait below yields one frame per
        /// check. The steps run strictly in order: fill the cells, log in, load the user, fill the
        /// top bar, set up the character cell, load the shop, ready the store, fill the shop rows,
        /// refresh the exchange centre.
        /// </summary>
        IEnumerator Start()
        {
            // The stage row is read once and handed to the friend cell below.
            var stage = GameDataTableDic.GetTable<PopStageReferenceDataTable>().GetDataByIndex("stage_003");
            // The bonus cell gets stage "bonus_001", numbered 6, with 2 stars.
            FindInactive("BonusStage").GetComponent<PxUIBonusStageLockCell>().SetData(new PxBonusStageLockData { m_stageId = "bonus_001", m_stage = 6, m_star = 2 }, 0);
            FindInactive("FriendCell").GetComponent<PxUIFriendRankingCell>().SetData(0, 1, stage, new List<PxUser.FriendData>
            {
                new PxUser.FriendData { _stage_id = "stage_003", _nickname = "Jun#2041", _profile_icon = "icon_02" },
            });
            FindInactive("FirstCharacter").GetComponent<PxUIFirstCharacterItem>().SetData("ch_001", 0);

            // One flag serves every request. It is reset to false before each one and set by the
            // callbacks.
            bool done = false;
            // The login callback sets the flag whatever the result, so a failed login does not
            // stall the chain.
            NexusHomeServer.Instance.RequestLoginForGuest("guest-menu", result => done = true);
            while (!done) yield return null;
            done = false;
            // The second lambda also ends the wait, so a failed user load still lets the chain go
            // on. In that case SetUser is not called.
            NexusHomeServer.Instance.RequestGetUser((user, result) => { User.Instance.SetUser(user); done = true; }, () => done = true);
            while (!done) yield return null;
            // Called only after the user load has finished, so the bar reads the loaded values.
            NexusSingleton<MainMenuUIController>.Instance.SetUserResourceInfo();
            var character = GameDataTableDic.GetTable<PopCharacterReferenceDataTable>().GetDataByIndex("ch_002");
            // Renders ch_002's "IDLE" animation into a texture. The prefab path is
            // CharacterPrefabRoot + "ch_002", which Cells registers.
            var texture = PxRTT.Execute.CharacterAnimation(character.index, SBPGameDataDefine.CharacterPrefabRoot + character.index, "IDLE").targetTexture;
            var status = new CharacterStatusData { m_status = PxUICharacterCell.Const.Status.Complete, m_index = 1, m_characterData = character };
            FindInactive("CharacterCell").GetComponent<PxUICharacterCell>().SetData(status, texture, 0);
            done = false;
            // The failure callback ends the wait here as well, leaving the shop data unset.
            NexusHomeServer.Instance.RequestGetStoreShopData((shop, result) => { User.Instance.SetSpecialOfferShopData(shop); done = true; }, () => done = true);
            while (!done) yield return null;

            var store = NexusSingleton<NexusIAPManager>.Instance;
            // Each IAP table row becomes a consumable product. Its index is used for all three
            // names.
            foreach (var item in GameDataTableDic.GetTable<CommonIAPItemDataTable>().array)
                store.AddProduct(item.index, NexusIAPProductType.Consumable, item.index, item.index);
            store.ReadyPurchasing();
            while (!store.IsReady) yield return null;
            var items = User.Instance.m_specialOfferShopData.commonShopItemDatas;
            // Passing true includes rows under inactive parents. The three rows come from
            // ShopPopup.
            var rows = FindInactive("ShopPopup").GetComponentsInChildren<MainMenuShopItemList>(true);
            // Fills as many rows as both lists allow. Five items leave two unshown, and one item
            // leaves rows 2 and 3 untouched.
            for (int i = 0; i < rows.Length && i < items.Count; ++i)
                rows[i].SetUI(i, items[i], items.OrderBy(item => item.price_value[0]).First());

            FindInactive("ExchangeCenter").GetComponent<MainMenuUIWindowExchangeCenter>().Refresh();
        }
    }

    /// <summary>
    /// The button's object also gets a UISprite, giving it a sprite to show its state.
    /// </summary>
    static UIButton Button(GameObject parent, string name)
    {
        var button = Child<UIButton>(parent, name);
        button.gameObject.AddComponent<UISprite>();
        return button;
    }

    /// <summary>
    /// Returns the child as a GameObject, for fields typed as GameObject.
    /// </summary>
    static GameObject Group(GameObject parent, string name)
    {
        return Child<Transform>(parent, name).gameObject;
    }

    static void ExchangeCenter(GameObject root)
    {
        var window = Child<MainMenuUIWindowExchangeCenter>(root, "ExchangeCenter");
        window.Reset();
        // Builds one row per game, named ExchangePop, ExchangeRun and ExchangeTsum. Each row's
        // labels, icon and button are wired into its fields.
        foreach (var game in new[] { "Pop", "Run", "Tsum" })
        {
            var row = Child<MainMenuExchangeCenterItemList>(window.gameObject, "Exchange" + game);
            row.labelExCoin = Child<UILabel>(row.gameObject, "ExCoin");
            row.labelHomeCoin = Child<UILabel>(row.gameObject, "HomeCoin");
            row.iconTargetCurrency = Child<UISprite>(row.gameObject, "Icon");
            row.buttonExchange = Button(row.gameObject, "ButtonExchange");
            Child<UISprite>(row.buttonExchange.gameObject, "Disabled");
        }
    }

    static void GameCarousel(GameObject root)
    {
        var panel = Child<UIPanel>(root, "GameList");
        var grid = Group(panel.gameObject, "Grid");
        var games = new[] { "Pop", "Run", "Tsum" };
        // Items sit 260 apart on x: Pop at 0, Run at 260, Tsum at 520. Each carries its own
        // UIPanel and an animated Character child.
        for (int i = 0; i < games.Length; ++i)
        {
            var item = Child<MainMenuGameItemList>(grid, "Game" + games[i]);
            item.gameObject.AddComponent<UIPanel>();
            item.transform.localPosition = new Vector3(260f * i, 0f, 0f);
            Child<UISprite>(item.gameObject, "Icon");
            item.animator = Child<Animator>(item.gameObject, "Character");
            item.animator.runtimeAnimatorController = Animations("GameItem", ("Play", 1f), ("Stop", 1f));
        }
    }

    static void ShopPopup(GameObject root)
    {
        var shop = Child<MainMenuUIPopupShop>(root, "ShopPopup");
        shop.Reset();
        // Builds ShopItem1 to ShopItem3, the rows the lobby later fills in order. Each buy button
        // holds its own Price label.
        for (int i = 1; i <= 3; ++i)
        {
            var row = Child<MainMenuShopItemList>(shop.gameObject, "ShopItem" + i);
            row.buttonBuy = Button(row.gameObject, "ButtonBuy");
            row.labelPrice1 = Child<UILabel>(row.buttonBuy.gameObject, "Price");
            row.buttonBuyIcon = Button(row.gameObject, "ButtonBuyIcon");
            row.labelPrice2 = Child<UILabel>(row.buttonBuyIcon.gameObject, "Price");
            row.spriteCurrencyIcon = Child<UISprite>(row.buttonBuyIcon.gameObject, "Currency");
            row.labelItem = Child<UILabel>(row.gameObject, "Amount");
            row.spriteItemIcon = Child<UISprite>(row.gameObject, "Icon");
            row.banner1 = Group(row.gameObject, "BannerBestSeller");
            row.banner2 = Group(row.gameObject, "BannerBestPrice");
            row.bonusObj = Group(row.gameObject, "Bonus");
            row.labelBonusValue = Child<UILabel>(row.bonusObj, "Value");
            // Effect1 to Effect3 become the row's effects array, in that order.
            row.effects = Enumerable.Range(1, 3).Select(n => Group(row.gameObject, "Effect" + n)).ToArray();
        }
    }

    /// <summary>
    /// The cells' non-public fields are wired by name, since the cells fill themselves through
    /// those fields when SetData runs.
    /// </summary>
    static void Cells(GameObject root)
    {
        var bonus = Child<PxUIBonusStageLockCell>(root, "BonusStage");
        Set(bonus, "m_sprBg", bonus.gameObject.AddComponent<UISprite>());
        Set(bonus, "m_labStage", Child<UILabel>(bonus.gameObject, "Stage"));
        Set(bonus, "m_btnCell", Button(bonus.gameObject, "CellButton"));
        Set(bonus, "m_goLock", Group(bonus.gameObject, "Lock"));
        var stars = Child<UIGrid>(bonus.gameObject, "Stars");
        Set(bonus, "m_grid", stars);
        // Three star sprites go under the Stars grid. The grid and the sprite array are wired
        // separately.
        Set(bonus, "m_sprStar", Enumerable.Range(1, 3).Select(n => Child<UISprite>(stars.gameObject, "Star" + n)).ToArray());

        var cell = Child<PxUICharacterCell>(root, "CharacterCell");
        Set(cell, "m_sprBg", cell.gameObject.AddComponent<UISprite>());
        // Substring(5) drops "m_lab", so "m_labName" gets a child "Name", and likewise "Level" and
        // "Skill".
        foreach (var name in new[] { "m_labName", "m_labLevel", "m_labSkill" })
            Set(cell, name, Child<UILabel>(cell.gameObject, name.Substring(5)));
        Set(cell, "m_textCharacter", Child<UITexture>(cell.gameObject, "Character"));
        var select = Group(cell.gameObject, "Select");
        Set(cell, "m_goSelect", select);
        Set(cell, "m_labSelected", Child<UILabel>(select, "Label"));
        Set(cell, "m_goUnComplete", Group(cell.gameObject, "UnComplete"));
        var open = Group(cell.gameObject, "Open");
        Set(cell, "m_goOpen", open);
        var use = Button(open, "ButtonUse");
        Set(cell, "m_btnUse", use);
        Set(cell, "m_labUse", Child<UILabel>(use.gameObject, "Label"));
        var locked = Group(cell.gameObject, "Lock");
        Set(cell, "m_goLock", locked);
        Set(cell, "m_labLock", Child<UILabel>(locked, "Label"));
        var levelUp = Button(locked, "ButtonLevelUp");
        Set(cell, "m_btnLevelUp", levelUp);
        Set(cell, "m_labLevelUp", Child<UILabel>(levelUp.gameObject, "Label"));
        Set(cell, "m_labPrice", Child<UILabel>(levelUp.gameObject, "Price"));
        Set(cell, "m_sprPrice", Child<UISprite>(levelUp.gameObject, "PriceIcon"));
        Set(cell, "m_labComplete", Child<UILabel>(locked, "Complete"));
        var key = Group(cell.gameObject, "Key");
        Set(cell, "m_goKey", key);
        Set(cell, "m_labKeyAmount", Child<UILabel>(key, "Amount"));

        // One character prefab per id, registered under CharacterPrefabRoot + id. The lobby's
        // ch_002 render and the first-character item's "ch_001" both load from these paths.
        foreach (var id in new[] { "ch_001", "ch_002" })
        {
            var character = Prefab(id);
            character.AddComponent<Animator>().runtimeAnimatorController = Animations("Character", ("IDLE", 1f), ("GOOD", 1.2f), ("HAPPY", 1.5f));
            Resources.Register(SBPGameDataDefine.CharacterPrefabRoot + id, character);
        }
        var first = Child<PxUIFirstCharacterItem>(root, "FirstCharacter");
        Set(first, "m_effect", Group(first.gameObject, "Effect"));
        Set(first, "m_animator", Child<Animator>(first.gameObject, "Spotlight"));
        Set(first, "m_texture", Child<UITexture>(first.gameObject, "Character"));

        // The friend cell sits under a Stage3 group. The lobby finds it by the name "FriendCell".
        var friend = Child<PxUIFriendRankingCell>(Group(root, "Stage3"), "FriendCell");
        Set(friend, "_labelName", Child<UILabel>(friend.gameObject, "Name"));
        Set(friend, "_textureThumbnail", Child<UITexture>(friend.gameObject, "Photo"));
        Set(friend, "_sprRankingIcon", Child<UISprite>(friend.gameObject, "RankingIcon"));
        Set(friend, "_labelRankingNum", Child<UILabel>(friend.gameObject, "RankingNum"));

        // The popup is a prefab loaded by resource path. Only its button is built into the reward
        // box itself.
        var popup = NguiWindow("RewardBoxPopup", typeof(PxUIRewardBoxPopup), "Reward box");
        Resources.Register("Pop/Prefabs/UI/RewardBoxPopup", popup.gameObject);
        var box = Child<PxUIRewardBox>(root, "RewardBox");
        Set(box, "m_btnBox", Button(box.gameObject, "BoxButton"));
    }

    public static void MainMenu()
    {
        // The server is started before any scene object exists.
        StartHomeServer();
        var scene = Make("MainMenu");
        WindowManager(scene, true);
        var root = Make<UIRoot>("UI Root", scene.transform).gameObject;
        var bar = Child<MainMenuUIController>(root, "TopBar");
        // Replace drops "Label", so "coinLabel" wires a child named "coin" and "nicknameLabel" one
        // named "nickname".
        foreach (var name in new[] { "coinLabel", "diamondLabel", "keyLabel", "nicknameLabel" })
            Set(bar, name, Child<UILabel>(bar.gameObject, name.Replace("Label", "")));
        ExchangeCenter(root);
        GameCarousel(root);
        ShopPopup(root);
        Cells(root);
        // The lobby object is made last, after every object its Start looks up by name exists. It
        // is activated together with the UI root and the scene.
        Activate(root, Make<MainMenuLoader>("Lobby", scene.transform).gameObject, scene);
    }
}
