// Stand-in for UnityEngine's GUIUtility and ExitGUIException: control ids, the hot control and GUI-to-screen points.
using System;

namespace UnityEngine
{
    public static class GUIUtility
    {
        static int nextId = 1;
        public static int hotControl { get; set; }

        public static int GetControlID(FocusType focus) => nextId++;

        /// <summary>A point in the current window/group/scroll view's coordinates on the screen.</summary>
        public static Vector2 GUIToScreenPoint(Vector2 guiPoint) => guiPoint + GUI.Offset;

        internal static void BeginPassState() { nextId = 1; }
        internal static void ResetState() { nextId = 1; hotControl = 0; }
    }

    /// <summary>Thrown to leave the rest of an OnGUI pass (the engine swallows it).</summary>
    public sealed class ExitGUIException : Exception
    {
    }
}
