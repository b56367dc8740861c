// Stand-in for the Unity engine: the SceneManagement namespace, which the timeline files import.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
