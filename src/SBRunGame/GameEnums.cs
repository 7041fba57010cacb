using UnityEngine;
using DarkTonic.MasterAudio;

namespace SBRunGame
{
    /// <summary>
    /// Implicit values from 0 in declared order; inserting a stage renumbers every later one.
    /// </summary>
    public enum GameStatusType
	{
		None,			// 초기 상태
		Spawn,			// Prefab을 생성하여 Manager 또는 Controller Script 가 들어있는 GameObject 생성
		Init,			// Manager 또는 Controller Script 생성 및 초기화
		Ready,			// 게임 시작 준비
		Play,			// 게임 진행 중
		WaitRelay,			// 부활 가능 대기
		Relay,			// 부활 진행 중
		WaitResult,		// 게임 종료 되었지만 결과 팝업을 보여주기 전 대기
		Result,			// 결과를 보여주기 위한 상태
		Network,	// Network으로 결과를 보냄
		Finish,			// 게임 종료
        NestStage,      // 다음 스테이지가 존재할 때
        Pause,         // 일시정지
        TutorialClear,  // 튜토리얼 클리어
	}

    public enum SystemMsg
    {
        onSceneReleased,
        onSceneLoad,
        onSceneAdded,
        onSceneLoadAsync,
        onSceneAddAsync,
        onLoadResource,
        onGoToHome,
    }

    public enum NexusWndMsg
    {
        OnButtonClick,
        OnListItemCallBack,

        // HUD 
        InGameHUDStart,		// 시작
        InGameHUDObjectAdd,		// 오브젝트 추가
        InGameHUDObjectRemove,	// 오브젝트 삭제
        InGameHUDRelease,		// 해제

        OnSubWndButtonClick,    // 서브 윈도우에서 버튼을 누를 때
    }

    public enum GOODS_TYPE
    {
        NONE = 0,
        DIAMOND = 1,
        /// <summary>
        /// Alias with value 1: ToString and switch cannot tell it from DIAMOND, and both as case
        /// labels will not compile.
        /// </summary>
        FREE_DIAMOND = DIAMOND,
        BARRIER = 2,
        HAMBURGER = 3,
        MAGNET = 4,
        GIANT = 5,
        CASH = 6,
        BONUS_TIME = 7,
        FEVER = 8,
        HEART = 9,
        RANDOMBOX = 10,
        BOTTLE = 11,
        KEY = 12,
    };

    public enum RunPopUPType
	{		
		Confirm,
		YesNo,
		OkCancel,
		Custom
	}

    public enum UserDataChanged
    {
        onChangeHamburger,
        onChangeDiamond,
        onChangeHeart,
        onChangeKeyCount,
        onChangeOpenStage,
        onChangeLevelUp,
        onChangeLevelExp,
        onFreeGachaTimeSet,
        onFreeGachTimeEnd,
        onMissionCompleteChange,
        onMailEnableReward,
        onNewCharacterCreated,
        onNewPetCreated,
    }

    public enum ShopType
    {
        hamburger = 1,
        character = 2,
        randombox = 3,
        heart = 4,
        diamond = 5,
        pet = 6,
        /// <summary>
        /// Values 7 to 10 are unassigned; casting them still yields a ShopType matching no member.
        /// </summary>
        specialcharacter = 11,
    }

    public enum _CharacterType
    {
        /// <summary>
        /// none is -1, so default(_CharacterType) is character.
        /// </summary>
        none = -1,
        character,
        pet,
    }

    public enum bottleGrade
    {
        /// <summary>
        /// none is 0, so an unset grade reads as none.
        /// </summary>
        none = 0,
        normal,
        rare,
        unique,
    }

    public enum randomBoxGrade
    {
        none = 0,
        normal,
        premium,
        platinum,
    }

    public enum StageControl
    {
        StageChangeTrigger,
    }

    public enum SpecialAbility
    {
        none,
        barrier,
        magnet,
        giant,
        bonustime,
        fever,
        double_score,
        double_coin,

        /// <summary>
        /// Implicit value 8; inserting a member above it changes the number.
        /// </summary>
        sheld,

    }
}
