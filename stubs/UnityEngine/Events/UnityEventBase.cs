// Stands in for Unity's UnityEventBase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        private List<Delegate> runtimeCalls = new List<Delegate>();

        // Host side: what the inspector would wire. Kept through Instantiate, target remapped into the copy.
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            PersistentCall call = new PersistentCall();
            call.target = target;
            call.methodName = methodName;
            call.SetArgument(argument);
            m_PersistentCalls.Add(call);
        }

        // Removes the listeners added in code, not the persistent ones (as in Unity).
        public void RemoveAllListeners()
        {
            runtimeCalls = new List<Delegate>();
        }

        protected void AddCall(Delegate call)
        {
            if (runtimeCalls == null)
            {
                runtimeCalls = new List<Delegate>();
            }
            runtimeCalls.Add(call);
        }

        // Runs the persistent listeners and returns the code-added ones to call, both as they were now.
        protected Delegate[] PrepareInvoke()
        {
            if (m_PersistentCalls != null)
            {
                foreach (PersistentCall call in m_PersistentCalls.ToArray())
                {
                    call.Invoke();
                }
            }
            return runtimeCalls == null ? new Delegate[0] : runtimeCalls.ToArray();
        }
    }
}
