// Stands in for Unity's Animator: parameters kept, and the events the missing clips would raise.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [Serializable]
        internal class ClipEvent
        {
            public string method;
            public Action<GameObject> keyed;
            public string startedBy;
            public float delay;
            public bool loop;
            public string speedParameter;
        }

        private sealed class PendingEvent
        {
            public ClipEvent clip;
            public float left;
            public bool cancelled;
        }

        [SerializeField] private List<ClipEvent> m_Events = new List<ClipEvent>();
        private readonly List<PendingEvent> pending = new List<PendingEvent>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public float speed { get; set; } = 1f;

        internal bool Pending
        {
            get { return pending.Count > 0; }
        }

        public void SetTrigger(string name)
        {
            // Unlike Unity, a trigger is not kept as a parameter here. It only schedules the
            // events of clips started by that name, and it does nothing while the Animator is off.
            Begin(name);
        }

        public void SetBool(string name, bool value)
        {
            bool old;
            bools.TryGetValue(name, out old);
            bools[name] = value;
            // Unlike Unity's state machine, no transition is evaluated here. A bool starts its
            // clips only when it turns from false to true, and setting it false cancels their
            // pending events.
            if (value && !old)
            {
                Begin(name);
            }
            else if (!value)
            {
                foreach (PendingEvent p in pending)
                {
                    if (p.clip.startedBy == name)
                    {
                        p.cancelled = true;
                    }
                }
                pending.RemoveAll(p => p.cancelled);
            }
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public int GetInteger(string name)
        {
            // A parameter that was never set reads 0 here.
            int value;
            ints.TryGetValue(name, out value);
            return value;
        }

        // The host's: a clip started by this trigger or bool (null or "": the default state) calls the
        // method by name on every MonoBehaviour of this object, delay seconds later.
        public void AddEvent(string method, string startedBy, float delay, bool loop = false)
        {
            Add(method, null, startedBy, delay, loop);
        }

        public void AddEvent(Action<GameObject> keyed, string startedBy, float delay, bool loop = false)
        {
            Add(null, keyed, startedBy, delay, loop);
        }

        // The host's: the clip started by this trigger plays at the rate of that float parameter, as a
        // state's speed multiplier would; call it after the clip's events are added.
        public void SetSpeedParameter(string startedBy, string parameter)
        {
            foreach (ClipEvent e in m_Events)
            {
                if (e.startedBy == startedBy)
                {
                    e.speedParameter = parameter;
                }
            }
        }

        private void Add(string method, Action<GameObject> keyed, string startedBy, float delay, bool loop)
        {
            ClipEvent e = new ClipEvent();
            e.method = method;
            e.keyed = keyed;
            e.startedBy = startedBy ?? "";
            e.delay = delay;
            e.loop = loop && delay > 0f;
            m_Events.Add(e);
            if (on && e.startedBy == "")
            {
                Schedule(e);
            }
        }

        private void Begin(string name)
        {
            if (!on)
            {
                return;
            }
            foreach (ClipEvent e in m_Events)
            {
                if (e.startedBy == name)
                {
                    Schedule(e);
                }
            }
        }

        private void Schedule(ClipEvent e)
        {
            PendingEvent p = new PendingEvent();
            p.clip = e;
            p.left = e.delay;
            pending.Add(p);
            if (!Host.animators.Contains(this))
            {
                Host.animators.Add(this);
            }
        }

        // Counts scaled time times speed (and the clip's speed parameter) and raises what is due.
        internal void Advance(float deltaTime)
        {
            foreach (PendingEvent p in pending.ToArray())
            {
                float rate;
                if (p.clip.speedParameter == null || !floats.TryGetValue(p.clip.speedParameter, out rate))
                {
                    rate = 1f;
                }
                p.left -= deltaTime * speed * rate;
                while (!p.cancelled && p.left <= 0f)
                {
                    bool again = p.clip.loop && (!bools.ContainsKey(p.clip.startedBy) || bools[p.clip.startedBy]);
                    if (again)
                    {
                        p.left += p.clip.delay;
                    }
                    else
                    {
                        p.cancelled = true;
                    }
                    Raise(p.clip);
                }
            }
            pending.RemoveAll(p => p.cancelled);
        }

        private void Raise(ClipEvent e)
        {
            if (e.keyed != null)
            {
                try
                {
                    e.keyed(gameObject);
                }
                catch (Exception ex)
                {
                    Host.Report(ex);
                }
                return;
            }
            foreach (Component c in gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    b.Call(MonoBehaviour.Messages.Named(b.GetType(), e.method), null);
                }
            }
        }

        internal override void TurnOn()
        {
            foreach (ClipEvent e in m_Events)
            {
                if (e.startedBy == "")
                {
                    Schedule(e);
                }
            }
        }

        // As Unity's default: the controller and its parameters reset when the Animator stops.
        internal override void TurnOff()
        {
            foreach (PendingEvent p in pending)
            {
                p.cancelled = true;
            }
            // Besides clearing the parameters, this stub also drops every pending clip event, so
            // nothing fires until TurnOn reschedules the default-state clips.
            pending.Clear();
            bools.Clear();
            floats.Clear();
            ints.Clear();
        }
    }
}
