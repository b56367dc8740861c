// Plays the scene: turns a person's commands (tap, drag, key, click, press, wait, screen, ...) into input for
// the stand-in engine, runs frames, and prints what the last frame shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public class Player
    {
        // url: the shared link the app is launched with (the e-mail's link hands its target= on as atlas://TARGET), or null
        public static Player Start(string device, string url = null)
        {
            int target = url == null ? -1 : url.IndexOf("target=");
            CustomUrlSchemeAndroid.launchedUrl = target < 0 ? url : "atlas://" + url.Substring(target + 7);
            Scene.Build(device);
            var player = new Player();
            player.Frames(1);
            return player;
        }

        public void Frames(int n)
        {
            for (int i = 0; i < n; i++) Engine.Frame();
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        // Screen pixel counted from the top left, as a person sees it, to Unity's (from the bottom left).
        static Vector2 P(string x, string y) { return new Vector2(F(x), Screen.height - F(y)); }

        // Runs one command line; returns what it prints (screen) or an empty string.
        public string Run(string line)
        {
            string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return "";
            switch (a[0])
            {
                case "tap": Hold(a.Skip(3), () => Tap(P(a[1], a[2]))); break;
                case "doubletap": Hold(a.Skip(3), () => { Tap(P(a[1], a[2])); Tap(P(a[1], a[2])); }); break;
                case "drag":
                    if (a.Skip(5).Contains("middle")) MouseDrag(P(a[1], a[2]), P(a[3], a[4]), 2);
                    else Hold(a.Skip(5), () => Move(new[] { P(a[1], a[2]) }, new[] { P(a[3], a[4]) }));
                    break;
                case "pinch":
                    {
                        // the fingers lie on a diagonal, D1 then D2 apart
                        Vector2 c = P(a[1], a[2]), diagonal = new Vector2(0.3536f, 0.3536f);
                        Vector2 d1 = diagonal * F(a[3]), d2 = diagonal * F(a[4]);
                        Move(new[] { c - d1, c + d1 }, new[] { c - d2, c + d2 });
                        break;
                    }
                case "twofinger":
                    {
                        Vector2 from = P(a[1], a[2]), to = a.Length > 4 ? P(a[3], a[4]) : from, gap = new Vector2(50, 0);
                        Move(new[] { from - gap, from + gap }, new[] { to - gap, to + gap });
                        break;
                    }
                case "turn": Turn(a[1] == "portrait"); break;
                case "key":
                    Input.SetKeys(string.Join(" ", a.Skip(1)).Split('+'));
                    Frames(1);
                    Input.SetKeys();
                    Frames(2);
                    break;
                case "type":
                    {
                        string text = string.Join(" ", a.Skip(1));
                        if (!TouchScreenKeyboard.Type(text) && !InputField.Type(text)) return "no keyboard or field to type into\n";
                        Frames(2);
                        break;
                    }
                case "click": return Click(string.Join(" ", a.Skip(1)));
                case "press": return Press(a.Skip(1).ToArray());
                case "wait": Frames(a.Length > 1 ? int.Parse(a[1]) : 1); break;
                case "screen": return ScreenText();
                default: return "unknown command: " + a[0] + "\n";
            }
            return "";
        }

        public void Tap(Vector2 p)
        {
            Input.SetTouches(p);
            Frames(1);
            Input.SetTouches();
            Frames(2);
        }

        // Keys held (pressed a frame before, released a frame after) while a gesture runs.
        void Hold(IEnumerable<string> keys, Action gesture)
        {
            string[] held = keys.ToArray();
            if (held.Length > 0) { Input.SetKeys(held); Frames(1); }
            gesture();
            if (held.Length > 0) { Input.SetKeys(); Frames(1); }
        }

        // A mouse button (2 = middle) pressed at `from`, moved to `to` and released.
        void MouseDrag(Vector2 from, Vector2 to, int button)
        {
            for (int s = 0; s <= Steps; s++)
            {
                Input.SetMouse(Vector2.Lerp(from, to, s / (float)Steps), button);
                Frames(1);
            }
            Input.SetMouse(to);
            Frames(2);
        }

        const int Steps = 20;

        // Fingers go down at `from`, move to `to` over several frames, and lift; one finger drags the uGUI object
        // under it that takes drags, as the EventSystem does.
        void Move(Vector2[] from, Vector2[] to)
        {
            GameObject target = from.Length == 1 ? DragTarget(from[0]) : null;
            var data = new PointerEventData { position = from[0] };
            for (int s = 0; s <= Steps; s++)
            {
                Input.SetTouches(from.Select((f, i) => Vector2.Lerp(f, to[i], s / (float)Steps)).ToArray());
                if (target != null && s > 0)
                {
                    Vector2 p = Vector2.Lerp(from[0], to[0], s / (float)Steps);
                    data.delta = p - data.position;
                    data.position = p;
                    if (s == 1) foreach (var h in target.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
                    foreach (var h in target.GetComponents<IDragHandler>()) h.OnDrag(data);
                }
                Frames(1);
            }
            Input.SetTouches();
            if (target != null) foreach (var h in target.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            Frames(2);
        }

        // The topmost (last made) uGUI object under the point that takes drags, or null.
        static GameObject DragTarget(Vector2 p)
        {
            GameObject found = null;
            foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                if ((mb is IDragHandler || mb is IBeginDragHandler) && mb.transform is RectTransform rt && rt.screenRect.Contains(p)) found = mb.gameObject;
            return found;
        }

        void Turn(bool portrait)
        {
            int longSide = Math.Max(Screen.width, Screen.height), shortSide = Math.Min(Screen.width, Screen.height);
            Screen.SetResolution(portrait ? shortSide : longSide, portrait ? longSide : shortSide, true);
            Screen.orientation = portrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
            Frames(2);
        }

        string Click(string text)
        {
            if (EtceteraAndroid.ClickAlertButton(text) || DialogManager.Click(text)) { Frames(2); return ""; }
            GUIRecord rec = GUI.Drawn.LastOrDefault(r => r.text?.Trim() == text || r.style == text);
            // else the uGUI control showing that text (a button whose Text says it)
            Selectable control = null;
            if (rec == null)
                foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text>())
                    if (label.enabled && Regex.Replace(label.text ?? "", "<[^>]*>", "") == text)
                    {
                        for (Transform t = label.transform; t != null && control == null; t = t.parent) control = t.GetComponent<Selectable>();
                        if (control != null && OffScreen(control.transform)) control = null;   // a finger reaches only what is on screen
                    }
            if (control != null) { control.Tap(); Frames(2); return ""; }
            if (rec == null) return "nothing drawn with \"" + text + "\"\n";
            Tap(new Vector2(rec.rect.center.x, Screen.height - rec.rect.center.y));
            return "";
        }

        // press PATH taps the uGUI object at that path; press Component.method [arg] calls that method as the web page
        // hosting the app does (LabelFunctions, the quickview maker). Only an active control laid out on the screen
        // is reached, as by a finger.
        string Press(string[] a)
        {
            GameObject go = GameObject.Find(string.Join(" ", a));   // a path may hold spaces (a system's toggle)
            if (go != null)
            {
                Selectable control = go.GetComponent<Selectable>();
                if (control == null) return string.Join(" ", a) + " is not a control\n";
                if (OffScreen(go.transform)) return string.Join(" ", a) + " is not on screen\n";
                control.Tap();
                Frames(2);
                return "";
            }
            // press LABEL taps the control whose own text reads LABEL (a thumbnail of the grid by its name)
            bool hidden = false;
            foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text == string.Join(" ", a)))
                for (Transform p = t.transform; p != null; p = p.parent)
                    if (p.GetComponent<Selectable>() is Selectable labelled)
                    {
                        if (hidden = OffScreen(p)) break;
                        labelled.Tap();
                        Frames(2);
                        return "";
                    }
            if (hidden) return string.Join(" ", a) + " is not on screen\n";
            int dot = a[0].LastIndexOf('.');
            if (dot > 0)
            {
                string type = a[0].Substring(0, dot), method = a[0].Substring(dot + 1);
                foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                    if (mb.GetType().Name == type)
                    {
                        object r = Engine.Call(mb, method, a.Length > 1 ? string.Join(" ", a.Skip(1)) : null);
                        if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
                        Frames(2);
                        return "";
                    }
            }
            return "nothing to press at " + string.Join(" ", a) + "\n";
        }

        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        // A uGUI control laid out wholly outside the screen (the phone's bar of the other orientation).
        static bool OffScreen(Transform t)
        {
            Rect r = t is RectTransform rt ? rt.screenRect : new Rect(0, 0, 1, 1);
            return r.xMax <= 0 || r.yMax <= 0 || r.xMin >= Screen.width || r.yMin >= Screen.height;
        }

        // A toggle's state as the app keeps it: the project's Toggle its own (getState), the engine's (and one in a
        // toggle group, whose selection it is) isOn.
        static bool On(UnityEngine.UI.Toggle toggle)
        {
            return toggle is global::Toggle own && toggle.group == null ? own.getState() : toggle.isOn;
        }

        // One line per item that the last frame shows, each beginning with its kind.
        public string ScreenText()
        {
            var sb = new StringBuilder();
            foreach (GUIRecord r in GUI.Drawn) sb.Append("gui ").Append(r).Append('\n');
            foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>())
                if (g.enabled && g is Text t && t.text != "") sb.Append("ui ").Append(Path(t.transform)).Append(" \"").Append(t.text).Append(OffScreen(t.transform) ? "\" offscreen\n" : "\"\n");
            foreach (Selectable s in UnityEngine.Object.FindObjectsOfType<Selectable>())
                if (s.enabled)
                    sb.Append("ui ").Append(Path(s.transform)).Append(s is UnityEngine.UI.Toggle tg ? (On(tg) ? " toggle on" : " toggle off") : s is Slider sl ? FormattableString.Invariant($" slider {sl.value:0.##}") : " button")
                      .Append(s.interactable ? "" : " disabled").Append(OffScreen(s.transform) ? " offscreen" : "").Append('\n');
            foreach (Image im in UnityEngine.Object.FindObjectsOfType<Image>())
                if (im.enabled && (im.color.a < 1 || im.sprite)) sb.Append("ui ").Append(Path(im.transform)).Append(" image ").Append(im.sprite ? im.sprite.name : "").Append(im.color.a < 1 ? " dimmed" : "").Append(OffScreen(im.transform) ? " offscreen\n" : "\n");
            ReferenceManager refMan = GameObject.Find("RefMan")?.GetComponent<ReferenceManager>();
            GameObject model = GameObject.Find("component");
            if (refMan != null && model != null)
            {
                foreach (Renderer r in model.transform.parent.GetComponentsInChildren<Renderer>(true))
                {
                    bool selected = false;
                    for (Transform t = r.transform; t != null && !selected; t = t.parent) selected = refMan.utilityFunctions().isObjectSelected(t.gameObject);
                    sb.Append("body ").Append(r.name).Append(!r.enabled || !r.gameObject.activeInHierarchy ? " hidden" : r.material.color.a < 1 ? " faded" : " shown")
                      .Append(selected ? " selected" : "").Append('\n');
                }
                QuickviewLoader views = refMan.quickviewLoader();
                sb.Append("view ").Append(views.lastQuickviewsSelection).Append(" \"").Append(views.quickviewsFullName).Append('"')
                  .Append(refMan.guiMenu().GetCurrExtraScene() != "" ? " scene " + refMan.guiMenu().GetCurrExtraScene() : "").Append('\n');
                ObjectInspectionCamera orbit = refMan.objectInspectionCamera();
                sb.Append(FormattableString.Invariant($"camera x={orbit.x:0.#} y={orbit.y:0.#} distance={orbit.distance:0.##} pivot={orbit.pivotPosition} body={model.transform.parent.position} background={refMan.main_VB().getMainCameraObj().camera.backgroundColor}")).Append('\n');
                if (refMan.main_VB().getJoystickEnabled())
                    sb.Append(FormattableString.Invariant($"joystick at ({refMan.main_VB().getP().x:0},{Screen.height - refMan.main_VB().getP().y:0})")).Append('\n');
                foreach (Telestrater.Stroke st in refMan.telestrater().strokes)
                    sb.Append(FormattableString.Invariant($"stroke {st.points.Count} points from {st.points[0]} to {st.points[st.points.Count - 1]}")).Append('\n');
            }
            foreach (string request in Application.Requests)
                sb.Append(request).Append('\n');
            return sb.ToString();
        }
    }
}
