using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world with its own game server stand-in, as the example starts them,
// and fails when a script threw on the way.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// The field is initialized before the constructor runs, so server.Url is ready for the
    /// environment setting below.
    /// </summary>
    protected readonly GameServer server = GameServer.Start();

    protected GameTest()
    {
        Host.Reset();
        // A fixed seed makes enemy spawns and drops repeat from run to run.
        UnityEngine.Random.InitState(7);
        UnityPurchasing.SetPaying(false);
        Scenes.stage = 1;
        Scenes.mode = 1;
        Scenes.booster = false;
        // The WWW stub reads this setting on each request, so every request goes to this test's
        // server.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(AppContext.BaseDirectory, "data"));
    }

    public void Dispose()
    {
        // The errors are collected before the teardown, and the assert comes last, so the world
        // and the server are reset even when it fails.
        string errors = string.Join("\n", Host.Errors);
        Host.Reset();
        server.Dispose();
        Assert.Equal("", errors);
    }

    protected static GameManagerScript Game => GameManagerScript.instance;

    protected static PlayerScript Ship => GameObject.Find("Player").GetComponent<PlayerScript>();

    // GameScene, after MissionScene has taken the stage and mode, and the user (signed in) when one is given.
    protected static void Play(int stage = 1, int mode = 1, User user = null)
    {
        Scenes.stage = stage;
        Scenes.mode = mode;
        Scenes.Start("MissionScene");
        if (user != null)
        {
            // An idx other than 0 marks the user as signed in.
            user.idx = 1;
            MissionManagerScript.instance.user = user;
        }
        Host.LoadScene("GameScene");
        Host.RunFrames(1);
    }

    // A server address on this machine where nothing listens.
    protected static string ClosedUrl()
    {
        // Port 0 lets the system pick a free port, and stopping the listener leaves that port
        // closed, so a request to it is refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        return "http://127.0.0.1:" + port;
    }

    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    protected static int Named(string name) => Host.Objects.Count(go => go.name == name);

    protected static void RunUntil(Func<bool> done, int limit)
    {
        // Checks before every frame and stops as soon as the condition holds; the final assert
        // checks it once more after the limit.
        for (int i = 0; i < limit && !done(); i++)
        {
            Host.RunFrames(1);
        }
        Assert.True(done(), "not reached in " + limit + " frames");
    }
}
