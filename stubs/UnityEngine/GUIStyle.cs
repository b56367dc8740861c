// Stand-in for the Unity engine: IMGUI skins, styles and contents (GUISkin, GUIStyle, GUIStyleState, GUIContent).
// A skin makes its styles on demand by name (case-insensitive, as Unity looks them up). A .guiskin file may be
// empty or list styles one a line as "name fontSize"; a style's CalcSize/CalcHeight estimate the text from its
// length and the font size (a glyph half the size wide, a line 1.2 times the size high).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text { get; private set; } = "";
        public Texture image { get; private set; }
        public string tooltip { get; private set; } = "";

        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? ""; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip ?? ""; }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;

        internal GUIStyleState copy() { return new GUIStyleState { background = background, textColor = textColor }; }
    }

    public class GUIStyle
    {
        internal const int DefaultFontSize = 14;
        internal int fontSize;

        public string name { get; private set; } = "";
        public GUIStyleState normal { get; private set; } = new GUIStyleState();
        public GUIStyleState hover { get; private set; } = new GUIStyleState();
        public GUIStyleState active { get; private set; } = new GUIStyleState();

        internal GUIStyle(string name, int fontSize) { this.name = name; this.fontSize = fontSize; }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            fontSize = other.fontSize;
            normal = other.normal.copy();
            hover = other.hover.copy();
            active = other.active.copy();
        }

        // A style named in a GUI call is the current skin's style of that name.
        public static implicit operator GUIStyle(string str) { return str == null ? null : GUI.skin.GetStyle(str); }

        float size { get { return fontSize > 0 ? fontSize : DefaultFontSize; } }
        float lineHeight { get { return Mathf.Ceil(size * 1.2f); } }

        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = content.text.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            var textSize = new Vector2(longest * size / 2, lines.Length * lineHeight);
            if (content.image == null) return textSize;
            var imageSize = new Vector2(content.image.width, content.image.height);
            if (content.text == "") return imageSize;
            return new Vector2(imageSize.x + textSize.x, Math.Max(imageSize.y, textSize.y));
        }

        // The height of the text wrapped at word boundaries to the width (a longer word is broken).
        public float CalcHeight(GUIContent content, float width)
        {
            int perLine = Math.Max(1, (int)(width / (size / 2))), lines = 0;
            foreach (string paragraph in content.text.Split('\n'))
            {
                int used = 0;
                lines++;
                foreach (string word in paragraph.Split(' '))
                {
                    int need = used == 0 ? word.Length : used + 1 + word.Length;
                    if (need <= perLine) { used = need; continue; }
                    if (used > 0) lines++;
                    lines += (word.Length - 1) / perLine;
                    used = word.Length - (word.Length - 1) / perLine * perLine;
                }
            }
            float height = lines * lineHeight;
            return content.image == null ? height : Math.Max(height, content.image.height);
        }
    }

    public class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

        internal GUISkin() { }

        // A skin read from a .guiskin file: empty, or one style a line as "name fontSize".
        internal static GUISkin FromText(string text)
        {
            var skin = new GUISkin();
            foreach (string line in text.Split('\n'))
            {
                string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;
                int fontSize = 0;
                if (parts.Length > 1) int.TryParse(parts[1], out fontSize);
                skin.styles[parts[0]] = new GUIStyle(parts[0], fontSize);
            }
            return skin;
        }

        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle(styleName, 0);
            return style;
        }
    }
}
