// Stand-in for the Unity engine: colliders and Physics.Raycast, worked out on the colliders' world boxes.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds { get { return Renderer.WorldBox(transform, center, size); } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        const int IgnoreRaycastLayer = 2;

        // The nearest enabled collider of an active object within maxDistance; objects on the "Ignore Raycast"
        // layer are skipped, and so is a collider the ray starts inside, as in Unity.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (GameObject go in GameObject.all)
            {
                if (go.destroyed || !go.activeInHierarchy || go.layer == IgnoreRaycastLayer) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled || !c.bounds.IntersectRay(ray, out float d) || d < 0f || d > maxDistance || d >= nearest) continue;
                    nearest = d;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
