// Fills the serialized references of the app's components as the Inspector would: each unset public field of an
// engine type gets a new child object named after the field, holding that component (and the extra components
// the scene gives such an object, listed per field), a sprite field a placeholder picture named after it; uGUI
// objects get the parts a person's tap needs (an app toggle its up and down pictures).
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
        static readonly Dictionary<string, Type[]> extra = new Dictionary<string, Type[]>
        {
            // the tablet's bars (UIBarManager)
            { "topBar", new[] { typeof(global::Toggle) } },
            { "bottomBar", new[] { typeof(global::Toggle) } },
            { "topBarAtlas", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "topBarMaxMin", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "topBarFavorite", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "topBarHelp", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "topBarMaleFemale", new[] { typeof(Button), typeof(global::Toggle) } },
            { "topBarBlackWhite", new[] { typeof(Button), typeof(global::Toggle) } },
            { "topBarHistory", new[] { typeof(Button), typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "bottomBarMultiSelect", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "bottomBarDraw", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "bottomBarNotes", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "bottomBarSearch", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "bottomBarShare", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "bottomBarQuiz", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "bottomBarAnimations", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "bottomBarStore", new[] { typeof(global::Toggle), typeof(ToggleWithBG) } },
            { "leftLampshadeButton", new[] { typeof(global::Toggle) } },
            { "rightLampshadeButton", new[] { typeof(global::Toggle) } },
            { "historyPopup", new[] { typeof(global::Toggle) } },
            { "addTextboxPopup", new[] { typeof(global::Toggle) } },
            { "favoritesImage", new[] { typeof(global::Toggle) } },
            { "viewCreator", new[] { typeof(LibraryCreationUIScreen) } },
            { "notecardCreator", new[] { typeof(NotecardCreationUIScreen) } },
            { "closeSearchButton", new[] { typeof(Button) } },
            { "closeFavoritesButton", new[] { typeof(Button) } },
            { "closeStoreButton", new[] { typeof(Button) } },
            { "closeShareButton", new[] { typeof(Button) } },
            { "activateBtn", new[] { typeof(Button), typeof(global::Toggle) } },
            { "renameBtn", new[] { typeof(Image) } },
            // the content box (ContentBoxIPhone) and the quiz and index screens
            { "backgroundImage", new[] { typeof(global::Toggle) } },
            { "visibilityObject", new[] { typeof(global::Toggle) } },
            { "actionObject", new[] { typeof(global::Toggle) } },
            { "mainButtonsObject", new[] { typeof(global::Toggle), typeof(VerticalLayoutGroup) } },
            { "breadcrumbExpandButton", new[] { typeof(global::Toggle) } },
            { "helpButton", new[] { typeof(global::Toggle) } },
            { "iapButton", new[] { typeof(Button) } },
            { "iapBackButton", new[] { typeof(Button) } },
            { "falseButton", new[] { typeof(LayoutElement) } },
            { "viewSavedObj", new[] { typeof(Animation) } },
            { "hideButton", new[] { typeof(global::Toggle) } },
            { "fadeButton", new[] { typeof(global::Toggle) } },
            { "hideOthersButton", new[] { typeof(global::Toggle) } },
            { "fadeOthersButton", new[] { typeof(global::Toggle) } },
            { "audioButton", new[] { typeof(global::Toggle) } },
            { "definitionButton", new[] { typeof(Button) } },
            { "diseasesButton", new[] { typeof(Button) } },
            // the notecard display's close button and the phone's wheel's tab
            { "xButton", new[] { typeof(Button) } },
            { "tab", new[] { typeof(Button) } },
        };

        // Wires every unset public field of the component (and, for templates, of the components they hold).
        public static T Wire<T>(T component) where T : Component
        {
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(component) is UnityEngine.Object set && set) continue;
                Type t = f.FieldType;
                // lists and arrays the Inspector shows are empty, never missing
                if (f.GetValue(component) == null && t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                if (f.GetValue(component) == null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(t));
                if (t == typeof(Sprite)) f.SetValue(component, new Sprite { name = f.Name });
                else if (t == typeof(GameObject)) f.SetValue(component, Child(component.transform, f.Name, null).gameObject);
                else if (t == typeof(Transform)) f.SetValue(component, Child(component.transform, f.Name, null));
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
            if (c is global::Toggle tg) { tg.upSprite = new Sprite { name = "upSprite" }; tg.downSprite = new Sprite { name = "downSprite" }; }
            if (c is Animation a) a.clip = new AnimationClip();
            if (c is ScrollRect sr) sr.content = Child(go.transform, "Content", null) as RectTransform;
            if (c is InputField field) field.textComponent = Child(go.transform, "Text", typeof(Text)).GetComponent<Text>();
            return c;
        }
    }
}
