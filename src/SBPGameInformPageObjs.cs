/*
 * Serializable bundle of NGUI references for an info page: nickname, version and PID labels;
 * Facebook, Google and Game Center buttons, each with login and logout objects; and policy, terms
 * and help buttons.
 */
using UnityEngine;

[System.Serializable]
public struct SBPGameInformPageObjs
{
    public UILabel label_NickName;
    public UILabel label_Version;
    public UILabel label_PID;
    public UIButton button_Facebook;
    public GameObject obj_FacebookLogin;
    public GameObject obj_FacebookLogout;
    public GameObject obj_Google;
    public UIButton button_Google;
    public GameObject obj_GoogleLogin;
    public GameObject obj_GoogleLogout;
    public GameObject obj_GameCenter;
    public UIButton button_GameCenter;
    public GameObject obj_GameCenterLogin;
    public GameObject obj_GameCenterLogout;
    public UIButton button_Policy;
    public UIButton button_ServiceTerms;
    public UIButton button_Help;
}
