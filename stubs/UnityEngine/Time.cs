// Stands in for Unity's Time: simulated, advanced by the host's frames.
namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;

        // Scaled seconds of this frame (of the fixed step inside FixedUpdate).
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float fixedDeltaTime
        {
            get { return Host.FixedStep; }
        }

        public static float timeSinceLevelLoad { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }
    }
}
