// Stand-in for the Unity engine: sound and movies. Nothing is played: Play records what was asked in Application.Requests.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play()
        {
            if (!isActiveAndEnabled) Debug.LogWarning("Can not play a disabled audio source");
            else if (clip != null) Application.Requests.Add("sound " + clip.name);
        }
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path) { Application.Requests.Add("movie " + path); }
    }
}
