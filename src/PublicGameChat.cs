/*
 * Draws an in-game chat panel with Unity's immediate-mode GUI and keeps a rolling log of at most
 * 15 entries. The owner calls Draw on each GUI pass. Draw opens the panel window (PublicChat:
 * input field and mode buttons), a content window (ChatDropDown: renders the log), an optional
 * speaker tip window and a friend picker window. When the panel is hidden it draws a collapsed
 * toggle button instead. Incoming messages arrive through the Add methods, which time-stamp them,
 * mask filtered words and trim the log; the chat and speaker ones also raise the blink flag.
 * Outgoing text goes through SendBtn or huatuchat to the form's send methods. All of these share
 * TalkContent, GameChatEnum and the visibility flags, so a flag set in one method takes effect on
 * the next GUI pass of the others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static AssetsLoader;
using System.Linq;

/// <summary>
/// One instance per chat panel; it is not a MonoBehaviour, so nothing is drawn unless the owner
/// calls Draw from its own GUI code.
/// </summary>
public class PublicGameChat
{
    // 聊天框区域
    private Rect PubChatRect;

    /// <summary>
    /// Set to the constructor's left argument minus 2; the collapsed toggle button and the speaker
    /// tip rectangle are placed from it.
    /// </summary>
    public int posX; // 内容滚动列表人物的坐标
    /// <summary>
    /// Set from the constructor's right argument, which is used as the vertical position.
    /// </summary>
    public int posY; // 内容滚动列表人物的坐标

    /// <summary>
    /// Text styles built once in the constructor with the msyh font at size 12 (13 for the tip),
    /// differing mainly in colour and padding; ChatDropDown picks one per message type.
    /// </summary>
    private GUIStyle PublicChatStyle;
    private GUIStyle ImageStyle;
    private GUIStyle SystemStyle;
    private GUIStyle VIPNameStyle;
    private GUIStyle SystemNameStyle;
    private GUIStyle SystemJiesuanNameStyle;
    private GUIStyle SystemJiesuanStyle;
    private GUIStyle NormalNameStyle;
    private GUIStyle LabaStyle;
    private GUIStyle PrivateChatStyle;
    private GUIStyle LabaTipStyle;
    private GUIStyle UserEventStyle;

    // 聊天内容滚动列表索引
    private Vector2 TalkContentScrollPostion = new Vector2(0, 0);

    /// <summary>
    /// Owning form: supplies the send methods, the submit flag and input component used by
    /// huatuchat, and the TheTime value that selects the blinking button image.
    /// </summary>
    private CommonParent Form;

    /// <summary>
    /// SendBtn clears this on every send attempt, including ones rejected for length.
    /// </summary>
    public bool ShowFacesWindow =false;

    // 是否显示聊天内容窗口
    public bool ShowChatWindow = false;

    // 聊天方式
    public enum ChatEnum
    {
        /// <summary>
        /// Only PUBLIC_CHAT and PRIVATE_CHAT can be picked from the panel buttons; SendBtn also
        /// sends for LABA, and for BALANCE it returns without sending or clearing the text.
        /// </summary>
        PUBLIC_CHAT = 0,
        PRIVATE_CHAT = 1,
        LABA = 2,
        BALANCE = 3,
    }
    /// <summary>
    /// Selects both the input layout in PublicChat and the send path in SendBtn; Draw resets it to
    /// PUBLIC_CHAT whenever the collapsed button reopens the panel.
    /// </summary>
    public ChatEnum GameChatEnum = ChatEnum.PUBLIC_CHAT;

    // 文字框
    public string TalkContent = string.Empty;

    // 选择聊天类型文本框显示
    private bool ShowSelectChatEnum = false;

    // 选择好友文本框显示
    private bool ShowSelectFriends = false;

    // 选择好友名字
    public string SelectFriendName = string.Empty;

    // 好友滚动列表索引
    private Vector2 SelectFriendScrollPostion = new Vector2(0, 0);

    // 选择框矩型
    private Rect SelectFriendsRect;

    // 好友列表
    private List<MessageStruct.FriendInfo> tempFriendList = new List<MessageStruct.FriendInfo>();

    // 聊天内容区域
    private Rect ChatRect;

    // 有消息闪烁
    private bool ToBlink = false;

    // 设置焦点位置
    public bool SetFocusControl = false;

    // 聊天记录
    private ArrayList messages = new ArrayList();

    // 斗地主游戏聊天界面显示
    private bool DDZGame = false;

    //跑马灯
    public bool bLaBaTip = false;
    /// <summary>
    /// Set by the tip window's close button; while true the speaker tip stays hidden even when
    /// bLaBaTip is set.
    /// </summary>
    public bool TipLb = false;
    /// <summary>
    /// Initial position is derived from posX and posY; afterwards it is taken from GUI.Window's
    /// return value each pass.
    /// </summary>
    public Rect LaBaTipRect;
    /// <summary>
    /// Entry shown by the tip window; AddLabaMessage sets it to the same object it appends to the
    /// log.
    /// </summary>
    private ChatMessage LaBaTipMessage;
    /// <summary>
    /// Its timeout clears bLaBaTip; it is replaced for each speaker message that shows a tip.
    /// </summary>
    MyTimer LaBaTipTimer;

    //第三种内容Label宽度
    private float ScrollviewWidth1;
    //第一种第二种Label宽度
    private float ScrollviewWidth2;
    /// <summary>
    /// DDZGame is fixed here from the loaded scene, so the layout chosen at construction holds for
    /// the whole life of the instance.
    /// </summary>
    public PublicGameChat(int left, int right, int width, int height, CommonParent form)
    {
        if (Application.loadedLevelName.Equals("DdzMain"))
        {
            DDZGame = true;
        }
        Form = form;
        // left and right act as x and y; the panel, the friend picker and the content area are
        // offset from them.
        posX = left-2;
        posY = right;
        SelectFriendsRect = new Rect(left + 41, right + 41, 106, 100);
        PubChatRect = new Rect(left, right, width, height);
        if (DDZGame)
        {
            // In DdzMain the content width and row caps follow the panel width; for example, width
            // 300 gives a content width of 280 and row caps of 120 and 247.
            ChatRect = new Rect(left + 12, right + 23, width-20, 113);
            ScrollviewWidth1 = PubChatRect.width - 180;
            ScrollviewWidth2 = PubChatRect.width - 53;
        }
        else
        {
            // In other scenes the content width and row caps are fixed at 373, 200 and 350
            // whatever width is passed.
            ChatRect = new Rect(left + 12, right + 23, 373, 113);
            ScrollviewWidth1 = 200;
            ScrollviewWidth2 = 350;
        }
        PublicChatStyle = new GUIStyle();
        PublicChatStyle.normal.textColor = new Color(160f/255f, 170f/255f, 1);
        PublicChatStyle.wordWrap = true;
        PublicChatStyle.alignment = TextAnchor.UpperLeft;
        PublicChatStyle.imagePosition = ImagePosition.TextOnly;
        // Every style reads the msyh entry from LoadingRes.Fonts; the as-cast yields null if that
        // entry is not a Font.
        PublicChatStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        PublicChatStyle.fontSize = 12;
        PublicChatStyle.padding.top = 4;
        PublicChatStyle.padding.left = 5;

        VIPNameStyle = new GUIStyle();
        VIPNameStyle.normal.textColor = new Color(222 / 255f, 18 / 255f, 20 / 255f);
        VIPNameStyle.wordWrap = true;
        VIPNameStyle.alignment = TextAnchor.UpperLeft;
        VIPNameStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        VIPNameStyle.fontSize = 12;
        VIPNameStyle.padding.top = 4;
        VIPNameStyle.padding.left = 2;

        NormalNameStyle = new GUIStyle();
        NormalNameStyle.normal.textColor = new Color(30 / 255f, 130 / 255f, 90 / 255f);
        NormalNameStyle.wordWrap = true;
        NormalNameStyle.alignment = TextAnchor.UpperLeft;
        NormalNameStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        NormalNameStyle.fontSize = 12;
        NormalNameStyle.padding.top = 4;
        NormalNameStyle.padding.left = 2;

        LabaStyle = new GUIStyle();
        LabaStyle.normal.textColor = new Color(200 / 255f, 1, 0);
        LabaStyle.wordWrap = true;
        LabaStyle.alignment = TextAnchor.UpperLeft;
        LabaStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        LabaStyle.fontSize = 12;
        LabaStyle.padding.top = 2;
        LabaStyle.padding.left = 2;

        PrivateChatStyle = new GUIStyle();
        PrivateChatStyle.normal.textColor = new Color(20 / 255f, 140 / 255f, 230 / 255f);
        PrivateChatStyle.wordWrap = true;
        PrivateChatStyle.alignment = TextAnchor.UpperLeft;
        PrivateChatStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        PrivateChatStyle.fontSize = 12;
        PrivateChatStyle.padding.top = 2;
        PrivateChatStyle.padding.left = 2;


        SystemNameStyle = new GUIStyle();
        SystemNameStyle.normal.textColor = new Color(219/255f, 18/255f, 174/255f);
        SystemNameStyle.wordWrap = true;
        SystemNameStyle.alignment = TextAnchor.UpperLeft;
        SystemNameStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        SystemNameStyle.fontSize = 12;
        SystemNameStyle.padding.top = 4;
        SystemNameStyle.padding.left = 2;

        SystemStyle = new GUIStyle();
        SystemStyle.normal.textColor = new Color(219/255f, 18/255f, 174/255f);
        SystemStyle.wordWrap = true;
        SystemStyle.alignment = TextAnchor.UpperLeft;
        SystemStyle.imagePosition = ImagePosition.TextOnly;
        SystemStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        SystemStyle.fontSize = 12;
        SystemStyle.padding.top = 4;
        SystemStyle.padding.left = 3;

        // The settlement header and body share one colour; the header's left padding is assigned
        // after the body style is built.
        SystemJiesuanNameStyle = new GUIStyle();
        SystemJiesuanNameStyle.normal.textColor = new Color(75 / 255f, 243 / 255f, 249 / 255f);
        SystemJiesuanNameStyle.wordWrap = true;
        SystemJiesuanNameStyle.alignment = TextAnchor.UpperLeft;
        SystemJiesuanNameStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        SystemJiesuanNameStyle.fontSize = 12;
        SystemJiesuanNameStyle.padding.top = 4;

        SystemJiesuanStyle = new GUIStyle();
        SystemJiesuanStyle.normal.textColor = new Color(75 / 255f, 243 / 255f, 249 / 255f);
		SystemJiesuanStyle.wordWrap = true;
        SystemJiesuanStyle.alignment = TextAnchor.UpperLeft;
        SystemJiesuanStyle.imagePosition = ImagePosition.TextOnly;
        SystemJiesuanStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        SystemJiesuanStyle.fontSize = 12;
        SystemJiesuanStyle.padding.top = 4;
        SystemJiesuanStyle.padding.left = 3;

        SystemJiesuanNameStyle.padding.left = 2;

        UserEventStyle = new GUIStyle();
        UserEventStyle.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
        UserEventStyle.wordWrap = true;
        UserEventStyle.alignment = TextAnchor.UpperLeft;
        UserEventStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        UserEventStyle.fontSize = 12;

        ImageStyle = new GUIStyle();
        ImageStyle.normal.textColor = new Color(0/255f, 150/255f, 60/255f);
        ImageStyle.wordWrap = true;
        ImageStyle.alignment = TextAnchor.UpperLeft;
        ImageStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        ImageStyle.fontSize = 12;
        ImageStyle.imagePosition = ImagePosition.ImageLeft;

        // The speaker tip window is anchored near the collapsed toggle button, offset from posX
        // and posY.
        LaBaTipRect = new Rect(posX + 30, posY + 32, 281, 126);

        LabaTipStyle = new GUIStyle();
        LabaTipStyle.normal.textColor = new Color(200 / 255f, 1, 0);
        LabaTipStyle.wordWrap = true;
        LabaTipStyle.font = (LoadingRes.Fonts["msyh"] as Font);
        LabaTipStyle.fontSize = 13;
    }

    // 绘制聊天组件
    public void Draw()
    {
        // Must be called from OnGUI, since it relies on GUI.Window and Event.current.
        if (ShowChatWindow)
        {
            UICommon.WindowAbs(ref PubChatRect);
            // The rectangle returned by GUI.Window is stored back, so dragging the title strip
            // moves the panel.
            PubChatRect = GUI.Window(10, PubChatRect, new GUI.WindowFunction(PublicChat), string.Empty, "chat_bg");
            // Window 10 is sent to the back so that content window 11, which is drawn over its
            // upper area, stays on top.
            GUI.BringWindowToBack(10);
            // The content window is repositioned from the panel's current corner on every pass, so
            // it follows the panel when dragged; only its size is kept from ChatRect.
            ChatRect = GUI.Window(11, new Rect(PubChatRect.x + 12, PubChatRect.y + 23, ChatRect.width, ChatRect.height), new GUI.WindowFunction(ChatDropDown), string.Empty, "NoneStyle");
            // The content window covers panel y 23 to 136, which overlaps the extra mode button at
            // y 117; sending it back while a menu is open lets that button receive clicks.
            if (ShowSelectChatEnum || ShowSelectFriends)
            {
                GUI.BringWindowToBack(11);
            }

            Event e = Event.current;
            // Escape hides the panel, except in the room with game ID 10000300; the key is
            // compared by its name as text.
            if (e.isKey && e.keyCode.ToString() == "Escape" && GlobalClass.CurrentRoomInfo.GameID!=10000300)
            {
                ShowChatWindow = false;
            }
        }
        else
        {
            // Collapsed state: a 35 by 180 toggle at posX, posY reopens the panel, resets the mode
            // to public, asks PublicChat to focus the text field and hides the speaker tip.
            if (ToBlink)
            {
                // While ToBlink is set, the button uses the texture keyed by showChat0 plus
                // Form.TheTime, so the image changes with that value; a click clears the blink.
                if (GUI.Button(new Rect(posX, posY, 35, 180),CoomonRes.images["showChat0" + Form.TheTime.ToString()] as Texture, GUIStyle.none))
                {
                    ToBlink = false;
                    ShowChatWindow = true;
					GameChatEnum = ChatEnum.PUBLIC_CHAT;//输入框一直显示
                    SetFocusControl = true;
                    bLaBaTip = false;
                }
            }
            else
            {
                if (GUI.Button(new Rect(posX, posY, 35, 180),string.Empty, "showChat"))
                {
                    ShowChatWindow = true;
					GameChatEnum = ChatEnum.PUBLIC_CHAT;//输入框一直显示
                    SetFocusControl = true;
                    bLaBaTip = false;
                }
            }
        }

        // The speaker tip appears only while the panel is collapsed, a tip is pending, and the
        // user has not closed tips through TipLb.
        if (bLaBaTip && !ShowChatWindow && !TipLb)
        {
            LaBaTipRect = GUI.Window(12, LaBaTipRect, new GUI.WindowFunction(LaBaTipWindow), string.Empty, "MJTMK");
        }

        if (ShowSelectFriends)
        {
            // The friend picker is placed at a fixed offset from the panel and forced to the front
            // so it stays above both chat windows.
            SelectFriendsRect = GUI.Window(13, new Rect(PubChatRect.x + 41, PubChatRect.y + 35, SelectFriendsRect.width, 100), new GUI.WindowFunction(ShowFriends), string.Empty, "friends_box");
            GUI.BringWindowToFront(13);
        }
    }

    /// <summary>
    /// Alternative send path that reads the form's UIInput component rather than the GUI text
    /// field. On Return, or when the form's submit flag is set, it sends TalkContent as game chat
    /// and then clears both TalkContent and the component. The last line copies the component's
    /// text into TalkContent on every call, so the text sent is whatever was captured on the
    /// previous call.
    /// </summary>
    public void huatuchat()
    {
        if ((Event.current.isKey && Event.current.keyCode == KeyCode.Return) || Form.isOnSubmit)
        {
            // The submit flag is cleared before any check, so a rejected submit is not retried on
            // the next call.
            Form.isOnSubmit = false;
            if (TalkContent.Length <= 0)
                return;

            // Text of 256 bytes or more, as counted by Common.GetByteLengthOfString, is dropped
            // without notice; whitespace-only text is dropped too.
            if (Common.GetByteLengthOfString(TalkContent) >= 256)
                return;
            if (String.IsNullOrEmpty(TalkContent.Trim()))
                return;
            Form.SendGameChat(TalkContent, GlobalClass.CurrentPlayer.NickName);
            Debug.Log("========TalkContent=======" + TalkContent + "====Length====" + TalkContent.Length);
            TalkContent = string.Empty;
            Form.isOnSubmit = false;
            // The component must be cleared as well, because the copy below would otherwise bring
            // the sent text back into TalkContent.
            Form.ChatInput_ht.GetComponent<UIInput>().value = string.Empty;
        }
        TalkContent = Form.ChatInput_ht.GetComponent<UIInput>().value; ;
    }

    // 聊天界面
    private void PublicChat(int id)
    {
        // Window function for the panel. Outside DdzMain it adds a close button and a drag strip
        // covering the top 345 by 30 pixels; in DdzMain the panel has neither.
        if (!DDZGame)
        {
            // 关闭按钮
            if (GUI.Button(new Rect(375, 5, 12, 12), string.Empty, "bt_close"))
            {
                TalkContent = string.Empty;
                ShowChatWindow = false;
                ShowSelectFriends = false;
            }
            GUI.DragWindow(new Rect(0, 0, 345, 30));
        }
        // 输入框
        if (GameChatEnum != ChatEnum.PRIVATE_CHAT)
        {
            // The field is named so that FocusControl can target it.
            GUI.SetNextControlName("txtMessage");
            if (DDZGame)
            {
                TalkContent = GUI.TextField(new Rect(43, 141, 193, 25), TalkContent, "NoneStyle");
            }
            else
            {
                TalkContent = GUI.TextField(new Rect(43, 141, 325, 25), TalkContent, "NoneStyle");
            }
            if (SetFocusControl)
            {
                // SetFocusControl is consumed here, so focus is requested only on the first pass
                // after the panel is reopened.
                SetFocusControl = false;
                GUI.FocusWindow(10);
                GUI.FocusControl("txtMessage");
            }
        }

        // 发送按钮
        if (DDZGame)
        {
            // Sends on a click or on Return. Empty text ends the window function early. In a match
            // room the text is kept and an information box is queued instead of sending.
            if (GUI.Button(new Rect(240, 143, 20, 20), string.Empty, "chat_enter") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
            {
                if (TalkContent.Length <= 0)
                    return;
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    MessageBufferStruct msg = new MessageBufferStruct();
                    msg.MsgType = MsgDialogType.Infomation;
                    msg.Msg = "比赛场不允许聊天！";
                    GlobalClass.MsgBox.AddToBuffer(msg);
                    return;
                }
                SendBtn();
            }
        }
        else
        {
            // Same rules as the DdzMain branch; only the button position differs, to suit the
            // wider layout.
            if (GUI.Button(new Rect(369, 143, 20, 20), string.Empty, "chat_enter") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
            {
                if (TalkContent.Length <= 0)
                    return;
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    MessageBufferStruct msg = new MessageBufferStruct();
                    msg.MsgType = MsgDialogType.Infomation;
                    msg.Msg = "比赛场不允许聊天！";
                    GlobalClass.MsgBox.AddToBuffer(msg);
                    return;
                }
                SendBtn();
            } 
        }

        // Private mode shows a friend name box with a shorter message field placed to its right.
        if (GameChatEnum == ChatEnum.PRIVATE_CHAT)
        {
            if (DDZGame)
            {
                TalkContent = GUI.TextField(new Rect(153, 141, 85, 25), TalkContent, "NoneStyle");
            }
            else
            {
                TalkContent = GUI.TextField(new Rect(153, 141, 210, 25), TalkContent, "NoneStyle");
            }
            // The returned text is discarded, so typing in this box does not change
            // SelectFriendName; only the picker sets it.
            GUI.TextField(new Rect(41, 143, 86, 20), SelectFriendName, "friends_box");
            if (GUI.Button(new Rect(128, 143, 20, 20), string.Empty, "selectFriend_xiala"))
            {
                // Candidates are the online friends minus anyone seated at the current desk,
                // matched by user ID; null desk slots are skipped.
                tempFriendList.Clear();
                tempFriendList.AddRange(GlobalClass.OnlineFriends);
                foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
                {
                    if (user == null) continue;
                    if (tempFriendList.Exists(item => item.userId == user.UserID) == true)
                    {
                        tempFriendList.Remove(tempFriendList.Find(item => item.userId == user.UserID));
                    }
                }
                // With no candidates the picker stays closed and the window function returns, so
                // the mode buttons below are not drawn on that pass.
                if (tempFriendList.Count <= 0) return;

                ShowSelectFriends = ShowSelectFriends ? false : true;
            }

            // The bottom button shows the current mode and toggles ShowSelectChatEnum. While the
            // menu is open, the other mode's button appears 24 pixels above it; picking that
            // button switches mode and closes the menu.
            if (ShowSelectChatEnum)
            {
                if (GUI.Button(new Rect(12, 117, 24, 24), string.Empty, "publicchat"))
                {
                    GameChatEnum = ChatEnum.PUBLIC_CHAT;
                    ShowSelectChatEnum = false;
                    ShowSelectFriends = false;
                }
            }
            if (GUI.Button(new Rect(12, 141, 24, 24), string.Empty, "privatechat"))
            {
                GameChatEnum = ChatEnum.PRIVATE_CHAT;
                ShowSelectChatEnum = ShowSelectChatEnum ? false : true;
            }
        }
        // This is not an else branch: after a switch to public above, this block also runs in the
        // same pass, with the menu already closed.
        if (GameChatEnum == ChatEnum.PUBLIC_CHAT)
        {
            if (ShowSelectChatEnum)
                if (GUI.Button(new Rect(12, 117, 24, 24), string.Empty, "privatechat"))
                {
                    GameChatEnum = ChatEnum.PRIVATE_CHAT;
                    ShowSelectChatEnum = false;
                }
            if (GUI.Button(new Rect(12, 141, 24, 24), string.Empty, "publicchat"))
            {
                GameChatEnum = ChatEnum.PUBLIC_CHAT;
                ShowSelectChatEnum = ShowSelectChatEnum ? false : true;
            }
        }
    }

    /// <summary>
    /// The body is empty, so calling this has no effect.
    /// </summary>
    public void addHuaTuChat()
    {
        
    }

    //喇叭提示窗口
    private void LaBaTipWindow(int id)
    {
        // Draws the latest speaker entry's name and text, and draws nothing until AddLabaMessage
        // has supplied an entry. The close button sets TipLb, which Draw checks before opening
        // this window.
        if (LaBaTipMessage == null) return;

        GUI.Label(new Rect(10, 20, 13, 16), string.Empty, "labalaba");
        GUI.Label(new Rect(25, 15, 100, 20), LaBaTipMessage.name, VIPNameStyle);
        GUI.Label(new Rect(10, 50, 255, 50), LaBaTipMessage.message, LabaTipStyle);
        if (GUI.Button(new Rect(175, 20, 70, 22), string.Empty, "laba_close"))
        {
            TipLb = true;
        }
    }

    // 发送消息
    public void SendBtn()
    {
        // Called from the panel's send button or Return. It closes the faces window and applies
        // the same emptiness and 256-byte limits as huatuchat, without the whitespace check. It
        // then sends according to the mode, and clears TalkContent only after one of the send
        // branches runs.
        ShowFacesWindow = false;
        if (TalkContent.Length <= 0)
            return;

        if (Common.GetByteLengthOfString(TalkContent) >= 256)
            return;
        if (GameChatEnum == ChatEnum.PRIVATE_CHAT)
        {
            MessageStruct.FriendInfo SelectFriend = new MessageStruct.FriendInfo();
            // The friend is found by comparing each friend's nickname, built from its char array
            // with NUL characters trimmed, against SelectFriendName.
            SelectFriend = GlobalClass.MyFriendList.Find(item => new string(item.userNick).Trim(new char[1]).Equals(SelectFriendName.ToString()));
            // With no friend picked, nothing is sent and TalkContent is kept.
            if (SelectFriendName.Length <= 0)
                return;
            // The sender's own line is added to the log locally, with flag 0, before sending, so
            // it appears at once.
            AddPrivateChatMessage(GlobalClass.CurrentPlayer.NickName, TalkContent, 0);
            //发送私聊消息
            SmartFox smartFox = new SmartFox();
            // A new SmartFox client is created for each send. If it reports a connection the
            // message goes through it, otherwise through the form; both are addressed by the
            // friend's login name.
            if (smartFox.IsConnected)
            {
                smartFox.SendChatMessage(TalkContent, SelectFriend.loginName);
            }
            else
            {
                Form.SendChatMessage(TalkContent, SelectFriend.loginName);
            }
        }
        else if (GameChatEnum == ChatEnum.PUBLIC_CHAT)
        {
            //发送公聊消息
            if (Application.loadedLevelName.Equals("HuaTuMain"))
            {
                // In the HuaTuMain scene this branch only logs; nothing is sent from here.
                Debug.Log("1111111111111111111");
            }
            else
            {
                // Public chat is sent with the player's nickname.
                Form.SendGameChat(TalkContent, GlobalClass.CurrentPlayer.NickName);
            }

            Debug.Log("2222222222222222222");
        }
        else if (GameChatEnum == ChatEnum.LABA)
        {
            //发送喇叭消息
            Form.SendRoomSpeakerMsg(TalkContent, GlobalClass.CurrentPlayer.Account);
            // Speaker messages are sent with the account rather than the nickname, and each one
            // decrements GlobalClass.LabaCount.
            GlobalClass.LabaCount--;
        }
        else
        {
            // Any other mode returns without sending or clearing the text.
            return;
        }

        TalkContent = string.Empty;
    }

    /// <summary>
    /// 聊天内容
    /// </summary>
    private void ChatDropDown(int id)
    {
        // Window function for the content area: lays out every log entry from oldest to newest
        // with GUILayout inside a scroll view. Each typed entry gets a header row (icon or spacer,
        // name, time) capped at ScrollviewWidth1. Below it comes a body row sized by
        // ScrollviewWidth2 after a small indent.
        TalkContentScrollPostion = GUILayout.BeginScrollView(TalkContentScrollPostion);
        for (int i = 0; i < messages.Count; i++)
        {
            ChatMessage message = (ChatMessage)messages[i];
            GUILayout.BeginVertical();

            switch (message.type)
            {
                case ChatMessage.ChatType.JIESUAN:
                    // System and settlement bodies are drawn as buttons; a click opens the page
                    // given by the URlConfig/IndexUrl config node.
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, GUILayout.Width(5), GUILayout.Height(5));
                    GUILayout.Label(message.name, SystemJiesuanNameStyle, GUILayout.Width(100));
                    GUILayout.Label(message.time, SystemJiesuanNameStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();

                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, SystemJiesuanStyle, GUILayout.Width(14));
                    if (GUILayout.Button(message.message, SystemJiesuanStyle))
                    {
                        Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                    }
                    GUILayout.EndHorizontal();
                    break;

                case ChatMessage.ChatType.SYSTEM:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, GUILayout.Width(5), GUILayout.Height(5));
                    GUILayout.Label(message.name, SystemNameStyle, GUILayout.Width(100));
                    GUILayout.Label(message.time, SystemNameStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();

                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, SystemStyle, GUILayout.Width(14));
                    if (GUILayout.Button(message.message, SystemStyle))
                    {
                        Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                    }
                    GUILayout.EndHorizontal();
                    break;

                case ChatMessage.ChatType.PUBLICCHAT:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "chat_rentou", GUILayout.Width(16), GUILayout.Height(16));
                    // VIP senders in public chat get the red name style; the private and speaker
                    // cases use the same style whether or not the sender is VIP.
                    if (message.IsVIP)
                    {
                        GUILayout.Label(message.name, VIPNameStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(message.name, NormalNameStyle, GUILayout.Width(100));
                    }

                    GUILayout.Label(message.time, PublicChatStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();

                    // Chat bodies use a fixed width rather than a cap, so word wrapping always
                    // happens at ScrollviewWidth2.
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12));
                    GUILayout.Label(message.message, PublicChatStyle);
                    GUILayout.EndHorizontal();
                    break;

                case ChatMessage.ChatType.PRIVATECHAT:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "privatechat_flag", GUILayout.Width(14), GUILayout.Height(13));
                    if (message.IsVIP)
                    {
                        GUILayout.Label(message.name, PrivateChatStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(message.name, PrivateChatStyle, GUILayout.Width(100));
                    }

                    GUILayout.Label(message.time, PrivateChatStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();

                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PrivateChatStyle, GUILayout.Width(14));
                    GUILayout.Label(message.message, PrivateChatStyle);
                    GUILayout.EndHorizontal();
                    break;

                case ChatMessage.ChatType.LABA:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "labalaba", GUILayout.Width(13), GUILayout.Height(16));
                    if (message.IsVIP)
                    {
                        GUILayout.Label(message.name, LabaStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(message.name, LabaStyle, GUILayout.Width(100));
                    }
                    
                    GUILayout.Label(message.time, LabaStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, LabaStyle, GUILayout.Width(14));
                    GUILayout.Label(message.message, LabaStyle);
                    GUILayout.EndHorizontal();
                    break;

                // Join and leave notices are a single grey line with no name or time.
                case ChatMessage.ChatType.JOIN:
                case ChatMessage.ChatType.LEAVE:
                    GUILayout.Label(message.message, UserEventStyle, GUILayout.Height(25));
                    break;
            }
            // IGNORE entries match no case and leave only an empty vertical group.
            GUILayout.EndVertical();
        }
        GUILayout.EndScrollView();
    }
    /// <summary>
    /// 聊天记录对象
    /// </summary>
    internal class ChatMessage
    {
        #region Constructors (2) 

        /// <summary>
        /// The type selects the drawing case in ChatDropDown; IGNORE, the default from the
        /// parameterless constructor, draws nothing.
        /// </summary>
        public enum ChatType
        {
            IGNORE,
            SYSTEM,
            PUBLICCHAT,
            PRIVATECHAT,
            LABA,
            JOIN,
            LEAVE,
            JIESUAN,
        }

        /// <summary>
        /// time is set by neither constructor and stays null until an Add method fills it in.
        /// </summary>
        public ChatMessage()
        {
            type = ChatType.IGNORE;
            name = string.Empty;
            message = string.Empty;
            IsVIP = false;
        }

        /// <summary>
        /// Used for join and leave notices, which need only a type and text.
        /// </summary>
        public ChatMessage(ChatType type, string message)
        {
            this.type = type;
            name = string.Empty;
            this.message = message;
            IsVIP = false;
        }

        #endregion Constructors 

        #region Fields (5) 

        public ChatType type;
        public string name;
        public string time;
        public string message;
        public int flag;
        public bool IsVIP; //VIP标记

        #endregion Fields 
    } 

    /// <summary>
    /// 选择好友绘制信息
    /// </summary>
    private void ShowFriends(int id)
    {
        // The content height grows by 20 pixels for each friend beyond five, matching the 20-pixel
        // rows. For example, 8 friends give 160; five or fewer give 100, which equals the viewport
        // height, so there is no scrolling.
        float height = 100 + ((tempFriendList.Count == 0 || tempFriendList.Count <= 5) ? 0 : (tempFriendList.Count - 5) * 20);

        SelectFriendScrollPostion = GUI.BeginScrollView(new Rect(0, 0, 106, 100), SelectFriendScrollPostion, new Rect(0, 0, 90, height), false, false);
        // 好友列表项
        for (int i = 0; i < tempFriendList.Count; i++)
        {
            // Nicknames are char arrays trimmed of NUL padding; picking one sets SelectFriendName
            // and closes the picker.
            if (GUI.Button(new Rect(0, i * 20, 90, 20), new string(tempFriendList[i].userNick).Trim(new char[1]), "FriendName"))
            {
                SelectFriendName = new string(tempFriendList[i].userNick).Trim(new char[1]);
                ShowSelectFriends = false;
            }
        }
        GUI.EndScrollView();
    }


    /// <summary>
    ///系统消息
    /// </summary>
    public void AddSystemMessage(string message)
    {
        // Every Add method keeps the log at 15 entries or fewer by dropping the oldest before
        // appending. System entries get a fixed name, a padded time, and text with NUL characters
        // trimmed and all spaces removed. They do not set ToBlink.
        if (messages.Count >= 15)
            messages.RemoveAt(0);
        ChatMessage entry = new ChatMessage();
        entry.type = ChatMessage.ChatType.SYSTEM;
        entry.name = "【系统消息】";
        string time = "   ";
        // Each part is zero-padded to two digits after three leading spaces; 9:05:03 becomes three
        // spaces followed by 09:05:03.
        time += (System.DateTime.Now.Hour > 9) ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        time += ":";
        time += (System.DateTime.Now.Minute > 9) ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        time += ":";
        time += (System.DateTime.Now.Second > 9) ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        entry.time = time;
        entry.message = message.ToString().Trim(new char[1]).Replace(" ", string.Empty);
        messages.Add(entry);
        // This y offset lies far past any content height; the scroll view clamps it, which keeps
        // the newest entry in view.
        TalkContentScrollPostion.y = 100000;

    }

    /// <summary>
    /// 公聊消息
    /// </summary>
    public void AddPublicChatMessage(string name, string message)
    {
        // VIP status comes from the room user list, matched by nickname; if no user matches, the
        // entry is not VIP.
        if (messages.Count >= 15)
            messages.RemoveAt(0);
        UserInfo user = new UserInfo();
        user = GlobalClass.RoomUsersList.Find(item => item.NickName.Equals(name));

        ChatMessage entry = new ChatMessage();
        entry.type = ChatMessage.ChatType.PUBLICCHAT;
        string time = "   ";
        time += (System.DateTime.Now.Hour > 9) ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        time += ":";
        time += (System.DateTime.Now.Minute > 9) ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        time += ":";
        time += (System.DateTime.Now.Second > 9) ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        entry.time = time;
        // In match rooms the sender's name is replaced by a fixed label; otherwise all spaces are
        // removed from it.
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            entry.name = name.ToString().Trim(new char[1]).Replace(" ", string.Empty);
        }
        else
        {
            entry.name = "玩家";
        }
       // GameFilter is a '|'-separated word list, and each non-empty word is replaced by the same
       // number of asterisks; for example, filter ab|cd turns xaby into x**y. Split always returns
       // at least one element, so entry.message is set even when the filter is empty.
       string[] filterWords = GlobalClass.GameFilter.Split('|');
       for (int i = 0; i < filterWords.Length; i++)
       {
           message = message.ToString().Trim(new char[1]);
           if (filterWords[i].Length > 0) message = message.Replace(filterWords[i], new string('*', filterWords[i].Length));
           entry.message = message;
       }
        if (user != null && user.IsVIP > 0)
        {
            entry.IsVIP = true;
        }
        

        messages.Add(entry);
        TalkContentScrollPostion.y = 1000000;
        // A collapsed panel starts blinking so the user notices unread chat.
        if (!ShowChatWindow)
        {
            ToBlink = true;
        }
    }

    /// <summary>
    /// 私聊消息
    /// </summary>
    public void AddPrivateChatMessage(string name, string message, int flag)
    {
        // Same stamping and filtering as public chat, but the name is kept as given, IsVIP is
        // never set and the flag argument is not stored.
        if (messages.Count >= 15)
            messages.RemoveAt(0);
        ChatMessage entry = new ChatMessage();
        entry.type = ChatMessage.ChatType.PRIVATECHAT;
        entry.name = name;
        string time = "   ";
        time += (System.DateTime.Now.Hour > 9) ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        time += ":";
        time += (System.DateTime.Now.Minute > 9) ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        time += ":";
        time += (System.DateTime.Now.Second > 9) ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        entry.time = time;
        string[] filterWords = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < filterWords.Length; i++)
        {
            message = message.ToString().Trim(new char[1]);
            if (filterWords[i].Length > 0) message = message.Replace(filterWords[i], new string('*', filterWords[i].Length));
            entry.message = message;
        }
        messages.Add(entry);
        TalkContentScrollPostion.y = 100000;
        if (!ShowChatWindow)
        {
            ToBlink = true;
        }
    }
    /// <summary>
    /// 喇叭消息
    /// </summary>
    public void AddLabaMessage(string name, string message)
    {
        // Speaker entries are logged like private ones. For the two game IDs listed below, a tip
        // popup is also shown while the panel is collapsed, until the timer runs out.
        if (messages.Count >= 15)
            messages.RemoveAt(0);
        ChatMessage entry = new ChatMessage();
        entry.type = ChatMessage.ChatType.LABA;
        entry.name = name;
        string time = "   ";
        time += (System.DateTime.Now.Hour > 9) ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        time += ":";
        time += (System.DateTime.Now.Minute > 9) ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        time += ":";
        time += (System.DateTime.Now.Second > 9) ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        entry.time = time;
        string[] filterWords = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < filterWords.Length; i++)
        {
            message = message.ToString().Trim(new char[1]);
            if (filterWords[i].Length > 0) message = message.Replace(filterWords[i], new string('*', filterWords[i].Length));
            entry.message = message;
        }
        messages.Add(entry);
        TalkContentScrollPostion.y = 1000000;
        if (!ShowChatWindow)
        {
            ToBlink = true;
        }

        if (GlobalClass.CurrentRoomInfo.GameID == 20038400 || GlobalClass.CurrentRoomInfo.GameID == 20000400)//麻将桌显示跑马灯效果
        {
            if (!ShowChatWindow)
            {
                // Any earlier timer is stopped first, so that its timeout does not hide the new
                // tip early.
                if (LaBaTipTimer != null)
                {
                    LaBaTipTimer.StopTimer();
                }
                LaBaTipMessage = entry;
                bLaBaTip = true;
                LaBaTipTimer = new MyTimer(5, false);
                LaBaTipTimer.OnTimeOut = delegate
                {
                    bLaBaTip = false;
                };
                LaBaTipTimer.StartTimer();

            }
        }
    }

    /// <summary>
    /// 添加玩家进入房间的消息
    /// </summary>
    /// <param name="message"></param>
    public void AddPlayerJoinMessage(string message)
    {
        // Join notices keep their text unchanged and do not make the collapsed button blink.
        if (messages.Count >= 15)
            messages.RemoveAt(0);
        messages.Add(new ChatMessage(ChatMessage.ChatType.JOIN, message));
        TalkContentScrollPostion.y = 1000000;
    }

    /// <summary>
    /// 添加玩家离开房间的消息
    /// </summary>
    /// <param name="message"></param>
    public void AddPlayerLeftMessage(string message)
    {
        // Leave notices follow the same rules as join notices.
        if (messages.Count >= 15)
            messages.RemoveAt(0);
        messages.Add(new ChatMessage(ChatMessage.ChatType.LEAVE, message));
        TalkContentScrollPostion.y = 1000000;
    }

    /// <summary>
    /// 添加公聊结算消息
    /// </summary>
    /// <param name="message"></param>
    public void AddPublicJiesuanMessage(string message)
    {
        // Settlement text is stored as given, without the NUL trim or the word filter applied to
        // chat messages.
        if (messages.Count >= 15)
            messages.RemoveAt(0);
        ChatMessage entry = new ChatMessage();
        entry.type = ChatMessage.ChatType.JIESUAN;
        entry.name = "【结算信息】";
        string time = "   ";
        time += (System.DateTime.Now.Hour > 9) ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        time += ":";
        time += (System.DateTime.Now.Minute > 9) ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        time += ":";
        time += (System.DateTime.Now.Second > 9) ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        entry.time = time;
        entry.message = message.ToString();
        messages.Add(entry);
        TalkContentScrollPostion.y = 1000000;
    }
}
