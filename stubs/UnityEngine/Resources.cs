// Stand-in for the Unity engine: Resources. Load(path) reads src/Resources/<path>.<ext> as copied beside the
// app: .xml/.txt become a TextAsset, images a blank Texture2D of their size, .guiskin a GUISkin, a .wav an
// AudioClip, .prefab a GameObject template (outside the scene) that Instantiate copies; a missing file gives null,
// as in Unity. Loaded assets are kept, so a second Load returns the same object.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object cached) && cached) return cached;
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) != stem) continue;
                Object asset = read(file);
                if (asset == null) continue;
                asset.name = stem;
                loaded[path] = asset;
                return asset;
            }
            return null;
        }

        static Object read(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml": case ".txt": case ".bytes": return new TextAsset(File.ReadAllText(file));
                case ".png": case ".jpg": case ".jpeg": return Texture2D.FromImage(File.ReadAllBytes(file));
                case ".guiskin": return GUISkin.FromText(File.ReadAllText(file));
                case ".wav": return new AudioClip();
                case ".prefab": return prefab(File.ReadAllText(file));
                default: return null;
            }
        }

        // A prefab placeholder names the objects the code looks up, one a line: "path: Component, ..." ("." is the
        // root, "A/B" a child B of A, RectTransform makes it a uGUI object), and "= words" gives its Text its text.
        // The objects are kept out of the scene and their components are not started: Instantiate copies them.
        static GameObject prefab(string text)
        {
            GameObject root = null;
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                string words = null;
                int eq = line.IndexOf('=');
                if (eq >= 0) { words = line.Substring(eq + 1).Trim(); line = line.Substring(0, eq); }
                int colon = line.IndexOf(':');
                string path = (colon >= 0 ? line.Substring(0, colon) : line).Trim();
                string[] types = colon >= 0 ? line.Substring(colon + 1).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries) : new string[0];
                var go = Array.IndexOf(types, "RectTransform") >= 0 ? new GameObject(path.Substring(path.LastIndexOf('/') + 1), typeof(RectTransform)) : new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                GameObject.all.Remove(go);
                if (path == ".") root = go;
                else go.transform.SetParent(path.IndexOf('/') < 0 ? root.transform : root.transform.Find(path.Substring(0, path.LastIndexOf('/'))), false);
                foreach (string typeName in types)
                {
                    if (typeName == "RectTransform") continue;
                    Type type = typeof(GameObject).Assembly.GetType("UnityEngine." + typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine.UI." + typeName);
                    var c = (Component)Activator.CreateInstance(type);
                    c.attach(go);
                    go.components.Add(c);
                    if (words != null && c is UI.Text t) t.text = words;
                }
            }
            return root;
        }

        public static Object Load(string path, Type type)
        {
            Object asset = Load(path);
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object asset = Load(path);
            if (typeof(T) == typeof(Sprite) && asset is Texture2D tex)
                asset = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            return asset is T t ? new[] { t } : new T[0];
        }

        public static void UnloadAsset(Object asset)
        {
            foreach (var kv in new List<KeyValuePair<string, Object>>(loaded))
                if (ReferenceEquals(kv.Value, asset)) loaded.Remove(kv.Key);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
