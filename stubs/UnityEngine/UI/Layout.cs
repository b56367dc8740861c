// Stand-in for the Unity engine: uGUI layout components, holding the values the app reads and sets.
// No layout pass runs: children stay where the code puts them.
namespace UnityEngine
{
    public class RectOffset
    {
        public int top { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class ContentSizeFitter : MonoBehaviour { }

    public class AspectRatioFitter : MonoBehaviour
    {
        public float aspectRatio { get; set; } = 1;
    }

    public class LayoutElement : MonoBehaviour
    {
        public float minHeight { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public float spacing { get; set; }
    }
}
