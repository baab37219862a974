using UnityEngine;

/// <summary>
/// 游戏标志：工具栏左上角画的图片。
/// </summary>
public static class Logo
{
    /// <summary>Draws the logo picture in the rect; nothing when the skin has no picture.</summary>
    public static void draw(Texture2D image, Rect position)
    {
        if (image != null)
        {
            GUI.DrawTexture(position, image);
        }
    }
}
