// Stand-in for UnityEngine's GUIStyle, GUIStyleState and RectOffset: plain style data; the name is what the GUI record shows.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
        public RectOffset padding { get; set; } = new RectOffset();
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public ImagePosition imagePosition { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; } = true;
        public bool stretchHeight { get; set; }

        /// <summary>An empty style (a new one each time, so code changing it changes nothing else).</summary>
        public static GUIStyle none => new GUIStyle();

        /// <summary>A style given by name is the current skin's style of that name (as the engine does).</summary>
        public static implicit operator GUIStyle(string str) => GUI.skin.GetStyle(str);

        /// <summary>Plain size estimate: a CJK character a font size wide, others 0.6 of it; one line high.</summary>
        internal Vector2 Estimate(GUIContent content, float maxWidth)
        {
            float size = fontSize > 0 ? fontSize : 13f;
            float w = 0;
            string text = content?.text ?? "";
            foreach (char c in text) w += c > 0x2e80 ? size : size * 0.6f;
            if (content?.image != null) w += 16;
            w += padding.left + padding.right;
            float lines = 1;
            if (wordWrap && maxWidth > 0 && w > maxWidth) { lines = Mathf.Ceil(w / maxWidth); w = maxWidth; }
            foreach (char c in text) if (c == '\n') lines++;
            float h = fixedHeight > 0 ? fixedHeight : lines * (size + 5) + padding.top + padding.bottom;
            return new Vector2(w, h);
        }
    }
}
