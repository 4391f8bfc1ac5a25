// Stands in for Unity's Coroutine: a running IEnumerator, resumed once per frame after Update.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal bool done;
        private int resumeFrame;
        private bool realtime;
        private double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready
        {
            get { return !done && Host.frameCount >= resumeFrame && (realtime ? Host.unscaledTime : Host.time) >= resumeTime - 1e-5; }
        }

        // Runs the routine to its next yield and notes when it wants to go on.
        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Host.Report(e);
                more = false;
            }
            if (!more)
            {
                Stop();
            }
            if (done)
            {
                return;
            }
            object wait = routine.Current;
            // Any other yielded value, a Coroutine included, resumes on the next frame here, while
            // Unity waits for a yielded Coroutine to finish.
            resumeFrame = Host.frameCount + 1;
            realtime = false;
            resumeTime = 0;
            if (wait is WaitForSeconds scaled)
            {
                resumeTime = Host.time + scaled.seconds;
            }
            else if (wait is WaitForSecondsRealtime unscaled)
            {
                realtime = true;
                resumeTime = Host.unscaledTime + unscaled.seconds;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
