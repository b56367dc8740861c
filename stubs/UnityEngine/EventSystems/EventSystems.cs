// Stand-in for the Unity engine: the EventSystems drag handler interfaces and their event data.
// The host calls the handlers of the object a finger drags; PointerEventData carries nothing the app reads.
namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
