// Stand-in for UnityEngine's GUIContent: the text and image a control shows.
namespace UnityEngine
{
    public class GUIContent
    {
        public string text { get; set; } = "";
        public Texture image { get; set; }

        internal static GUIContent Of(string text) => new GUIContent { text = text ?? "" };
        internal static GUIContent Of(Texture image) => new GUIContent { image = image };
    }
}
