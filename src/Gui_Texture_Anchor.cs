using UnityEngine;

/// <summary>
/// Screen picture placed on a seat (head, level badge): the texture Dzmj_Main sets on it, drawn at
/// the object's position read as viewport coordinates (as a GUITexture is).
/// </summary>
public class Gui_Texture_Anchor : MonoBehaviour
{
    public Texture Texture;

    void OnGUI()
    {
        if (Texture == null) return;
        Vector3 p = transform.position;
        GUI.DrawTexture(new Rect(p.x * Screen.width, (1 - p.y) * Screen.height, 48, 48), Texture);
    }
}
