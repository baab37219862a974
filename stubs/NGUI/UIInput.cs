// Stand-in for NGUI's UIInput: an input field's text and its submit callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    string mValue = "";

    /// <summary>Callbacks NGUI runs when the field is submitted (Enter).</summary>
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; }
    }
}
