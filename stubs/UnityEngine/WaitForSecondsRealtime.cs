// Stands in for Unity's WaitForSecondsRealtime: resumes a coroutine after that much unscaled time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }
}
