// The scene of the app, built in code because Unity's scene files are not here: the GameObjects the scripts
// find by name, the app's own components on them, and the references the Inspector would fill.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Scene
    {
        public const string Copyright = "Copyright (c) Anatomy Atlas. All rights reserved.";

        // Sets the screen of the device ("tablet" 1024x768, "phone" 1136x640) and builds the scene on it.
        public static void Build(string device)
        {
            Engine.Reset();
            if (device == "phone") Screen.SetResolution(1136, 640, true);
            else Screen.SetResolution(1024, 768, true);
            Screen.orientation = ScreenOrientation.LandscapeLeft;

            GameObject refMan = Inactive("RefMan");
            ReferenceManager references = refMan.AddComponent<ReferenceManager>();
            references.universalMaster = refMan.AddComponent<UniversalMaster>();
            references.systemLoaderScript = refMan.AddComponent<SystemLoader>();
            refMan.SetActive(true);

            BuildLoadingScreen();
        }

        static void BuildLoadingScreen()
        {
            GameObject canvas = Inactive("LoadingCanvas", true);
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>();
            LoadingController loading = canvas.AddComponent<LoadingController>();
            loading.copyrightText = Copyright;
            loading.logoImg = Child<RawImage>(canvas, "Logo");
            loading.loadingTexts = new[] { Child<Text>(canvas, "LoadingText1"), Child<Text>(canvas, "LoadingText2") };
            foreach (Text text in loading.loadingTexts) text.gameObject.AddComponent<ContentSizeFitter>();
            loading.versionNum = Child<Text>(canvas, "Version");
            loading.copyright = Child<Text>(canvas, "Copyright");
            loading.phoneLoadingText = Child<Text>(canvas, "PhoneLoadingText");
            canvas.SetActive(true);
        }

        static GameObject Inactive(string name, bool ui = false)
        {
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.SetActive(false);
            return go;
        }

        // A new child object holding one component, for a reference the Inspector would fill.
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }
    }
}
