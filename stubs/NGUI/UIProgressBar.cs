// Stand-in for NGUI's UIProgressBar: a 0..1 value; while its onChange callbacks run, UIProgressBar.current is the bar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    /// <summary>The bar whose onChange callbacks are running (null otherwise).</summary>
    public static UIProgressBar current;

    /// <summary>Callbacks run when the value changes: what a scene wires to the bar in the inspector
    /// (e.g. MessageControl.ChangeVolume); the scripts never fill it, the host may.</summary>
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (v == mValue) return;
            mValue = v;
            if (current == null)
            {
                current = this;
                try { EventDelegate.Execute(onChange); }
                finally { current = null; }
            }
        }
    }
}
