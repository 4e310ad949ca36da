using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ZendaRa;

/// <summary>
/// Server time: with the framework's useServerTime on, the boot asks the settings asset's timeStampUrl for the time.
/// </summary>
[Collection("Engine")]
public class ServerTimeTests
{
    /// <summary>
    /// Starts the home scene as the host does, with the framework's inspector box useServerTime ticked and the
    /// settings asset's timeStampUrl at url; runs until the framework's load event, for at most that many seconds,
    /// and returns that event.
    /// </summary>
    static LoadEventType? StartWithServerTime(string url, float seconds, float timeScale = 1f)
    {
        HomeStartTests.StartHomeScene(0f);
        Time.timeScale = timeScale;
        ZendaRaFramework framework = ZendaRaFramework.Instance;
        framework.useServerTime = true;
        Resources.Load<ZendaRaData>("GameData/ZendaRaData").networkConfig.timeStampUrl = url;
        LoadEventType? given = null;
        Action<LoadEventType> home = framework.loadEvent;
        framework.loadEvent = e => { given = e; home(e); };
        // The stand-in's WWW keeps game time from running ahead of real time while the answer is out, so a slow
        // machine only makes this loop take longer; it ends at the framework's load event.
        float end = Time.realtimeSinceStartup + seconds;
        while (given == null && Time.realtimeSinceStartup < end)
        {
            StandIn.Step();
        }
        StandIn.Step();
        return given;
    }

    [Fact]
    public void TheBootTakesTheTimeFromTheTimeServer()
    {
        using (HttpListener server = TimeServer.Start(0))
        {
            Assert.Equal(LoadEventType.SUCCESS, StartWithServerTime(server.Prefixes.Single() + "timestamp", 21f));
        }
        Assert.True(ZendaRaFramework.Instance.WWWTimeIsDone());
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Assert.InRange(TimeManager.Instance.TimeStamp, now - 10, now + 10);
        Assert.IsType<HomeSceneMainMenuContext>(Singleton<ContextManager>.Instance.PeekOrNull());
    }

    [Fact]
    public void NoServerIsAServerErrorAndASilentOneATimeoutAndTheMenuStaysShut()
    {
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        int port = ((IPEndPoint)silent.LocalEndpoint).Port;
        // The connection is taken but never answered. Game time runs ten times as fast (as TimeMachine's cheat
        // does), so the 20 s the boot waits pass in 2 s.
        Assert.Equal(LoadEventType.NETWORK_TIMEOUT, StartWithServerTime("http://127.0.0.1:" + port + "/", 3f, 10f));
        silent.Stop();
        Assert.Equal(0, GameObject.Find("UIRoot").transform.childCount);

        Assert.Equal(LoadEventType.SERVER_ERROR, StartWithServerTime("http://127.0.0.1:" + port + "/", 21f));
        Assert.Equal(0, GameObject.Find("UIRoot").transform.childCount);
    }

    [Fact]
    public void AfterATimeoutTheBootAsksAgainAndOpensTheMenuOnceTheServerAnswers()
    {
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        // As in a release build, the framework prefab has useServerTime ticked, so the framework built again asks too.
        ZendaRaFramework prefab = Resources.Load<ZendaRaFramework>("Prefab/Framework");
        prefab.useServerTime = true;
        try
        {
            using (HttpListener server = TimeServer.Start(0))
            {
                string silentUrl = "http://localhost:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
                Assert.Equal(LoadEventType.NETWORK_TIMEOUT, StartWithServerTime(silentUrl, 3f, 10f));
                Resources.Load<ZendaRaData>("GameData/ZendaRaData").networkConfig.timeStampUrl = server.Prefixes.Single() + "timestamp";
                float end = Time.realtimeSinceStartup + 5f;
                while (Singleton<ContextManager>.Instance.PeekOrNull() == null && Time.realtimeSinceStartup < end)
                {
                    StandIn.Step();
                }
            }
        }
        finally
        {
            prefab.useServerTime = false;
            silent.Stop();
        }
        Assert.IsType<HomeSceneMainMenuContext>(Singleton<ContextManager>.Instance.PeekOrNull());
    }
}
