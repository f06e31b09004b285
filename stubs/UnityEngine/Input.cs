// Stand-in for Unity's Input: keys pressed for one frame and the pointer position, both fed by
// the host through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Vector3 mousePositionValue;

        public static Vector3 mousePosition
        {
            get { return mousePositionValue; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
        }
    }
}
