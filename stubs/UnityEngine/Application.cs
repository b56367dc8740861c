// Stand-in for the Unity engine: Application. OpenURL, ExternalCall, Quit and LoadLevelAdditive are recorded in
// Requests so that the host's `screen` shows what the app asked for; the first three are not carried out, and
// since there are no scene files a level's objects are built by the builder the host registers (LevelBuilder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

    public enum SystemLanguage { English }

    public static class Application
    {
        // What the app asked the device for ("url ...", "external ...", "quit"), newest last.
        public static readonly List<string> Requests = new List<string>();

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static bool runInBackground { get; set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("ATLAS_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AnatomyAtlas");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Requests.Add("url " + url); }

        public static void ExternalCall(string functionName, params object[] args)
        {
            Requests.Add("external " + functionName + "(" + string.Join(", ", args) + ")");
        }

        public static void Quit() { Requests.Add("quit"); }

        // The host's builder of a level's objects (there are no scene files): LoadLevelAdditive calls it.
        public static Action<string> LevelBuilder;

        public static void LoadLevelAdditive(string name)
        {
            Requests.Add("level " + name);
            LevelBuilder?.Invoke(name);
        }
    }
}
