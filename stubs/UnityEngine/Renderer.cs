// Stand-in for the Unity engine: renderers, materials, shaders and lights. Nothing is drawn: they hold the data the app sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        Shader(string name) { this.name = name; }

        // Any shader asked for exists (the shaders draw, and drawing is not rebuilt); one name gives one shader.
        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out Shader shader) || !shader) found[name] = shader = new Shader(name);
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
            colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        // A colour never set reads as clear, as Unity reads a property the shader lacks.
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.clear; }

        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }

        public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
    }

    // The object's shape is a unit cube centred on its transform (a placeholder mesh), so bounds follow position, rotation and scale.
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        HashSet<Material> instances = new HashSet<Material>();

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); }
        }

        // As in Unity, reading material(s) gives this renderer its own copies, named "<name> (Instance)".
        public Material material
        {
            get { return shared.Length > 0 ? instance(0) : null; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++) instance(i);
                return (Material[])shared.Clone();
            }
        }

        Material instance(int i)
        {
            if (shared[i] == null || instances.Contains(shared[i])) return shared[i];
            var copy = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
            instances.Add(copy);
            return shared[i] = copy;
        }

        public Bounds bounds { get { return WorldBox(transform, Vector3.zero, Vector3.one); } }

        // World axis-aligned box around a local box (center, size) of a transform.
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            var box = new Bounds(t.TransformPoint(center - h), Vector3.zero);
            for (int i = 1; i < 8; i++)
                box.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
            return box;
        }

        internal override Component CloneFor(GameObject go)
        {
            var copy = (Renderer)base.CloneFor(go);
            copy.shared = (Material[])shared.Clone();
            copy.instances = new HashSet<Material>();
            return copy;
        }
    }

    public class Light : Behaviour
    {
        public int cullingMask { get; set; } = -1;
    }
}
