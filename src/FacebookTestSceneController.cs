/*
 * Runs a Facebook test screen: connect and disconnect, list game or invitable friends as toggle
 * rows under friendsRoot, and send gift requests to the checked friends. Loading a list clears the
 * old rows first, then the facade calls OnLoadFriends, which reads the matching cached list from
 * the facade and builds one FacebookTestFriendUI per friend. The invite, gift and ask buttons read
 * the selection back from those rows, so they act only on friends who are shown and checked.
 */
using UnityEngine;
using System.Linq;
using Facebook.Unity;

public class FacebookTestSceneController : NexusMonoBehaviour {

    [SerializeField]
    GameObject friendUIPrefab;

    [SerializeField]
    RectTransform friendsRoot;

    public void OnConnectButtonClicked()
    {
        NexusSingleton<NexusFacebook>.Instance.Connect((result) =>
            {
                if (result == NexusFacebook.Result.Success)
                {
                    
                }
            });
    }

    public void OnDisconnectButtonClicked()
    {
        NexusSingleton<NexusFacebook>.Instance.Disconnect();    
    }

    public void OnLoadFriendsInfoButtonClicked()
    {
        // Old rows are removed before the request, so a failed load leaves the list empty rather
        // than showing the previous one.
        NGUITools.DestroyChildren(friendsRoot);
        NexusSingleton<NexusFacebook>.Instance.LoadFriendsInfo(NexusFacebook.FriendsType.GameFriends, OnLoadFriends);
    }

    public void OnLoadInvitableFriendsInfoButtonClicked()
    {
        NGUITools.DestroyChildren(friendsRoot);
        NexusSingleton<NexusFacebook>.Instance.LoadFriendsInfo(NexusFacebook.FriendsType.InvitableFriends, OnLoadFriends);
    }

    public void OnInviteButtonClicked()
    { 
        var invitableFriendUIArray = GetSelectedFriendInfoArray();
        // With nothing checked the handler returns before any request is made.
        if(invitableFriendUIArray.Length == 0)
        {
            return;
        }


    }

    public void OnInviteWebViewButtonClicked()
    {

    }

    public void OnAppInviteButtonClicked()
    {
        NexusSingleton<NexusFacebook>.Instance.SendAppInvite(null);
    }

    public void OnSendGiftButtonClicked()
    {
        var invitableFriendUIArray = GetSelectedFriendInfoArray();
        if(invitableFriendUIArray.Length == 0)
        {
            return;
        }

        // Recipients are the IDs of the checked rows, so two checked friends give a two-element
        // friendIdArray.
        NexusSingleton<NexusFacebook>.Instance.SendGift(
            giftTitle: "하트 보내기",
            giftMessage: "하트를 받으세요",
            appRequestId: "YOUR_FACEBOOK_APP_REQUEST_ID",
            friendIdArray: invitableFriendUIArray.Select(friend => friend.Id).ToArray());
    }

    public void OnAskGiftButtonClicked()
    {
        var invitableFriendUIArray = GetSelectedFriendInfoArray();
        if(invitableFriendUIArray.Length == 0)
        {
            return;
        }

        // Same selection rule as sending a gift, but it goes through AskGift with its own title
        // and message.
        NexusSingleton<NexusFacebook>.Instance.AskGift(
            giftTitle: "하트 조르기",
            giftMessage: "하트 주세요",
            appRequestId: "YOUR_FACEBOOK_APP_REQUEST_ID",
            friendIdArray: invitableFriendUIArray.Select(friend => friend.Id).ToArray());
            
    }
    
    /// <summary>
    /// The facade passes back the type that was requested, which picks whether Friends or
    /// InvitableFriends is read; on failure no rows are added and the list stays cleared.
    /// </summary>
    public void OnLoadFriends(bool result, NexusFacebook.FriendsType friendsType)
    {
        if(result == false)
        {
            return;
        }

        var friends = friendsType == NexusFacebook.FriendsType.GameFriends ? NexusSingleton<NexusFacebook>.Instance.Friends : NexusSingleton<NexusFacebook>.Instance.InvitableFriends;
        foreach(var friend in friends)
        {
            // The row is created and then reparented with worldPositionStays false, so it takes
            // its place under friendsRoot instead of keeping the prefab's world position.
            var friendUIGameObject = Instantiate(friendUIPrefab);
            var friendUI = friendUIGameObject.GetComponent<FacebookTestFriendUI>();
            friendUI.transform.SetParent(friendsRoot, false);
            friendUI.Init(friend);
        }
    }

    FB_UserInfo[] GetSelectedFriendInfoArray()
    {
        // By default GetComponentsInChildren skips inactive rows, and the selected friends come
        // back in hierarchy order.
        return friendsRoot.GetComponentsInChildren<FacebookTestFriendUI>().Where(friendUI => friendUI.IsChecked).Select(friendUI => friendUI.userInfo).ToArray();
    }
}
