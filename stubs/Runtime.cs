// Stand-in for the Unity engine (not Unity itself): time, input, levels, logging, stored
// preferences, resources and the web request, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>A finger; its position is measured from the bottom-left of the screen.</summary>
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host: the Horizontal axis, the accelerometer and the fingers down.</summary>
    public static class Input
    {
        public static Vector3 acceleration;
        internal static float horizontal;
        internal static readonly List<Touch> fingers = new List<Touch>();
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static Touch[] touches => fingers.ToArray();
        public static int touchCount => fingers.Count;
    }

    public static class Application
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Host.levelToLoad = index;
        public static void OpenURL(string url) => Host.Print("open " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.quit = true;
            Host.Print("quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("log " + message);
    }

    /// <summary>Kept in the file that PLAYERPREFS_FILE names (playerprefs.txt by default), a
    /// key=value line each, and read back on the next start.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        internal static void Load()
        {
            values.Clear();
            if (File.Exists(Path))
                foreach (string[] pair in File.ReadAllLines(Path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
                    values[pair[0]] = pair[1];
        }

        public static void Save() => File.WriteAllLines(Path, values.Select(v => v.Key + "=" + v.Value));
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key), out int n) ? n : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value.ToString();
    }

    /// <summary>Resources/NAME.png beside the build gives a Texture2D named NAME.</summary>
    public static class Resources
    {
        public static Object Load(string path) =>
            File.Exists(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
    }

    /// <summary>Waits game time, scaled by Time.timeScale.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    /// <summary>Posts the form over HTTP and waits for the reply when made. SCORE_SERVER, where
    /// set, takes the place of the address's scheme and host, keeping the path.</summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public readonly string error, text;

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("SCORE_SERVER");
            if (server != null) url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
            try
            {
                HttpResponseMessage reply = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = reply.Content.ReadAsStringAsync().Result;
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public struct NetworkPlayer
    {
        /// <summary>This machine's first non-loopback IPv4 address, else 0.0.0.0.</summary>
        public string ipAddress => NetworkInterface.GetAllNetworkInterfaces()
            .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
            .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a))?.ToString() ?? "0.0.0.0";
    }

    public static class Network
    {
        public static NetworkPlayer player => new NetworkPlayer();
    }
}
