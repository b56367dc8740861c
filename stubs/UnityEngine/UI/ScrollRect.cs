// Stand-in for the Unity engine: ScrollRect, its content and normalized scroll position.
// The normalized position is where the content stands in the ScrollRect's own rect (0 when the content's left or
// bottom edge is at the view's, 1 when its right or top edge is): reading it measures the content, setting it moves
// the content's anchoredPosition, as in Unity. A finger's drag moves the content along the axes it scrolls on; no
// elasticity or inertia is run.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, EventSystems.IDragHandler
    {
        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;

        public void OnDrag(EventSystems.PointerEventData eventData)
        {
            if (content != null) content.anchoredPosition += new Vector2(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0);
        }

        public float horizontalNormalizedPosition
        {
            get { return normalized(true); }
            set { setNormalized(true, value); }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(normalized(true), normalized(false)); }
            set { setNormalized(true, value.x); setNormalized(false, value.y); }
        }

        // How far the content reaches past the view on the axis, and how far the view is from the content's start.
        void measure(bool x, out float hidden, out float offset)
        {
            Rect view = ((RectTransform)transform).screenRect, c = content.screenRect;
            hidden = x ? c.width - view.width : c.height - view.height;
            offset = x ? view.xMin - c.xMin : view.yMin - c.yMin;
        }

        float normalized(bool x)
        {
            if (content == null) return 0;
            measure(x, out float hidden, out float offset);
            if (hidden <= 0) return offset > 0 ? 1 : 0;
            return offset / hidden;
        }

        void setNormalized(bool x, float value)
        {
            if (content == null) return;
            measure(x, out float hidden, out float offset);
            float move = offset - value * hidden;
            content.anchoredPosition += x ? new Vector2(move, 0) : new Vector2(0, move);
        }
    }
}
