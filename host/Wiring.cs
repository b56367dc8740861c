// Fills the serialized references of the app's components as the Inspector would: each unset public field of an
// engine type gets a new child object named after the field, holding that component (and the extra components
// the scene gives such an object, listed per field); uGUI objects get the parts a person's tap needs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Wiring
    {
        // field name → components the object of that field holds, when its field type does not say
        static readonly Dictionary<string, Type[]> extra = new Dictionary<string, Type[]>();

        public static void Give(string field, params Type[] components) { extra[field] = components; }

        // Wires every unset public field of the component (and, for templates, of the components they hold).
        public static T Wire<T>(T component) where T : Component
        {
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(component) is UnityEngine.Object set && set) continue;
                Type t = f.FieldType;
                if (t == typeof(GameObject)) f.SetValue(component, Child(component.transform, f.Name, null).gameObject);
                else if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && !t.IsAbstract)
                    f.SetValue(component, t == typeof(RectTransform) ? Child(component.transform, f.Name, null) : Child(component.transform, f.Name, t).GetComponent(t));
            }
            return component;
        }

        static Transform Child(Transform parent, string name, Type type)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            if (extra.TryGetValue(name, out Type[] components))
                foreach (Type c in components) Add(go, c);
            if (type != null && go.GetComponent(type) == null) Add(go, type);
            return go.transform;
        }

        // A component as the scene holds it: a Toggle shows its state on an Image, an Animation has its clip,
        // a scroll view its content, an input field its text.
        public static Component Add(GameObject go, Type type)
        {
            if (type == typeof(global::Toggle) && go.GetComponent<Image>() == null) go.AddComponent<Image>();
            Component c = go.AddComponent(type);
            if (c is Selectable s && s.targetGraphic == null) s.targetGraphic = go.GetComponent<Graphic>();
            if (c is Animation a) a.clip = new AnimationClip();
            if (c is ScrollRect sr) sr.content = Child(go.transform, "Content", null) as RectTransform;
            if (c is InputField field) field.textComponent = Child(go.transform, "Text", typeof(Text)).GetComponent<Text>();
            return c;
        }
    }
}
