// Stand-in for the Unity engine: the immediate-mode GUI. Each call records what it draws this frame (screen
// rect, text or image name, style name) in Drawn; a Button is pressed when the click the host gave this
// frame (mouse released) falls inside its screen rect. Groups offset the rects; GUI.enabled is respected.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIRecord
    {
        public string kind, text, style;
        public Rect rect;
        public bool enabled;

        public override string ToString()
        {
            return kind + " [" + rect.x + "," + rect.y + " " + rect.width + "x" + rect.height + "] \"" + text + "\"" +
                   (string.IsNullOrEmpty(style) ? "" : " style=" + style) + (enabled ? "" : " disabled");
        }
    }

    public static class GUI
    {
        public static readonly List<GUIRecord> Drawn = new List<GUIRecord>();
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static Vector2 offset;

        public static bool enabled { get; set; } = true;

        internal static void reset() { Drawn.Clear(); beginFrame(); }

        internal static void beginFrame()
        {
            Drawn.Clear();
            groups.Clear();
            offset = Vector2.zero;
            enabled = true;
        }

        static GUIRecord record(string kind, Rect r, string text, string style)
        {
            var rec = new GUIRecord { kind = kind, rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height), text = text ?? "", style = style, enabled = enabled };
            Drawn.Add(rec);
            return rec;
        }

        // True when the mouse was released inside the recorded control this frame (screen y counted from the top).
        static bool clicked(GUIRecord rec)
        {
            if (!rec.enabled || !Input.GetMouseButtonUp(0)) return false;
            Vector3 m = Input.mousePosition;
            return rec.rect.Contains(new Vector2(m.x, Screen.height - m.y));
        }

        public static void Label(Rect position, string text) { record("label", position, text, null); }

        public static void Box(Rect position, string text) { record("box", position, text, null); }

        public static bool Button(Rect position, string text) { return clicked(record("button", position, text, null)); }

        public static void DrawTexture(Rect position, Texture image)
        {
            record("image", position, image == null ? "" : image.name, null);
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset += new Vector2(position.x, position.y);
        }

        public static void EndGroup() { offset = groups.Count > 0 ? groups.Pop() : Vector2.zero; }
    }
}
