/*
 * Connect initializes the SDK when it isn't, then LogIn asks for public_profile and user_friends
 * and loads the player from the Graph API; UserInfo, on which IsConnected depends, gets a player
 * only from that profile request. LoadFriendsInfo refills one of two lists, read by Friends,
 * InvitableFriends and GetGameFriends, and Disconnect logs out and clears the player and both
 * lists. Invites and gifts go straight to the SDK and touch none of this state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The player's Facebook account over the Facebook SDK: connecting, the player and the friends
/// lists, and app requests (gifts) and app invites.
/// </summary>
public class NexusFacebook : NexusSingleton<NexusFacebook>
{
    public enum Result
    {
        Success,
        Failed,
    }

    public enum FriendsType
    {
        GameFriends,
        InvitableFriends,
    }

    [SerializeField]
    string appLinkUrl;

    /// <summary>
    /// Filled only by LoadFriendsInfo for GameFriends and emptied by Disconnect; GetGameFriends
    /// returns copies of it.
    /// </summary>
    List<FB_UserInfo> friends = new List<FB_UserInfo>();

    List<FB_UserInfo> invitableFriends = new List<FB_UserInfo>();

    public FB_UserInfo UserInfo { get; private set; }

    public bool IsConnected
    {
        // Both are needed: an SDK login whose profile request failed still leaves UserInfo null.
        get { return FB.IsLoggedIn && UserInfo != null; }
    }

    public IEnumerable<FB_UserInfo> Friends
    {
        get { return friends; }
    }

    public IEnumerable<FB_UserInfo> InvitableFriends
    {
        get { return invitableFriends; }
    }

    /// <summary>
    /// Initializes the SDK when needed, logs in and loads the player.
    /// </summary>
    public void Connect(Action<Result> callback)
    {
        if (FB.IsInitialized)
        {
            LogIn(callback);
        }
        else
        {
            FB.Init(() => LogIn(callback));
        }
    }

    void LogIn(Action<Result> callback)
    {
        FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" }, loginResult =>
        {
            // A cancelled or failed login reports Failed and skips the profile request.
            if (loginResult.Cancelled || !string.IsNullOrEmpty(loginResult.Error))
            {
                if (callback != null) callback(Result.Failed);
                return;
            }

            FB.API("me?fields=id,name,picture", HttpMethod.GET, me =>
            {
                if (string.IsNullOrEmpty(me.Error)) UserInfo = new FB_UserInfo(me.ResultDictionary);
                // UserInfo is set only from an error-free profile answer, and Success is reported
                // whenever UserInfo is not null at this point.
                if (callback != null) callback(UserInfo != null ? Result.Success : Result.Failed);
            });
        });
    }

    public IEnumerator ConnectCoroutine()
    {
        bool done = false;
        // The result is ignored; the coroutine only waits until the callback has run, so callers
        // check IsConnected after it.
        Connect(result => done = true);
        while (!done)
        {
            yield return null;
        }
    }

    public void Disconnect()
    {
        FB.LogOut();
        UserInfo = null;
        friends.Clear();
        invitableFriends.Clear();
    }

    /// <summary>
    /// Replaces the list of that type and calls back with whether it loaded.
    /// </summary>
    public void LoadFriendsInfo(FriendsType friendsType, Action<bool, FriendsType> callback)
    {
        string query = friendsType == FriendsType.GameFriends ? "me/friends" : "me/invitable_friends";
        FB.API(query + "?fields=id,name,picture", HttpMethod.GET, graphResult =>
        {
            bool loaded = string.IsNullOrEmpty(graphResult.Error);
            if (loaded)
            {
                var list = friendsType == FriendsType.GameFriends ? friends : invitableFriends;
                // The list is cleared only after a successful request, so a failed load keeps the
                // previous entries.
                list.Clear();
                foreach (IDictionary<string, object> data in (IEnumerable<object>)graphResult.ResultDictionary["data"])
                {
                    list.Add(new FB_UserInfo(data));
                }
            }
            if (callback != null) callback(loaded, friendsType);
        });
    }

    /// <summary>
    /// The loaded game friends who play that game; every game friend plays all of them here.
    /// </summary>
    public List<FB_UserInfo> GetGameFriends(string game)
    {
        // The game argument is not used; the copy lets callers change the list without changing
        // friends.
        return new List<FB_UserInfo>(friends);
    }

    public void SendAppInvite(Action<bool> callback)
    {
        FB.Mobile.AppInvite(new Uri(appLinkUrl), null, inviteResult =>
        {
            if (callback != null) callback(string.IsNullOrEmpty(inviteResult.Error));
        });
    }

    public void SendGift(string giftTitle, string giftMessage, string appRequestId, string[] friendIdArray)
    {
        // SendGift sends a SEND app request and AskGift an ASKFOR one; neither reports a result.
        FB.AppRequest(giftMessage, OGActionType.SEND, appRequestId, friendIdArray, null, giftTitle, null);
    }

    public void AskGift(string giftTitle, string giftMessage, string appRequestId, string[] friendIdArray)
    {
        FB.AppRequest(giftMessage, OGActionType.ASKFOR, appRequestId, friendIdArray, null, giftTitle, null);
    }
}
