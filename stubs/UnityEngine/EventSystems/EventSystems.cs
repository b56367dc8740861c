// Stand-in for the Unity engine: the EventSystems drag handler interfaces and their event data.
// The host calls the handlers of the object a finger drags; PointerEventData carries the finger's position and its
// move since the last event (screen pixels from the bottom left), which the app does not read but ScrollRect does.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position, delta;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
