// Stand-in for the Unity engine: text layout, estimated from the text's length and font size.
// No fonts are read: a character is half the font size wide, a line 1.15 font sizes high, lines wrap at word
// breaks within the width, and rich-text tags take no room.
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum VerticalWrapMode { Truncate, Overflow }

    public struct TextGenerationSettings
    {
        internal int fontSize;
        internal Vector2 generationExtents;
        public VerticalWrapMode verticalOverflow;
    }

    public class TextGenerator
    {
        static readonly Regex richTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        int lineCount;

        // Lays the text out; lines beyond the box's height are cut when the settings truncate.
        public bool Populate(string str, TextGenerationSettings settings)
        {
            string plain = richTextTag.Replace(str ?? "", "");
            float lineHeight = settings.fontSize * 1.15f, width = settings.generationExtents.x;
            int perLine = width > 0 ? Mathf.Max(1, (int)(width / (settings.fontSize * 0.5f))) : int.MaxValue;
            lineCount = 0;
            if (plain.Length > 0)
                foreach (string paragraph in plain.Split('\n'))
                {
                    int lines = 1, used = 0;
                    foreach (string word in paragraph.Split(' '))
                    {
                        if (used > 0 && used + 1 + word.Length > perLine) { lines++; used = 0; }
                        used += (used > 0 ? 1 : 0) + word.Length;
                        while (used > perLine) { lines++; used -= perLine; }
                    }
                    lineCount += lines;
                }
            if (settings.verticalOverflow == VerticalWrapMode.Truncate && settings.generationExtents.y > 0)
                lineCount = Mathf.Min(lineCount, (int)(settings.generationExtents.y / lineHeight));
            return true;
        }

        // The height the whole text needs at the settings' width.
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            Populate(str, settings);
            return lineCount * settings.fontSize * 1.15f;
        }
    }
}
