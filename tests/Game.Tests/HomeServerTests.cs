/*
 * Runs the home server client against a local server on a free port with fresh saved data,
 * starting each test from the NexusHomeServerTest scene. Tests send requests through the scene
 * controller or the client singleton and advance frames until callbacks or response data arrive.
 * They then compare results with the server's address and the raw requests it recorded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeServerTests : SceneTest
{
    readonly NexusHomeServerTestSceneController controller;

    public HomeServerTests()
    {
        UseFreshDataFolder();
        UseFreeServerPort();
        controller = Load<NexusHomeServerTestSceneController>("NexusHomeServerTest");
    }

    static NexusHomeServer Client
    {
        get { return NexusHomeServer.Instance; }
    }

    [Fact]
    public void LookupGetsTheServersAddressAndNoInspection()
    {
        controller.OnLookupServerButtonClick();
        FramesUntil(() => Client.LookupResponseData != null);

        Assert.Equal(Scenes.HomeServer.Address, Client.LookupResponseData.address);
        Assert.False(Client.LookupResponseData.is_inspect);
    }

    [Fact]
    public void TheLoginButtonLogsTheDeviceIn()
    {
        controller.OnLoginButtonClick();
        FramesUntil(() => Client.LoginResponseData != null);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, Client.LoginResponseData.result_info.account.device_uuid);
    }

    [Fact]
    public void WithoutTheServerARequestFailsAndTheSceneGoesOn()
    {
        // With the server stopped, the failure callback fires and isProcessing is reset. A request
        // given no failure callback instead reports Unknown to its result callback.
        Scenes.StopHomeServer();
        NexusWebResult? result = null;
        bool failed = false;
        Client.RequestLookupInfo(r => result = r, () => failed = true);
        FramesUntil(() => failed);

        Assert.Null(result);
        Assert.False(Client.isProcessing);
        Client.RequestLookupInfo(r => result = r);
        FramesUntil(() => result != null);
        Assert.Equal(NexusWebResult.Unknown, result);
        Frames(2);
    }

    [Fact]
    public void ErrorCodesBecomeWebResults()
    {
        NexusWebResult? login = null, user = null;
        Client.RequestAction<NexusReqPacket.Login, NexusResPacket.Login>("login", new NexusReqPacket.Login(), true, (response, result) => login = result);
        Client.RequestGetUser((response, result) => user = result, null);
        FramesUntil(() => login != null && user != null);

        // A login with empty parameters is expected to map to InvalidParameters, and a user
        // request sent before login to Unknown.
        Assert.Equal(NexusWebResult.InvalidParameters, login);
        Assert.Equal(NexusWebResult.Unknown, user);
    }

    [Fact]
    public void RequestsCarryTheTokenAndAnAdvancingSequenceNumber()
    {
        bool loggedIn = false;
        Client.RequestLoginForGuest("guest-1", result => loggedIn = result == NexusWebResult.Ok);
        FramesUntil(() => loggedIn);

        NexusWebResult? first = null, second = null;
        Client.RequestCurrentTime((response, result) => first = result, null);
        Client.RequestGetHomeInfo((response, result) => second = result, null);
        FramesUntil(() => first != null && second != null);

        Assert.Equal(NexusWebResult.Ok, first);
        Assert.Equal(NexusWebResult.Ok, second);
        // Login requests are filtered out, so the first two recorded requests are the time and
        // home info ones. They are numbered 1 and 2 in send order, and each carries the access
        // token from login.
        var sent = Scenes.HomeServer.Received.Where(r => !r.StartsWith("login")).ToArray();
        Assert.Contains("\"packet_sequence_number\":1", sent[0]);
        Assert.Contains("\"packet_sequence_number\":2", sent[1]);
        Assert.All(sent, r => Assert.Contains(Client.LoginResponseData.result_info.access_token, r));
    }

    [Fact]
    public void OnlyABlockingRequestInFlightMeansProcessing()
    {
        bool timeAnswered = false;
        // Both callbacks set the flag, so the wait ends on success or failure. The time request is
        // not blocking, so isProcessing stays false, whereas the lookup sets it until its answer
        // arrives.
        Client.RequestCurrentTime((response, result) => timeAnswered = true, () => timeAnswered = true);
        Assert.False(Client.isProcessing);
        FramesUntil(() => timeAnswered);

        bool lookedUp = false;
        Client.RequestLookupInfo(result => lookedUp = true);
        Assert.True(Client.isProcessing);
        FramesUntil(() => lookedUp);
        Assert.False(Client.isProcessing);
    }
}
