/*
 * Checks the game's score requests against a local HTTP server and against a port nothing listens
 * on. Each test points SCORE_SERVER at a loopback port, brings a Run onto the highway, starts
 * GameGUI's request coroutines by hand and lets one frame pass so they finish, then reads the log
 * and stored preferences. Dispose clears the variable again so later tests reach no server.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class OnlineScoresTests : IDisposable
{
    private static int FreePort()
    {
        // Binding port 0 lets the system pick a free port; stopping the listener frees it for the
        // server, or leaves it closed so requests fail.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Points the game's requests at this port and starts the example onto the highway.</summary>
    private static (Run, GameGUI) Highway(int port)
    {
        Environment.SetEnvironmentVariable("SCORE_SERVER", "http://127.0.0.1:" + port);
        return (Run.Highway(), Run.Script<GameGUI>("GameGUI"));
    }

    public void Dispose() => Environment.SetEnvironmentVariable("SCORE_SERVER", null);

    [Fact]
    public void PlayersAndScoresGoToTheServerAndTheBestComesBack()
    {
        int port = FreePort();
        using HttpListener server = ScoreServer.Start(port);
        (Run run, GameGUI gui) = Highway(port);
        gui.StartCoroutine(gui.CreatePlayer("Ann"));
        // One frame is enough for the request to the local server to complete and store the
        // player.
        run.Do("frames 1");
        Assert.Equal(("Ann", 1), (PlayerPrefs.GetString(GameControl.PLAYER_NAME_KEY), PlayerPrefs.GetInt(GameControl.PLAYER_EXISTS_KEY)));
        // The stored player is cleared and the same name created again; the server refuses it, so
        // both keys must stay cleared.
        PlayerPrefs.SetString(GameControl.PLAYER_NAME_KEY, "");
        PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY, 0);
        gui.StartCoroutine(gui.CreatePlayer("Ann"));
        run.Do("frames 1");
        Assert.Equal(("", 0), (PlayerPrefs.GetString(GameControl.PLAYER_NAME_KEY), PlayerPrefs.GetInt(GameControl.PLAYER_EXISTS_KEY)));
        GameControl.score = 500;
        gui.StartCoroutine(gui.SendScore("Ann"));
        gui.StartCoroutine(gui.GetPlayer());
        gui.StartCoroutine(gui.GetBestScore());
        // The log must hold the saved-score reply and the no-such-player error, and the best score
        // stored is Ann with 500.
        string log = run.Do("frames 1");
        Assert.Contains("log request completed!: <success>The score has been saved</success>", log);
        Assert.Contains("log request completed!: <error>No player with that username</error>", log);
        Assert.Equal(("Ann", 500), (PlayerPrefs.GetString(GameControl.GAME_BESTSCORED_PLAYER_KEY), PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY)));
    }

    [Fact]
    public void AnUnreachableServerIsLoggedAsAWwwError()
    {
        (Run run, GameGUI gui) = Highway(FreePort());
        gui.StartCoroutine(gui.CreatePlayer("Ann"));
        gui.StartCoroutine(gui.SendScore("Ann"));
        gui.StartCoroutine(gui.GetPlayer());
        gui.StartCoroutine(gui.GetBestScore());
        // Each of the four coroutines logs one WWW error, so exactly four matches are expected.
        Assert.Equal(4, Regex.Matches(run.Do("frames 1"), "log WWW Error: ").Count);
        // Failed requests store neither the player flag nor the best score.
        Assert.False(PlayerPrefs.HasKey(GameControl.PLAYER_EXISTS_KEY) || PlayerPrefs.HasKey(GameControl.GAME_BESTSCORE_KEY));
    }
}
