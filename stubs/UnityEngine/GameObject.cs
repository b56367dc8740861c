// Stand-in for the Unity engine: GameObject (scene registry, Find, components, active state, tag).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool activeSelfValue = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, components.Length > 0 && typeof(RectTransform).IsAssignableFrom(components[0]))
        {
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.attach(this);
            components.Add(transform);
            all.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (activeInHierarchy != wasActive) Engine.ActiveChanged(this, !wasActive);
        }

        internal void activate() { activeSelfValue = true; }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in all)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != path[0]) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                Transform t = go.transform;
                for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in all)
                if (!go.destroyed && go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.FindAll(go => !go.destroyed && go.activeInHierarchy && go.tag == tag).ToArray();
        }

        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.attach(this);
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null && !c.destroyed; t = t.BaseType)
                    if (t.Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in GetComponentsInChildren<Component>(false))
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            collect(this, includeInactive, found);
            return found.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Array.FindAll(GetComponentsInChildren<Component>(includeInactive), type.IsInstanceOfType);
        }

        static void collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToArray()) collect(child.gameObject, includeInactive, found);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed && Engine.Call(mb, methodName, value) is System.Collections.IEnumerator e) mb.StartCoroutine(e);
        }


        internal GameObject Clone(Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(parent, copies);
            // As in Unity, a copied script's public fields that point inside the copied hierarchy point at the copies.
            foreach (Object c in copies.Values) if (c is MonoBehaviour) remap(c, copies);
            if (parent == null) foreach (Component c in copy.GetComponentsInChildren<Component>(true)) if (!(c is Transform)) Engine.ComponentAdded(c);
            return copy;
        }

        GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name + (parent == null ? "(Clone)" : ""), transform is RectTransform);
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.tag = tag;
            copy.activeSelfValue = activeSelfValue;
            transform.copyTo(copy.transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = c.CloneFor(copy);
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform, copies);
            return copy;
        }

        static void remap(Object script, Dictionary<Object, Object> copies)
        {
            foreach (System.Reflection.FieldInfo f in script.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                object value = f.GetValue(script);
                if (value is Object o && copies.TryGetValue(o, out Object copy)) f.SetValue(script, copy);
                else if (value is Object[] list)
                {
                    var mapped = (Object[])list.Clone();
                    for (int i = 0; i < mapped.Length; i++)
                        if (mapped[i] is Object item && copies.TryGetValue(item, out Object itemCopy)) mapped[i] = itemCopy;
                    f.SetValue(script, mapped);
                }
            }
        }
    }
}
