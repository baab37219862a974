/*
 * Turns Unity's mouse callbacks on this object's collider into C# events that pass the GameObject
 * to subscribers. Enter, over, exit, down and up are forwarded directly. A right click is detected
 * in Update by combining a right-button press with the IsMouseOver flag that OnMouseOver sets and
 * OnMouseExit clears.
 */
using UnityEngine;

public class MouseEvent : MonoBehaviour
{
    /// <summary>
    /// 声明了一个委托。
    /// </summary>
    public delegate void EventHandler(GameObject e);
    /// <summary>
    /// 将声明的委托实例化
    /// </summary>
    public event EventHandler MouseOver;
    public event EventHandler MouseDown;
    public event EventHandler MouseExit;
    public event EventHandler MouseEnter;
    public event EventHandler MouseUp;
    /// <summary>
    /// Set on each frame the pointer is over the collider and cleared on exit; Update reads it to
    /// tell whether a right press happened over this object.
    /// </summary>
    private bool IsMouseOver;
    public event EventHandler MouseRightClick;
    void Update()
    {
        // Mouse1 is the right button; GetKeyDown is true only in the frame it is pressed, so
        // holding it raises MouseRightClick once.
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            if (IsMouseOver)
            {
                if (MouseRightClick != null)
                {
                    MouseRightClick(gameObject);
                }
            }
        }
    }

    void OnMouseEnter()
    {
        /// <summary>
        /// 当鼠标进入物体发生碰撞时将调用实例化委托
        /// </summary>
        if (MouseEnter != null)
        {
            MouseEnter(gameObject);
        }

    }
    void OnMouseOver()
    {
        /// <summary>
        /// 当鼠标一直处在物体上时将调用实例化委托
        /// </summary>
        IsMouseOver = true;
        if (MouseOver != null)
        {
            MouseOver(gameObject);
        }
    }
    void OnMouseExit()
    {
        IsMouseOver = false;
        /// <summary>
        /// 当鼠标离开物体发生碰撞时将调用实例化委托
        /// </summary>
        if (MouseExit != null)
        {
            MouseExit(gameObject);
        }
    }
    void OnMouseDown()
    {
        /// <summary>
        /// 当鼠标对物体按下时将调用实例化委托
        /// </summary>
        if (MouseDown != null)
        {
            MouseDown(gameObject);
        }
    }
    void OnMouseUp()
    {
        /// <summary>
        /// 当鼠标对物体按键松开时将调用实例化委托
        /// </summary>
        if (MouseUp != null)
        {
            MouseUp(gameObject);
        }
    }
}
