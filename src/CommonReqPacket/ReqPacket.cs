/*
 * Defines the request bodies as plain classes of public fields, one per call, grouped by namespace
 * into shared calls, version lookup, the account and home layer, and the Pop, Run and Tsum games.
 * Most classes derive from CommonInfo.ReqCommonInfo, so their own fields sit on top of whatever
 * that base carries. The lookup packets, NexusReqPacket.Login, RefreshToken and PushTest stand
 * alone, and the ad-view packets derive from CommonInfo.ViewAds instead. Names such as StartGame,
 * UpgradeCharacter, BuyHeart and SyncSinglePlay repeat across namespaces, so code that uses them
 * has to qualify them with the namespace. The classes hold no logic; each only holds values for a
 * serializer to write.
 */
using System;

//==========================================================
// 공통 REQUEST
//==========================================================
// 인앱 결제 할 때 사용
namespace CommonReqPacket {
    /// <summary>
    /// Pairs the shop_id with the store receipt, which is kept as one unparsed string in
    /// raw_json_receipt. It tags the purchase with the PURCHASE_TYPE and GAME_NAME enums; the game
    /// is an enum here, while most other shared requests name it with a free-form game_type string.
    /// </summary>
    [Serializable]
    public class Purchase: CommonInfo.ReqCommonInfo {
        public string shop_id;
        public CommonType.PURCHASE_TYPE purchase_type;
        public string raw_json_receipt;
        public CommonType.GAME_NAME game_name;
    }

    /// <summary>
    /// Has no fields of its own, so the type alone, together with what ReqCommonInfo carries,
    /// identifies the call; the same holds for every other empty class below.
    /// </summary>
    [Serializable]
    public class Popup: CommonInfo.ReqCommonInfo {

    }

    /// <summary>
    /// Carries a reset flag together with one list of ids to add and one to remove, so a single
    /// request can describe a whole change to the friend set.
    /// </summary>
    [Serializable]
    public class UpdateFacebookFriends: CommonInfo.ReqCommonInfo {
        public bool reset;
        public string[] add_friend_list;
        public string[] del_friend_list;
    }

    /// <summary>
    /// game_type is a plain string rather than an enum, so a misspelled value still compiles and is
    /// only caught, if at all, by whoever reads it.
    /// </summary>
    [Serializable]
    public class InviteFacebookFriends: CommonInfo.ReqCommonInfo {
        public string[] invite_facebook_id_list;
        public string game_type;
    }

    /// <summary>
    /// Sends Facebook ids with game_type and category; the matching reply answers with a
    /// facebook_id_list of its own, so the answer comes back in the same id form.
    /// </summary>
    [Serializable]
    public class FriendsPlayingThisGame: CommonInfo.ReqCommonInfo {
        public string game_type;
        public string category;
        public string[] facebook_id_list;
    }

    /// <summary>
    /// create_time is a long rather than a DateTime; the reply returns message mail and gift mail
    /// in two separate arrays.
    /// </summary>
    [Serializable]
    public class GetMail: CommonInfo.ReqCommonInfo {
        public long create_time;
        public string game_type;
    }

    /// <summary>
    /// Picks one mail by mail_uuid within a MAIL_TAB. ReceiveAllMail below drops the uuid and names
    /// only the tab, so its reply has to list the uuids it deleted.
    /// </summary>
    [Serializable]
    public class ReceiveMail: CommonInfo.ReqCommonInfo {
        public string game_type;
        public string mail_uuid;
        public CommonType.MAIL_TAB tab;
    }

    [Serializable]
    public class ReceiveAllMail: CommonInfo.ReqCommonInfo {
        public string game_type;
        public CommonType.MAIL_TAB tab;
    }

    /// <summary>
    /// TestSendMail and TestCreateMail are answered by empty replies, so any outcome comes back
    /// only through what ResCommonInfo carries.
    /// </summary>
    [Serializable]
    public class TestSendMail: CommonInfo.ReqCommonInfo {
        public string post_id;
        public long expire_time;
    }
    [Serializable]
    public class TestCreateMail : CommonInfo.ReqCommonInfo
    {
        public string game_type;
        public string reward_type;
    }

    // 라이트버전 정산
    [Serializable]
    public class LiteProductDone : CommonInfo.ReqCommonInfo
    {
        /// <summary>
        /// is_immediate is a flag name reused by CompleteQuest, OpenGlassBottle and
        /// ActionItemGacha. The reply to this call returns the updated game property, any new mail
        /// and the shared home action.
        /// </summary>
        public bool is_immediate;
        public CommonType.LITE_PRODUCT_TYPE product_type;
    }

    /// <summary>
    /// SendHeart and RequestHeart below carry the same two fields, so only the type tells the calls
    /// apart. facebook_id is an array, so one request can target several friends.
    /// </summary>
    [Serializable]
    public class SendHeart : CommonInfo.ReqCommonInfo
    {
        public string game_type;
        public string[] facebook_id;
    }

    [Serializable]
    public class RequestHeart : CommonInfo.ReqCommonInfo
    {
        public string game_type;
        public string[] facebook_id;
    }
    /// <summary>
    /// Only the code is sent; the reply returns the granted rewards as a reward_list.
    /// </summary>
    [Serializable]
    public class UseCoupon : CommonInfo.ReqCommonInfo
    {
        public string coupon_code;
    }

    /// <summary>
    /// Carries a single on/off value, enable_notification, scoped to one game_type.
    /// </summary>
    [Serializable]
    public class PushNotification : CommonInfo.ReqCommonInfo
    {
        public string game_type;
        public bool enable_notification;
    }
    
    // 플랫폼 결제
    [Serializable]
    public class GetPlatformPurchase : CommonInfo.ReqCommonInfo
    {
    }
    
    /// <summary>
    /// Sends the same CommonInfo.PlatformPurchaseInfo type that the GetPlatformPurchase reply
    /// returns, so a record read with Get has the right shape to be sent with Set.
    /// </summary>
    [Serializable]
    public class SetPlatformPurchase : CommonInfo.ReqCommonInfo
    {
        public CommonInfo.PlatformPurchaseInfo purchase; 
    }

    /// <summary>
    /// Names only a shop_id and, unlike Purchase, has no receipt; its reply uses the same
    /// reward_list shape as Purchase.
    /// </summary>
    [Serializable]
    public class DevelopPurchase : CommonInfo.ReqCommonInfo
    {
        public string shop_id; // 상품 정보
    }

    /// <summary>
    /// The reply returns two table arrays, new_shop and append_shop.
    /// </summary>
    [Serializable]
    public class CommonStoreShopData : CommonInfo.ReqCommonInfo
    {
    }
}

namespace LookupReqPacket {
    /// <summary>
    /// Does not derive from ReqCommonInfo, so it carries only these four fields. Its reply has no
    /// ResCommonInfo base either and reports status through its own error_code.
    /// </summary>
    [Serializable]
    public class Lookup {
        public string mcc;
        public string version;
        public CommonType.OS_TYPE os_type;
        public string param;
    }
    /// <summary>
    /// 번들 버전 체크 요청
    /// </summary>
    [Serializable]
    public class OldLookup {
        /// <summary>
        /// Takes the OS as free text and adds build and deviceID, where Lookup uses the OS_TYPE
        /// enum and neither of those fields.
        /// </summary>
        public string mcc;
        public string os;
        public string version;
        public string build;
        public string deviceID;
    }

    /// <summary>
    /// An empty body with no base class at all; LookupResPacket.Notify replies with a StartTime and
    /// EndTime pair.
    /// </summary>
    [Serializable]
    public class Notify {

    }
}

namespace NexusReqPacket {
    /// <summary>
    /// Stands alone without ReqCommonInfo and holds one slot per login kind next to platform_type
    /// and os_type. AddPlatform, OverwriteAccount and GetOverwriteUser repeat the same slots
    /// without guest_login_info, so adding or changing a login kind means editing all four classes.
    /// </summary>
    [Serializable]
    public class Login {
        public CommonType.PLATFORM_TYPE platform_type;
        public CommonType.OS_TYPE os_type;
        public string mcc;
        public NexusInfo.GoogleLoginInfo google_login_info;
        public NexusInfo.FacebookLoginInfo faceook_login_info;
        public NexusInfo.GameCenterLoginInfo gamecenter_login_info;
        public NexusInfo.GuestLoginInfo guest_login_info;
    }

    [Serializable]
    public class GetUser : CommonInfo.ReqCommonInfo {        
    }

    [Serializable]
    public class CreateUser: CommonInfo.ReqCommonInfo {
        public string nickname;
    }

    [Serializable]
    public class AddPlatform: CommonInfo.ReqCommonInfo {
        public CommonType.PLATFORM_TYPE platform_type;
        public NexusInfo.GoogleLoginInfo google_login_info;
        public NexusInfo.FacebookLoginInfo faceook_login_info;
        public NexusInfo.GameCenterLoginInfo gamecenter_login_info;
    }

    [Serializable]
    public class OverwriteAccount: CommonInfo.ReqCommonInfo {
        public CommonType.PLATFORM_TYPE platform_type;
        public NexusInfo.GoogleLoginInfo google_login_info;
        public NexusInfo.FacebookLoginInfo faceook_login_info;
        public NexusInfo.GameCenterLoginInfo gamecenter_login_info;
    }

    [Serializable]
    public class GetOverwriteUser: CommonInfo.ReqCommonInfo {
        public CommonType.PLATFORM_TYPE platform_type;
        public NexusInfo.GoogleLoginInfo google_login_info;
        public NexusInfo.FacebookLoginInfo faceook_login_info;
        public NexusInfo.GameCenterLoginInfo gamecenter_login_info;
    }

    /// <summary>
    /// Sends a NexusInfo.DeviceInfo object together with a separate language string.
    /// </summary>
    [Serializable]
    public class UpdateDevice: CommonInfo.ReqCommonInfo {
        public NexusInfo.DeviceInfo device;
        public string language;
    }

    /// <summary>
    /// Also has no ReqCommonInfo base; the refresh_token string is its entire body.
    /// </summary>
    [Serializable]
    public class RefreshToken {
        public string refresh_token;
    }

	[Serializable]
    public class CurrentTime: CommonInfo.ReqCommonInfo {
    }

	[Serializable]
    public class GetHomeInfo: CommonInfo.ReqCommonInfo {
    }

    /// <summary>
    /// building_uuid picks the building and action_type picks the BUILDING_ACTION_TYPE to apply to
    /// it.
    /// </summary>
    [Serializable]
    public class ActionBuilding : CommonInfo.ReqCommonInfo
    {
        public string building_uuid;
        public NexusType.BUILDING_ACTION_TYPE action_type;
        // 라이트에서 랜덤 박스에서 선물할 상품을 알려주기 위해 사용 (DR 기능만 사용)
        public string product_id;
    }

	[Serializable]
    public class ResetHome: CommonInfo.ReqCommonInfo {
    }

    /// <summary>
    /// Stands outside ReqCommonInfo and carries a push_token with the title and body text.
    /// </summary>
    [Serializable]
    public class PushTest {
        public string push_token;
        public string title;
        public string body;
    }
    
	[Serializable]
    public class GetExchange: CommonInfo.ReqCommonInfo {
    }
    
	/// <summary>
	/// Names the game with the GAME_NAME enum. The reply returns the user's exchange info and game
	/// property in one packet, so both are refreshed together.
	/// </summary>
	[Serializable]
    public class ExchangeCoin: CommonInfo.ReqCommonInfo {
        public CommonType.GAME_NAME game_name;
    }

	[Serializable]
    public class SkipTutorial: CommonInfo.ReqCommonInfo {
    }
    
	[Serializable]
    public class CompleteTutorial: CommonInfo.ReqCommonInfo {
        public string tutorial_id;
    }

    /// <summary>
    /// Keys the building by a field called uuid, whereas ActionBuilding calls the same kind of key
    /// building_uuid.
    /// </summary>
    [Serializable]
    public class DemolitionBuilding : CommonInfo.ReqCommonInfo {
        public string uuid;
    }
    
    [Serializable]
    public class StartQuest : CommonInfo.ReqCommonInfo {
    }
    
    [Serializable]
    public class CompleteQuest : CommonInfo.ReqCommonInfo {
        public bool is_immediate;
    }
    
    [Serializable]
    public class DailyReward : CommonInfo.ReqCommonInfo {
    }
    
    [Serializable]
    public class ChangeNickname : CommonInfo.ReqCommonInfo {
        public string nickname;
    }
    
    [Serializable]
    public class GetPopupStore : CommonInfo.ReqCommonInfo {
    }
    
    // 비키니 바틈
    [Serializable]
    public class GetBikiniBottom : CommonInfo.ReqCommonInfo {
    }
    
    // 게리 찾아주기
    [Serializable]
    public class SearchGary : CommonInfo.ReqCommonInfo {
    }
}

namespace PopReqPacket {
    // 게임 정보 받아오기
    [Serializable]
    public class GetGameInfo : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// Uses PopType.PLATFORM, an enum separate from the CommonType.PLATFORM_TYPE used at login.
        /// </summary>
        public PopType.PLATFORM platform;
    }

    [Serializable]
    public class CreateGame : CommonInfo.ReqCommonInfo {     
    }

    // 캐릭터 정보 받아오기
    [Serializable]
    public class GetCharacterList : CommonInfo.ReqCommonInfo {
    }

    /// <summary>
    /// CharacterGacha and ItemGacha carry identical fields: the gacha_id, a repeat-draw flag and
    /// price_type as a free string. Their ByCoupon variants replace all three fields with a single
    /// item_id.
    /// </summary>
    [Serializable]
    public class CharacterGacha : CommonInfo.ReqCommonInfo {
        public string gacha_id;
        public bool is_one_more_time;
        public string price_type;
    }

    [Serializable]
    public class CharacterGachaByCoupon : CommonInfo.ReqCommonInfo {
        public string item_id;
    }

    [Serializable]
    public class UpgradeCharacter : CommonInfo.ReqCommonInfo {
        public string character_id;
    }

    // 아이템 정보 받아오기
    [Serializable]
    public class ItemGacha : CommonInfo.ReqCommonInfo {
        public string gacha_id;
        public bool is_one_more_time;
        public string price_type;
    }

    [Serializable]
    public class ItemGachaByCoupon : CommonInfo.ReqCommonInfo {
        public string item_id;
    }

    // 게임 시작
    [Serializable]
    public class StartGame : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// Stages are named by string stage_id and boosts by an array of string ids; StartBonusGame
        /// below has the same shape.
        /// </summary>
        public string stage_id;
        public string[] boost_item_id;
    }

    // 게임 시작시 턴 사용,
    // 이어하기를 통한 턴 회복 (이어하기 횟수 증가용)
    [Serializable]
    public class ContinueGame : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// isFreeContinue is a bool here, while TsumReqPacket.ContinueGame gives the same name the
        /// type long, so the two packets cannot share code that sets it.
        /// </summary>
        public bool isFreeContinue;
        public long continue_count;
        public string stage_id;
    }

    [Serializable]
    public class PlayResult : CommonInfo.ReqCommonInfo {
        // 아이템 받기 0, 30 Tsum 획득 1
        public long play_result;
    }

    // 게임 끝
    [Serializable]
    public class EndGame : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// score, turn and time are all long; EndBonusGame repeats this exact set of fields for
        /// bonus stages.
        /// </summary>
        public string stage_id;
        public long score;
        public long turn;
        public long time;
    }

    [Serializable]
    public class BuyItem : CommonInfo.ReqCommonInfo {
        public string item_id;
    }

    [Serializable]
    public class GiftBox : CommonInfo.ReqCommonInfo {
    }

    #region 캐릭터 장착

    [Serializable]
    public class UseItem : CommonInfo.ReqCommonInfo {
        public string item_id;
    }

    [Serializable]
    public class EquipCharacter : CommonInfo.ReqCommonInfo {
        public string character_id;
    }

    #endregion

    #region 랭킹

    
    [Serializable]
    public class RankingForHomeLobby : CommonInfo.ReqCommonInfo {
    }

    /// <summary>
    /// RankingForStage and RankingForFriendStage both send only a stage_id, so only the type tells
    /// them apart.
    /// </summary>
    [Serializable]
    public class RankingForStage : CommonInfo.ReqCommonInfo {
        public string stage_id;
    }

    #endregion

    #region 튜토리얼    
    [Serializable]
    public class ResetPop : CommonInfo.ReqCommonInfo {     
    }

    #region Command - Tutorial

    [Serializable]
    public class StartTutorial : CommonInfo.ReqCommonInfo {
        public string tutorial_id; 
    }

    [Serializable]
    public class EndTutorial : CommonInfo.ReqCommonInfo {
        public string tutorial_id;
    }

    #endregion

    #endregion

    #region 별상자
    [Serializable]
    public class RewardStarBox : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// stage is a long here, while the Pop start and end calls name stages by a string
        /// stage_id.
        /// </summary>
        public long stage;
    }
    #endregion

    #region 30일 패키지

    /// <summary>
    /// These four packets have no fields, so which package or UI action is meant comes entirely
    /// from the class chosen.
    /// </summary>
    [Serializable]
    public class Purchase30dyasUi : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class Receive30dyasUi : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class PurchaseSuperUi : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class Recevie30daysProduct : CommonInfo.ReqCommonInfo {
    }

    #endregion

    [Serializable]
    public class FailedGame : CommonInfo.ReqCommonInfo {
        public string stage_id;
    }

    [Serializable]
    public class RandomFriends : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class RankingForFriendStage : CommonInfo.ReqCommonInfo {
        public string stage_id;
    }

    [Serializable]
    public class BuyCharacter : CommonInfo.ReqCommonInfo {
        public string character_id;
    }
    
    [Serializable]
    public class StartBonusGame : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// The explicit null matches the field's default, so a new instance has no stage until the
        /// caller sets one.
        /// </summary>
        public string stage_id = null;
        public string[] boost_item_id;
    }

    [Serializable]
    public class EndBonusGame : CommonInfo.ReqCommonInfo {
        public string stage_id;
        public long score;
        public long turn;
        public long time;
    }

    [Serializable]
    public class BuyHeart : CommonInfo.ReqCommonInfo {
    }
    
    /// <summary>
    /// Uploads in one request the SyncInfo totals, the tutorial states and an array of SyncList
    /// event records; PopResPacket.SyncSinglePlay replies with the whole PopInfo.Game.
    /// </summary>
    [Serializable]
    public class SyncSinglePlay : CommonInfo.ReqCommonInfo
    {
        public PopInfo.SyncInfo sync_info;
        public PopInfo.SyncTutorial[] tutorial_list;
        public PopInfo.SyncList[] sync_list;
    }
}

namespace RunReqPacket {
    [Serializable]
    public class GetRun : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class ResetRun : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class UpgradeCharacter : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// Names the character by a field called id, where PopReqPacket.UpgradeCharacter uses
        /// character_id. Its reply type is also the base of the UpgradePet, BuyCharacter and BuyPet
        /// replies.
        /// </summary>
        public string id;
    }

    [Serializable]
    public class GetCharacterList : CommonInfo.ReqCommonInfo {

    }

    [Serializable]
    public class GetPetList : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class UpgradePet : CommonInfo.ReqCommonInfo {
        public string id;
    }

    [Serializable]
    public class UpgradeMultiplier : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// level_count is a long count of levels, not an id.
        /// </summary>
        public long level_count;
    }

    #region 튜토리얼    
    [Serializable]
    public class SkipTutorial : CommonInfo.ReqCommonInfo {
    }
    
    [Serializable]
    public class CompleteTutorial: CommonInfo.ReqCommonInfo {
        public string tutorial_id; 
    }
    #endregion 튜토리얼 

    #region 본 미션 모드
    [Serializable]
    public class StartScenarioMode : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// Run stages are numbered by a long stage_num rather than a string id.
        /// </summary>
        public long stage_num; 
    }

    [Serializable]
    public class StartScenarioModeWithBoostItem : CommonInfo.ReqCommonInfo
    {
        /// <summary>
        /// Splits boosts into boost_item_id_list and free_boost_item_id_list so the two kinds
        /// travel separately; StartRankingModeWithBoostItem has only the first list.
        /// </summary>
        public long stage_num;
        public string[] boost_item_id_list;
        public string[] free_boost_item_id_list;
    }

    [Serializable]
    public class EndScenarioMode : CommonInfo.ReqCommonInfo {
        public RunInfo.EndScenarioModeResultInfo result;
    }
    #endregion

    #region 랭킹 모드
    [Serializable]
    public class StartRankingMode : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class StartRankingModeWithBoostItem : CommonInfo.ReqCommonInfo
    {
        public string[] boost_item_id_list;
    }

    [Serializable]
    public class EndRankingMode : CommonInfo.ReqCommonInfo {
        public RunInfo.EndRankingModeResultInfo result;
    }
    
    [Serializable]
    public class RankingModeRankerList : CommonInfo.ReqCommonInfo { 
        /// <summary>
        /// start_rank and end_rank are long bounds of the slice of rankers asked for.
        /// </summary>
        public long start_rank;
        public long end_rank;
    }
    #endregion

    #region 슬롯 머신
    [Serializable]
    public class UpdateSlot : CommonInfo.ReqCommonInfo {
        public RunInfo.SlotInfo slot_info;
    }
    #endregion

    #region 유리병

    /// <summary>
    /// UseGlassBottle and OpenGlassBottle both key the bottle by glass_bottle_uuid; OpenGlassBottle
    /// adds is_immediate.
    /// </summary>
    [Serializable]
    public class UseGlassBottle : CommonInfo.ReqCommonInfo {
        public string glass_bottle_uuid;
    }

    [Serializable]
    public class OpenGlassBottle : CommonInfo.ReqCommonInfo {
        public bool is_immediate;
        public string glass_bottle_uuid;
    }

    [Serializable]
    public class BuyGlassBottle : CommonInfo.ReqCommonInfo {
    }

    #endregion

    #region Save 기능들

    /// <summary>
    /// Derives from CommonInfo.ViewAds, like the ad packets further down, and adds a
    /// continue_count.
    /// </summary>
    [Serializable]
    public class ViewRunSaveMe : CommonInfo.ViewAds {
        public long continue_count;
    }
    
    [Serializable]
    public class BuyItem : CommonInfo.ReqCommonInfo {
        public string item_id;
    }
    
    #endregion

    #region 바틈

    [Serializable]
    public class ActionItemGacha : CommonInfo.ReqCommonInfo {
        public string gacha_id;
        public bool is_immediate;
    }
    #endregion   
    #region 캐릭터 샵
    [Serializable]
    public class GetCharacterShop : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class RefreshCharacterShop : CommonInfo.ReqCommonInfo
    {
    }

    [Serializable]
    public class BuyCharacter : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// id defaults to null and count to zero, so an instance whose fields are never set sends
        /// null and 0; BuyPet has the same pair.
        /// </summary>
        public string id = null;
        public long count;
    }

    [Serializable]
    public class BuyPet : CommonInfo.ReqCommonInfo {
        public string id = null;
        public long count;
    }

    [Serializable]
    public class BuyHamburger : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// BuyHamburger and BuyHeart send only an id, with no count.
        /// </summary>
        public string id = null;
    }


    [Serializable]
    public class BuyHeart : CommonInfo.ReqCommonInfo {
        public string id = null;
    }
    #endregion

    #region 캐릭터 동기화 팝업

    [Serializable]
    public class CloseMigrationPopup : CommonInfo.ReqCommonInfo {
    }

    #endregion   
    #region 본 미션 릴레이 모드
    [Serializable]
    public class RelayScenarioMode : CommonInfo.ReqCommonInfo {

        public string id = null;

    }

    #endregion

    #region 광고
    // 유리병
    [Serializable]
    public class ViewAdsGlassBottle : CommonInfo.ViewAds {
        public string glass_bottle_uuid;
    }

    // 하트
    [Serializable]
    public class ViewAdsHeart : CommonInfo.ViewAds {
    }

    // 본 미션 모드 릴레이
    [Serializable]
    public class ViewAdsRelayScenarioMode : CommonInfo.ViewAds {
        /// <summary>
        /// relay_count is a long count carried on top of the ViewAds base.
        /// </summary>
        public long relay_count;
    }
    #endregion

    #region 하트

    [Serializable]
    public class GetHeart : CommonInfo.ReqCommonInfo
    {
    }
    #endregion

    #region 이벤트 샵
    [Serializable]
    public class GetEventShop : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class GetRankingEvent : CommonInfo.ReqCommonInfo {
    }
    #endregion
    
    [Serializable]
    public class SyncSinglePlay : CommonInfo.ReqCommonInfo
    {
        /// <summary>
        /// Follows PopReqPacket.SyncSinglePlay but uses RunInfo types and has no tutorial list.
        /// </summary>
        public RunInfo.SyncInfo sync_info; 
        public RunInfo.SyncList[] sync_list; 
    }
}

namespace TsumReqPacket {
    [Serializable]
    public class GetGame : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class StartGame : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// Tsum uses long ids for stage_id and boost_items, unlike the string ids used in Pop.
        /// </summary>
        public long stage_id;
        public long[] boost_items;

    }

    [Serializable]
    public class EndGame : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// Reports the finished game as separate long counters next to the score, plus the
        /// TsumInfo.BlockInfo array in blocks.
        /// </summary>
        public long stage_id;
        public long score;                
        public long chain_count;
        public long combo_count;
        public long recevie_coin_count;
        public long clear_tsum_count;
        public TsumInfo.BlockInfo[] blocks;
        public long skill_count;
        public long fever_count;
    }

    [Serializable]
    public class ContinueGame : CommonInfo.ReqCommonInfo {
        public long isFreeContinue;
    }

    [Serializable]
    public class ChangeEquipCharacter : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// character_id is a long here, while Pop and Run name characters by string.
        /// </summary>
        public long character_id;        
    }
    
    [Serializable]
    public class UseLevelupCoupon : CommonInfo.ReqCommonInfo {
    } 
    
    [Serializable]
    public class UseSKillLevelupCoupon : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class GetMission : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class MissionClear : CommonInfo.ReqCommonInfo {
        public long quest_id;
    }

    [Serializable]
    public class Rank : CommonInfo.ReqCommonInfo {
    }

    [Serializable]
    public class Gacha : CommonInfo.ReqCommonInfo {
        public long gacha_id;
    }
    
    [Serializable]
    public class BuyShop : CommonInfo.ReqCommonInfo {
        public long product_id;
    }
    
    [Serializable]
    public class AdsRecevieCoin : CommonInfo.ReqCommonInfo {
    }
    
    [Serializable]
    public class SendHeart : CommonInfo.ReqCommonInfo {
        /// <summary>
        /// Unlike CommonReqPacket.SendHeart it has no game_type, only the facebook_id array.
        /// </summary>
        public string[] facebook_id;
    }

}
