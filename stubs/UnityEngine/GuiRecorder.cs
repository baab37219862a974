// Stand-in host part for UnityEngine's immediate-mode GUI (not a Unity type): records what each OnGUI pass draws
// and lets the player click a control by its text, image or style name, type into a field or press a key.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>One thing an OnGUI pass drew.</summary>
    public class GuiItem
    {
        public string Kind;        // Label, Button, Box, Field, Password, Toggle, Window, Texture, Slider, Group
        public string Text;        // text shown (a field's value, a window's title)
        public string Image;       // name of the texture shown, if any
        public string Style;       // name of the style, if any
        public string ControlName; // GUI.SetNextControlName before it, if any
        public Rect Rect;
        public int Index = -1;     // fields: the index GuiRecorder.Type takes
        public int Depth;          // nesting inside windows, groups, areas and scroll views
        public bool On;            // toggles: the value drawn

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(' ', 2 + 2 * Depth).Append('[').Append(Kind);
            if (Index >= 0) sb.Append(' ').Append(Index);
            if (Kind == "Toggle") sb.Append(On ? " on" : " off");
            sb.Append(']');
            if (!string.IsNullOrWhiteSpace(Text)) sb.Append(' ').Append(Text.Replace("\n", "\\n"));
            if (!string.IsNullOrEmpty(Image)) sb.Append(" image=").Append(Image);
            if (!string.IsNullOrEmpty(Style)) sb.Append(" style=").Append(Style);
            if (!string.IsNullOrEmpty(ControlName)) sb.Append(" name=").Append(ControlName);
            return sb.ToString();
        }
    }

    public static class GuiRecorder
    {
        static List<GuiItem> current = new List<GuiItem>();
        static List<GuiItem> last = new List<GuiItem>();
        static string pendingClick, activeClick;
        static readonly Dictionary<int, string> pendingTypes = new Dictionary<int, string>(), activeTypes = new Dictionary<int, string>();
        static readonly Dictionary<string, string> pendingNamedTypes = new Dictionary<string, string>(), activeNamedTypes = new Dictionary<string, string>();
        static KeyCode? pendingKey;
        static int fieldCounter;
        internal static int depth;

        /// <summary>What the last finished pass drew, in drawing order.</summary>
        public static IReadOnlyList<GuiItem> LastPass => last;
        /// <summary>Whether the last pass carried out the click asked with Click (null: no click was asked).</summary>
        public static bool? LastClickHit { get; private set; }
        /// <summary>Field indexes / control names the last pass typed into.</summary>
        public static List<string> LastTypesMissed { get; } = new List<string>();

        public static void Click(string textOrImageOrStyleName, int mouseButton = 0) { pendingClick = textOrImageOrStyleName; pendingButton = mouseButton; }
        static int pendingButton;
        public static void Type(int fieldIndex, string text) { pendingTypes[fieldIndex] = text; }
        /// <summary>Types into the field drawn after GUI.SetNextControlName(controlName).</summary>
        public static void Type(string controlName, string text) { pendingNamedTypes[controlName] = text; }
        public static void PressKey(KeyCode k) { pendingKey = k; }

        public static void Reset()
        {
            current = new List<GuiItem>(); last = new List<GuiItem>();
            pendingClick = activeClick = null; pendingKey = null;
            pendingTypes.Clear(); activeTypes.Clear(); pendingNamedTypes.Clear(); activeNamedTypes.Clear();
            LastClickHit = null; LastTypesMissed.Clear();
            depth = 0;
            GUI.ResetState();
            GUIUtility.ResetState();
            Event.current = new Event { type = EventType.Layout };
        }

        public static void BeginPass()
        {
            current = new List<GuiItem>();
            fieldCounter = 0; depth = 0;
            activeClick = pendingClick; pendingClick = null;
            activeTypes.Clear(); foreach (var kv in pendingTypes) activeTypes[kv.Key] = kv.Value; pendingTypes.Clear();
            activeNamedTypes.Clear(); foreach (var kv in pendingNamedTypes) activeNamedTypes[kv.Key] = kv.Value; pendingNamedTypes.Clear();
            var e = new Event { type = EventType.Layout, button = activeClick != null ? pendingButton : 0 };
            pendingButton = 0;
            if (pendingKey.HasValue)
            {
                e.type = EventType.KeyDown;
                e.keyCode = pendingKey.Value;
                e.character = CharacterOf(pendingKey.Value);
                pendingKey = null;
            }
            Event.current = e;
            GUI.BeginPassState();
            GUIUtility.BeginPassState();
            GUILayoutUtility.BeginPassState();
        }

        public static void EndPass()
        {
            last = current;
            LastClickHit = activeClick == null ? (bool?)null : clickHit;
            clickHit = false;
            activeClick = null;
            LastTypesMissed.Clear();
            foreach (var k in activeTypes.Keys) LastTypesMissed.Add(k.ToString());
            foreach (var k in activeNamedTypes.Keys) LastTypesMissed.Add(k);
            activeTypes.Clear(); activeNamedTypes.Clear();
            Event.current = new Event { type = EventType.Layout };
        }

        static bool clickHit;

        static char CharacterOf(KeyCode k)
        {
            if (k == KeyCode.Return || k == KeyCode.KeypadEnter) return '\n';
            string s = k.ToString();
            if (s.Length == 1) return char.ToLowerInvariant(s[0]);
            if (s.Length == 6 && s.StartsWith("Alpha")) return s[5];
            return '\0';
        }

        internal static GuiItem Add(string kind, Rect rect, GUIContent content, GUIStyle style)
        {
            var item = new GuiItem
            {
                Kind = kind,
                Rect = rect,
                Text = content?.text,
                Image = ImageName(content?.image) ?? (string.IsNullOrEmpty(style?.name) ? ImageName(style?.normal?.background) : null),
                Style = style?.name,
                Depth = depth,
                ControlName = GUI.TakeNextControlName(),
            };
            current.Add(item);
            return item;
        }

        internal static string ImageName(Texture t) => (object)t == null ? null : (string.IsNullOrEmpty(t.name) ? "(texture)" : t.name);

        /// <summary>Whether a clickable control just drawn takes the pending click (once).</summary>
        internal static bool TakeClick(GuiItem item)
        {
            if (activeClick == null || clickHit) return false;
            string x = activeClick;
            bool match = item.Text == x || (item.Text != null && item.Text.Trim() == x) || item.Image == x || item.Style == x
                         || (item.ControlName != null && item.ControlName == x);
            if (!match) return false;
            clickHit = true;
            return true;
        }

        /// <summary>A new field: gets its index and, if asked, the text typed into it.</summary>
        internal static string TakeField(GuiItem item, string value)
        {
            item.Index = fieldCounter++;
            string typed;
            if (item.ControlName != null && activeNamedTypes.TryGetValue(item.ControlName, out typed))
            {
                activeNamedTypes.Remove(item.ControlName);
                return typed;
            }
            if (activeTypes.TryGetValue(item.Index, out typed))
            {
                activeTypes.Remove(item.Index);
                return typed;
            }
            return value;
        }
    }
}
