using System;
using NexusInfo;

namespace NexusInfo
{
	#region Nexus Service - Login
	/** @brief PCLogin 로그인 정보 */
	[Serializable]
	public class PCLoginInfo {
		public string account_id;			/**< 계정 아이디 */
		public string password;			/**< 비밀번호 */
	}

	/** @brief Google 로그인 정보 */
	[Serializable]
	public class GoogleLoginInfo {
		public string auth_code;			/**< auth_code */
		public string google_id;			/**< 구글 아이디 */
	}

	/** @brief 페이스북 로그인 정보 */
	[Serializable]
	public class FacebookLoginInfo {
		public string facebook_id;			/**< 페이스북 아이디 */
		public string access_token;			/**< 페이스북 access token */
	}

	/** @brief 게임 센터 로그인 정보 */
	[Serializable]
	public class GameCenterLoginInfo {
		/// <summary>
		/// The signature is checked against data rebuilt from player_id, bundle_id, timestamp and
		/// salt. All of these must be sent exactly as Game Center returned them, together with
		/// public_key_url and signature.
		/// </summary>
		public string public_key_url;			/**< 공개 키(Public Key)를 다운로드하기 위한 URL */
		/// <summary>
		/// This is kept as long because the Game Center timestamp is a 64-bit value and is part of
		/// the signed data.
		/// </summary>
		public long timestamp;			/**< 타임스탬프 : 서명을 생성하는 데 사용한 타임스탬프 */
		public string signature;			/**< 인증 서명 : 맞춤 신원 확인 서버에서 Apple 게임 센터 서버에 저장하는 SHA-256 데이터와 확인할 비대칭 서명 */
		public string salt;			/**< Salt : 서명을 생성하는 데 사용되는 임의의 문자열 */
		public string player_id;			/**< 플레이어 아이디 */
		public string bundle_id;			/**< 번들 아이디 */
	}

	/** @brief 게스트 로그인 정보 */
	[Serializable]
	public class GuestLoginInfo {
		public string device_id;			/**< 게스트의 아이디 */
	}

	/** @brief 계정 정보 */
	[Serializable]
	public class AccountInfo {
		public string device_uuid;			/**< 러닝할 기기 별 고유 ID */
		public long platform_bit_flag;			/**< 가입 시 사용된 로그인 타입 flag */
		public string google_id;			/**< 계정에 연동 된 구글 아이디 */
		public string ios_id;			/**< 계정에 연동 된 게임센터 아이디 */
		public string facebook_id;			/**< 계정에 연동 된 페이스북 아이디 */
		public long create_time;			/**< 계정의 생성 날짜 */
		public CommonType.OS_TYPE login_os_type;			/**< os 타입 */
	}

	/** @brief 로그인 정보 */
	[Serializable]
	public class LoginResultInfo {
		public bool should_create_user;			/**< This should create user */
		public string access_token;			/**< access_token 정보 */
		public string refresh_token;			/**< refresh token 정보 */
		public AccountInfo account;			/**< 저장 된 계정 정보 */
		public string user_uuid;
	}
	#endregion

	#region Nexus Service - User
	/** @brief 플레이어 정보 */
	[Serializable]
	public class UserPropertyInfo {
		public string country_code;			/**< 국가 코드 */
		public bool is_refuse_push_msg;			/**< true if block, otherwise false */
		public string mcc;			/**< 모바일 국가 코드(Mobile Country Code 약자) */
		public long last_login_time;			/**< last login time */
	}

	/** @brief 게임 내의 플레이어 정보 */
	[Serializable]
	public class UserGamePropertyInfo {
		public long cash_diamond;			/**< 계정에 구매한 다이아몬드 개수 */
		public long free_diamond;			/**< 계정에 획득한 다이아몬드 개수 */
		public long coin;			/**< 계정에 가진 코인 개수 */
		public string nickname;			/**< 닉네임 */
		public long change_nickname_count;			/**< 닉네임 변경 횟수 */
		public long friend_heart_time;  /**< 페이스북 친구에게 하트 줄 수 있는 시간 */
	}
	#endregion

	#region Nexus Service - Device
	/** @brief 기기 정보 */
	[Serializable]
	public class DeviceInfo {
		public CommonType.OS_TYPE os_type;			/**< os 타입 */
		public string push_token;			/**< 푸시 토큰 */
	}
	#endregion

	#region Nexus Service - Building
	/** @brief 홈 게임 내의 플레이어의 건물의 정보 */
	[Serializable]
	public class HomePropertyInfo {
		/// <summary>
		/// HomePropertyInfo is shared by GameInfo and HomeInfo, so a field added here appears in
		/// both payloads.
		/// </summary>
		public long key;			/**< 랜덤하게 할당되는 키 값 */
		public long daily_reward_expire_time;			/**< 해당 타워의 일일 보상을 받을 수 있는 시간 값 */
		public long last_access_time;			/**< 마지막 접속 시간 */
    public long gary_search_time;     /**< 에일가리 찾기 시간 */
  }

  /** @brief 홈 게임 퀘스트 정보 */
  [Serializable]
  public class QuestInfo {
		public string id;                                    /**< 퀘스트 id */
		public NexusType.QUEST_STATE state;  /**< 퀘스트 상태 */
		public long expire_time;                             /**< 퀘스트 만료 기간 */
	}

	/** @brief 홈 게임의 정보 */
	[Serializable]
	public class GameInfo {
		public HomePropertyInfo home_property;
		/// <summary>
		/// This is a single quest, not a list, so only one quest state travels with GameInfo.
		/// </summary>
		public QuestInfo quest;
	}
	#endregion

	#region Nexus Service - Attendance Check
	/** @brief 출석체크 상품 */
	[Serializable]
	public class AttendanceInfo {
		public long group;                                    /**< 상품 group */
		public long attendance_idx;                                    /**< 출석 인덱스 */
	}
	#endregion

	#region Nexus Service - Building
	/** @brief 빌딩 정보 */
	[Serializable]
	public class BuildingInfo {
		public string uuid;			/**< 건물 고유 ID */
		public string id;			/**< 건물 타입별 ID */
		/// <summary>
		/// Positions are Single, matching MoveBuildingInfo, so a moved position copies across
		/// without conversion. Change both together.
		/// </summary>
		public Single pos_x;			/**< x좌표 */
		public Single pos_y;			/**< y좌표 */
		public NexusType.BUILDING_STATE state;			/**< 빌딩 상태 */
		public long expire_state_time;			/**< 상태 시간 */
		public string type;			/**< 건설 종류 */
    public string product_id;     /**< 포게임에서 수정해줌 */
  }

	/** @brief 캐릭터 정보 */
	[Serializable]
	public class CharacterInfo {
		public string uuid;			/**< 캐릭터 고유 ID */
		public string id;			/**< 캐릭터 타입별 ID */
		public string action_id;			/**< 행동 ID */
		public long expire_action;			/**< 만료 Action 시간 */
		public string building_uuid;			/**< 빌딩에 연동 된 아이디 */
		public long exp;			/**< 경험치 */
		public long energy;			/**< 에너지 */
		public long last_update_energy_charge_time;			/**< 에너지가 충전 된 마지막 시간 */
		public long level;			/**< 레벨 */
	}


	/** @brief 빌딩 완료 정보 */
	[Serializable]
	public class BuildingDoneInfo {
		public long action_time;			/**< 건물 완료 시간 */
		public string building_uuid;			/**< building uuid */
	}

	/** @brief 캐릭터 완료 정보 */
	[Serializable]
	public class CharacterDoneInfo {
		public long action_time;			/**< 캐릭터 완료 시간 */
		public string character_uuid;			/**< character uuid */
	}

	/** @brief 장애물 완료 정보 */
	[Serializable]
	public class ObstacleDoneInfo {
		public long action_time;			/**< 장애물 완료 시간 */
		public string obstacle_uuid;			/**< obstacle uuid */
	}

	/** @brief 장애물 정보 */
	[Serializable]
	public class ObstacleInfo {//벽이나 나무같은거
		public string uuid;			/**< CLIENT에서 사용하는 고유 ID */
		public string id;			/**< 타입별 ID */
		public long clean_expire_time;			/**< 청소 만료 시간 */
	}

	/** @brief 캐릭터 카드 정보 */
	[Serializable]
	public class CharacterCardInfo {
		public string id;		/**< 카드 아이디 */
		public long stack;		/**< 개수 */
		public bool is_open;		/**< true if open false not yet open */
	}

	/** @brief 코어 박스 정보 */
	[Serializable]
	public class CoreboxGachaInfo {
		public string id;		/**< 아이디 */
		/// <summary>
		/// The listed numbers are the serialized values of GAME_NAME, so its members must keep
		/// them. UserExchangeInfo repeats the same list.
		/// </summary>
		public CommonType.GAME_NAME game_name;		/**< ALL=0, POP=1, RUN=2, HOME=3, LITE_HOME=4, LITE_RUN=5, SEARCH=6*/
		public long cooldown_expire_time;		/**< 쿨다운 값 */
	}

	/** @brief 홈의 정보 */
	[Serializable]
	public class HomeInfo {
		public HomePropertyInfo home_property;		/**< 홈의 건물의 정보 */
		public BuildingInfo[] building_list;		/**< 홈의 건물의 정보 */
		public CharacterInfo[] character_list;		/**< 캐릭터의 정보 */
		public ObstacleInfo[] obstacle_list;		/**< 홈의 장애물의 정보 */
		public CoreboxGachaInfo[] corebox_gacha_list;		/**< 코어 박스 정보 */
	}
	#endregion

	#region Nexus Service - Currency
	/** @brief 교환 정보 */
	[Serializable]
	public class ExchangeInfo {
		public CommonType.GAME_NAME game_name;		 /**< 교환하려는 위치 */
		public long coin;		 /**< 교환하려는 코인의 양 */
		public long game_coin;		 /**< 교환하려는 게임 코인 */
	}

	[Serializable]
	public class UserExchangeInfo {
		/// <summary>
		/// This is the same enum as ExchangeInfo.game_name but under the key game_type, so the two
		/// records do not share a serialized shape.
		/// </summary>
		public CommonType.GAME_NAME game_type; /**< ALL=0, POP=1, RUN=2, HOME=3, LITE_HOME=4, LITE_RUN=5, SEARCH=6 */
		public long game_coin; /**< 교환하려는 코인의 양 */
	}
	#endregion

	#region Nexus Service - Tutorial
	/** @brief 튜토리얼 정보 */
	[Serializable]
	public class TutorialInfo {
		public string tutorial_id;			/**< 튜토리얼 아이디 */
		public NexusType.TUTORIAL_COMPLETE_STATE complete_state;			/**< 튜토리얼 진행 단계 */
	}
	#endregion

	#region Nexus Data - Attendance Check Table
	/** @brief 일일 보상 */
	[Serializable]
	public class AttendanceTableInfo {
		public string id;										/**< 상품 id */
		public long day;                                        /**< 날짜 */
		public string icon;										/**< 보여줄 아이콘 */
		public CommonType.GAME_NAME game_name;  /**< 게임 타입 */
		public CommonInfo.RewardCommonInfo reward_info;         /**< 아이템 정보 */
	}

	#endregion

	#region Nexus Data - Attendance Check Table Group
	/** @brief 일일 보상 그룹 정보 */
	[Serializable]
	public class AttendanceTableGroupInfo {
		/// <summary>
		/// Unlike the long timestamps elsewhere, these times are strings and must be parsed before
		/// they can be compared with them.
		/// </summary>
		public string start_time;	/**< 시작 시간 */
		public string end_time;	/**< 종료 시간 */
		public AttendanceTableInfo[] group_info;
	}
	#endregion

	#region User Building Move
	[Serializable]
	public class MoveBuildingInfo { /** 홈 빌딩 위치 이동 */
		public string uuid;
		public Single pos_x;	/**< x좌표 */
		public Single pos_y;	/**< y좌표 */
	}
	#endregion
}
