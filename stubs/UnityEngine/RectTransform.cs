// Stands in for Unity's RectTransform: a UI transform with a size; the pivot is its centre.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal Vector2 size;

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPositionValue.x, localPositionValue.y); }
            set { localPositionValue = new Vector3(value.x, value.y, localPositionValue.z); }
        }

        // In local space, centred on the pivot.
        public Rect rect
        {
            get { return new Rect(-size.x * 0.5f, -size.y * 0.5f, size.x, size.y); }
        }
    }
}
