// Stands in for Unity's Rect.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 position
        {
            get { return new Vector2(x, y); }
            set { x = value.x; y = value.y; }
        }

        public Vector2 size
        {
            get { return new Vector2(width, height); }
            set { width = value.x; height = value.y; }
        }

        public bool Contains(Vector2 point)
        {
            // Negative sizes count here; Unity's Contains without allowInverse finds no point
            // inside such a rect.
            float xMin = Math.Min(x, x + width);
            float yMin = Math.Min(y, y + height);
            return point.x >= xMin && point.x < xMin + Math.Abs(width)
                && point.y >= yMin && point.y < yMin + Math.Abs(height);
        }

        public bool Contains(Vector3 point)
        {
            return Contains(new Vector2(point.x, point.y));
        }
    }
}
