/*
 * A tab's button, paired on and off objects, and an on flag.
 */
using UnityEngine;

[System.Serializable]
public struct SBPGameTabObjs
{
    public UIButton button_TabOn;
    public GameObject Obj_On1;
    public GameObject Obj_On2;
    public GameObject Obj_Off1;
    public GameObject Obj_Off2;
    public bool IsTurnOn;
}
