/*
 * Serializable groups of NGUI references for a gift box's open, locked and reward panels, so the
 * Unity inspector can assign each group as a single field.
 */
using UnityEngine;

[System.Serializable]
public struct SBPGameGiftBoxOpenObjs
{
    public GameObject Obj_Root;
    public UIButton button_Touch;
    public UILabel label_Turn;
}

[System.Serializable]
public struct SBPGameGiftBoxLockedObjs
{
    public GameObject Obj_Root;
    public GameObject Obj_RemainTurn;
    public UILabel label_Turn;
    public UILabel label_RemainTimer;
    public GameObject Obj_FinishTurn;
}

[System.Serializable]
public struct SBPGameGiftBoxRewardInfo
{
    public GameObject Obj_Root;
    public UIButton button_OK;
    public UILabel label_Name;
    public UILabel label_Stack;
    public GameObject Obj_Effect;
    public UISprite sprite_Image;
}
