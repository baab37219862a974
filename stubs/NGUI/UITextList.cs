// Stand-in for NGUI's UITextList: a chat-style list of paragraphs shown through the label on its object.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    const int paragraphHistory = 50;
    readonly List<string> mParagraphs = new List<string>();

    /// <summary>Adds a paragraph (the oldest goes past 50) and puts the list, one paragraph a line, in the label.</summary>
    public void Add(string text)
    {
        mParagraphs.Add(text ?? "");
        while (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
        UILabel label = GetComponent<UILabel>();
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null) label.text = string.Join("\n", mParagraphs.ToArray());
    }
}
