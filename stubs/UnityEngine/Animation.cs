// Stand-in for the Unity engine: legacy Animation, clips built with SetCurve, curves of keyframes and animation events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (Keyframe[])keys.Clone();
            Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        internal float length { get { return keys.Length > 0 ? keys[keys.Length - 1].time : 0f; } }

        // Cubic Hermite between neighbouring keys, using their tangents; held flat outside the keys.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt
                     + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        internal class Binding { public string path, property; public Type type; public AnimationCurve curve; }

        internal readonly List<Binding> bindings = new List<Binding>();
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        internal float length
        {
            get
            {
                float l = 0f;
                foreach (Binding b in bindings) l = Mathf.Max(l, b.curve.length);
                return l;
            }
        }

        // relativePath is the path from the animated object to the child ("" for itself); a null curve removes the binding.
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            bindings.RemoveAll(b => b.path == relativePath && b.type == type && b.property == propertyName);
            if (curve != null) bindings.Add(new Binding { path = relativePath, type = type, property = propertyName, curve = curve });
        }

        public void ClearCurves() { bindings.Clear(); }

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    // Played clips advance by Time.deltaTime each frame (after Update and coroutines, before LateUpdate), set the
    // bound properties and send their events to the object's scripts; at the end the last values stay and it stops.
    public class Animation : Behaviour
    {
        static readonly List<Animation> playing = new List<Animation>();
        float time, lastEventTime;
        bool started;
        int plays;

        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            if (clip == null) return false;
            time = 0f;
            lastEventTime = -1f;
            started = false;
            isPlaying = true;
            plays++;
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
            playing.Remove(this);
        }

        internal static void StepAll()
        {
            foreach (Animation a in playing.ToArray())
            {
                if (!a || !a.gameObject || !a.isPlaying) { playing.Remove(a); continue; }
                if (a.isActiveAndEnabled) a.step();
            }
        }

        void step()
        {
            if (started) time += Time.deltaTime;
            started = true;
            float length = clip.length, t = Mathf.Min(time, length);
            foreach (AnimationClip.Binding b in clip.bindings) apply(b, b.curve.Evaluate(t));
            int play = plays;
            foreach (AnimationEvent e in clip.events.ToArray())
                if (e.time > lastEventTime && e.time <= time && play == plays && isPlaying) gameObject.SendMessage(e.functionName);
            if (play != plays || !isPlaying) return;
            lastEventTime = time;
            if (time >= length) Stop();
        }

        void apply(AnimationClip.Binding b, float value)
        {
            Transform target = b.path == "" ? transform : transform.Find(b.path);
            if (target == null || !(target.GetComponent(b.type) is RectTransform rt)) return;
            Vector2 v;
            switch (b.property)
            {
                case "m_SizeDelta.x": v = rt.sizeDelta; v.x = value; rt.sizeDelta = v; break;
                case "m_SizeDelta.y": v = rt.sizeDelta; v.y = value; rt.sizeDelta = v; break;
                case "m_AnchoredPosition.x": v = rt.anchoredPosition; v.x = value; rt.anchoredPosition = v; break;
                case "m_AnchoredPosition.y": v = rt.anchoredPosition; v.y = value; rt.anchoredPosition = v; break;
            }
        }

        internal override Component CloneFor(GameObject go)
        {
            var copy = (Animation)base.CloneFor(go);
            copy.isPlaying = false;
            return copy;
        }
    }
}
