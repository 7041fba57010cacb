// Stand-in for the Facebook SDK (Facebook.Unity): a signed-in user with game friends and
// invitable friends, held here; graph queries for them, app requests and app invites, which are
// recorded. Answers come on the next frame, as from the network.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
    }

    public enum OGActionType
    {
        SEND,
        ASKFOR,
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    sealed class Result : ILoginResult, IGraphResult, IAppRequestResult, IAppInviteResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
    }

    public static class FB
    {
        static readonly Dictionary<string, object> me = Person("10001", "Test User");
        static readonly List<object> friends = new List<object> { Person("10002", "Ana Ruiz"), Person("10003", "Ben Okafor") };
        static readonly List<object> invitableFriends = new List<object> { Person("inv-1", "Chen Li"), Person("inv-2", "Dana Park"), Person("inv-3", "Eli Moss") };

        static Dictionary<string, object> Person(string id, string name)
        {
            var picture = new Dictionary<string, object> { { "url", "fb-standin:picture/" + id } };
            return new Dictionary<string, object> { { "id", id }, { "name", name }, { "picture", new Dictionary<string, object> { { "data", picture } } } };
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            UnityEngine.EngineLoop.Later(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null)
                    onInitComplete();
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            UnityEngine.EngineLoop.Later(() =>
            {
                // The real SDK shows a login dialog that the user may decline or cancel. Here
                // login succeeds whenever Init has run, and the permissions are ignored.
                IsLoggedIn = IsInitialized;
                var result = IsLoggedIn ? new Result() : new Result { Error = "not initialized" };
                callback(result);
            });
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
        }

        /// <summary>Answers "me", "me/friends" and "me/invitable_friends" (fields are ignored).</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            string path = query.Split('?')[0];
            UnityEngine.EngineLoop.Later(() =>
            {
                if (!IsLoggedIn)
                    callback(new Result { Error = "not logged in" });
                else if (path == "me")
                    callback(new Result { ResultDictionary = me });
                else if (path == "me/friends" || path == "me/invitable_friends")
                    callback(new Result { ResultDictionary = new Dictionary<string, object> { { "data", path == "me/friends" ? friends : invitableFriends } } });
                else
                    callback(new Result { Error = "unknown query " + query });
            });
        }

        public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            // This stub only records the request and never calls the callback. The real SDK
            // answers through the callback once the request dialog closes.
            UnityEngine.EngineLoop.Record(string.Format("facebook app request {0} \"{1}\" \"{2}\" object {3} to [{4}]", actionType, title, message, objectId, string.Join(", ", to)));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                UnityEngine.EngineLoop.Record("facebook app invite " + appLinkUrl);
                UnityEngine.EngineLoop.Later(() =>
                {
                    if (callback != null)
                        callback(new Result { Error = IsLoggedIn ? null : "not logged in" });
                });
            }
        }
    }
}
