// The scene of the app, built in code because Unity's scene files are not here: the GameObjects the scripts
// find by name, the app's own components on them, and the references the Inspector would fill.
using System.Xml;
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
            references.quickviewLoaderScript = refMan.AddComponent<QuickviewLoader>();
            references.quizManagerScript = refMan.AddComponent<QuizManager>();

            GameObject camera = Inactive("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().fieldOfView = 30;
            references.objectInspectionCameraScript = camera.AddComponent<ObjectInspectionCamera>();
            var keyLight = new GameObject("Key light");
            keyLight.transform.SetParent(camera.transform);
            keyLight.AddComponent<Light>();
            GameObject guiCamera = Inactive("GUI Camera");
            guiCamera.AddComponent<Camera>();
            GameObject fps = Inactive("FPS");
            fps.AddComponent<FPSCounter>();
            GameObject joystick = Inactive("Joystick");
            joystick.AddComponent<Renderer>();
            joystick.AddComponent<BoxCollider>();
            GameObject wheel = Inactive("Wheel");
            wheel.AddComponent<GUITexture>();
            GameObject fadePlane = Inactive("fadePlane");
            fadePlane.AddComponent<Renderer>();

            GameObject gui = Inactive("GUI");
            references.textboxManagerScript = gui.AddComponent<TextboxManager>();
            references.guiMenuScript = gui.AddComponent<guiMenu>();

            GameObject body = Inactive("Body");
            BuildModel(body.transform);
            references.xmlFunctionsScript = body.AddComponent<XMLFunctions>();
            references.utilityFunctionsScript = body.AddComponent<UtilityFunctions>();
            references.selectionFunctionsScript = body.AddComponent<SelectionFunctions>();
            references.visibilityFunctionsScript = body.AddComponent<VisibilityFunctions>();
            references.keyboardMouseFunctionsScript = body.AddComponent<KeyboardMouseFunctions>();
            references.cameraFunctionsScript = body.AddComponent<CameraFunctions>();
            references.timelineManagerScript = body.AddComponent<TimelineManagerFunctions>();
            body.AddComponent<MovieImageAssetFunctions>();
            references.guiFunctionsScript = body.AddComponent<GUIFunctions>();
            body.AddComponent<mobileControlFunctions>();
            references.mainScript = body.AddComponent<Main_VB>();

            foreach (GameObject go in new[] { refMan, camera, guiCamera, fps, joystick, wheel, fadePlane, gui, body })
                go.SetActive(true);
            BuildLoadingScreen();
        }

        // The placeholder model, built from the app's structure data as the body scene would hold it:
        // Body/component/<system>/<group>/<structure>, named "Name~id", each structure a box that can be tapped,
        // the systems side by side and each system's structures one under the other, facing the camera.
        static void BuildModel(Transform body)
        {
            var component = new GameObject("component");
            component.transform.SetParent(body, false);
            var data = new XmlDocument();
            data.LoadXml(((TextAsset)Resources.Load("structures/structures")).text);
            XmlNodeList systems = data.DocumentElement.SelectNodes("system");
            for (int s = 0; s < systems.Count; s++)
            {
                Transform system = Named(systems[s], component.transform);
                int row = 0;
                foreach (XmlElement groupData in systems[s].SelectNodes("group"))
                {
                    Transform group = Named(groupData, system);
                    foreach (XmlElement structureData in groupData.SelectNodes("structure"))
                    {
                        Transform structure = Named(structureData, group);
                        structure.position = new Vector3((s - (systems.Count - 1) / 2f) * 2f, 3.5f - row++ * 1.2f, 0);
                        structure.localScale = new Vector3(1.6f, 1f, 0.5f);
                        var material = new Material(Shader.Find("Secret-VertexLit")) { name = structure.name, color = new Color(0.9f, 0.8f, 0.7f) };
                        structure.gameObject.AddComponent<Renderer>().sharedMaterial = material;
                        structure.gameObject.AddComponent<BoxCollider>();
                    }
                }
            }
        }

        static Transform Named(XmlNode data, Transform parent)
        {
            var go = new GameObject(data.Attributes["name"].Value + "~" + data.Attributes["id"].Value);
            go.transform.SetParent(parent, false);
            return go.transform;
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
