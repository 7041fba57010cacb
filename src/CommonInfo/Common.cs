using System;

namespace CommonInfo {
	#region Common	

	/** @brief 팝업 정보 */
	[Serializable]
	public class PopupInfo {
		public long start_time;                         /**< 팝업 기간 - 시작 날짜 */
		public long end_time;                           /**< 팝업 기간 - 끝난 날짜 */
		public CommonType.OS_TYPE os;                                        /**< OS_TYPE */
		public CommonType.POPUP_LANGUAGE[] language;                         /**< 나라별 */
		public CommonType.GAME_NAME game_name;                                       /**< 받고자 하는 게임 종류 */
		public CommonType.POPUP_OUTPUT_LOCATION output_location;                             /**< 팝업창이 나오는 위치 */
		public CommonType.POPUP_OUTPUT_CONDITION output_condition;                          /**< 조건 보상 */
		public long output_condition_value;
		public long output_interval_time;               /**< 팝업창이 나오는 간격 */
		public long daily_output_number;                /**< 하루에 나오는 팝업창 */
		public string link_web;
		public CommonType.POPUP_LINK link_in_game;
		public string product_id;                       /**< 인앱 프로덕트 아이디 */
		public bool state;                              /**< 팝업 실행 여부 */

	}

	/** @brief 게임 서버로 정보 요청 처리 시 사용하는 공통 구조체 */
	[Serializable]
	public class ReqCommonInfo {
		public string access_token;			/**< 로그인 후 받아오는 토큰 */
		/// <summary>
		/// Every request class that derives from this one, such as ViewAds, serializes these two
		/// fields along with its own. A field added here therefore reaches every such request.
		/// </summary>
		public long packet_sequence_number;	/**< 서버와 통신의 번호 */
	}

	/** @brief 게임 서버로 정보 요청 시 Response 에 사용하는 공통 구조체 */
	[Serializable]
	public class ResCommonInfo {
		/// <summary>
		/// ERROR_CODE is an enum, which Unity serializes as its underlying number. Reordering its
		/// members changes what a given response means.
		/// </summary>
		public CommonType.ERROR_CODE error_code;
		public long packet_sequence_number;
	}

	/** @brief 페이스북 친구 정보 */
	[Serializable]
	public class FacebookFriends {
		public string[] facebook_friends_list;		/**< 페이스북 친구 리스트 */
	}

	/** @brief 페이스북 하트 잔액 정보 */
	[Serializable]
	public class FacebookFriendHeart{
		public long next_init_time;	/**< 하트 주는 시간 */
		public string[] send;		/**< 보낸 사람 리스트 */	
		public string[] ask;		/**< 받은 사람 리스트 */
	}
	#endregion

	#region Mail

	/** @brief 통합  메일 */
	[Serializable]
	public class MailInfo {
		public string uuid;	/**< 팝 게임의 고유 메일 ID */
		public string type;	/**< 보낸 사람 */
		public string sender_nickname;	/**< 보낸 사람 닉네임 */
		public long create_time;	/**< 메일이 생성된 시간 */
		public long expire_time;	/**< 만료 시간 */
		public string title_msg_id;	/**< 제목 */
		public string content_msg_id;	/**< 내용*/
		public CommonType.GAME_NAME game_name;	/**< 타입 */
		/// <summary>
		/// A mail carries a single reward, while Coupon holds an array of them.
		/// </summary>
		public RewardCommonInfo reward;
	}

	#endregion

	#region Facebook

	[Serializable]
	public class FacebookPushData {
		public string facebook_push_type;     /**< facebook push type */
		public string game_type;              /**< facebook game mode */
		public string sender_facebook_id;     /**< facebook sender id */
	}

	[Serializable]
	public class PushData {
		public string push_type;              /**< push type */
		public FacebookPushData facebook_push_data;     /**< facebook push data */
	}

	#endregion

	#region Friend Rank

	/** @brief 페이스북 친구 랭크 상점 연동 보상 정보 */
	[Serializable]
	public class FriendsRankCommonInfo {
		public string facebook_id;	/**< 페이스북 아이디 */
		public string equip_character_id;	/**< 장착한 캐릭터 아이디 */
		public long score;	/**< 점수 */
	}
	#endregion

	#region Reward
	/** @brief 보상에 대한 공통 구조체 */
	[Serializable]
	public class RewardCommonInfo {
		/// <summary>
		/// This enum travels as a number, while the shop tables below carry their reward types as
		/// strings.
		/// </summary>
		public CommonType.REWARD_TYPE type;	/**< 보상 타입 */ 
		public long value;	/**< 보상 값 */ 
		public string id;	/**< 보상 아이디 */ 
		public string uuid;	/**< 보상 uuid */ 
		public CommonType.REWARD_REASON_FOR_SERVER reason; /** 보상 받은 이유 */
	}
	#endregion

	#region Event Shop
	[Serializable]
	public class EventShopColumn {
		/// <summary>
		/// These fields are PascalCase, unlike the snake_case records around them. Serialized names
		/// are matched exactly, casing included, so keep them as they stand.
		/// </summary>
		public long ID;
		public CommonType.GAME_NAME GameType;
		public string Name;
		public bool ItemUseCheck;
		public string ProductID;
		public long[] RewardType;
		public long[] RewardValue;
		public long[] BonusRewardType;
		public long[] BonusRewardValue;
		public long OrderLimit;
		public long OrderLimitGroupID;
		public bool MonthlyFixCharge;
		public float LogRealPriceAos;
		public float LogRealPriceIos;
	}

	#endregion
	#region LITE Action
	[Serializable]
	public class LiteHomeActionInfo {
		public long custume_1_product_expire_time;
		public long custume_2_product_expire_time;
		public long custume_3_product_expire_time;
		public long coin_product_expire_time;
	}
	#endregion

	#region Coupon
	/** @brief 쿠폰 정보 */
	[Serializable]
	public class Coupon {
		public string uuid;						/**< coupon uuid */
		public CommonType.COUPON_TYPE type;						/**< 쿠폰 타입 */
		public long use_count;					//사용 횟수
		public long max_count;					//최대 횟수
		public long create_time;				//생성 시간
		public long end_time;					//만료 시간
		public RewardCommonInfo[] reward_list;    /**< 쿠폰 보상*/
	}
	#endregion
	#region Next Init Time

	[Serializable]
	public class NextInitTimeInfo {//광고, 친구에게 하트 주기
		public long friend_heart_time;
	}
	#endregion

	#region Created Game
	//생성된 게임
	[Serializable]
	public class CreatedGameInfo {
		public bool is_create_home;               /**< true if craeted home game, false otherwise */
		public bool is_create_run;                /**< true if craeted run game, false otherwise */
		public bool is_create_pop;                /**< true if craeted pop game, false otherwise */
		public bool is_create_tsum;                /**< true if craeted tsum game, false otherwise */
	}
	#endregion

	#region Push Notification

	[Serializable]
	public class PushNotification {
		public bool home;
		public bool run;
		public bool pop;
	}

	#endregion

	//ViewAds 구조체는 서버의 "view_ads"와 둘의 구성이 연동되어야 한다.
	#region View Ads

	[Serializable]
	public class ViewAds : ReqCommonInfo { //유튜브, 하트 광고
		/// <summary>
		/// This is serialized together with the inherited access_token and packet_sequence_number,
		/// so all three fields make up the view_ads shape.
		/// </summary>
		public string ads_id;                 /**< 광고 ID */
	}

	#endregion

	#region Store
	/** @brief 스도쿠 스토어아이디 구조체 */
	[Serializable]
	public class PlatformPurchaseInfo { //스도쿠 스토어
		public string sku;                      /**< iapID */
		public string shop_id;                  /**< 구매한 상점 아이디*/
	}

	/** @brief 홈 팝업 상점 구매 정보 */
	[Serializable]
	public class HomePopupStoreInfo {
		public long num_id;                                    /**< Shop row */
		public string common_shop_id;                          /** common_shop_id */
		public long buy_count;                                   /** 구입 한 횟수 */
	}

	/** @brief 공통 상점 테이블 정보 */
	[Serializable]
	public class CommonStoreShopTable {
		public string id;
		public string package_name;
		public string description;
		public long num_id;
		public string iap_product_id;
		public long buy_count;
		public long discount_rate;
		public long is_bonus_position_1;
		public long is_bonus_position_2;
		public long is_bonus_position_3;
		public string[] reward_type;               /**< 보상 type 이 string으로 되어 오기에 서버에서 이 화끈한 보상으로 교체 */
		public string[] reward_id;
    public long[] reward_value;
	}

	[Serializable]
	public class CommonAppendShopTable {
		public string id;
		public long num_id;
		public string group;
		public string format;
		public long discount;
		public long bonus_count;
		public long bonus_count2;
		public string icon;
		public string iap_product_id;
    public string[] price_type;               /**< 보상 type 이 string으로 되어 오기에 서버에서 이 화끈한 보상으로 교체 */
		public long[] price_value;
		public long buy_count;
	}

	#endregion

	#region MailBox

	[Serializable]
	public class MailBox {
		/// <summary>
		/// There is one field per game rather than a keyed map, so a game without a field here has
		/// no mail slot. PushNotification and CreatedGameInfo follow the same pattern with their
		/// own game sets.
		/// </summary>
		public MailList home;
		public MailList run;
		public MailList pop;
	}

	[Serializable]
	public class MailList {
		public MailInfo[] message_mail_list;
		public MailInfo[] gift_mail_list;
	}
	#endregion


}
