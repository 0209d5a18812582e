// Part of the plain stand-in for the Unity engine (headless): the rectangle of UI objects, kept as stored values.
// Every GameObject's transform is one. anchoredPosition is the local position's x and y; size and offsets
// follow the engine's formulas.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Mul(sizeDelta, pivot); }
            set
            {
                var d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Mul(d, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Mul(sizeDelta, Vector2.one - pivot); }
            set
            {
                var d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Mul(d, pivot);
            }
        }

        internal Rect rect
        {
            get
            {
                var parentSize = parent is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);
                var size = sizeDelta + Mul(anchorMax - anchorMin, parentSize);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        // Corners in world space: bottom-left, top-left, top-right, bottom-right.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            var r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }

        static Vector2 Mul(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
    }
}
