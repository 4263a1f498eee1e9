/*
 * Stand-in for the Unity engine: a UI transform. anchoredPosition is the pivot's position from the
 * anchor point in the parent's rect; the rect's size comes from sizeDelta and stretched anchors.
 */
namespace UnityEngine
{
    /// <summary>
    /// Computes the rect from the parent's rect, the anchors and sizeDelta, and computes
    /// localPosition as the anchor point plus anchoredPosition. A parent that is not a
    /// RectTransform counts as a zero rect.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        private float depth;

        private Rect ParentRect
        {
            get
            {
                RectTransform p = parent as RectTransform;
                return p ? p.rect : new Rect(0f, 0f, 0f, 0f);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Vector2.Scale(ParentRect.size, anchorMax - anchorMin) + sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        private Vector2 AnchorPoint
        {
            get
            {
                Rect p = ParentRect;
                Vector2 at = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
                return p.position + Vector2.Scale(p.size, at);
            }
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 xy = AnchorPoint + anchoredPosition;
                return new Vector3(xy.x, xy.y, depth);
            }
            set
            {
                anchoredPosition = (Vector2)value - AnchorPoint;
                depth = value.z;
            }
        }
    }
}
