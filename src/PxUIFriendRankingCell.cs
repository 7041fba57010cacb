/*
 * Shows one friend's name and picture on a stage ranking. SetData picks the first friend entry for
 * the stage that no cell has claimed yet, marks it claimed so the next cell takes the next friend,
 * and sets _isRewind so later calls change nothing. When Facebook is connected, the picture is
 * loaded from it through an event, and otherwise a local profile icon is used. The load handler
 * unsubscribes once a texture arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class PxUIFriendRankingCell : MonoBehaviour
{
    public delegate void OnPressed(int type, int index);

    [SerializeField] protected UILabel _labelName;
    [SerializeField] protected UITexture _textureThumbnail;

    [SerializeField] protected UISprite _sprRankingIcon;
    [SerializeField] protected UILabel _labelRankingNum;

    protected OnPressed m_onPressed = null;
    private bool _isRewind = false;

    private FB_UserInfo _userInfo;


    public void Start()
    {
    }

    public void SetData(int selectedIndex, int friendCount, PopStageReferenceData StageReferenceData, List<PxUser.FriendData> friendData)
    {
        

        // Cells whose index reaches the friend count hide themselves, but only before they have
        // been filled once.
        if (selectedIndex >= friendCount && _isRewind == false)
        {
            gameObject.SetActive(false);
            return;
        }


        if (_isRewind == false)
        {
            // With two matching friends, A then B, and cells filled in order, the first cell
            // claims A and the second skips A because _isEquip is now true, so it claims B.
            var findFriendIndex = friendData.FindIndex(e => StageReferenceData.index == e._stage_id && e._isEquip == false);

            // When no entry matches, the method returns without hiding the cell or setting
            // _isRewind, so a later call can still fill it.
            if( findFriendIndex < 0)
            {
                return;
            }

            var findData = friendData[findFriendIndex];

            if (NexusSingleton<NexusFacebook>.Instance.IsConnected == true)
            {
                if (findData._itsMe == true)
                {
                    _userInfo = NexusSingleton<NexusFacebook>.Instance.UserInfo;
                    SetPhotoImage(_userInfo.PictureUrl);
                }
                else
                {
                    var list = NexusSingleton<NexusFacebook>.Instance.GetGameFriends("pop");

                    // If the friend is not among the game friends, _userInfo stays null and the
                    // thumbnail is not changed.
                    _userInfo = list.Find(e => e.Id == findData._facebook_id);
                    if (null != _userInfo)
                    {
                        SetPhotoImage(_userInfo.PictureUrl);
                    }
                }   
            }
            else
            {
                _textureThumbnail.mainTexture = NexusResources.Load<Texture2D>(SBPGameDataDefine.WorldMapThumbnailPath + findData._profile_icon);
            }

            // Only the part of the nickname before the first '#' is shown, so "Name#1234" becomes
            // "Name".
            char[] separator = { '#' };
            string[] splits = findData._nickname.Split(separator);

            _labelName.text = splits[0];

            
            // Marking the entry in the shared list is what stops later cells from showing the same
            // friend.
            findData._isEquip = true;
            _isRewind = true;
        }
    }

    private void SetPhotoImage(string url)
    {
        // An empty URL skips the load, leaving the thumbnail unchanged.
        if (string.Empty != url)
        {
            _userInfo.OnProfileImageLoaded += new System.Action<FB_UserInfo>(OnProfileImageLoaded);
            _userInfo.LoadProfileImage(FB_ProfileImageSize.square50x50);
        }
    }

    private void OnProfileImageLoaded(FB_UserInfo obj)
    {
        _userInfo = obj;
        Texture2D photoTexture = obj.GetProfileImage(FB_ProfileImageSize.square50x50);
        if (null == photoTexture)
        {
            // Returning before unsubscribing keeps the handler attached, so a later load event can
            // still set the picture.
            return;
        }

        _textureThumbnail.mainTexture = photoTexture;

        obj.OnProfileImageLoaded -= new System.Action<FB_UserInfo>(OnProfileImageLoaded);
    }

    // The user info is shared and outlives the cell, so a photo still on its way is not waited for.
    private void OnDestroy()
    {
        if (null != _userInfo)
        {
            _userInfo.OnProfileImageLoaded -= new System.Action<FB_UserInfo>(OnProfileImageLoaded);
        }
    }

    public void SetOnPressed(OnPressed onPressed)
    {
        m_onPressed = onPressed;
    }

}
