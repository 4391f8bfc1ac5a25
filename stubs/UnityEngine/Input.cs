// Stands in for Unity's Input: the finger as mouse button 0 and the keys, as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool nextHeld;
        internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        private static bool held;
        private static bool down;
        private static bool up;
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static bool GetMouseButton(int button)
        {
            // Buttons other than 0 always read false here, while Unity also reports the right and
            // middle buttons.
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        // Edges hold for one frame.
        internal static void BeginFrame()
        {
            down = nextHeld && !held;
            up = !nextHeld && held;
            held = nextHeld;
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            mouse = Vector3.zero;
            nextHeld = false;
            held = false;
            down = false;
            up = false;
            keys = new HashSet<KeyCode>();
            nextKeys = new HashSet<KeyCode>();
        }
    }
}
