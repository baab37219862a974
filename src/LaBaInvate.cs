/*
 * Runs the room loudspeaker dialog: a draggable window with a text field held to a 90-unit budget
 * measured by Common.GetByteLengthOfString, the player's remaining speaker count, and a send
 * button. LaBaAction toggles ShowLaBa, and ShowLaBaWindow must run inside OnGUI each frame.
 * LaBaWindow sends the text through SmartFox, decrements GlobalClass.LabaCount and closes the
 * window. BhasLaBa drives the out-of-speakers tip and is cleared once the window is closed or
 * hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaBaInvate
{

    private CommonParent CP;

    private GUISkin LabaSkin;
    //界面显示
    public bool ShowLaBa;

    //喇叭窗口
    public Rect LaBaRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 298, 281);

    public Rect LabaBtnRect;//发送
    public Rect MessageRect;//消息
    public Rect NumRect;//喇叭数量
    public Rect MesRect;//字数
    public Rect NullTipRect;//数量不足
    /// <summary>
    /// Set when a send is tried with no speakers left; it keeps the shortage tip visible until the
    /// window closes.
    /// </summary>
    public bool BhasLaBa;

    public Rect LabaCloseRect;//关闭窗口

    //聊天内容
    private string LabaMessage = string.Empty;
    private string newMessage = string.Empty;

    private GUIStyle LabaStyle;

    //剩余可输入的字数
    private int Count = 90;
    public LaBaInvate(CommonParent CP, GUISkin skin)
    {
        LabaSkin = skin;
        this.CP = CP;
        LabaBtnRect = new Rect(100, 229, 92, 33);
        MessageRect = new Rect(20, 100, 240, 56);
        NumRect = new Rect(94, 46, 40, 20);
        MesRect = new Rect(74, 69, 40, 20);
        LabaCloseRect = new Rect(273, 5, 9, 9);
        NullTipRect = new Rect(70, 209, 150, 30);
    }

    /// <summary>
    /// 发送喇叭
    /// </summary>
    public void LaBaAction()
    {
        // Each call flips visibility, so the same control opens and closes the dialog.
        ShowLaBa = (ShowLaBa == false) ? true : false;
      
    }

    /// <summary>
    /// 喇叭窗口
    /// </summary>
    public void ShowLaBaWindow()
    {
        if (ShowLaBa == true)
        {
            UICommon.WindowAbs(ref LaBaRect);
            if (LabaSkin == null)
            {
                Debug.Log("ShowInvateWindow XXXXXXXXXXXXXXXXXXX BBBBBBBBBBBBBBBBBB ShowInvateWindow XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX ShowInvateWindow");
            }
            LaBaRect = GUI.Window(18, LaBaRect, LaBaWindow, string.Empty, LabaSkin.GetStyle("LabaBG"));
        }
        else
        {
            // Resetting the flag here means the shortage tip is gone the next time the dialog
            // opens.
            BhasLaBa = false;
        }
    }


    void LaBaWindow(int id)
    {

        //发送按钮
        if (GUI.Button(LabaBtnRect, string.Empty, LabaSkin.GetStyle("LabaBtn")) || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
        {
            //喇叭数不足
            if (GlobalClass.LabaCount <= 0)
            {
                //数量不足提示
                LabaMessage = string.Empty;
                // With no speakers left, the typed text is discarded and the tip flag is set.
                // Returning here skips the rest of the window for this event, including the text
                // field and drag handling.
                BhasLaBa = true;
                return;
            }

            // An empty message sends nothing and leaves the speaker count and window unchanged.
            if (string.IsNullOrEmpty(LabaMessage))
            {
                return;
            }
            SmartFox sfClient = new SmartFox();
            sfClient.SendRoomSpeakerMsg(LabaMessage, GlobalClass.CurrentPlayer.Account);
            // The local count drops right after the send call, without waiting for any reply.
            GlobalClass.LabaCount--;
            LabaMessage = string.Empty;
            Count = 90;

            ShowLaBa = false;

            //通背景图消失
            if (GlobalClass.CurrentRoomInfo.GameID == 20038400)
            {
                // Only for GameID 20038400 is the public chat's TipLb flag cleared as well.
                CP.PublicChat.TipLb = false;
            }

         }

        //消息内容
        if (Count > 0)
        {
            // While budget remains the field accepts up to 90 characters. Once the budget reaches
            // zero, the limit becomes the current length, so nothing more can be typed.
            LabaMessage = GUI.TextField(MessageRect, LabaMessage,90, LabaSkin.GetStyle("labamessage"));
        }
        else
        {
            LabaMessage = GUI.TextField(MessageRect, LabaMessage, LabaMessage.Length, LabaSkin.GetStyle("labamessage"));
        }
        

        //判断文字输入是否被改变
        int chatCount = 0;
        if (GUI.changed == true)
        {
            // Trimming example: if the measure returns 93, Count becomes -3. Characters are then
            // removed from the end one at a time, remeasuring each time, until Count is 0 or more.
            chatCount = Common.GetByteLengthOfString(LabaMessage);
            Count = 90 - chatCount;
            if (Count < 0)
            {
                while (Count < 0)
                {
                    LabaMessage = LabaMessage.Remove(LabaMessage.Length - 1);
                    chatCount = Common.GetByteLengthOfString(LabaMessage);
                    Count = 90 - chatCount;
                }
            }
        }

        //喇叭数量
        GUI.Label(NumRect, GlobalClass.LabaCount.ToString(), LabaSkin.GetStyle("labanum"));

        //字数
        GUI.Label(MesRect,Count.ToString(), LabaSkin.GetStyle("labanum"));
        //喇叭数量不足
        if (BhasLaBa)
        {
            GUI.Label(NullTipRect, "您的喇叭数量不足，请到游戏商城购买", LabaSkin.GetStyle("NullLaBaTip"));
        }

        //关闭窗口
        if (GUI.Button(LabaCloseRect, string.Empty, LabaSkin.GetStyle("LabaClose")))
        {
            ShowLaBa = false;
            BhasLaBa = false;
        }

        // Called last with no rectangle, so the whole window acts as a drag area behind the
        // controls drawn above.
        GUI.DragWindow();
    }


}
