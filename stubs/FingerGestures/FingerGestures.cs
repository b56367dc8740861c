// Stand-in for the FingerGestures plugin (gesture recognition from touches; not rebuilt): only the swipe the app
// listens to. As the plugin's own FingerGestures object, it is put on an object of the scene; each frame it follows
// a single finger (a second finger makes it no swipe) and, when the finger lifts after moving at least minDistance
// pixels, raises OnSwipe with the point where it went down, its main direction and its speed in pixels per second.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection { Right, Left, Up, Down }

    public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);

    public static event SwipeEventHandler OnSwipe;

    public float minDistance = 50f;

    // A new start of the app: no listeners left from the last one (the host calls it, as Unibiller.Reset).
    public static void Reset()
    {
        OnSwipe = null;
    }

    bool tracking;
    Vector2 startPos;
    float startTime;

    void Update()
    {
        if (Input.touchCount == 0) return;
        if (Input.touchCount > 1) { tracking = false; return; }
        Touch finger = Input.GetTouch(0);
        if (finger.phase == TouchPhase.Began)
        {
            tracking = true;
            startPos = finger.position;
            startTime = Time.time;
        }
        else if (finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled)
        {
            if (!tracking) return;
            tracking = false;
            Vector2 move = finger.position - startPos;
            float distance = Vector2.Distance(finger.position, startPos);
            if (distance < minDistance || OnSwipe == null) return;
            SwipeDirection direction;
            if (Mathf.Abs(move.x) >= Mathf.Abs(move.y)) direction = move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
            else direction = move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
            OnSwipe(startPos, direction, distance / Mathf.Max(Time.time - startTime, Time.deltaTime));
        }
    }
}
