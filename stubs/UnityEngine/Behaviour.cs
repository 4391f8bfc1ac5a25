// Stands in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledSelf = true;
        // Active and enabled as last seen by SyncState.
        internal bool on;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf != value)
                {
                    enabledSelf = value;
                    // Held back while suppress is set; Unity would react at once.
                    if (Host.suppress == 0)
                    {
                        SyncState();
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledSelf && owner.activeInHierarchy; }
        }

        internal override void SyncState()
        {
            bool now = !destroyed && enabledSelf && owner.Live;
            if (now != on)
            {
                on = now;
                if (now)
                {
                    TurnOn();
                }
                else
                {
                    TurnOff();
                }
            }
        }

        internal virtual void TurnOn()
        {
        }

        internal virtual void TurnOff()
        {
        }
    }
}
