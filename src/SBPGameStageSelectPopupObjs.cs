/*
 * Two serializable groups of references for a stage select popup: the top holds star sprites, a
 * stage level label and icons, OK, play and close buttons and a mission list grid; the bottom
 * holds a Facebook login button and a paged, scrolling friend rank list.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct SBPGameStageSelectPopupTopObjs
{
	public Transform tr_Root;

	public GameObject obj_BigStar;
	public GameObject obj_SmallStars;
	public UISprite sprite_BigStar;
	public List<UISprite> list_CurrentStageLevelIcon;

	public UILabel label_StageLevel;

	public UIButton button_OK;
	public UIButton button_Play;
	public UIButton button_Close;

	public UIGrid grid_MissionList;
	public List<SBPGameMissionBlocksListItem> list_MissionListItem;
}

[System.Serializable]
public struct SBPGameStageSelectPopupBottomObjs
{
	public GameObject obj_Root;
	
	public UIButton button_FacebookLogin;
	
	public UIScrollView scrollview_FriendRankList;
	public UIGrid grid_FriendRank;

	public UIButton button_LeftPage;
	public UIButton button_RightPage;

	public List<SBPGameFriendRankListItem> list_Pop_FriendRankListItem;
	public Object prefab_Pop_FriendRankListItem;
}
