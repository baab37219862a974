using UnityEngine;

/// <summary>
/// 三维按钮的鼠标事件：挂在带碰撞体的按钮物体上，鼠标进入、离开和点击时调用对应的委托。
/// Unity sends OnMouseEnter / OnMouseExit / OnMouseUpAsButton to the object under the mouse;
/// a disabled ButtonAction (Common.SetButtonEnable(..., false)) does nothing.
/// </summary>
public class ButtonAction : MonoBehaviour
{
    public delegate void BtnEvents();

    public BtnEvents OnClicked;
    public BtnEvents OnMouseEntered;
    public BtnEvents OnMouseExited;

    void OnMouseEnter()
    {
        if (enabled && OnMouseEntered != null)
        {
            OnMouseEntered();
        }
    }

    void OnMouseExit()
    {
        if (enabled && OnMouseExited != null)
        {
            OnMouseExited();
        }
    }

    void OnMouseUpAsButton()
    {
        if (enabled && OnClicked != null)
        {
            OnClicked();
        }
    }
}
