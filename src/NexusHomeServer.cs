/*
 * Sends the game's server requests and keeps the login state they depend on. RequestAction stamps
 * a ReqCommonInfo request with the current access token and the next sequence number. It then
 * picks the current server's address, or the lookup address from the NexusHomeServerSettings
 * asset, and starts RequestCoroutine. That coroutine tracks blocking requests, POSTs the JSON,
 * turns the error code into a NexusWebResult through NexusSinglePlay and saves a successful login.
 * The Request wrappers build each packet and store the answers other code reads through
 * LoginResponseData, GetUserResponseData, RunGameInfo and LookupResponseData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Where the lookup server is; Resources/NexusHomeServerSettings holds it.
/// </summary>
public class NexusHomeServerSettings : ScriptableObject
{
    /// <summary>
    /// Read by LookupAddress whenever a request has no usable current server.
    /// </summary>
    public string lookupAddress;
}

/// <summary>
/// The client of the game's server. A request is the JSON of its packet, POSTed to
/// &lt;server&gt;/&lt;action&gt;; the answer is the JSON of the response packet, whose error_code
/// becomes the NexusWebResult of the call. Requests go to the current server, or to the lookup
/// server until one is chosen.
/// </summary>
public class NexusHomeServer : NexusSingleton<NexusHomeServer>
{
    /// <summary>
    /// True while a blocking request is in flight.
    /// </summary>
    public bool isProcessing;

    /// <summary>
    /// Maps an alias to a base address; AddServer with an existing alias replaces its address.
    /// </summary>
    Dictionary<string, string> servers = new Dictionary<string, string>();

    /// <summary>
    /// Pre-incremented, so the first request carrying common info gets 1; requests of other types
    /// leave it unchanged.
    /// </summary>
    long packetSequenceNumber;

    /// <summary>
    /// Counts blocking requests in flight so isProcessing stays true until the last one ends: two
    /// overlapping ones go 1, 2, then 1 (still true) and 0 (false).
    /// </summary>
    int blockingRequests;

    public NexusResPacket.Login LoginResponseData { get; set; }

    public NexusResPacket.GetUser GetUserResponseData { get; set; }

    public RunInfo.Game RunGameInfo { get; set; }

    public LookupResPacket.Lookup LookupResponseData { get; private set; }

    public string CurrentServerAlias { get; private set; }

    string LookupAddress
    {
        // The asset is loaded on every read, and only when a request falls back to the lookup
        // server.
        get { return Resources.Load<NexusHomeServerSettings>("NexusHomeServerSettings").lookupAddress; }
    }

    public void AddServer(string alias, string address)
    {
        servers[alias] = address;
    }

    public void ChangeServer(string alias)
    {
        // The alias is not checked; one that AddServer never added makes requests fall back to the
        // lookup address.
        CurrentServerAlias = alias;
    }

    /// <summary>
    /// Forgets the login; a logout also forgets the automatic login, so the player chooses again.
    /// </summary>
    public void GoToLogin(bool isLogout)
    {
        // With LoginResponseData cleared, later requests are sent with a null access token.
        LoginResponseData = null;
        GetUserResponseData = null;
        RunGameInfo = null;
        if (isLogout) AutoLoginData.Clear();
    }

    /// <summary>
    /// A blocking request keeps isProcessing true while it is in flight. The callback gets a null
    /// response and Unknown when the server cannot be reached.
    /// </summary>
    public void RequestAction<TReq, TRes>(string action, TReq request, bool isBlocking, Action<TRes, NexusWebResult> callback, Action onFail = null) where TRes : class
    {
        var common = request as CommonInfo.ReqCommonInfo;
        if (common != null)
        {
            // Only requests derived from ReqCommonInfo are stamped; before any login the token is
            // null.
            common.access_token = LoginResponseData != null && LoginResponseData.result_info != null ? LoginResponseData.result_info.access_token : null;
            common.packet_sequence_number = ++packetSequenceNumber;
        }

        string server;
        // An empty alias, or one with no address, sends the request to the lookup server, as
        // happens before the first ChangeServer.
        if (string.IsNullOrEmpty(CurrentServerAlias) || !servers.TryGetValue(CurrentServerAlias, out server))
        {
            server = LookupAddress;
        }
        // The packet is turned into JSON here, so changes made to it after this call don't reach
        // the server.
        StartCoroutine(RequestCoroutine(server + "/" + action, JsonUtility.ToJson(request), isBlocking, callback, onFail));
    }

    IEnumerator RequestCoroutine<TRes>(string url, string json, bool isBlocking, Action<TRes, NexusWebResult> callback, Action onFail) where TRes : class
    {
        // Counted before the first yield, so isProcessing is already true by the time
        // RequestAction returns.
        if (isBlocking) ++blockingRequests;
        isProcessing = blockingRequests > 0;

        var webRequest = new UnityWebRequest(url, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(json)));
        webRequest.SetRequestHeader("Content-Type", "application/json");
        yield return webRequest.SendWebRequest();

        // Decremented on every completion, errors included, and before any callback runs, so
        // callbacks already see the updated isProcessing.
        if (isBlocking) --blockingRequests;
        isProcessing = blockingRequests > 0;

        // On a network or HTTP error, onFail takes the place of the callback: a caller that passes
        // both hears only onFail, and the callback gets null and Unknown only when there is no
        // onFail.
        if (webRequest.isNetworkError || webRequest.isHttpError)
        {
            Debug.LogWarning(url + ": " + webRequest.error);
            if (onFail != null) onFail();
            else if (callback != null) callback(null, NexusWebResult.Unknown);
            yield break;
        }

        var response = JsonUtility.FromJson<TRes>(webRequest.downloadHandler.text);
        var result = MakeWebResult(response);
        // Every later request carries the token of the last login that succeeded, and offline play
        // keeps it to log in again from.
        if (result == NexusWebResult.Ok && response is NexusResPacket.Login)
        {
            LoginResponseData = response as NexusResPacket.Login;
            NexusSingleton<NexusSinglePlay>.Instance.SetData(NexusSinglePlay.DataKey.LoginInfo, LoginResponseData.XMLSerialize_ToString());
        }
        if (callback != null) callback(response, result);
        // When the server answered with a non-Ok result, the callback has already run with that
        // result and onFail runs as well.
        if (result != NexusWebResult.Ok && onFail != null) onFail();
    }

    static NexusWebResult MakeWebResult(object response)
    {
        // Responses that are neither ResCommonInfo nor Lookup count as ok before the mapping.
        var errorCode = CommonType.ERROR_CODE.ok;
        if (response is CommonInfo.ResCommonInfo) errorCode = ((CommonInfo.ResCommonInfo)response).error_code;
        else if (response is LookupResPacket.Lookup) errorCode = ((LookupResPacket.Lookup)response).error_code;

        var result = NexusWebResult.Unknown;
        // The mapping starts from Unknown, passed by reference, and NexusSinglePlay's return value
        // becomes the result.
        return NexusSingleton<NexusSinglePlay>.Instance.MakeWebResult(errorCode, ref result);
    }

    public void RequestLookupInfo(Action<NexusWebResult> callback, Action onFail = null)
    {
        var request = new LookupReqPacket.Lookup { mcc = NexusNative.GetMcc(), os_type = CommonType.OS_TYPE.pc };
        RequestAction<LookupReqPacket.Lookup, LookupResPacket.Lookup>("lookup", request, true, (response, result) =>
        {
            // The response is stored whatever the result, so a lookup that answered with an error
            // still replaces the earlier data, and without onFail an unreachable server stores
            // null.
            LookupResponseData = response;
            if (callback != null) callback(result);
        }, onFail);
    }

    public void RequestLoginForGuest(string id, Action<NexusWebResult> callback)
    {
        var request = new NexusReqPacket.Login
        {
            mcc = NexusNative.GetMcc(),
            os_type = CommonType.OS_TYPE.pc,
            platform_type = CommonType.PLATFORM_TYPE.guest,
            guest_login_info = new NexusInfo.GuestLoginInfo { device_id = id },
        };
        // RequestCoroutine saves the access token on Ok, so this callback only passes on the
        // result.
        RequestAction<NexusReqPacket.Login, NexusResPacket.Login>("login", request, true, (response, result) =>
        {
            if (callback != null) callback(result);
        });
    }

    public void RequestUpdateDevice(string pushToken, Action<NexusWebResult> callback, Action onFail)
    {
        var request = new NexusReqPacket.UpdateDevice { device = new NexusInfo.DeviceInfo { os_type = CommonType.OS_TYPE.pc, push_token = pushToken } };
        RequestAction<NexusReqPacket.UpdateDevice, CommonInfo.ResCommonInfo>("update_device", request, false, (response, result) =>
        {
            // Non-blocking; a null response calls nothing back here and leaves the failure to
            // onFail.
            if (callback != null && response != null) callback(result);
        }, onFail);
    }

    public void RequestCurrentTime(Action<NexusResPacket.CurrentTime, NexusWebResult> callback, Action onFail)
    {
        RequestAction("current_time", new NexusReqPacket.CurrentTime(), false, OnlyAnswered(callback), onFail);
    }

    public void RequestGetHomeInfo(Action<NexusResPacket.GetHomeInfo, NexusWebResult> callback, Action onFail)
    {
        RequestAction("get_home_info", new NexusReqPacket.GetHomeInfo(), false, OnlyAnswered(callback), onFail);
    }

    public void RequestGetUser(Action<NexusResPacket.GetUser, NexusWebResult> callback, Action onFail)
    {
        RequestAction<NexusReqPacket.GetUser, NexusResPacket.GetUser>("get_user", new NexusReqPacket.GetUser(), false, (response, result) =>
        {
            // Stored only on Ok, but the callback also hears answers with other results.
            if (result == NexusWebResult.Ok) GetUserResponseData = response;
            if (callback != null && response != null) callback(response, result);
        }, onFail);
    }

    public void RequestGetStoreShopData(Action<CommonResPacket.CommonStoreShopData, NexusWebResult> callback, Action onFail)
    {
        RequestAction("common_store_shop_data", new CommonReqPacket.CommonStoreShopData(), false, OnlyAnswered(callback), onFail);
    }

    public void PopRequestSyncSinglePlay(PopInfo.SyncInfo syncInfo, PopInfo.SyncList[] syncList, PopInfo.SyncTutorial[] tutorialList, Action<PopResPacket.SyncSinglePlay> callback)
    {
        var request = new PopReqPacket.SyncSinglePlay { sync_info = syncInfo, sync_list = syncList, tutorial_list = tutorialList };
        RequestAction<PopReqPacket.SyncSinglePlay, PopResPacket.SyncSinglePlay>("pop_sync_single_play", request, true, (response, result) =>
        {
            // Blocking and with no onFail: the callback runs only on Ok, and any other outcome is
            // not reported.
            if (result == NexusWebResult.Ok && callback != null) callback(response);
        });
    }

    public void ReqRunSyncSinglePlay(RunInfo.SyncInfo syncInfo, RunInfo.SyncList[] syncList, Action<RunResPacket.SyncSinglePlay> callback)
    {
        var request = new RunReqPacket.SyncSinglePlay { sync_info = syncInfo, sync_list = syncList };
        RequestAction<RunReqPacket.SyncSinglePlay, RunResPacket.SyncSinglePlay>("run_sync_single_play", request, true, (response, result) =>
        {
            if (result == NexusWebResult.Ok)
            {
                // The sync answer's game info replaces RunGameInfo before the callback runs.
                RunGameInfo = response.game_info;
                if (callback != null) callback(response);
            }
        });
    }

    public void PopRequestGameInfo(PopType.PLATFORM platform, Action<PopInfo.Game> callback, Action onFail)
    {
        RequestAction<PopReqPacket.GetGameInfo, PopResPacket.GetGameInfo>("pop_get_game_info", new PopReqPacket.GetGameInfo { platform = platform }, false, (response, result) =>
        {
            // Only the game info reaches the callback, and only on Ok.
            if (result == NexusWebResult.Ok && callback != null) callback(response.game_info);
        }, onFail);
    }

    public void RequestGetRunInfo(Action<RunInfo.Game> callback, Action onFail)
    {
        RequestAction<RunReqPacket.GetRun, RunResPacket.GetRun>("run_get_run", new RunReqPacket.GetRun(), false, (response, result) =>
        {
            if (result != NexusWebResult.Ok) return;
            RunGameInfo = response.game_info;
            if (callback != null) callback(RunGameInfo);
        }, onFail);
    }

    /// <summary>
    /// Callers read the response, so they hear only of answers; a request that got none goes to
    /// its failure callback.
    /// </summary>
    static Action<TRes, NexusWebResult> OnlyAnswered<TRes>(Action<TRes, NexusWebResult> callback) where TRes : class
    {
        return (response, result) =>
        {
            // A server-side error still has a response, so it reaches the callback with its non-Ok
            // result before onFail runs.
            if (callback != null && response != null) callback(response, result);
        };
    }
}
