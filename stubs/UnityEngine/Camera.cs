// Stands in for Unity's Camera: orthographic, screen pixels to world and back.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, the camera's rotation is ignored, and z passes through both conversions as
    /// given rather than as a distance from the camera.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5f;

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                eye.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize, position.z);
        }

        // The host's: where a world point shows on the screen.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(((position.x - eye.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((position.y - eye.y) / (2f * orthographicSize) + 0.5f) * Screen.height, position.z);
        }
    }
}
