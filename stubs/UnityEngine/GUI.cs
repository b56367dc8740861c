// Stand-in for the Unity engine: the immediate-mode GUI. Each call records what it draws this frame (screen
// rect, text or image name, style name) in Drawn: the rect is where the control lands on the screen after groups,
// scroll views and GUI.matrix, cut to what is visible (the screen, the enclosing groups and scroll views); a control
// with nothing visible is not recorded. A Button is pressed when the click the host gave this frame (mouse pressed
// and released) falls inside its recorded rect and GUI.enabled was true; as in Unity, the first enabled button
// under the point where the mouse went down takes the click, and it fires only if the mouse is released inside it.
using System;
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
        struct Area { public Vector2 offset; public Rect clip; }

        public static readonly List<GUIRecord> Drawn = new List<GUIRecord>();
        static readonly Stack<Area> areas = new Stack<Area>();
        static Vector2 offset, downPoint = new Vector2(-1, -1);
        static Rect clip;
        static bool clickTaken, invalidMatrixLogged;
        static Matrix4x4 matrixValue = Matrix4x4.identity;
        static GUISkin skinValue, defaultSkin = new GUISkin { name = "GameSkin" };

        public static bool enabled { get; set; } = true;
        public static Color color { get; set; } = Color.white;

        public static GUISkin skin
        {
            get { return skinValue ? skinValue : defaultSkin; }
            set { skinValue = value; }
        }

        // A matrix that cannot be inverted is ignored, as Unity does.
        public static Matrix4x4 matrix
        {
            get { return matrixValue; }
            set
            {
                float det = value.m00 * (value.m11 * value.m22 - value.m12 * value.m21) - value.m01 * (value.m10 * value.m22 - value.m12 * value.m20) +
                            value.m02 * (value.m10 * value.m21 - value.m11 * value.m20);
                if (det != 0) matrixValue = value;
                else if (!invalidMatrixLogged)
                {
                    invalidMatrixLogged = true;
                    Debug.LogError("Ignoring invalid matrix assigned to GUI.matrix - the matrix needs to be invertible.");
                }
            }
        }

        internal static void reset()
        {
            defaultSkin = new GUISkin { name = "GameSkin" };
            invalidMatrixLogged = false;
            downPoint = new Vector2(-1, -1);
            TouchScreenKeyboard.reset();
            beginFrame();
        }

        // Each frame's OnGUI starts from a clean state, as each OnGUI does in Unity.
        internal static void beginFrame()
        {
            Drawn.Clear();
            areas.Clear();
            offset = Vector2.zero;
            clip = new Rect(0, 0, Screen.width, Screen.height);
            enabled = true;
            color = Color.white;
            matrixValue = Matrix4x4.identity;
            skinValue = null;
            clickTaken = false;
            if (Input.GetMouseButtonDown(0)) downPoint = mousePoint();
        }

        static Vector2 mousePoint() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

        // The screen rect of a rect given in the current group: group offsets, then the matrix (bounding box).
        static Rect toScreen(Rect r)
        {
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (Vector2 c in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMax, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax) })
            {
                Vector2 p = GUIUtility.apply(matrixValue, c + offset);
                x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y); x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y);
            }
            return new Rect(round(x0), round(y0), round(x1 - x0), round(y1 - y0));
        }

        // A rotation and its undoing leave float noise; a thousandth of a pixel is below what matters.
        static float round(float v) { return (float)Math.Round(v, 3); }

        static Rect intersect(Rect a, Rect b)
        {
            float x0 = Math.Max(a.xMin, b.xMin), y0 = Math.Max(a.yMin, b.yMin);
            return new Rect(x0, y0, Math.Max(0, Math.Min(a.xMax, b.xMax) - x0), Math.Max(0, Math.Min(a.yMax, b.yMax) - y0));
        }

        static GUIRecord record(string kind, Rect position, string text, GUIStyle style)
        {
            Rect visible = intersect(toScreen(position), clip);
            if (visible.width <= 0 || visible.height <= 0) return null;
            var rec = new GUIRecord { kind = kind, rect = visible, text = text ?? "", style = style == null ? null : style.name, enabled = enabled };
            Drawn.Add(rec);
            return rec;
        }

        static string describe(GUIContent content)
        {
            if (content == null) return "";
            return string.IsNullOrEmpty(content.text) && content.image != null ? content.image.name : content.text;
        }

        static string describe(Texture image) { return image != null ? image.name : ""; }

        static bool clicked(GUIRecord rec)
        {
            if (rec == null || !rec.enabled || clickTaken || !Input.GetMouseButtonUp(0) || !rec.rect.Contains(downPoint)) return false;
            clickTaken = true;
            return rec.rect.Contains(mousePoint());
        }

        public static void Label(Rect position, string text, GUIStyle style) { record("label", position, text, style); }
        public static void Label(Rect position, Texture image, GUIStyle style) { record("label", position, describe(image), style); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { record("label", position, describe(content), style); }

        public static void Box(Rect position, Texture image) { record("box", position, describe(image), null); }
        public static void Box(Rect position, string text, GUIStyle style) { record("box", position, text, style); }
        public static void Box(Rect position, Texture image, GUIStyle style) { record("box", position, describe(image), style); }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { record("box", position, describe(content), style); }

        public static bool Button(Rect position, string text) { return clicked(record("button", position, text, null)); }
        public static bool Button(Rect position, string text, GUIStyle style) { return clicked(record("button", position, text, style)); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return clicked(record("button", position, describe(image), style)); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return clicked(record("button", position, describe(content), style)); }

        public static void DrawTexture(Rect position, Texture image) { record("image", position, describe(image), null); }

        public static void BeginGroup(Rect position)
        {
            areas.Push(new Area { offset = offset, clip = clip });
            clip = intersect(clip, toScreen(position));
            offset += position.position;
        }

        public static void EndGroup() { endArea(); }

        // The contents are drawn in viewRect's coordinates, moved by the scroll position and cut to position.
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(viewRect.width - position.width, 0));
            scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Math.Max(viewRect.height - position.height, 0));
            areas.Push(new Area { offset = offset, clip = clip });
            clip = intersect(clip, toScreen(position));
            offset += position.position - viewRect.position - scrollPosition;
            return scrollPosition;
        }

        public static void EndScrollView() { endArea(); }

        static void endArea()
        {
            if (areas.Count == 0) return;
            Area a = areas.Pop();
            offset = a.offset;
            clip = a.clip;
        }

        // The offset of the current group, for GUIUtility (a point in the group to a point before the matrix).
        internal static Vector2 groupOffset { get { return offset; } }
    }

    public static class GUIUtility
    {
        // Rotates what is drawn after it by angle degrees (clockwise on the screen) around a point of the current group.
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector2 p = pivotPoint + GUI.groupOffset;
            float a = angle * (float)Math.PI / 180f, cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
            Matrix4x4 r = Matrix4x4.identity;
            r.m00 = cos; r.m01 = -sin; r.m10 = sin; r.m11 = cos;
            r.m03 = p.x - (cos * p.x - sin * p.y);
            r.m13 = p.y - (sin * p.x + cos * p.y);
            GUI.matrix = multiply(r, GUI.matrix);
        }

        internal static Vector2 apply(Matrix4x4 m, Vector2 v)
        {
            return new Vector2(m.m00 * v.x + m.m01 * v.y + m.m03, m.m10 * v.x + m.m11 * v.y + m.m13);
        }

        static Matrix4x4 multiply(Matrix4x4 a, Matrix4x4 b)
        {
            float[] x = values(a), y = values(b), z = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) z[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            return new Matrix4x4
            {
                m00 = z[0], m01 = z[1], m02 = z[2], m03 = z[3], m10 = z[4], m11 = z[5], m12 = z[6], m13 = z[7],
                m20 = z[8], m21 = z[9], m22 = z[10], m23 = z[11], m30 = z[12], m31 = z[13], m32 = z[14], m33 = z[15]
            };
        }

        static float[] values(Matrix4x4 m)
        {
            return new[] { m.m00, m.m01, m.m02, m.m03, m.m10, m.m11, m.m12, m.m13, m.m20, m.m21, m.m22, m.m23, m.m30, m.m31, m.m32, m.m33 };
        }
    }
}
