namespace CommonType
{
    /// <summary>
    /// Explicit values; all (4) is a member of its own, not a bit mask over the others.
    /// </summary>
    public enum OS_TYPE : int
    {
        none = 0,
        ios = 1,
        android = 2,
        pc = 3,
        all = 4,
    }

    /// <summary>
    /// max is implicit and equals 5, one past the last product.
    /// </summary>
    public enum LITE_PRODUCT_TYPE : int
    {
        none = 0,
        coin = 1,
        sponge_house_home = 2,
        patrick_house_home = 3,
        squid_house_home = 4,
        max
    }

    /// <summary>
    /// max is implicit and equals 3.
    /// </summary>
    public enum COUPON_TYPE : int
    {
        none = 0,
        unique = 1,
        share = 2,
        max
    }

    /// <summary>
    /// Values 0 to 51 follow declaration order without gaps, so a new reason takes 52 onward.
    /// </summary>
    public enum REWARD_REASON_FOR_SERVER : int
    {
        none = 0,
        home_attendance = 1, //! ホーム 出席
        purchase = 2, //! ホーム ショップ購入
        event_gift_box = 3, //! ホーム イベント アクションボーナス獲得
        pop_stage_clear = 4, //! POP ステージクリア
        pop_mission = 5, //! POP ステージクリアミッション
        pop_continue_game = 6, //! POP 復活する
        pop_tutorial = 7, //! POP チュートリアル
        pop_character_gacha = 8, //! POP キャラクター ガチャ
        pop_character_gacha_by_coupon = 9, //! POP クーポンでキャラクターガチャ
        pop_item_gacha = 10, //! POP アイテム ガチャ
        pop_item_gacha_by_coupon = 11, //! POP クーポンでアイテムガチャ
        pop_buy_item = 12, //! POP アイテム 購入
        pop_gift_box = 13, //! POP ステージ毎のギフトボックス（赤いギフトボックス）
        pop_treasure_box = 14, //! POP ステージ毎の宝箱
        run_mission = 15, //! RUN ミッション
        run_buy_character = 16, //! RUN キャラクター 購入
        run_tutorial = 17, //! RUN チュートリアルボーナス
        run_glass_bottle = 18, //! RUN ガラス瓶開封
        run_free_item_gacha = 19, //! RUN 無料アイテムガチャ
        run_item_gacha = 20, //! RUN アイテムガチャ
        run_character_shop = 21, //! RUN キャラクター ショップ
        run_relay = 22, //! RUN リレー
        run_refresh_character = 23, //! RUN character refresh
        run_buy_hamburger = 24, //! RUN ハンバーグ 購入
        run_buy_heart = 25, //! RUN ハート 購入
        run_level_up = 26, //! RUN 住人のレッベルアップ
        run_ranking_mode_end = 27, //! RUN ランキングモード 終了
        run_scenario_mode_end = 28, //! RUN シナリオモード 終了
        run_upgrade_character = 29, //! RUN キャラクター 進化
        run_upgrade_pet = 30, //! RUN ペット 進化
        run_buy_pet = 31, //! RUN ペット 購入
        home_product_character = 32, //! ホーム キャラクター生産 (立て看板 || ’無料’ボタン)
        home_product_immediate_character = 33, //! ホーム キャラクター生産 (’即時出現’ボタン)
        home_corebox_gacha = 34, //! ホーム コアボックスガチャ
        home_tutorial = 35, //! ホーム チュートリアル
        home_buy_building = 36, //! ホーム 建物購入
        home_product_coin = 37, //! ホーム コイン生産
        home_quest = 38, //! ホーム クエスト
        pop_upgrade_character = 39, //! POP キャラクター 進化
        coupon = 40, //! クーポン
        create_user = 41,
        run_ranking = 42,
        home_daily_reward = 43,
        change_nickname = 44,
        home_search_gary = 45,
        pop_bonus_stage_clear = 46, //! POP ボーナスステージクリア
        tsum_quest = 47,    //! TSUM クエスト
        tsum = 48,    //! TSUM
        tsum_social_rank = 49,    //! TSUMソーシャルランキング
        tsum_world_rank = 50, //! ｔTSOMワールドランキング
        tsum_ads = 51, //! TSUM 広告
    }

    /// <summary>
    /// Value 8 is unused; max is implicit, so it equals 22, one past tsum_character.
    /// </summary>
    public enum REWARD_TYPE : int
    {
        none = 0,
        free_diamond = 1, //! ストーリー fee_diamond
        coin = 2, //! ストーリー coin
        pop_coin = 3, //! pop コイン
        pop_heart = 4, //! pop ハート
        pop_character = 5, //! character (POP, Beat)
        pop_item = 6, //! item (POP, Beat)
        home_building = 7, //! HomeBuilding
        run_hamburger = 9, //! RunHamburger
        run_glassbottle = 10, //! RunGlassBottle
        run_character = 11, //! RunCharacter
        run_pet = 12,
        run_item = 13, //! RunItem
        run_item_gacha = 14, //! RunItemGacha
        run_heart = 15,
        run_gacha = 16, //! RunGacha
        cash_diamond = 17, //! ストーリー cash_diamond
        key = 18, //! Key (Home)
        tsum_coin = 19, //! tsum_コイン
        tsum_heart = 20, //! tsum_ハート
        tsum_character = 21, //! tsum_キャラクター
        max,
    }

    /// <summary>
    /// Every code has an explicit value, and source order does not follow it: 171 to 182 are spread
    /// across groups. Values 0 through 182 are all used, so a new code takes 183.
    /// </summary>
    public enum ERROR_CODE : int
    {
        ok = 0, //! 成功

        internal_server = 1, //! サーバー更新中(内部エラー)
        failed_db = 2, //! DB_処理に失敗しました
        not_find_account = 3, //! 見つからないアカウント
        not_find_exchange = 4, //! 見つからない交換アイテム
        not_find_user = 5, //! 見つからない住人
        not_find_created_game = 6, //! 作られたゲームを見つけません。
        not_find_user_property = 7, //! 見つからないアカウント情報
        not_find_purchase = 8, //! 見つからない課金情報
        not_find_user_game_property = 9, //! 見つからないゲーム情報
        not_find_home = 10, //! 見つからないホーム
        not_find_pop = 11, //! 見つからないPOP
        not_find_tsum = 12, //! 見つからないTSUM
        not_find_tsum_character = 13, //! 見つからないTsumTsumキャラクター
        not_find_tsum_item = 14, //! 見つからないTsumTsumアイテム
        not_find_tsum_quest = 15, //! 見つからないTsumTsumクエスト
        not_find_tsum_mission = 16, //! 見つからないTsumTsumミッション
        not_find_home_property = 17, //! 見つからないホーム情報
        not_find_character = 18, //! 見つからないキャラクター
        not_find_pet = 19, //! 見つからないPET
        not_find_lite_home = 20, //! 見つからないライトホーム
        not_find_character_card = 21, //! 見つからないキャラクターカード
        not_find_character_shop = 22, //! 見つからないキャラクターショップ
        not_find_building = 23, //! 見つからないビルディング
        not_find_corebox_gacha = 24, //! 見つからないコアボックスガチャ
        not_find_item = 25, //! 見つからないアイテム
        not_find_obstacle = 26, //! 見つからない障害物
        not_find_cenario_mode = 27, //! 見つからないシナリオモード
        not_find_slot = 28, //! 見つからないスロットデータ
        not_find_glass_bottle = 29, //! 見つからないグラスボトル
        not_find_ranking_mode = 30, //! 見つからないランキングモード
        not_find_gift_box = 31, //! 見つからないギフトボックス
        not_find_event_time = 32, //! 見つからないイベント時間
        not_find_mission = 33, //! 見つからないミッション
        not_find_user_event = 34, //! 見つからないイベント情報
        not_find_run = 35, //! 見つからないRUN
        not_find_tutorial = 36, //! 見つからないチュートリアル
        not_find_boost_item = 37, //! 見つからないブースト・アイテム
        not_find_facebook_friends = 38, //! 見つからないfacebook友達
        not_find_owner_info = 39, //! 見つからないオーナー情報
        not_find_home_data = 40, //! 見つからないホームデータ
        not_find_shop_data = 41, //! 見つからないショップデータ
        not_find_corebox_gacha_data = 42, //! 見つからないコアボックスデータ
        not_find_shop_reward_data = 43, //! 見つからないショップ報酬データ
        not_find_character_action_data = 44, //! 見つからないキャラクターアクションデータ
        not_find_character_gacha_data = 45, //! 見つからないキャラクターガチャデータ
        not_find_character_data = 46, //! 見つからないキャラクターデータ
        not_find_equip_character_data = 47,
        not_find_character_shop_data = 48, //! 見つからないキャラクターショップデータ
        not_find_level_data = 49, //! 見つからないレベルデータ
        not_find_building_data = 50, //! 見つからないビルディングデータ
        not_find_product_data = 51, //! 見つからない生産物データ
        not_find_obstacle_data = 52, //! 見つからない障害物データ
        not_find_character_card_data = 53, //! 見つからないキャラクターカードデータ
        not_find_attendance_data = 54, //! 見つからない勤務データ
        not_find_relay_data = 55, //! 見つからないリレーデータ
        not_find_mission_data = 56, //! 見つからないミッションデータ
        not_find_level_cost_data = 57, //! 見つからないレベルコストデータ
        not_find_pop_data = 58, //! 見つからないPOPデータ
        not_find_character_upgrade_data = 59, //! 見つからないキャラクター進化データ
        not_find_item_data = 60, //! 見つからないアイテムデータ
        not_find_gacha_data = 61, //! 見つからないガチャデータ
        not_find_gacha_reward_data = 62, //! 見つからないガチャ報酬データ
        not_find_continue_shop_data = 63, //! 見つからない継続ゲームショップデータ
        not_find_hamburger_shop_data = 64, //! 見つからないハンバーグショップデータ
        not_find_heart_shop_data = 65, //! 見つからないハートショップデータ
        not_find_glass_bottle_data = 66, //! 見つからないグラスボトルデータ
        not_find_pet_data = 67, //! 見つからないペットデータ
        not_find_stage = 68, //! 見つからないステージ
        not_find_ads_data = 69, //! 見つからない広告データ
        not_find_tutorial_data = 70, //! 見つからないチュートリアルデータ
        not_find_sync_game_type = 71, //! 見つからないゲーム種類同期
        not_find_sync_turotial_state = 72, //! 見つからないチュートリアル状態同期
        not_find_tsum_start_block = 73, //! 見つからないTsumTsumに落ちるブロック情報

        not_enough_diamond = 74, //! ダイアモンド不足
        not_enough_coin = 75, //! コイン不足
        not_enough_population = 76, //! 人口不足
        not_enough_character_level = 77, //! キャラクターレベル不足
        not_enough_player_level = 78, //! プレイヤーレベル不足
        not_enough_character_energy = 79, //! キャラクター体力不足
        not_enough_obstacle_clean_time = 80, //! 障害物を出すための時間不足
        not_enough_core_gacha_time = 81, //! コアボックスガチャ大当たりクールタイム不足
        not_enough_gacha_character_time = 82, //! ガチャキャラクター買い物クールタイム不足
        not_enough_lite_home_product_expire_time = 83, //! ライトホーム生産物有効時間不足
        not_enough_hamburger = 84, //! ハンバーガー不足
        not_enough_character_count = 85, //! キャラクター数不足（POPランキングモード）
        not_enough_item = 86, //! アイテム不足
        not_enough_action_point = 87, //! TSumTsumアクションポイント不足
        not_enough_pop_coin = 88, //! POPコイン不足
        not_enough_currency = 89, //! 通貨種類不足
        not_enough_character_compose = 90, //! キャラクター合成不足
        not_enough_game_coin = 91, //! ゲームコイン不足
        not_enough_glass_bottle_expire_time = 92, //! ガラス瓶有効時間不足
        not_enough_quest_count = 93, //! クエスト数不足
        not_enough_chracter_group_count = 94, //! キャラクター団数不足
        /// <summary>
        /// Out of numeric order; the codes after 94 continue with the invalid group below.
        /// </summary>
        not_enough_home_key = 173, //! ホームキー不足
        not_enough_daily_reward_time = 174, //! デイリー報酬時間不足
        not_enough_search_gary_time = 178, //! ゲイリー探しのクールタイム不足

        invalid_change_building_state = 95, //! 不正なビルディング変更の状態
        invalid_action_building_state = 96, //! 不正なビルディングアクションの状態
        invalid_google_receipt = 97, //! 不正なアンドロイド課金証明
        invalid_iod_receipt = 98, //! 不正なアイフォン課金証明
        invalid_param = 99, //! 不正なパラメータ
        invalid_facebook_id = 100, //! 不正なfacebook-ID
        invalid_table_data = 101, //! 不正なテーブルデータ
        invalid_packet_sequence_number = 102, //! 不正なPacket順番ナンバー
        invalid_game_type = 103, //! 不正なゲーム種類
        invalid_mail = 104, //! 不正な手紙
        invalid_google_player_id = 105, //! 不正な友達PlayerID
        invalid_rank_info = 106, //! 不正なランク情報
        invalid_action_character_state = 107, //! 不正なキャラクター生産状態
        invalid_action_expire_time = 108, //! 不正な生産物有効時間
        invalid_reward_type = 109, //! 見つからない報酬種類
        invalid_price_type = 110, //! 不正な価格の種類
        invalid_currency_type = 111, //! 不正な通貨種類
        invalid_gacha_type = 112, //! 不正なガチャ種類
        invalid_table_type = 113, //! 不正なテーブル種類
        invalid_password = 114, //! 不正なパスワード
        invalid_app_version = 115, //! 不正なアプリケーションバージョン
        invalid_stage_id = 116, //! 不正なステージ
        invalid_pop_area = 117, //! 不正なPOP地域
        invalid_expire_coupon = 118, //! 有効時間が過ぎたクーポン
        invalid_exchange_time = 119, //! 不正交換時間
        invalid_gacha_character_open_time = 120, //! 不正なガチャキャラクター_オープン時間
        invalid_tutorial_state = 121, //! 不正なチュートリアル状態
        invalid_glass_bottle_grade = 122,
        invalid_overwrite_user = 123, //! 不正なユーザー覆い被せ
        /// <summary>
        /// 171 and 172 follow 170, which is declared near the end of the enum.
        /// </summary>
        invalid_quest_state = 171,  //! 不正なクエスト状態
        invalid_quest_expire_time = 172, //! 不正な生産物有効時間

        failed_facebook_auth = 124, //! フェイスブック認証失敗
        failed_google_auth = 125, //! グーグルプラス認証失敗
        failed_game_center_auth = 126, //! ゲームセンター認証失敗
        failed_auth = 127, //! 認証に失敗しました
        failed_push = 128, //! テオを書いていることに失敗しました。
        failed_get_google_access_token = 129, //! Googleのアクセストークンの取得に失敗しました。
        failed_mission_update = 130, //! ミッション同期に失敗しました。

        max_heart = 131, //! ハート最大所持
        max_item_stack = 132, //! アイテム最大スタック
        max_character_stack = 133, //! キャラクター最大スタック
        max_character_level = 134, //! キャラクター最大レッベル
        max_open_gift_box = 135, //! ギフトボックス最大オープン
        max_has_same_building = 136, //! すでに持っている建物
        max_has_facility_building = 137, //! わくに配置できる建物は1戸建で
        max_character_card = 138, //! すでに持っているキャラクターカード
        max_useable_coupon = 139, //! 使用限度回数が超えたクーポン
        max_buy_gacha_character_count = 140, //! 購入可能数を超えるガチャキャラクター
        max_glass_bottle = 141, //! ガラス瓶最大所持
        max_buy_pet_count = 142, //! 購入限度回数を超えたペット
        max_buy_count_popup_store = 143, //! POP ストアの購入可能数を超えている
        max_play_mission = 144, //! ミッションプレイ最大所持

        already_actioning_character = 145, //! 生産中のキャラクター
        already_use_receipt = 146, //! 使用したレシート
        already_ranking_mode_group = 147, //! ランキングモードにグルーピングされているキャラクター
        already_use_coupon = 148, //! 使用したクーポン
        already_corebox_gacha = 149, //! コアボックスガチャ
        already_doing_tutorial = 150, //! チュートリアル進行中
        already_created_user = 151, //! 作成されたユーザー
        already_exsist_platform_account = 152, //! プラットフォームアカウント存在
        already_character = 153, //! すでに持っているキャラクター
        already_item = 154, //! すでに持っているアイテム
        already_using_glass_bottle = 155, //! 使用中のガラス瓶
        already_exchange = 156, //! 交換済アイテム
        already_exist_nickname = 157, //! 存在中の住人ニックネーム

        not_facility_building = 158, //! 配置可能ではない建物
        not_start_clean_obstacle = 159, //! 不正な障害物消去
        not_doing_mission = 160, //! 進行中ではないミッション
        not_complete_mission = 161, //! 完了ではないミッション
        not_buy_condition = 162, //! 購入可能値の条件に合わない
        not_select_ranking_mode_group = 163, //! 選択されていないランキングモードのキャラクターグルーピング
        not_already_doing_tutorial = 164, //! 進行中ではないチュートリアル
        not_destory_building = 165, //! 撤去できない建物

        mismatch_character_grade = 166, //! キャラクターランクの間違い

        lock_build_user_level = 167, //! 建物を作るのに必要なプレイヤーレベル
        /// <summary>
        /// Values 168 to 182 below are declared in no numeric order.
        /// </summary>
        not_find_quest = 168, //! クエストが見つからない
        not_find_quest_data = 169, //! 見つからないクエストデータ
        not_find_daily_reward_data = 170, //! 見つからないデイリー報酬データ
        not_find_device = 175, //! 見つからないデバイス
        not_find_stage_data = 176, // !!見つからないステージデータ
        not_find_bonus_stage = 179,     //! 見つからないボーナスステージ
        max_continue_count = 181,
        no_more_character = 182,    //! 似ているキャラクター全員解禁
        not_available_ad_reward = 180, //! 広告報酬が利用不能

        has_ban_char_nickname = 177 // もし禁止されたキャラクターニックネームが含まれた場合
    }

    /// <summary>
    /// none is 0, so LEVEL starts at 1 and MAX is 7.
    /// </summary>
    public enum POPUP_OUTPUT_CONDITION : int
    {
        none = 0,
        LEVEL, //! レベル
        PLAY_COUNT, //! プレイ回数
        TUTORIAL_END, //! チュートリアル終了
        INTO_CHRACTER_WINDOW, //! キャラクターウィンドウに入場（強化/合成/進化）
        INTO_PET_WINDOW, //! ペットウィンドウに入場（強化/合成/進化）
        RANKING_DOWN, //! ランキングダウン
        MAX,
    }

    /// <summary>
    /// LOGIN to PET are 1 to 9, and MAX is 10.
    /// </summary>
    public enum POPUP_OUTPUT_LOCATION : int
    {
        none = 0,
        LOGIN, //! ログイン
        STATION, //! ステーション
        LOBBY, //! ロビー
        SHOP, //! ショップ
        GLASS_BOTTLE, //! ガラス瓶
        RANKING, //! ランキング
        GAME_RESULT, //! ゲーム結果
        CHARACTER, //! キャラクター
        PET, //! ペット
        MAX,
    }


    /// <summary>
    /// Entries take 1 to 15 implicitly and all is pinned at 16, one past korean. A new language
    /// placed after korean would also be 16, duplicating all.
    /// </summary>
    public enum POPUP_LANGUAGE : int
    {
        none = 0,
        chinese_stagnation, //! （chinese_tradition 繁体字）
        chinese_simplified, //! （chinese 簡体字）
        indonesian, //! インドネシア語
        japanese, //! 日本語
        thai, //! タイ語
        turkish, //! トルコ語
        italian, //! イタリア語
        spanish, //! スペイン語
        spanish_castilian, //! カスティラ語（スペイン語）
        german, //! ドイツ語
        russian, //! ロシア語
        french, //! フランス語
        portuguese, //! ポルトガル語
        english, //! 英語
        korean, //! 韓国語
        all = 16,
    }

    /// <summary>
    /// LOGIN to PET share names and values 1 to 9 with POPUP_OUTPUT_LOCATION; IMMEDIATELY_BUY is 10
    /// and MAX is 11. Reorder both enums together or the matching numbers diverge.
    /// </summary>
    public enum POPUP_LINK : int
    {
        none = 0,
        LOGIN,
        STATION,
        LOBBY,
        SHOP,
        GLASS_BOTTLE,
        RANKING,
        GAME_RESULT,
        CHARACTER,
        PET,
        IMMEDIATELY_BUY, //! ハンバーガー即時購入
        MAX
    }

    /// <summary>
    /// pc is 0 and there is no none entry, so an unset platform reads as pc. unknown is 5 and max
    /// is 6.
    /// </summary>
    public enum PLATFORM_TYPE : int
    {
        pc = 0,
        guest = 1,
        google_plus = 2,
        game_center = 3,
        facebook = 4,
        unknown = 5,
        max
    }

    /// <summary>
    /// Currency numbers differ from REWARD_TYPE: free_diamond is 5 here but 1 there, and
    /// cash_diamond is 6 here versus 17 there. A cast between the two enums does not map
    /// currencies.
    /// </summary>
    public enum PRICE_TYPE : int
    {
        none = 0,
        diamond, //! ソフトランゲージダイアモンド
        coin, //! ハードランゲージコイン
        pop_coin, //! POPコイン
        run_hamburger, //! ハンバーガー
        free_diamond, //! 無料ダイアモンド
        cash_diamond, //! 現金ダイアモンド
        tsum_coin,  //! ツムツムコイン
        max,
    }

    /// <summary>
    /// android is 0, so an unset purchase type reads as android; game_currency is 2.
    /// </summary>
    public enum PURCHASE_TYPE : int
    {
        android = 0,
        ios,
        game_currency, //! ゲーム通貨販売処理
        max,
    }

    /// <summary>
    /// Values 3 to 9 are unused; all is 10.
    /// </summary>
    public enum MAIL_TAB : int
    {
        none = 0,
        message = 1,
        gift = 2,
        all = 10,
    }

    /// <summary>
    /// normal is 1 and gift is 4; max is 5.
    /// </summary>
    public enum MAIL_TYPE : int
    {
        none = 0,
        normal, //! 一般的な通知
        heart, //! ハート贈り物
        heart_ask, //! ハート要求（Runアプリケーションのみ使用）
        gift, //! 贈り物
        max
    }

    /// <summary>
    /// Starts at none = 0, so home is 1; NexusGameType numbers home as 0.
    /// </summary>
    public enum GAME_NAME : int
    {
        none = 0,
        home = 1, //! ホーム
        run = 2, //! Run
        pop = 3, //! Pop
        bikini_bottom = 4, //! Bikini Bottom
        tsum = 5, //! Tsum_tsum
        max
    }

    /// <summary>
    /// Same name as NexusType.TUTORIAL_STATE but with different members and values; with both
    /// namespaces imported, the bare name is ambiguous and will not compile.
    /// </summary>
    public enum TUTORIAL_STATE : int
    {
        none = 0,
        start, //! 始める
        end, //! 終わらせる
    }

    /// <summary>
    /// complete is 2 here but 1 in RunType.MISSION_STATE, which has no none entry.
    /// </summary>
    public enum MISSION_STATE : int
    {
        none = 0,
        proceeding, //! 進行
        complete, //! 完料
        reward_complete, //! 報酬受ける
        max
    }
}
