// Stand-in for UnityEngine's GUISkin and GUISettings: a set of styles looked up by name; a name the skin lacks gets a new style of that name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUISettings
    {
        public Color cursorColor { get; set; } = Color.white;
        public Color selectionColor { get; set; } = new Color(0.5f, 0.5f, 1f, 1f);
    }

    public class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(System.StringComparer.OrdinalIgnoreCase);

        public Font font { get; set; }
        public GUISettings settings { get; } = new GUISettings();
        public GUIStyle verticalScrollbar { get => GetStyle("verticalscrollbar"); set => styles["verticalscrollbar"] = value; }

        /// <summary>The style of that name; a placeholder skin (no art) makes a blank one so named, once.</summary>
        public GUIStyle GetStyle(string styleName)
        {
            styleName = styleName ?? "";
            if (!styles.TryGetValue(styleName, out var s)) styles[styleName] = s = new GUIStyle { name = styleName };
            return s;
        }
    }
}
