// Stand-in for the SpriteText plug-in's (EZ GUI) SpriteText: a mesh text component that keeps its text and colour; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    string text = "";

    /// <summary>The tint of the text.</summary>
    public Color color = Color.white;

    public string Text
    {
        get { return text; }
        set { text = value ?? ""; }
    }
}
