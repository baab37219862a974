/*
 * Holds a queue of pending messages and draws the oldest one as a modal IMGUI window, so the
 * dialog stays visible only while Show keeps being called from an OnGUI pass. AddToBuffer adds a
 * message unless an equal one is already queued (same text and type per
 * MessageBufferStruct.Equals), then re-sorts the list by creation time so index 0 is the earliest.
 * Show picks the layout, background and buttons from the head message's MsgType. A button that
 * finishes the message runs its callback and then Close removes index 0, so the next message
 * appears on a later pass. MessageBufferStruct carries the text, link data, mask mode, callbacks
 * and style names for one message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能描述：游戏内用到的较复杂的对话框
/// </summary>
public class MessageDialog
{
    public delegate void QuestionMsgCancelDelegate();
    public delegate void QuestionMsgConfirmDelegate();
    /// <summary>
    /// 指向本层对像
    /// </summary>
    private CommonParent form;
    /// <summary>
    /// Pending messages, oldest first after each Sort; only element 0 is ever drawn.
    /// </summary>
    private List<MessageBufferStruct> MessageBuffer;
    /// <summary>
    /// Default dialog bounds; Show overwrites them on every call with either this size or the
    /// larger prize layout, then stores back the rect the modal window call returns.
    /// </summary>
    private Rect MessageDialogRect = new Rect(344.5f, 289.5f, 335f, 189f);
    private int WindowID = -1;

    public MessageDialog(int _winID)
    {
        this.WindowID = _winID;
        this.MessageBuffer = new List<MessageBufferStruct>();
    }

    /// <summary>
    /// The skin and font are assigned before the empty check, so every call changes GUI.skin for
    /// later drawing even when no message is queued.
    /// </summary>
    public void Show()
    {
        //对话框背景皮肤
        GUI.skin = (AssetsLoader.LoadingRes.GUIskin["MsgBoxSkin"] as GUISkin);
        //添加字体
        GUI.skin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        if (this.MessageBuffer.Count <= 0)
        {
            return;
        }
        // msg refers to the queued object itself, so the style assignment below is written into
        // the message still held in the buffer.
        MessageBufferStruct msg = this.MessageBuffer[0];
        //遮罩背景
        if (msg.ZheZhao == 1)
        {
            // ZheZhao 1 draws a plain screen mask and 2 a mask with a background; any other value
            // draws no mask.
            Common.ScrrenMask();
        }
        else if (msg.ZheZhao == 2)
        {//有背景的遮罩
            Common.ScrrenMask(true);
        }

        // Prize and MatchTip use a 457x318 window with the prize window style; every other type
        // gets the standard 335x189 box, which also resets a rect left over from an earlier prize
        // message.
        if (msg.MsgType == MsgDialogType.Prize || msg.MsgType == MsgDialogType.MatchTip)
        {
            msg.style = "peize_window";
            this.MessageDialogRect = new Rect(340f, 289.5f, 457f, 318f);
        }
        else
        {
            this.MessageDialogRect = new Rect(344.5f, 289.5f, 335f, 189f);
        }
        //将窗口设置为模式对话框
        this.MessageDialogRect=ModalDialog.ShowModalDialog(this.MessageDialogRect, string.Empty, msg.style, delegate(int windowID)
       {
        // This delegate runs inside the modal window, so the coordinates below are relative to the
        // window's top-left corner.
        if (msg.MsgType == MsgDialogType.Prize)
        {
            GUI.Label(new Rect(0, 0, 427f, 218f), string.Empty, msg.prize_bg);
        }
        if (msg.MsgType == MsgDialogType.MatchTip)
        {
            GUI.Label(new Rect(0, 0, 427, 218f), string.Empty, msg.datingtishi_bg);
        }
        // Every type except Prize gets a top-right close button; MatchTip uses its own 30x30 style
        // near x 397 to suit the wider window.
        if (msg.MsgType != MsgDialogType.Prize)
        {
            //关闭窗体的按钮
            string closebtnskin = string.Empty;
            Rect closebtnrect = new Rect(307, 12, 16, 16);
            if (msg.MsgType == MsgDialogType.MatchTip)
            {
                closebtnskin = msg.datingtishi_close;
                closebtnrect = new Rect(397, 8, 30, 30);
            }
            else
            {
                closebtnskin = "bt_close";
                closebtnrect = new Rect(307, 12, 16, 16);
            }
            // Closing runs a callback for only three types: Infomation runs the OK callback and
            // Question or MatchTip run the cancel callback, while other types close without one.
            // The return stops drawing a message that has just been removed.
            if (GUI.Button(closebtnrect, string.Empty, closebtnskin))
            {//点击了右上角关闭按钮时 执行消息没按钮时的回调函数
                if (msg.MsgType == MsgDialogType.Infomation)
                {
                    if (msg.MsgOKCallback != null) msg.MsgOKCallback();
                }
                else if (msg.MsgType == MsgDialogType.Question || msg.MsgType == MsgDialogType.MatchTip)
                {
                    if (msg.MsgEscCallBack != null) msg.MsgEscCallBack();
                }
                this.Close();
                return;
            }
        }

        // Messages of 20 characters or fewer are pushed 6 pixels lower; e.g. a 12-character
        // message is drawn at y 71 instead of 65.
        int leftHeight = 0;
        if (msg.Msg.Length <= 20)
        {
            leftHeight = 6;
        }
        //小图标
        GUI.Label(new Rect(25, 67, 32, 32), string.Empty, "icon_" + msg.MsgType);
        // contentColor stays blue for the rest of this window function, including the message
        // label and buttons drawn after it.
        GUI.contentColor = Color.blue;
        if (msg.IsUrlLink)
        {   //所有文字有超链接的文本框的处理
            // An invisible button covering the whole text area makes the message clickable and
            // opens UrlAddress.
            if (GUI.Button(new Rect(64, 65 + leftHeight, 250f, 60f), string.Empty, SetGUIStyle.SetFontStyle(14, Color.blue, FontStyle.Normal)))
            {//提示文字的点击有链接
                LoginSite.JumpUrl(msg.UrlAddress);
            }
            string clicurl = string.Empty;//点击下划线文本
            // Builds a row of underscores drawn over the text as a link underline; each count adds
            // two, e.g. UnderLineCounts 4 gives 8 underscores.
            for (int i = 0; i < msg.UnderLineCounts; i++)
            {
                clicurl += "__";
            }
            GUI.Label(new Rect(64, 65 + leftHeight, 250, 60f), clicurl);
        }
        // Prize text is drawn in bold black at size 13, right of the prize background artwork;
        // other types use the skin's default label style.
        if (msg.MsgType == MsgDialogType.Prize)
        {//指定显示文字的颜色与加粗
            GUI.Label(new Rect(138, 80 + leftHeight, 250, 80f), msg.Msg, SetGUIStyle.SetFontStyle(13, Color.black, FontStyle.Bold, true, AssetsLoader.LoadingRes.Fonts["msyh"] as Font));
        }
        else
        {
            GUI.Label(new Rect(64, 65 + leftHeight, 250, 60f), msg.Msg);
        }

        // Each button runs its own callback while the message is still at index 0, then Close
        // removes it.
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
        else if (msg.MsgType == MsgDialogType.Infomation || msg.MsgType == MsgDialogType.JinBiBuZu || msg.MsgType == MsgDialogType.Prize || msg.MsgType == MsgDialogType.MatchTip)
        {//只有确定没按钮的提示或是金币不足提示框，消息内容包含充值的操作按钮要及时执行对应的操作调用函数
            string styleName = string.Empty;
            // Every branch below replaces this position except JinBiBuZu, which keeps the 94x37
            // button at (126, 143).
            Rect position = new Rect(126, 143, 94, 37);
            if (msg.MsgType == MsgDialogType.JinBiBuZu)
            {
                styleName = msg.jinbibuzu_style;
            }
            else if (msg.MsgType == MsgDialogType.Prize)
            {
                styleName = msg.prize_btn;
                position = new Rect(131f, 195f, 156f, 48f);
            }
            else if (msg.MsgType == MsgDialogType.MatchTip)
            {
                styleName = msg.datingtishi_btn;
                position = new Rect(131f, 195f, 156f, 48f);
            }
            else
            {
                styleName = msg.bt_confirm;
                position = new Rect(131, 147, 74f, 27f);
            }
            // The OK callback runs first; for JinBiBuZu the pay-center address is then built by
            // joining the configured index URL and the PayCenterUrl path and opened, and the
            // message is closed in every case.
            if (GUI.Button(position, string.Empty, styleName))
            {//点击了确定按钮时，金币不足时除了执行回调函数，还要跳转到充值页面
                if (msg.MsgOKCallback != null)
                {
                    msg.MsgOKCallback();//调用相应的按钮后执行的方法，比如显示输入用户提示框
                }
                if (msg.MsgType == MsgDialogType.JinBiBuZu)
                {
                    string charge = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl");
                    //跳转到充值页面
                    LoginSite.JumpUrl(charge);
                }

                this.Close();
            }
        }
        return;
       }
        );
    }

    /// <summary>
    /// 关闭窗体，提示问题窗体,每执行一次就把一条数据从集合中移除然后前移，如果有则显示下一条，如果没有则不显示
    /// </summary>
    private void Close()
    {
        // The count check makes Close do nothing on an empty queue, so repeated clicks or calls do
        // not throw.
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
        this.Close(); //所有消息无论是否见到情况下都先关掉本窗口，再加入一条
        // Contains uses MessageBufferStruct.Equals, so a message with the same text and type as a
        // queued one is dropped even if its callbacks differ.
        if (!this.MessageBuffer.Contains(msg))
        {
            this.MessageBuffer.Add(msg);//不包含相同消息时才添加到集合
        }
        // Sort orders by InputDate through CompareTo, keeping the earliest-created message at
        // index 0.
        this.MessageBuffer.Sort();//使用IComparable T，对整个 List T 中的元素进行排序
    }

    public int MessageCount
    {
        get
        {
            return this.MessageBuffer.Count;
        }
    }
}

/// <summary>
/// 用于存放待退出的信息
/// </summary>
public class MessageBufferStruct : IComparable<MessageBufferStruct>
{

    #region 消息原型：新功能修改的
    /// <summary>
    /// Set to the creation time in the constructor; CompareTo orders the queue by this value.
    /// </summary>
    public DateTime InputDate;

    public string Msg=string.Empty;

    /// <summary>
    /// When true, Show overlays a clickable area on the text that opens UrlAddress, underlined with
    /// UnderLineCounts pairs of underscores.
    /// </summary>
    public bool IsUrlLink;

    public int UnderLineCounts;

    public string UrlAddress=string.Empty;

    /// <summary>
    /// Mask mode read by Show: 1 plain mask, 2 mask with background, other values none.
    /// </summary>
    public int ZheZhao;

    public MsgDialogType MsgType;

    /// <summary>
    /// Runs on the confirm or single OK button, and on the close button for Infomation messages.
    /// </summary>
    public MessageDialog.QuestionMsgConfirmDelegate MsgOKCallback;

    /// <summary>
    /// Runs on the cancel button, and on the close button for Question and MatchTip messages.
    /// </summary>
    public MessageDialog.QuestionMsgCancelDelegate MsgEscCallBack;

    /// <summary>
    /// GUI style names used by Show; for Prize and MatchTip, Show overwrites style with the prize
    /// window style.
    /// </summary>
    public string style = "friend_InfoBG";

    public string jinbibuzu_style = "chongzhiBtn";

    public string prize_btn = "prize_btn";

    public string prize_bg = "prize_bg";

    public string bt_confirm = "bt_confirm";

    public string datingtishi_bg = "datingjinbibuzutishi_bg";

    public string datingtishi_btn = "datingjinbibuzutishi_btn";

    public string datingtishi_close = "datingtishi_close";

    #endregion

    public MessageBufferStruct()
    {
        this.InputDate = System.DateTime.Now;
    }

    /// <summary>
    /// 判定两个消息是否相同
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
        if (!(obj is MessageBufferStruct))
        {//不是MessageBufferStruct类型时不相同
            return false;
        }
        MessageBufferStruct p = (MessageBufferStruct)obj;
        // Equality ignores time, link data and callbacks; only text and type count.
        return p.Msg.Equals(this.Msg) && p.MsgType == this.MsgType;
    }

    /// <summary>
    /// 返回object的哈西值
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {//异或
        // The hash combines the same two fields Equals compares, so equal messages hash alike.
        return this.Msg.GetHashCode() ^ this.MsgType.GetHashCode();
    }

    /// <summary>
    /// 将消息提示字符串拼接起来
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // Formats as the time stamp, then " > ", then the message text.
        return this.InputDate.ToString("yyyy-MM-dd HH:mm:ss") + " > " + this.Msg;
    }

    /// <summary>
    /// 实现泛型接口，按消息的输入时间比较先后
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public int CompareTo(MessageBufferStruct other)
    {
        // Earlier InputDate sorts first; two messages created at the same instant compare as
        // equal, and List.Sort does not fix their relative order.
        return this.InputDate.CompareTo(other.InputDate);
    }
}
