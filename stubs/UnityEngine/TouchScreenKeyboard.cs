// Stand-in for the Unity engine: the on-screen keyboard. Open shows it (visible) with the given text; the host's
// `type TEXT` calls Type, which puts the text into the open keyboard and closes it as the Done key does.
namespace UnityEngine
{
    public enum TouchScreenKeyboardType { Default }

    public class TouchScreenKeyboard
    {
        static TouchScreenKeyboard open;

        public string text { get; set; }
        public bool done { get; private set; }
        public bool wasCanceled { get; private set; }

        public static bool visible { get; private set; }

        TouchScreenKeyboard(string text) { this.text = text ?? ""; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            open = new TouchScreenKeyboard(text);
            visible = true;
            return open;
        }

        // Host-facing: types the text into the open keyboard and closes it (done). False when no keyboard is open.
        public static bool Type(string text)
        {
            if (open == null) return false;
            open.text = text;
            open.done = true;
            open = null;
            visible = false;
            return true;
        }

        // A text field selected takes the focus, as on a device: the open keyboard ends, its text unused.
        internal static void cancel()
        {
            if (open != null) open.wasCanceled = true;
            reset();
        }

        internal static void reset()
        {
            open = null;
            visible = false;
        }
    }
}
