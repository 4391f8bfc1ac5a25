// Stands in for Unity's Collider2D: a trigger shape in world space.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private Vector2 m_Offset;
        // Bumped when the collider stops taking part, so its contacts end.
        internal int epoch;
        internal bool registered;
        internal bool hasBody;
        // The world shape: a circle, or a quadrilateral's corners in order; and its box.
        internal bool round;
        internal Vector2 center;
        internal float worldRadius;
        internal readonly Vector2[] corners = new Vector2[4];
        internal float minX, maxX, minY, maxY;

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        // The world axis-aligned box around the shape.
        public Bounds bounds
        {
            get
            {
                ComputeShape();
                return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, transform.position.z),
                    new Vector3(maxX - minX, maxY - minY, 0f));
            }
        }

        internal abstract void ComputeShape();

        internal override void TurnOn()
        {
            if (!registered)
            {
                registered = true;
                Host.colliders.Add(this);
            }
        }

        internal override void TurnOff()
        {
            epoch++;
        }
    }
}
