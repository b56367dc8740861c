// Stand-in for the Unity engine: Input. The host gives the state of mouse, fingers and keys for the coming
// frame (SetMouse, SetTouches, SetKeys); the app reads it as on a device, with presses and releases
// worked out against the previous frame. Touches also drive the mouse, as Unity does on a phone: one finger
// holds the left button, two the right one, three the middle one, at the first finger's position.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape, Menu, F2 }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
        public int tapCount { get; internal set; }
    }

    public static class Input
    {
        static Vector2 nextMouse, mouse;
        static HashSet<int> nextButtons = new HashSet<int>(), buttons = new HashSet<int>(), lastButtons = new HashSet<int>();
        static HashSet<string> nextKeys = new HashSet<string>(), keys = new HashSet<string>(), lastKeys = new HashSet<string>();
        static Vector2[] nextFingers = new Vector2[0], fingers = new Vector2[0];
        static Touch[] current = new Touch[0];
        static float lastTapTime = -1;
        static Vector2 lastTapPosition;
        static int lastTapCount;

        public static void SetMouse(Vector2 position, params int[] buttonsHeld)
        {
            nextMouse = position;
            nextButtons = new HashSet<int>(buttonsHeld);
        }

        public static void SetTouches(params Vector2[] positions)
        {
            nextFingers = positions;
            if (positions.Length > 0) SetMouse(positions[0], positions.Length == 1 ? 0 : positions.Length == 2 ? 1 : 2);
            else SetMouse(nextMouse);
        }

        public static void SetKeys(params string[] keysHeld) { nextKeys = new HashSet<string>(keysHeld); }

        internal static void reset()
        {
            nextMouse = mouse = Vector2.zero;
            nextButtons.Clear(); buttons.Clear(); lastButtons.Clear();
            nextKeys.Clear(); keys.Clear(); lastKeys.Clear();
            nextFingers = fingers = new Vector2[0];
            current = new Touch[0];
            lastTapTime = -1;
        }

        internal static void beginFrame()
        {
            lastButtons = buttons; buttons = new HashSet<int>(nextButtons);
            lastKeys = keys; keys = new HashSet<string>(nextKeys);
            mouse = nextMouse;
            var touches = new List<Touch>();
            for (int i = 0; i < nextFingers.Length; i++)
            {
                bool existed = i < fingers.Length;
                var t = new Touch { fingerId = i, position = nextFingers[i] };
                if (!existed)
                {
                    t.phase = TouchPhase.Began;
                    bool again = i == 0 && lastTapTime >= 0 && Time.time - lastTapTime < 0.3f && Vector2.Distance(lastTapPosition, t.position) < 30;
                    lastTapCount = i == 0 ? (again ? lastTapCount + 1 : 1) : lastTapCount;
                    if (i == 0) { lastTapTime = Time.time; lastTapPosition = t.position; }
                }
                else
                {
                    t.deltaPosition = nextFingers[i] - fingers[i];
                    t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                }
                t.tapCount = lastTapCount;
                touches.Add(t);
            }
            for (int i = nextFingers.Length; i < fingers.Length; i++)
                touches.Add(new Touch { fingerId = i, position = fingers[i], phase = TouchPhase.Ended, tapCount = lastTapCount });
            current = touches.ToArray();
            fingers = nextFingers;
        }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return buttons.Contains(button) && !lastButtons.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !buttons.Contains(button) && lastButtons.Contains(button); }

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int index) { return current[index]; }

        public static bool GetKey(string name) { return keys.Contains(name); }
        public static bool GetKeyDown(string name) { return keys.Contains(name) && !lastKeys.Contains(name); }
        public static bool GetKeyUp(string name) { return !keys.Contains(name) && lastKeys.Contains(name); }
        public static bool GetKey(KeyCode key) { return GetKey(key.ToString().ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(key.ToString().ToLowerInvariant()); }

        public static DeviceOrientation deviceOrientation { get { return (DeviceOrientation)Screen.orientation; } }
    }
}
