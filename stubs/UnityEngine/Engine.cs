// Stand-in for the Unity engine: the player loop. Runs the MonoBehaviour lifecycle (Awake, OnEnable, Start,
// FixedUpdate, Update, coroutines, LateUpdate, OnGUI, OnDisable, OnDestroy), Invoke and deferred Destroy,
// one deterministic frame per call to Frame(). The host and the tests drive it; Reset() clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class State { public bool awoken, enabledCalled, started; }

        class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<MonoBehaviour, State> states = new Dictionary<MonoBehaviour, State>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;    // a singleton of the last scene is gone too
            }
            GameObject.all.Clear();
            behaviours.Clear();
            states.Clear();
            coroutines.Clear();
            invocations.Clear();
            pendingDestroys.Clear();
            Time.reset();
            Random.reset();
            Input.reset();
            GUI.reset();
            UI.InputField.reset();
            PlayerPrefs.reload();
        }

        // Loads a scene: the objects (built inactive) all become active first, then their scripts wake, as in Unity,
        // so that every Awake can find every object; a script whose object an earlier Awake turned off stays asleep.
        public static void Load(params GameObject[] roots)
        {
            foreach (GameObject go in roots) go.activate();
            foreach (GameObject go in roots)
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                    if (states.ContainsKey(mb) && mb.gameObject.activeInHierarchy) wake(mb);
        }

        // Takes an inactive object built in code out of the scene, as a prefab: it is not found, its scripts never run,
        // and Instantiate makes active copies of it.
        public static GameObject Template(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                GameObject.all.Remove(t.gameObject);
                foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>()) { behaviours.Remove(mb); states.Remove(mb); }
            }
            go.activate();
            return go;
        }

        public static void Frame()
        {
            Time.advance();
            Input.beginFrame();
            foreach (MonoBehaviour mb in running())
            {
                State s = states[mb];
                if (s.started || !isRunning(mb)) continue;
                s.started = true;
                object r = Call(mb, "Start", null, true);
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            foreach (MonoBehaviour mb in running()) if (isRunning(mb) && states[mb].started) Call(mb, "FixedUpdate", null, true);
            foreach (MonoBehaviour mb in running()) if (isRunning(mb) && states[mb].started) Call(mb, "Update", null, true);
            runInvocations();
            stepCoroutines(false);
            Animation.StepAll();
            foreach (MonoBehaviour mb in running()) if (isRunning(mb) && states[mb].started) Call(mb, "LateUpdate", null, true);
            GUI.beginFrame();
            foreach (MonoBehaviour mb in running()) if (isRunning(mb) && states[mb].started) Call(mb, "OnGUI", null, true);
            stepCoroutines(true);
            foreach (var d in pendingDestroys.ToArray())
                if (d.Value <= Time.time) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
        }

        static List<MonoBehaviour> running() { return new List<MonoBehaviour>(behaviours); }

        static bool isRunning(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        // Calls a message method of the behaviour by name (any visibility, declared on its class or a base class).
        public static object Call(MonoBehaviour mb, string methodName, object arg) { return Call(mb, methodName, arg, false); }

        static object Call(MonoBehaviour mb, string methodName, object arg, bool lifecycle)
        {
            MethodInfo m = find(mb.GetType(), methodName, arg != null);
            if (m == null && arg != null && !lifecycle) m = find(mb.GetType(), methodName, false);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
                return null;
            }
        }

        static MethodInfo find(Type type, string methodName, bool oneArg)
        {
            string key = type.FullName + "." + methodName + (oneArg ? "/1" : "/0");
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                    if (m.Name == methodName && m.GetParameters().Length == (oneArg ? 1 : 0) && !m.IsAbstract) { found = m; break; }
            methodCache[key] = found;
            return found;
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            states[mb] = new State();
            if (mb.gameObject.activeInHierarchy) wake(mb);
        }

        static void wake(MonoBehaviour mb)
        {
            State s = states[mb];
            if (!s.awoken) { s.awoken = true; Call(mb, "Awake", null, true); }
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && !s.enabledCalled)
            {
                s.enabledCalled = true;
                Call(mb, "OnEnable", null, true);
            }
        }

        static void sleep(MonoBehaviour mb)
        {
            State s = states[mb];
            if (!s.enabledCalled) return;
            s.enabledCalled = false;
            Call(mb, "OnDisable", null, true);
            StopCoroutines(mb, c => true);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (!states.ContainsKey(mb)) continue;
                if (nowActive && mb.gameObject.activeInHierarchy) wake(mb);
                else if (!nowActive) sleep(mb);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (!states.ContainsKey(mb)) return;
            if (enabled) wake(mb); else sleep(mb);
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) destroyComponent(c);
                go.destroyed = true;
                go.transform.SetParent(null, false);
                GameObject.all.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) DestroyNow(c.gameObject);
                else { destroyComponent(c); c.gameObject.components.Remove(c); }
            }
            else obj.destroyed = true;
        }

        static void destroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && states.TryGetValue(mb, out State s))
            {
                sleep(mb);
                if (s.awoken) Call(mb, "OnDestroy", null, true);
                behaviours.Remove(mb);
                states.Remove(mb);
                invocations.RemoveAll(i => i.target == mb);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var c = new Coroutine(mb, routine);
            step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == mb && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void stepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) continue;
                object w = c.waitingOn;
                if ((w is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && c.yieldedFrame == Time.frameCount)) continue;
                if (w is WaitForSeconds ws && ws.until > Time.time) continue;
                if (w is Coroutine other && !other.done) continue;
                if (w is WWW download && !download.isDone) continue;
                step(c);
                if (c.done) coroutines.Remove(c);
            }
        }

        static void step(Coroutine c)
        {
            c.waitingOn = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.stack.Clear(); break; }
                if (!more) { c.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (cur is WaitForSeconds ws) ws.until = Time.time + ws.seconds;
                c.waitingOn = cur;
                c.yieldedFrame = Time.frameCount;
                return;
            }
            c.done = true;
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { target = mb, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invocations.RemoveAll(i => i.target == mb && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invocations.Exists(i => i.target == mb && i.method == method);
        }

        static void runInvocations()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.time > Time.time || !isRunning(i.target)) continue;
                if (i.repeat < 0) invocations.Remove(i); else i.time += Math.Max(i.repeat, Time.deltaTime);
                Call(i.target, i.method, null);
            }
        }
    }
}
