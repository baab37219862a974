// Stand-in for UnityEngine's GUI enums: TextAnchor, FontStyle, ImagePosition, FocusType.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperRight = 2, LowerLeft = 6 }
    public enum FontStyle { Normal, Bold }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
    public enum FocusType { Native, Passive = 2 }
}
