// Stand-in for UnityEngine's Input and KeyCode: key and mouse state the host sets through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), releaseAfterFrame = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

        /// <summary>Pressed for the next frame: GetKeyDown and GetKey are true in it, then the key is up.</summary>
        internal static void Press(KeyCode key) { held.Add(key); down.Add(key); releaseAfterFrame.Add(key); }
        internal static void EndFrame()
        {
            down.Clear();
            foreach (var k in releaseAfterFrame) held.Remove(k);
            releaseAfterFrame.Clear();
        }
        internal static void Reset() { held.Clear(); down.Clear(); releaseAfterFrame.Clear(); }
    }

    public enum KeyCode
    {
        Return = 13, Escape = 27, Alpha0 = 48, G = 103, I = 105, M = 109, KeypadEnter = 271, Mouse0 = 323, Mouse1,
    }
}
