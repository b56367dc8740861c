// Stand-in for the Unity engine: GUITexture, the Unity 4 component showing a texture on the screen (it holds its data; nothing is drawn).
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }
    }
}
