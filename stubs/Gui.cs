// Stand-in for the Unity engine (not Unity itself): the immediate-mode GUI. Nothing is rendered:
// each draw is recorded in screen coordinates for the host, and a click that the host gives goes
// to the first Button or Toggle drawn under it in the next OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { MiddleCenter, MiddleRight }
    public enum FontStyle { Normal, Italic }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
    }

    public static class Screen
    {
        public static int width, height;
    }

    /// <summary>One draw of a frame: kind is button, toggle, label or texture; name is the style's
    /// or the texture's name.</summary>
    public class Drawn
    {
        public string kind, name, text;
        public Rect rect;
        public bool on;
        public float rotation;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix;
        private static readonly Stack<Rect> groups = new Stack<Rect>();

        /// <summary>Unity starts each script's OnGUI with no group and no rotation.</summary>
        internal static void Begin()
        {
            groups.Clear();
            matrix = default;
        }

        public static void BeginGroup(Rect position) => groups.Push(Place(position));
        public static void EndGroup() => groups.Pop();

        public static void DrawTexture(Rect position, Texture image) => Draw("texture", position, image?.name ?? "none", null);
        public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, style.name, text);
        public static bool Button(Rect position, string text, GUIStyle style) => Clicked(Draw("button", position, style.name, text));

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Drawn toggle = Draw("toggle", position, style.name, text);
            toggle.on = Clicked(toggle) ? !value : value;
            return toggle.on;
        }

        private static Rect Place(Rect position)
        {
            if (groups.Count > 0) { position.x += groups.Peek().x; position.y += groups.Peek().y; }
            return position;
        }

        internal static Drawn Draw(string kind, Rect position, string name, string text)
        {
            Drawn drawn = new Drawn { kind = kind, rect = Place(position), name = name, text = text, rotation = matrix.rotation };
            Host.drawing.Add(drawn);
            return drawn;
        }

        private static bool Clicked(Drawn control)
        {
            if (Host.click == null || !control.rect.Contains(Host.click.Value)) return false;
            Host.click = null;
            return true;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix.rotation += angle;
    }
}
