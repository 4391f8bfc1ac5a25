// Stands in for Unity's Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>
        /// A seed repeats its sequence here, but not the numbers Unity gives for that seed.
        /// </summary>
        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // Max exclusive (returns min when max <= min, as Unity does).
        public static int Range(int min, int max)
        {
            return max > min ? rng.Next(min, max) : min;
        }

        // Max inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(rng.Next(0, 16777217) / 16777216.0);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = rng.NextDouble() * 2.0 * System.Math.PI;
                double radius = System.Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle)));
            }
        }
    }
}
