using UnityEngine;

/// <summary>
/// Screen text placed on a seat (nickname, money): the text and colour Dzmj_Main and Main set on
/// it, drawn as a label at the object's position read as viewport coordinates (as a GUIText is).
/// </summary>
public class GUI_Text : MonoBehaviour
{
    public string Text = string.Empty;
    public Color color = Color.white;

    void OnGUI()
    {
        if (string.IsNullOrEmpty(Text)) return;
        Vector3 p = transform.position;
        GUI.Label(new Rect(p.x * Screen.width, (1 - p.y) * Screen.height, 200, 20), Text);
    }
}
