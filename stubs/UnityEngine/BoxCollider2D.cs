// Stands in for Unity's BoxCollider2D: a box turned and scaled with its transform.
namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = Vector2.one;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override void ComputeShape()
        {
            Transform t = transform;
            Vector2 o = offset;
            float hx = m_Size.x * 0.5f;
            float hy = m_Size.y * 0.5f;
            round = false;
            corners[0] = t.TransformPoint(new Vector3(o.x - hx, o.y - hy, 0f));
            corners[1] = t.TransformPoint(new Vector3(o.x + hx, o.y - hy, 0f));
            corners[2] = t.TransformPoint(new Vector3(o.x + hx, o.y + hy, 0f));
            corners[3] = t.TransformPoint(new Vector3(o.x - hx, o.y + hy, 0f));
            minX = maxX = corners[0].x;
            minY = maxY = corners[0].y;
            for (int i = 1; i < 4; i++)
            {
                minX = Mathf.Min(minX, corners[i].x);
                maxX = Mathf.Max(maxX, corners[i].x);
                minY = Mathf.Min(minY, corners[i].y);
                maxY = Mathf.Max(maxY, corners[i].y);
            }
        }
    }
}
