// Stand-in for NGUI's UIToggle: a check box whose state flips when it is clicked.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set { mIsActive = value; }
    }

    // NGUI's UICamera sends OnClick to the clicked object.
    void OnClick()
    {
        if (enabled) value = !value;
    }
}
