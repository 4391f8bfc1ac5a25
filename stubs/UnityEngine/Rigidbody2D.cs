// Stands in for Unity's Rigidbody2D: a kinematic body whose pose is its transform's.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        private bool moving;
        private Vector2 target;
        private bool turning;
        private float targetAngle;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // Degrees about z.
        public float rotation
        {
            // Derived from the transform, so it always lies between -180 and 180 degrees; Unity's
            // body keeps its own angle, which can pass 360.
            get
            {
                Quaternion q = transform.rotation;
                return q.w < 0f ? Mathf.Atan2(-q.z, -q.w) * 2f * Mathf.Rad2Deg : Mathf.Atan2(q.z, q.w) * 2f * Mathf.Rad2Deg;
            }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        // Reached at the next physics step.
        public void MovePosition(Vector2 position)
        {
            target = position;
            moving = true;
            Host.movers.Add(this);
        }

        public void MoveRotation(float angle)
        {
            targetAngle = angle;
            turning = true;
            Host.movers.Add(this);
        }

        internal void Apply()
        {
            if (moving && !destroyed)
            {
                position = target;
            }
            if (turning && !destroyed)
            {
                rotation = targetAngle;
            }
            moving = false;
            turning = false;
        }

        internal override void SyncState()
        {
            if (destroyed || !owner.Live)
            {
                moving = false;
                turning = false;
            }
        }
    }
}
