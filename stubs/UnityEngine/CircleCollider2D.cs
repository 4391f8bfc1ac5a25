// Stands in for Unity's CircleCollider2D: a circle scaled by the larger of the transform's scales.
namespace UnityEngine
{
    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal override void ComputeShape()
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            round = true;
            center = t.TransformPoint(offset);
            worldRadius = m_Radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
            minX = center.x - worldRadius;
            maxX = center.x + worldRadius;
            minY = center.y - worldRadius;
            maxY = center.y + worldRadius;
        }
    }
}
