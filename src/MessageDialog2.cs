/*
 * Simpler queued message box that draws the oldest buffered message in a draggable, non-modal
 * window. Show draws nothing when the queue is empty or the current player's DeskNumber is above
 * -1. Otherwise GUI.Window calls CreateWindow, which renders the head message; its buttons run
 * callbacks and Close removes it. Messages are deduplicated and sorted by creation time, and
 * adding one leaves the current message open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 功能描述：游戏内用到的较复杂的对话框
/// </summary>
public class MessageDialog2
{
    public delegate void QuestionMsgCancelDelegate();
    public delegate void QuestionMsgConfirmDelegate();
    /// <summary>
    /// 指向本层对像
    /// </summary>
    private CommonParent form;
    private List<MessageBufferStruct> MessageBuffer;
    /// <summary>
    /// Centred from the screen size when the object is built; e.g. on a 1024x768 screen the box
    /// starts at (344.5, 289.5). It is not re-centred later, and storing the rect GUI.Window
    /// returns keeps any dragging.
    /// </summary>
    private Rect MessageDialogRect = new Rect((Screen.width - 335) * 0.5f, (Screen.height - 189) * 0.5f, 335f, 189f);
    private int WindowID = -1;

    public MessageDialog2(int _winID)
    {
        this.WindowID = _winID;
        this.MessageBuffer = new List<MessageBufferStruct>();
    }

    public void Show(int winId)
    {
        if (this.MessageBuffer.Count <= 0 || GlobalClass.CurrentPlayer.DeskNumber>-1)
        {
            return;
        }
        this.MessageDialogRect = GUI.Window(winId, this.MessageDialogRect, new GUI.WindowFunction(CreateWindow), string.Empty, "friend_InfoBG");
    }

    private void CreateWindow(int winId)
    {
        // Show has already returned on an empty buffer, so index 0 exists whenever Show opens this
        // window.
        MessageBufferStruct msg = this.MessageBuffer[0];
        //关闭窗体的按钮
        if (GUI.Button(new Rect(307, 17, 16, 16), string.Empty, "bt_close"))
        {
            this.Close();
            return;
        }
        //小图标
        GUI.Label(new Rect(25, 67, 32, 32), string.Empty, "icon_" + msg.MsgType.ToString());
        //文字说明
        GUI.Label(new Rect(64, 59, 250, 60f), msg.Msg);
        // Only Question and Infomation get buttons; any other type can be dismissed only through
        // the close button.
        if (msg.MsgType == MsgDialogType.Question)
        {//是否消息没的处理
            if (GUI.Button(new Rect(90, 147, 74f, 27f), string.Empty, "bt_confirm"))
            {//点击了确定按钮时
                if (msg.MsgOKCallback != null)
                {
                    msg.MsgOKCallback();  //成功点击了确认按钮回传消息内容
                }
                this.Close();
            }
            if (GUI.Button(new Rect(170, 147, 74f, 27f), string.Empty, "bt_cancel"))
            {//点击了取消按钮时
                if (msg.MsgEscCallBack != null)
                {
                    msg.MsgEscCallBack();//只用调用这句就可以把函数要做的计算做了,比如点击取消时对应该做的处理
                }
                this.Close();
            }
        }
        else if (msg.MsgType == MsgDialogType.Infomation)
        {//只有确定没按钮的提示
            if (GUI.Button(new Rect(114, 147, 74f, 27f), string.Empty, "bt_confirm"))
            {//点击了确定按钮时
                if (msg.MsgOKCallback != null)
                {
                    msg.MsgOKCallback();
                }
                this.Close();
            }
        }
        // Called last so the whole window acts as a drag handle wherever no control above took the
        // mouse.
        GUI.DragWindow();

    }

    /// <summary>
    /// 关闭窗体，提示问题窗体
    /// </summary>
    private void Close()
    {
        if (this.MessageBuffer.Count > 0)
        {
            this.MessageBuffer.RemoveAt(0);//移除列表中序列为0的这条数据
        }
    }

    /// <summary>
    /// 分消息的类型，把不同的消息加到缓存区
    /// </summary>
    /// <param name="msg"></param>
    public void AddToBuffer(MessageBufferStruct msg)
    {
        if (!this.MessageBuffer.Contains(msg))
        {
            this.MessageBuffer.Add(msg);//不包含相同消息时才添加到集合
        }
        this.MessageBuffer.Sort();//使用IComparable T，对整个 List T 中的元素进行排序
    }
}
