/*
 * Factory overloads that each return a new Unity GUIStyle for IMGUI text, built from a font size,
 * color, style, alignment, wrap flag or font. Some overloads load the shared font stored under
 * "msyh" in AssetsLoader.LoadingRes.Fonts, some use a font argument, and some leave the font
 * unset. Because every call creates a fresh style, a caller can modify its result without
 * affecting others.
 */
using UnityEngine;

/// <summary>
/// 字体样式
/// </summary>
public class SetGUIStyle
{
    public SetGUIStyle()
    {
	}
    /// <summary>
    /// Only font and alignment are set; size and colors keep GUIStyle defaults.
    /// </summary>
    public static GUIStyle SetFontStyle(TextAnchor algin)
    {
        return new GUIStyle
        {
            font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font,
            alignment = algin
        };
    }
    /// <summary>
    /// 字体大小
    /// </summary>
    public static GUIStyle SetFontStyle(int fontsize)
    {
        return new GUIStyle
        {
            fontSize = fontsize,
            font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font
        };
    }
    /// <summary>
    /// 字体样式和颜色
    /// </summary>
    /// <param name="fontSize">字体大小</param>
    /// <param name="fontColor">字体颜色</param>
    /// <param name="fontstyle">字体样式</param>
    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle, TextAnchor algin)
    {
        // The color is applied to the normal, active, hover and focused states, so the text keeps
        // one color on mouse-over, press or focus.
        GUIStyle styles = new GUIStyle();
        styles.normal.textColor = fontColor;
        styles.fontSize = fontSize;
        styles.normal.textColor = fontColor;
        styles.active.textColor = fontColor;
        styles.hover.textColor = fontColor;
        styles.focused.textColor = fontColor;
        styles.fontStyle = fontstyle;
        styles.alignment = algin;
        styles.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        return styles;
    }
    public static GUIStyle SetFontStyle(int fontSize, Color fontColor)
    {
        // Chains to the next overload with FontStyle.Normal, which in turn passes a null font to
        // the Font overload.
        return SetFontStyle(fontSize, fontColor, FontStyle.Normal);
    }
    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle)
    {
        return SetFontStyle(fontSize, fontColor, fontstyle, (Font)null);
    }
    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle, Font font)
    {
        GUIStyle styles = new GUIStyle();
        // A null font leaves the GUIStyle default, so the three overloads reaching this one never
        // use the shared loaded font.
        if (font != null)
        {
            styles.font = font;//设置新创建的GUIStyle.font属性
        }
        styles.normal.textColor = fontColor;
        styles.fontSize = fontSize;
        styles.normal.textColor = fontColor;
        styles.active.textColor = fontColor;
        styles.hover.textColor = fontColor;
        styles.focused.textColor = fontColor;
        styles.fontStyle = fontstyle;

        return styles;
    }
    /// <summary>
    /// 添加Texture
    /// </summary>
    public static GUIStyle SetFontStyle(Texture2D tx)
    {
        // Only the normal-state background is set; every text property stays at its default.
        GUIStyle styles = new GUIStyle
        {
            normal = { background = tx }
        };
        return styles;
    }
    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle, bool wordWrap)
    {
        GUIStyle styles = new GUIStyle();
        styles.normal.textColor = fontColor;
        styles.fontSize = fontSize;
        styles.normal.textColor = fontColor;
        styles.active.textColor = fontColor;
        styles.hover.textColor = fontColor;
        styles.focused.textColor = fontColor;
        styles.fontStyle = fontstyle;
        styles.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        // wordWrap is only ever switched on; passing false leaves the GUIStyle default.
        if (wordWrap)
        {
            styles.wordWrap = true;
        }
        return styles;
    }
    /// <summary>
    /// 只添加font
    /// </summary>
    public static GUIStyle SetFontStyle(Font font)
    {
        GUIStyle styles = new GUIStyle { font = font };
        return styles;
    }
    /// <param name="wordWrap">是否自动换行</param>
    public static GUIStyle SetFontStyle(int fontSize, Color fontColor, FontStyle fontstyle, bool wordWrap, Font font)
    {
        GUIStyle styles = new GUIStyle();
        // The font argument is assigned as given, including null, whereas the Font overload above
        // skips a null font.
        styles.font = font;
        styles.normal.textColor = fontColor;
        styles.fontSize = fontSize;
        styles.normal.textColor = fontColor;
        styles.active.textColor = fontColor;
        styles.hover.textColor = fontColor;
        styles.focused.textColor = fontColor;
        styles.fontStyle = fontstyle;
        if (wordWrap)
        {
            styles.wordWrap = true;
        }
        return styles;
    }
}
