// Stand-in for UnityEngine's GUILayout, GUILayoutOption and GUILayoutUtility: automatic-layout controls recorded like
// GUI's, placed by a plain layout (rows and columns, sizes from options or a text-size estimate).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal enum Kind { Width, Height, MaxWidth, ExpandWidth }
        internal readonly Kind kind;
        internal readonly float value;
        internal GUILayoutOption(Kind kind, float value) { this.kind = kind; this.value = value; }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) => new GUILayoutOption(GUILayoutOption.Kind.Width, width);
        public static GUILayoutOption Height(float height) => new GUILayoutOption(GUILayoutOption.Kind.Height, height);
        public static GUILayoutOption MaxWidth(float maxWidth) => new GUILayoutOption(GUILayoutOption.Kind.MaxWidth, maxWidth);
        /// <summary>
        /// ExpandWidth options are built but Place and Begin skip them, unlike Unity, where
        /// ExpandWidth(true) stretches a control across the free width.
        /// </summary>
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption(GUILayoutOption.Kind.ExpandWidth, expand ? 1 : 0);

        public static void Label(string text, params GUILayoutOption[] options) => Label(GUIContent.Of(text), null, options);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Label(GUIContent.Of(text), style, options);
        static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) =>
            GUI.Label(GUILayoutUtility.Place(content, style, options), content, style);

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => Button(GUIContent.Of(text), style, options);
        static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) =>
            GUI.Button(GUILayoutUtility.Place(content, style, options), content, style);

        public static void Space(float pixels) => GUILayoutUtility.Space(pixels);

        public static void BeginHorizontal(params GUILayoutOption[] options) => GUILayoutUtility.Begin(true, options, Vector2.zero, false);
        public static void EndHorizontal() => GUILayoutUtility.End();
        public static void BeginVertical(params GUILayoutOption[] options) => GUILayoutUtility.Begin(false, options, Vector2.zero, false);
        public static void EndVertical() => GUILayoutUtility.End();

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) =>
            BeginScrollView(scrollPosition, false, false, null, null, options);
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) =>
            BeginScrollView(scrollPosition, alwaysShowHorizontal, alwaysShowVertical, null, null, options);
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical,
            GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options)
        {
            // The scroll position comes back unchanged and no scrollbars are drawn, unlike Unity,
            // which returns the position the user scrolled to.
            GUILayoutUtility.Begin(false, options, scrollPosition, true);
            return scrollPosition;
        }
        public static void EndScrollView() => GUILayoutUtility.End();

        public static void BeginArea(Rect screenRect) => GUILayoutUtility.BeginArea(screenRect);
        public static void EndArea() => GUILayoutUtility.EndArea();
    }

    public static class GUILayoutUtility
    {
        class Group
        {
            public Rect rect;          // where the group starts (its own coordinates' origin for areas/windows)
            public bool horizontal, scroll, area;
            public float cursor;       // along the group's direction
            public float extent;       // across it
            public float fixedW = -1, fixedH = -1;
            public Rect outer;         // the group's rect in its parent
            public bool window;
        }

        static readonly Stack<Group> groups = new Stack<Group>();
        static Rect lastRect = new Rect(0, 0, 1, 1);

        /// <summary>
        /// This gives the rect of the last control or group placed, in any event; Unity gives a
        /// dummy rect during Layout events and the real one only after layout.
        /// </summary>
        public static Rect GetLastRect() => lastRect;

        internal static void BeginPassState() { groups.Clear(); lastRect = new Rect(0, 0, 1, 1); }

        static Group Top
        {
            get
            {
                if (groups.Count == 0) groups.Push(new Group { rect = new Rect(0, 0, Screen.width, Screen.height), area = true });
                return groups.Peek();
            }
        }

        static float Available(Group g) => g.fixedW >= 0 ? g.fixedW : (g.horizontal ? g.rect.width - g.cursor : g.rect.width);

        /// <summary>Takes the next rect of the current group for a control with this content.</summary>
        internal static Rect Place(GUIContent content, GUIStyle style, GUILayoutOption[] options)
        {
            // Each rect is fixed as its control is placed, in one pass; Unity measures all
            // controls during the Layout event and hands out their rects in later events.
            var g = Top;
            float maxW = -1, w = -1, h = -1;
            if (options != null)
                foreach (var o in options)
                {
                    if (o == null) continue;
                    if (o.kind == GUILayoutOption.Kind.Width) w = o.value;
                    else if (o.kind == GUILayoutOption.Kind.Height) h = o.value;
                    else if (o.kind == GUILayoutOption.Kind.MaxWidth) maxW = o.value;
                }
            var est = (style ?? new GUIStyle()).Estimate(content, w >= 0 ? w : maxW >= 0 ? maxW : Available(g));
            if (w < 0) w = maxW >= 0 ? Mathf.Min(est.x, maxW) : est.x;
            if (h < 0) h = est.y;
            return Take(w, h);
        }

        static Rect Take(float w, float h)
        {
            var g = Top;
            Rect r = g.horizontal ? new Rect(g.rect.x + g.cursor, g.rect.y, w, h) : new Rect(g.rect.x, g.rect.y + g.cursor, w, h);
            g.cursor += g.horizontal ? w : h;
            g.extent = Mathf.Max(g.extent, g.horizontal ? h : w);
            lastRect = r;
            return r;
        }

        internal static void Space(float pixels)
        {
            var g = Top;
            g.cursor += pixels;
        }

        internal static void Begin(bool horizontal, GUILayoutOption[] options, Vector2 scroll, bool isScroll)
        {
            var parent = Top;
            var origin = parent.horizontal ? new Vector2(parent.rect.x + parent.cursor, parent.rect.y) : new Vector2(parent.rect.x, parent.rect.y + parent.cursor);
            var g = new Group { horizontal = horizontal, scroll = isScroll };
            if (options != null)
                foreach (var o in options)
                {
                    if (o == null) continue;
                    // A group's MaxWidth is taken as its fixed width, where Unity treats it only
                    // as an upper bound.
                    if (o.kind == GUILayoutOption.Kind.Width || o.kind == GUILayoutOption.Kind.MaxWidth) g.fixedW = o.value;
                    else if (o.kind == GUILayoutOption.Kind.Height) g.fixedH = o.value;
                }
            float width = g.fixedW >= 0 ? g.fixedW : Available(parent);
            g.rect = new Rect(origin.x - (isScroll ? scroll.x : 0), origin.y - (isScroll ? scroll.y : 0), width, 0);
            g.outer = new Rect(origin.x, origin.y, width, 0);
            groups.Push(g);
            if (isScroll) GuiRecorder.depth++;
        }

        internal static void End()
        {
            if (groups.Count == 0) return;
            var g = groups.Pop();
            if (g.area) { groups.Push(g); return; }   // unbalanced End: keep the area
            if (g.scroll && GuiRecorder.depth > 0) GuiRecorder.depth--;
            float w = g.fixedW >= 0 ? g.fixedW : (g.horizontal ? g.cursor : g.extent);
            float h = g.fixedH >= 0 ? g.fixedH : (g.horizontal ? g.extent : g.cursor);
            var parent = Top;
            parent.cursor += parent.horizontal ? w : h;
            parent.extent = Mathf.Max(parent.extent, parent.horizontal ? h : w);
            lastRect = new Rect(g.outer.x, g.outer.y, w, h);
        }

        internal static void BeginArea(Rect screenRect)
        {
            groups.Push(new Group { rect = screenRect, area = true });
            GuiRecorder.depth++;
        }

        internal static void EndArea()
        {
            while (groups.Count > 0 && !groups.Peek().area) groups.Pop();
            if (groups.Count > 0) groups.Pop();
            if (GuiRecorder.depth > 0) GuiRecorder.depth--;
        }

        /// <summary>Layout inside a window starts at the window's top left, under its title.</summary>
        internal static void BeginWindow(Rect windowRect) => groups.Push(new Group { rect = new Rect(0, 18, windowRect.width, windowRect.height - 18), area = true, window = true });

        internal static void EndWindow()
        {
            while (groups.Count > 0 && !groups.Peek().window) groups.Pop();
            if (groups.Count > 0) groups.Pop();
        }
    }
}
