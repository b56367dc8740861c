// Stand-in for the Unity engine: Camera, a perspective projection between the screen and the world.
using System;

namespace UnityEngine
{
    // Looks along its transform's +Z from its position; fieldOfView is vertical, in degrees; screen pixels count
    // from the bottom left, and rect (a fraction of the screen) is where the camera draws.
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(49 / 255f, 77 / 255f, 121 / 255f, 5 / 255f);
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        // The enabled camera tagged "MainCamera", else the first enabled one.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in GameObject.all)
                    if (!go.destroyed && go.activeInHierarchy)
                        foreach (Camera c in go.GetComponents<Camera>())
                        {
                            if (!c.enabled) continue;
                            if (go.tag == "MainCamera") return c;
                            if (first == null) first = c;
                        }
                return first;
            }
        }

        // rect in screen pixels, clipped to the screen.
        internal Rect pixelRect
        {
            get
            {
                Rect r = rect;
                float x0 = Mathf.Clamp(r.xMin, 0f, 1f), y0 = Mathf.Clamp(r.yMin, 0f, 1f), x1 = Mathf.Clamp(r.xMax, 0f, 1f), y1 = Mathf.Clamp(r.yMax, 0f, 1f);
                return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
            }
        }

        // Camera-space direction (z = 1) through a screen point.
        Vector3 viewDirection(Vector3 screen)
        {
            Rect p = pixelRect;
            float tanHalf = MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f);
            float nx = (screen.x - p.x) / p.width * 2f - 1f, ny = (screen.y - p.y) / p.height * 2f - 1f;
            return new Vector3(nx * tanHalf * p.width / p.height, ny * tanHalf, 1f);
        }

        // The ray starts on the near plane, as in Unity.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = transform.rotation * viewDirection(position);
            return new Ray(transform.position + d * nearClipPlane, d);
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (viewDirection(position) * position.z);
        }

        // z of the result is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Rect p = pixelRect;
            float tanHalf = MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f);
            float nx = v.x / (v.z * tanHalf * p.width / p.height), ny = v.y / (v.z * tanHalf);
            return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, v.z);
        }
    }
}
