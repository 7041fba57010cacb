/*
 * Defines the reply bodies that match the requests, again one class of public fields per call,
 * grouped by the same namespaces. Most derive from CommonInfo.ResCommonInfo, so shared reply
 * fields come from that base, and classes with no fields of their own rely on it entirely. The
 * lookup replies have no base. Several replies return rewards as arrays of
 * CommonInfo.RewardCommonInfo, and the Run replies for pets and purchases reuse UpgradeCharacter
 * by inheritance.
 */
using System;

//==========================================================
// 공통 RESPONSE
//==========================================================
namespace CommonResPacket
{
    // 인앱 결제
    [Serializable]
    public class Purchase : CommonInfo.ResCommonInfo {
        /// <summary>
        /// Purchase, ReceiveMail, ReceiveAllMail, UseCoupon and DevelopPurchase all return this
        /// same reward_list type, so reward handling can be shared across them.
        /// </summary>
        public CommonInfo.RewardCommonInfo[] reward_list;
    }

    [Serializable]
    public class Popup : CommonInfo.ResCommonInfo {
        public CommonInfo.PopupInfo[] popup_list;
    }

    [Serializable]
    public class UpdateFacebookFriends: CommonInfo.ResCommonInfo {
    }

    [Serializable]
    public class InviteFacebookFriends: CommonInfo.ResCommonInfo {
    }

    [Serializable]
    public class FriendsPlayingThisGame: CommonInfo.ResCommonInfo {
        public string[] facebook_id_list;
    }

    [Serializable]
    public class GetMail: CommonInfo.ResCommonInfo {
        /// <summary>
        /// Both arrays use the same MailInfo type; only the field tells message mail from gift
        /// mail.
        /// </summary>
        public CommonInfo.MailInfo[] message_mail_list;
        public CommonInfo.MailInfo[] gift_mail_list;
    }

    // 우편물 받았을 때 지급 되는 보상
    [Serializable]
    public class ReceiveMail: CommonInfo.ResCommonInfo {
        // 메일 받은 이후 유저의 재화량
        public CommonInfo.RewardCommonInfo[] reward_list;
    }

    [Serializable]
    public class ReceiveAllMail : CommonInfo.ResCommonInfo
    {
        public CommonInfo.RewardCommonInfo[] reward_list;
        /// <summary>
        /// Returns a list of mail uuids next to the rewards, because the request named only a tab
        /// and not individual mails.
        /// </summary>
        public string[] delete_mail_uuid;
    }
    [Serializable]
    public class TestSendMail : CommonInfo.ResCommonInfo
    {
    }
    [Serializable]
    public class TestCreateMail : CommonInfo.ResCommonInfo
    {
    }

    // 라이트버전 정산
    [Serializable]
    public class LiteProductDone : CommonInfo.ResCommonInfo {
        // NexusResPacket.GetUser 참조
        public NexusInfo.UserGamePropertyInfo user_game_property;
        // 새로 온 메일 목록
        public CommonInfo.MailInfo[] mail_list;
        // 미니홈 유저 공유 액션
        public CommonInfo.LiteHomeActionInfo lite_home_action;
    }

    [Serializable]
    public class SendHeart : CommonInfo.ResCommonInfo
    {

    }
    [Serializable]
    public class RequestHeart : CommonInfo.ResCommonInfo
    {

    }

    [Serializable]
    public class UseCoupon : CommonInfo.ResCommonInfo
    {
        public CommonInfo.RewardCommonInfo[] reward_list;
    }

    [Serializable]
    public class PushNotification : CommonInfo.ResCommonInfo { }
    
    // 플랫폼 결제
    [Serializable]
    public class GetPlatformPurchase : CommonInfo.ResCommonInfo {
        public CommonInfo.PlatformPurchaseInfo purchase;
    }

    [Serializable]
    public class SetPlatformPurchase : CommonInfo.ResCommonInfo
    {
        
    }
    
    [Serializable]
    public class DevelopPurchase : CommonInfo.ResCommonInfo {
        public CommonInfo.RewardCommonInfo[] reward_list;
    }

    [Serializable]
    public class CommonStoreShopData : CommonInfo.ResCommonInfo
    {
        public CommonInfo.CommonStoreShopTable[] new_shop;
        public CommonInfo.CommonAppendShopTable[] append_shop;
    }
}

namespace LookupResPacket
{
    [Serializable]
    public class Lookup
    {
        /// <summary>
        /// Without a ResCommonInfo base, error_code is this reply's own status field.
        /// </summary>
        public CommonType.ERROR_CODE error_code;
        // 번들 Notice Inspection 정보
        public bool is_inspect;
        public bool is_home_hotdeal;
        public bool is_bonusstage_contents;
        public bool is_custom_bgm;
        public bool should_update;
        
        public string address;
        public string inspect_comment;
        
        // PC 사용자 로비 진입 가능 여부 on/off 
        public bool is_link_enable;
    }

    [Serializable]
    public class OldLookup
    {
        /// <summary>
        /// The field names are PascalCase here, as in Notify below, while most packets use
        /// snake_case; BundleVersion is a long.
        /// </summary>
        public bool IsInspect;
        public bool IsUpdate;
        public long BundleVersion;
        public string Value;
    }

    [Serializable]
    public class Notify
    {
        /// <summary>
        /// StartTime and EndTime are long values, not DateTime.
        /// </summary>
        public long StartTime;
        public long EndTime;
    }
}

namespace NexusResPacket
{
    [Serializable]
    public class Login : CommonInfo.ResCommonInfo
    {
        public NexusInfo.LoginResultInfo result_info;
    }

    [Serializable]
    public class GetUser : CommonInfo.ResCommonInfo
    {
        /// <summary>
        /// Returns account, user property and game property objects in one reply;
        /// CommonResPacket.LiteProductDone and ExchangeCoin return the same UserGamePropertyInfo
        /// type.
        /// </summary>
        public NexusInfo.AccountInfo account;
        public NexusInfo.UserPropertyInfo user_property;
        public NexusInfo.UserGamePropertyInfo user_game_property;
        public CommonInfo.LiteHomeActionInfo lite_home_action;
        public CommonInfo.CreatedGameInfo created_game;
        // 일일 횟수 초기화 시간 정보
        public CommonInfo.NextInitTimeInfo next_init_time;
        // 푸쉬 알림 정보
        public CommonInfo.PushNotification push_notification;

    }

    [Serializable]
    public class CurrentTime : CommonInfo.ResCommonInfo
    {
        /// <summary>
        /// The server time comes back as a long number named as UTC.
        /// </summary>
        public long server_utc_time;
    }

    [Serializable]
    public class GetHomeInfo : CommonInfo.ResCommonInfo
    {
        public NexusInfo.GameInfo game_info;
    }

    /// <summary>
    /// The exchange offers (game coins paid, home coins got) and the user's game coins.
    /// </summary>
    [Serializable]
    public class GetExchange : CommonInfo.ResCommonInfo
    {
        public NexusInfo.ExchangeInfo[] exchange_info;
        public NexusInfo.UserExchangeInfo[] user_exchange_info;
    }

    [Serializable]
    public class ExchangeCoin : CommonInfo.ResCommonInfo
    {
        public NexusInfo.UserExchangeInfo[] user_exchange_info;
        public NexusInfo.UserGamePropertyInfo user_game_property;
    }
}

namespace PopResPacket
{
    [Serializable]
    public class GetGameInfo : CommonInfo.ResCommonInfo
    {
        /// <summary>
        /// GetGameInfo and SyncSinglePlay both return the whole PopInfo.Game, so either reply can
        /// replace the client's Pop game state.
        /// </summary>
        public PopInfo.Game game_info;
    }

    [Serializable]
    public class SyncSinglePlay : CommonInfo.ResCommonInfo
    {
        public PopInfo.Game game_info;
    }
}

namespace RunResPacket
{
    [Serializable]
    public class GetRun : CommonInfo.ResCommonInfo
    {
        public RunInfo.Game game_info;
    }

    /// <summary>
    /// The runner's game and the user's currencies after the level-up.
    /// </summary>
    [Serializable]
    public class UpgradeCharacter : CommonInfo.ResCommonInfo
    {
        public RunInfo.Game game_info;
        public NexusInfo.UserGamePropertyInfo user_game_property;
    }

    /// <summary>
    /// UpgradePet, BuyCharacter and BuyPet add nothing and inherit both fields from
    /// UpgradeCharacter, so changing UpgradeCharacter changes all four replies.
    /// </summary>
    [Serializable]
    public class UpgradePet : UpgradeCharacter
    {
    }

    [Serializable]
    public class BuyCharacter : UpgradeCharacter
    {
    }

    [Serializable]
    public class BuyPet : UpgradeCharacter
    {
    }

    [Serializable]
    public class SyncSinglePlay : CommonInfo.ResCommonInfo
    {
        public RunInfo.Game game_info;
    }
}
