// Stand-in for the online score server that GameGUI posts to (not the real service): a small HTTP
// server on 127.0.0.1 that keeps players and their scores in memory and answers createPlayer,
// createScore, getPlayer and getBestScores under /v1/ in the XML that the game reads.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

public static class ScoreServer
{
    /// <summary>dotnet run --project stubs/ScoreServer PORT</summary>
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Console.WriteLine("score server stand-in on http://127.0.0.1:" + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves on the port until the listener is stopped.</summary>
    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Dictionary<string, List<int>> players = new Dictionary<string, List<int>>();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) // the listener was stopped, whether or not it says so yet
                {
                    return;
                }
                NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                byte[] reply = Encoding.UTF8.GetBytes(Answer(players, context.Request.Url.AbsolutePath, form).ToString());
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(reply);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    private static XElement Answer(Dictionary<string, List<int>> players, string path, NameValueCollection form)
    {
        string name = form["username"];
        bool known = name != null && players.ContainsKey(name);
        switch (path)
        {
            case "/v1/createPlayer":
                if (known) return Error("A player with that username already exists");
                players[name] = new List<int> { Score(form) };
                return new XElement("success", "The player has been created");
            case "/v1/createScore":
                if (!known) return Error("No player with that username");
                players[name].Add(Score(form));
                return new XElement("success", "The score has been saved");
            case "/v1/getPlayer":
                return known ? Player(name, players[name].Max()) : Error("No player with that username");
            case "/v1/getBestScores":
                return new XElement("players", players.OrderByDescending(p => p.Value.Max())
                    .Take(int.Parse(form["limit"] ?? "10")).Select(p => Player(p.Key, p.Value.Max())));
            default:
                return Error("Unknown request " + path);
        }
    }

    /// <summary>A player with the best of the scores kept for it.</summary>
    private static XElement Player(string name, int best) =>
        new XElement("player", new XAttribute("username", name), new XElement("score", new XAttribute("score", best)));

    private static XElement Error(string message) => new XElement("error", message);
    private static int Score(NameValueCollection form) => int.TryParse(form["score"], out int score) ? score : 0;
}
