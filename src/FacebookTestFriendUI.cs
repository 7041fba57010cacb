/*
 * One row in the friend list: it shows a friend's name and 128x128 profile picture, and its toggle
 * marks the friend as selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookTestFriendUI : NexusMonoBehaviour {
    [SerializeField]
    Toggle toggle;

    [SerializeField]
    RawImage profileImage;

    [SerializeField]
    Text userName;

    [System.NonSerialized]
    public FB_UserInfo userInfo;

    public bool IsChecked { get { return toggle.isOn; } }

    public void Init(FB_UserInfo userInfo)
    {
        // The picture arrives later through the event, so the handler is attached before the load
        // is requested; until then the image keeps its previous texture.
        userInfo.OnProfileImageLoaded += OnProfileImageLoaded;
        userInfo.LoadProfileImage(FB_ProfileImageSize.Width128_Height128);

        userName.text = userInfo.Name;
        // Stored so the scene controller can collect userInfo from checked rows.
        this.userInfo = userInfo;
    }

    void OnProfileImageLoaded(FB_UserInfo obj)
    {
        profileImage.texture = obj.GetProfileImage(FB_ProfileImageSize.Width128_Height128);   
    }
}
