using UnityEngine;
using System.Collections;


/// <summary>
/// Raises MouseDoubleClick when the object is pressed twice within 0.3 seconds.
/// </summary>
public class MouseDoubleClickEvent : MonoBehaviour
{
    private int ClickCount;
    /// <summary>
    /// 声明了一个委托。
    /// </summary>
    public delegate void EventHandler(GameObject e);
    /// <summary>
    /// 将声明的委托实例化
    /// </summary>
    public event EventHandler MouseDoubleClick;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        ClickCount = ClickCount + 1;
        /// 启动一个协同程序，用于延时0.3秒设置鼠标点击次数为0。
        StartCoroutine(ReturnClick());
        /// 当两次点击后调用实例化委托，执行MouseDoubleClick中实际的方法（你必须将一个方法与这个实例化的委托关联）
        if (ClickCount >= 2)
        {
            Debug.Log("MouseDoubleClick");
            if (MouseDoubleClick != null)
            {
                MouseDoubleClick(gameObject);
            }
        }
    }

    /// <summary>
    /// 协同程序，在300毫秒内计算鼠标的的点击次数，超过300毫秒就将点击次数设置为0，不在判定为双击。
    /// </summary>
    /// <returns></returns>
    IEnumerator ReturnClick()
    {
        yield return new WaitForSeconds(0.3f);
        ClickCount = 0;
    }
}
