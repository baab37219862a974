// Stand-in for UnityEngine's GUI: immediate-mode controls that record what they draw (GuiRecorder) and return
// the host's clicks and typed text; windows call their function at once.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin defaultSkin = new GUISkin { name = "default" };
        static GUISkin currentSkin;
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();
        static string nextControlName;
        static string focusedControl = "";

        public static GUISkin skin { get => currentSkin ?? defaultSkin; set => currentSkin = value; }
        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>Screen position of the current coordinate system (windows, groups, scroll views).</summary>
        internal static Vector2 Offset => offsets.Count == 0 ? Vector2.zero : offsets.Peek();

        internal static void BeginPassState()
        {
            offsets.Clear(); nextControlName = null; changed = false;
            currentSkin = null; color = Color.white; contentColor = Color.white; depth = 0; matrix = Matrix4x4.identity;
        }
        internal static void ResetState() { BeginPassState(); focusedControl = ""; defaultSkin = new GUISkin { name = "default" }; }

        internal static string TakeNextControlName() { var n = nextControlName; nextControlName = null; return n; }

        static void Push(Rect r, Vector2 scroll) { offsets.Push(Offset + new Vector2(r.x, r.y) - scroll); GuiRecorder.depth++; }
        static void Pop() { if (offsets.Count > 0) offsets.Pop(); if (GuiRecorder.depth > 0) GuiRecorder.depth--; }

        // ---------------------------------------------------------------- Label / Box / DrawTexture
        public static void Label(Rect position, string text) => Label(position, GUIContent.Of(text), null);
        public static void Label(Rect position, Texture image) => Label(position, GUIContent.Of(image), null);
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, GUIContent.Of(text), style);
        internal static void Label(Rect position, GUIContent content, GUIStyle style) => GuiRecorder.Add("Label", position, content, style);

        public static void Box(Rect position, string text) => Box(position, GUIContent.Of(text), null);
        public static void Box(Rect position, string text, GUIStyle style) => Box(position, GUIContent.Of(text), style);
        static void Box(Rect position, GUIContent content, GUIStyle style) => GuiRecorder.Add("Box", position, content, style);

        public static void DrawTexture(Rect position, Texture image) => GuiRecorder.Add("Texture", position, GUIContent.Of(image), null);

        // ---------------------------------------------------------------- Button / Toggle
        public static bool Button(Rect position, string text) => Button(position, GUIContent.Of(text), null);
        public static bool Button(Rect position, Texture image) => Button(position, GUIContent.Of(image), null);
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, GUIContent.Of(text), style);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, GUIContent.Of(image), style);
        internal static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            var item = GuiRecorder.Add("Button", position, content, style);
            if (!GuiRecorder.TakeClick(item)) return false;
            changed = true;
            return true;
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => Toggle(position, value, GUIContent.Of(text), style);
        static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style)
        {
            var item = GuiRecorder.Add("Toggle", position, content, style);
            item.On = value;
            if (!GuiRecorder.TakeClick(item)) return value;
            changed = true;
            return !value;
        }

        // ---------------------------------------------------------------- text fields
        public static string TextField(Rect position, string text) => Field("Field", position, text, -1, null);
        public static string TextField(Rect position, string text, int maxLength) => Field("Field", position, text, maxLength, null);
        public static string TextField(Rect position, string text, GUIStyle style) => Field("Field", position, text, -1, style);
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => Field("Field", position, text, maxLength, style);

        /// <summary>
        /// maskChar is ignored: the recorded text always masks each character with '*', where Unity
        /// masks with the given character.
        /// </summary>
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength) => Field("Password", position, password, maxLength, null);

        internal static string Field(string kind, Rect position, string text, int maxLength, GUIStyle style)
        {
            text = text ?? "";
            var item = GuiRecorder.Add(kind, position, GUIContent.Of(kind == "Password" ? new string('*', text.Length) : text), style);
            string typed = GuiRecorder.TakeField(item, text);
            if (ReferenceEquals(typed, text)) return text;
            if (maxLength >= 0 && typed.Length > maxLength) typed = typed.Substring(0, maxLength);
            focusedControl = item.ControlName ?? "";
            if (typed != text) changed = true;
            return typed;
        }

        // ---------------------------------------------------------------- sliders
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => Slider(position, value);
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) => Slider(position, value);

        /// <summary>
        /// Both sliders ignore their range and hand back the value unchanged, so the host can never
        /// move them, unlike Unity's sliders, which return the value the user drags to.
        /// </summary>
        static float Slider(Rect position, float value)
        {
            GuiRecorder.Add("Slider", position, GUIContent.Of(value.ToString("0.##")), null);
            return value;
        }

        // ---------------------------------------------------------------- groups and scroll views
        public static void BeginGroup(Rect position, string text, GUIStyle style) => BeginGroup(position, GUIContent.Of(text), style);
        static void BeginGroup(Rect position, GUIContent content, GUIStyle style)
        {
            GuiRecorder.Add("Group", position, content, style);
            Push(position, Vector2.zero);
        }
        public static void EndGroup() => Pop();

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) =>
            BeginScrollView(position, scrollPosition, viewRect, false, false);
        /// <summary>
        /// Nothing is recorded and there are no scrollbars: the scroll position only shifts the
        /// offset and comes back unchanged, and both alwaysShow flags are ignored, while Unity
        /// returns the position the user scrolled to.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            Push(position, scrollPosition);
            return scrollPosition;
        }
        public static void EndScrollView() => Pop();

        // ---------------------------------------------------------------- windows
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) => Window(id, clientRect, func, GUIContent.Of(text), null);
        public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image) => Window(id, clientRect, func, GUIContent.Of(image), null);
        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) => Window(id, clientRect, func, content, null);
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) => Window(id, clientRect, func, GUIContent.Of(text), style);
        public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image, GUIStyle style) => Window(id, clientRect, func, GUIContent.Of(image), style);
        /// <summary>Records the window and runs its function at once, in the window's coordinates.</summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content, GUIStyle style)
        {
            // Unity runs window functions after the OnGUI code that called Window has finished;
            // here func runs inside this call, so code after Window already sees what the window
            // did.
            GuiRecorder.Add("Window", clientRect, content, style);
            int savedOffsets = offsets.Count;
            Push(clientRect, Vector2.zero);
            int saved = GuiRecorder.depth;
            GUILayoutUtility.BeginWindow(clientRect);
            try { func?.Invoke(id); }
            finally
            {
                GUILayoutUtility.EndWindow();
                GuiRecorder.depth = saved;
                while (offsets.Count > savedOffsets + 1) offsets.Pop();
                Pop();
            }
            // The rect comes back as passed because windows cannot be dragged here; Unity returns
            // the window's dragged position.
            return clientRect;
        }

        /// <summary>
        /// Dragging, focusing and reordering windows do nothing in this stub, whereas Unity moves,
        /// focuses or restacks the window.
        /// </summary>
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        public static void FocusWindow(int windowID) { }
        public static void BringWindowToFront(int windowID) { }
        public static void BringWindowToBack(int windowID) { }

        // ---------------------------------------------------------------- keyboard focus
        public static void SetNextControlName(string name) => nextControlName = name;
        public static void FocusControl(string name) => focusedControl = name ?? "";
        public static string GetNameOfFocusedControl() => focusedControl;
    }
}
