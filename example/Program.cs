// The host's part, as Unity plays the game: starts it at level 0 on the engine stand-in, runs the
// commands read from standard input and prints what happens.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Start();
        Run(System.Console.In);
    }

    public static void Start()
    {
        Screen.width = 1280;
        Screen.height = 720;
        Host.Start(Levels.Build);
    }

    /// <summary>Runs commands, one a line, until the input ends or the game quits; the end of the
    /// input closes the game as Unity's close does, saving the stored preferences.</summary>
    public static void Run(TextReader commands)
    {
        for (string line; !Host.Quit && (line = commands.ReadLine()) != null;)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            if (words[0] == "" || words[0].StartsWith("#")) continue;
            if (words[0] == "frames") Host.Frames(int.Parse(arg));
            else if (words[0] == "click" && Centre(arg, "button", "toggle") is Vector2 click) Host.Click(click);
            else if (words[0] == "touch" && Centre(arg, "texture") is Vector2 touch) Host.Touch(new Vector2(touch.x, Screen.height - touch.y));
            else if (words[0] == "release") Host.Release();
            else if (words[0] == "axis") Host.Axis(Number(arg));
            else if (words[0] == "tilt") Input.acceleration = new Vector3(Number(arg), 0, 0);
            else if (words[0] == "screen") foreach (Drawn drawn in Host.LastFrame) Host.Out.WriteLine(Describe(drawn));
            else if (words[0] == "objects") foreach (GameObject o in Host.Objects) Host.Out.WriteLine(Describe(o));
            else if (words[0] != "click" && words[0] != "touch") Host.Out.WriteLine("unknown command: " + line);
        }
        PlayerPrefs.Save();
    }

    /// <summary>The centre of the last draw of one of these kinds with this name, from the top-left.</summary>
    private static Vector2? Centre(string name, params string[] kinds)
    {
        Drawn drawn = Host.LastFrame.LastOrDefault(d => d.name == name && kinds.Contains(d.kind));
        if (drawn == null) Host.Out.WriteLine("nothing drawn named " + name);
        return drawn == null ? null : new Vector2(drawn.rect.x + drawn.rect.width / 2, drawn.rect.y + drawn.rect.height / 2);
    }

    private static string Describe(Drawn drawn)
    {
        string line = (drawn.kind == "label" ? "label \"" + drawn.text + "\"" : drawn.kind + " " + drawn.name)
            + " " + Text(drawn.rect.x) + "," + Text(drawn.rect.y) + " " + Text(drawn.rect.width) + "," + Text(drawn.rect.height);
        if (drawn.kind == "toggle") line += drawn.on ? " on" : " off";
        return drawn.rotation != 0 ? line + " rotated " + Text(drawn.rotation) : line;
    }

    private static string Describe(GameObject o)
    {
        Vector3 at = o.transform.position;
        Color? colour = o.renderer?.material.color;
        return o.name + " " + Text(at.x) + "," + Text(at.y) + "," + Text(at.z)
            + (colour is Color c ? " colour " + Text(c.r) + "," + Text(c.g) + "," + Text(c.b) : "");
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    private static string Text(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
