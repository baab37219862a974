// Stand-in for NGUI's UIButtonColor: a button's normal colour, given to the widget on the same object.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    bool mInitDone;
    Color mDefaultColor = Color.white;

    /// <summary>The colour of the button in its normal state; setting it recolours the widget.</summary>
    public Color defaultColor
    {
        get
        {
            if (!mInitDone) OnInit();
            return mDefaultColor;
        }
        set
        {
            if (!mInitDone) OnInit();
            mDefaultColor = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null) widget.color = value;
        }
    }

    void OnInit()
    {
        mInitDone = true;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) mDefaultColor = widget.color;
    }
}
