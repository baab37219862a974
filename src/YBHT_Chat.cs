/*
 * Draws an in-room chat panel with Unity's immediate-mode GUI and keeps the last ten chat,
 * speaker, system, settlement and join/leave lines for it. The constructor sizes the panel and
 * builds one GUIStyle per message kind. DrawDzpk is called each GUI pass and opens three windows:
 * a draggable background whose callback handles typing, mode switching and sending; a second
 * window listing the messages; and, when open, a friend picker. The Add*Message methods append a
 * ChatMessage to the shared messages list, dropping the oldest entry at ten, and push the shared
 * scroll offset to the bottom. SendBtn reads TalkContent, GameChatEnum and SelectFriendName, which
 * the GUI callbacks set, and hands the text to the CommonParent form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// UI信息显示类
/// 聊天信息显示
/// </summary>
public class YBHT_Chat
{
    //介绍窗口的xy位置和横位宽高
    private Rect PubChatRect;
    private Rect DzpkPubChatRect;

    /// <summary>
    /// Set once in the constructor: posX is the left argument minus 2, posY the vertical argument
    /// unchanged.
    /// </summary>
    public int posX;
    public int posY;

    //定义聊天框风格
    private GUIStyle PublicChatStyle;
    private GUIStyle ImageStyle;
    private GUIStyle SystemStyle;

    /// <summary>
    /// Name styles pair with body styles: a message's header row draws its name and time in the
    /// name style, and its second row draws the text in the matching body style.
    /// </summary>
    private GUIStyle VIPNameStyle;
    private GUIStyle SystemNameStyle;
    private GUIStyle SystemJiesuanNameStyle;
    private GUIStyle SystemJiesuanStyle;
    private GUIStyle NormalNameStyle;
    private GUIStyle LabaStyle;

    private GUIStyle PrivateChatStyle;
    private GUIStyle UserEventStyle;
    /// <summary>
    /// Receives outgoing private and speaker messages from SendBtn.
    /// </summary>
    private CommonParent Form;

    /// <summary>
    /// 公聊头像是否显示
    /// </summary>
    public bool ShowFacesWindow;

    /// <summary>
    /// 公聊窗是否显示
    /// </summary>
    public bool ShowChatWindow;
    /// <summary>
    /// 聊天类型为公聊或私聊
    /// </summary>
    public ChatEnum GameChatEnum;
    /// <summary>
    /// Whether the chat-mode pop-up above the mode icon is open; the icon toggles it and any mode
    /// pick closes it.
    /// </summary>
    bool ShowSelectChatEnum = false;

    /// <summary>
    /// 用来控制显示聊天好友
    /// </summary>
    bool ShowSelectFriends = false;

    /// <summary>
    /// 选择聊天好友滚动条当前高度
    /// </summary>
    Vector2 SelectFriendScrollPostion = new Vector2(0, 0);
    /// <summary>
    /// Friend picker rect; DrawDzpk re-places it relative to PubChatRect every pass and keeps only
    /// its width.
    /// </summary>
    Rect SelectFriendsRect;
    /// <summary>
    /// Message-list window rect; DrawDzpk re-anchors it at PubChatRect plus (12, 23) each pass, so
    /// only its width and height carry over between passes.
    /// </summary>
    Rect ChatRect;
    /// <summary>
    /// 聊天输入内容
    /// </summary>
    public string TalkContent = string.Empty;
    /// <summary>
    /// 选择聊天好友名字
    /// </summary>
    public string SelectFriendName = string.Empty;
    /// <summary>
    /// Holds ChatMessage objects, oldest first. Every Add method removes index 0 when the count has
    /// reached 10 before appending, so those methods keep it at 10 entries or fewer.
    /// </summary>
    public ArrayList messages = new ArrayList();
    /// <summary>
    /// Scroll offset shared by both list drawers and all Add methods; the Add methods set y far
    /// beyond the content height so the next draw shows the newest line.
    /// </summary>
    private Vector2 TalkContentScrollPostion = new Vector2(0, 0);

    /// <summary>
    /// Candidate list for the friend picker, rebuilt on each press of the drop-down arrow in
    /// private mode.
    /// </summary>
    List<MessageStruct.FriendInfo> tempFriendList = new List<MessageStruct.FriendInfo>();
    /// <summary>
    /// Raised by the chat, private and speaker Add methods while ShowChatWindow is false.
    /// </summary>
    private bool ToBlink = false;

    /// <summary>
    /// One-shot request: the next DzpkPublicChat pass focuses the message field and clears this
    /// flag.
    /// </summary>
    public bool SetFocusControl = false;

    /// <summary>
    /// True when the loaded scene is DdzMain; picks width-derived list sizes and narrower text
    /// fields.
    /// </summary>
    private bool DDZGame = false;
    /// <summary>
    /// Maximum width of a message's header row (icon, name, time); ScrollviewWidth2 is the width of
    /// its body row.
    /// </summary>
    private float ScrollviewWidth1;
    private float ScrollviewWidth2;
    private bool ChatOrCardType = false;
    /// <summary>
    /// Takes the panel's left edge, its top edge (passed in the parameter named right), width and
    /// height, plus the form used for sending. Every style reads the "msyh" entry of
    /// AssetsLoader.LoadingRes.Fonts here, so that font has to be loaded for the styles to get it.
    /// </summary>
    public YBHT_Chat(int left, int right, int width, int height, CommonParent form)
    {
        // The scene is checked only here, so the layout choice stays fixed for this instance's
        // life.
        if (Application.loadedLevelName.Equals("DdzMain"))
        {
            DDZGame = true;
        }
        Form = form;
        posX = left - 2;
        posY = right;

        // Initial picker rect offset (41, 41) from the panel; DrawDzpk later places it at (41, 35)
        // with a 100 height.
        SelectFriendsRect = new Rect(left + 41, right + 41, 106, 100);
        PubChatRect = new Rect(left, right, width, height);
        if (DDZGame)
        {
            // Example for DdzMain with width 300: the list is 280 wide, header rows up to 120 and
            // body rows 247.
            ChatRect = new Rect(left + 12, right + 23, width - 20, 113);
            ScrollviewWidth1 = PubChatRect.width - 180f;
            ScrollviewWidth2 = PubChatRect.width - 53f;
        }
        else
        {
            // Other scenes use fixed sizes whatever the width: a 273-wide list, 200 for header
            // rows and 250 for body rows.
            ChatRect = new Rect(left + 12, right + 23, 273, 113);
            ScrollviewWidth1 = 200f;
            ScrollviewWidth2 = 250f;
        }
        //公聊风格
        PublicChatStyle = new GUIStyle();
        //字体颜色设置为蓝色
        PublicChatStyle.normal.textColor = new Color(160f / 255f, 170f / 255f, 1f);
        //自动换行
        PublicChatStyle.wordWrap = true;
        // Lower-left anchoring puts short text at the bottom of its cell, lining names and times
        // up along a common baseline.
        PublicChatStyle.alignment = TextAnchor.LowerLeft;

        PublicChatStyle.imagePosition = ImagePosition.ImageAbove;
        //设置字体和字号
        PublicChatStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        PublicChatStyle.fontSize = 12;
        PublicChatStyle.padding.top = 4;
        PublicChatStyle.padding.left = 5;

        //VIP公聊名字风格
        VIPNameStyle = new GUIStyle();
        // Red tone for VIP sender names, against the green of NormalNameStyle for everyone else.
        VIPNameStyle.normal.textColor = new Color(0.8666667f, 0.07058824f, 0.078431375f);
        VIPNameStyle.wordWrap = true;
        VIPNameStyle.alignment = TextAnchor.LowerLeft;
        VIPNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        VIPNameStyle.fontSize = 12;
        VIPNameStyle.padding.top = 4;
        VIPNameStyle.padding.left = 2;

        //非VIP公聊名字风格
        NormalNameStyle = new GUIStyle();
        NormalNameStyle.normal.textColor = new Color(0.11764706f, 0.50980395f, 0.3529412f);
        NormalNameStyle.wordWrap = true;
        NormalNameStyle.alignment = TextAnchor.LowerLeft;
        NormalNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        NormalNameStyle.fontSize = 12;
        NormalNameStyle.padding.top = 4;
        NormalNameStyle.padding.left = 2;

        //金币广播风格
        LabaStyle = new GUIStyle();
        // Speaker lines use this one style for icon row, name, time and body alike.
        LabaStyle.normal.textColor = new Color(200f / 255f, 1f, 0f);
        LabaStyle.wordWrap = true;
        LabaStyle.alignment = TextAnchor.LowerLeft;
        LabaStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        LabaStyle.fontSize = 12;
        LabaStyle.padding.top = 2;
        LabaStyle.padding.left = 2;

        //私聊风格
        PrivateChatStyle = new GUIStyle();
        PrivateChatStyle.normal.textColor = new Color(20f / 255f, 140f / 255f, 230f / 255f);
        PrivateChatStyle.wordWrap = true;
        PrivateChatStyle.alignment = TextAnchor.LowerLeft;
        PrivateChatStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        PrivateChatStyle.fontSize = 12;
        PrivateChatStyle.padding.top = 2;
        PrivateChatStyle.padding.left = 2;

        //系统风格名称
        SystemNameStyle = new GUIStyle();
        SystemNameStyle.normal.textColor = new Color(0.85882354f, 0.07058824f, 0.68235296f);
        SystemNameStyle.wordWrap = true;
        SystemNameStyle.alignment = TextAnchor.LowerLeft;
        SystemNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        SystemNameStyle.fontSize = 12;
        SystemNameStyle.padding.top = 4;
        SystemNameStyle.padding.left = 2;


        //系统消息风格
        SystemStyle = new GUIStyle();
        // Same color as SystemNameStyle; adds ImageAbove and a 3-pixel left pad, and styles the
        // clickable body of system lines.
        SystemStyle.normal.textColor = new Color(0.85882354f, 0.07058824f, 0.68235296f);
        SystemStyle.wordWrap = true;
        SystemStyle.alignment = TextAnchor.LowerLeft;
        SystemStyle.imagePosition = ImagePosition.ImageAbove;
        SystemStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        SystemStyle.fontSize = 12;
        SystemStyle.padding.top = 4;
        SystemStyle.padding.left = 3;


        //系统结算风格名称
        SystemJiesuanNameStyle = new GUIStyle();
        // Cyan tone shared by the settlement header and body styles.
        SystemJiesuanNameStyle.normal.textColor = new Color(0.29411766f, 0.9529412f, 0.9764706f);
        SystemJiesuanNameStyle.wordWrap = true;
        SystemJiesuanNameStyle.alignment = TextAnchor.LowerLeft;
        SystemJiesuanNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        SystemJiesuanNameStyle.fontSize = 12;
        SystemJiesuanNameStyle.padding.top = 4;
        SystemJiesuanNameStyle.padding.left = 2;


        //系统结算风格
        SystemJiesuanStyle = new GUIStyle();
        SystemJiesuanStyle.normal.textColor = new Color(0.29411766f, 0.9529412f, 0.9764706f);
        SystemJiesuanStyle.wordWrap = true;
        SystemJiesuanStyle.alignment = TextAnchor.LowerLeft;
        SystemJiesuanStyle.imagePosition = ImagePosition.ImageAbove;
        SystemJiesuanStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        SystemJiesuanStyle.fontSize = 12;
        SystemJiesuanStyle.padding.top = 4;
        SystemJiesuanStyle.padding.left = 3;


        //用户进出
        UserEventStyle = new GUIStyle();
        // Grey join/leave text; padding is left at the GUIStyle defaults.
        UserEventStyle.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
        UserEventStyle.wordWrap = true;
        UserEventStyle.alignment = TextAnchor.LowerLeft;
        UserEventStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        UserEventStyle.fontSize = 12;


        ImageStyle = new GUIStyle();
        ImageStyle.normal.textColor = new Color(0f, 150f / 255f, 60f / 255f);
        ImageStyle.wordWrap = true;
        ImageStyle.alignment = TextAnchor.UpperLeft;
        ImageStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        ImageStyle.fontSize = 12;
        ImageStyle.imagePosition = ImagePosition.ImageLeft;

        ChatOrCardType = true;
    }
    /// <summary>
    /// Call once per OnGUI pass. It uses window IDs 20 (background and input), 21 (message list)
    /// and 13 (friend picker). Window 21 is positioned from PubChatRect after window 20 returns, so
    /// dragging the background carries the list along.
    /// </summary>
    public void DrawDzpk()
    {
        UICommon.WindowAbs(ref PubChatRect);
        PubChatRect = GUI.Window(20, PubChatRect, DzpkPublicChat, string.Empty, "chat_bg");
        // Keeps the background beneath the list window so the messages stay visible over it.
        GUI.BringWindowToBack(20);
        ChatRect = GUI.Window(21, new Rect(PubChatRect.x + 12, PubChatRect.y + 23, ChatRect.width, ChatRect.height), DzpkChatDropDown, string.Empty, "NoneStyle");
        // The mode pop-up buttons (y 93 and 117 inside window 20) overlap the list window's area
        // (y 23 to 136), so the list is sent behind while a menu is open; otherwise it would sit
        // over those buttons.
        if (ShowSelectChatEnum || ShowSelectFriends)
        {
            GUI.BringWindowToBack(21);
        }

        if (ShowSelectFriends)
        {
            // Fixed 100-pixel height; ShowFriends scrolls inside it when there are more than five
            // names.
            SelectFriendsRect = GUI.Window(13, new Rect(PubChatRect.x + 41, PubChatRect.y + 35, SelectFriendsRect.width, 100), ShowFriends, string.Empty, "friends_box");
            GUI.BringWindowToFront(13);
        }
    }

    /// <summary>
    /// Window callback for the background: draws the message field and send button, handles Return,
    /// and runs the mode switcher. The three mode blocks run one after another in the same pass, so
    /// a switch made in an earlier block lets a later block draw in that same pass; for example,
    /// picking private from speaker mode closes the pop-up, and the private block then draws the
    /// friend field immediately.
    /// </summary>
    private void DzpkPublicChat(int id)
    {
        // Only the top 245x30 strip starts a drag, so presses on the controls below don't move the
        // window.
        GUI.DragWindow(new Rect(0, 0, 245, 30));  //可拖动titlebar
        if (GameChatEnum != ChatEnum.PRIVATE_CHAT)
        {
            // The name must be set just before the TextField call so FocusControl below can find
            // this field.
            GUI.SetNextControlName("txtMessage");
            if (DDZGame)
            {
                // In DdzMain the field is 193 wide, elsewhere 225, both starting at x 43 beside
                // the mode icon.
                TalkContent = GUI.TextField(new Rect(43, 141, 193, 25), TalkContent, "NoneStyle");
            }
            else
            {
                TalkContent = GUI.TextField(new Rect(43, 141, 225, 25), TalkContent, "NoneStyle");
            }

            // The flag is cleared first so focus is forced only once; window 10 is focused, then
            // the named field.
            if (SetFocusControl)
            {
                SetFocusControl = false;
                GUI.FocusWindow(10);
                GUI.FocusControl("txtMessage");
            }
        }

        // Match rooms get no send control, so neither the button nor Return sends there.
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            // Return also sends; Event.isKey is true for key-down and key-up events alike.
            if (GUI.Button(new Rect(277, 143, 20, 20), string.Empty, "chat_enter") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
            {
                SendBtn();
            }
            else
            {
                // On passes where the button did not fire, a label with the same style is drawn in
                // the same rect.
                GUI.Label(new Rect(277, 143, 20, 20), string.Empty, "chat_enter");
            }
        }

        // Speaker mode: the speaker icon toggles the pop-up only while LabaCount is above zero; at
        // zero a chat_nolaba button is drawn and its click ignored.
        if (GameChatEnum == ChatEnum.LABA)
        {
            if (GlobalClass.LabaCount > 0)
            {
                if (GUI.Button(new Rect(12, 141, 24, 24), string.Empty, "chat_laba"))
                {
                    GameChatEnum = ChatEnum.LABA;
                    ShowSelectChatEnum = ShowSelectChatEnum ? false : true;
                }
            }
            else
            {
                GUI.Button(new Rect(12, 141, 24, 24), string.Empty, "chat_nolaba");
            }
            if (ShowSelectChatEnum)
            {
                // Pop-up options stack upward from the icon at (12, 141): first y 117, then y 93.
                if (GUI.Button(new Rect(12, 117, 24, 24), string.Empty, "privatechat"))
                {
                    GameChatEnum = ChatEnum.PRIVATE_CHAT;
                    ShowSelectChatEnum = false;
                }
                if (GUI.Button(new Rect(12, 93, 24, 24), string.Empty, "publicchat"))
                {
                    GameChatEnum = ChatEnum.PUBLIC_CHAT;
                    ShowSelectChatEnum = false;
                }
            }
        }

        // Private mode adds a friend-name box and a drop-down arrow, pushing the message field
        // right.
        if (GameChatEnum == ChatEnum.PRIVATE_CHAT)
        {
            if (DDZGame)
            {
                // Private-mode message field starts at x 153, after the name box and arrow; 85
                // wide in DdzMain, 210 elsewhere.
                TalkContent = GUI.TextField(new Rect(153, 141, 85, 25), TalkContent, "NoneStyle");
            }
            else
            {
                TalkContent = GUI.TextField(new Rect(153, 141, 210, 25), TalkContent, "NoneStyle");
            }

            // The return value is discarded, so this box only shows SelectFriendName; typing in it
            // does not change the selection.
            GUI.TextField(new Rect(41, 143, 86, 20), SelectFriendName, "friends_box");
            if (GUI.Button(new Rect(128, 143, 20, 20), string.Empty, "selectFriend_xiala"))
            {
                // Candidates are online friends minus anyone at the current desk, matched by user
                // ID; for example, three online friends with one seated at the desk leave two.
                tempFriendList.Clear();
                tempFriendList.AddRange(GlobalClass.OnlineFriends);
                foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
                {
                    // Empty seats in the desk's user list are skipped.
                    if (user != null)
                    {
                        if (tempFriendList.Exists(item => item.userId == user.UserID))
                        {
                            tempFriendList.Remove(tempFriendList.Find(item => item.userId == user.UserID));
                        }
                    }
                }
                // With no candidates the whole callback returns here, so the picker stays closed
                // and the remaining controls of this window are not drawn in this pass.
                if (tempFriendList.Count <= 0)
                {
                    return;
                }
                // Each arrow press with candidates flips the picker open or closed.
                ShowSelectFriends = ShowSelectFriends ? false : true;
            }
            if (ShowSelectChatEnum)
            {
                // Picking a mode from the private pop-up also closes the friend picker.
                if (GlobalClass.LabaCount > 0)
                {
                    if (GUI.Button(new Rect(12, 117, 24, 24), string.Empty, "chat_laba"))
                    {
                        GameChatEnum = ChatEnum.LABA;
                        ShowSelectChatEnum = false;
                        ShowSelectFriends = false;
                    }
                }
                else
                {
                    GUI.Button(new Rect(12, 117, 24, 24), string.Empty, "chat_nolaba");
                }
                if (GUI.Button(new Rect(12, 93, 24, 24), string.Empty, "publicchat"))
                {
                    GameChatEnum = ChatEnum.PUBLIC_CHAT;
                    ShowSelectChatEnum = false;
                    ShowSelectFriends = false;
                }
            }
            // The private icon at (12, 141) toggles the pop-up, as each mode's icon does.
            if (GUI.Button(new Rect(12, 141, 24, 24), string.Empty, "privatechat"))
            {
                GameChatEnum = ChatEnum.PRIVATE_CHAT;
                ShowSelectChatEnum = (ShowSelectChatEnum) ? false : true;
            }
        }

        // Public mode mirrors the others: its pop-up offers speaker (when uses remain) and
        // private.
        if (GameChatEnum == ChatEnum.PUBLIC_CHAT)
        {
            if (ShowSelectChatEnum)
            {
                if (GlobalClass.LabaCount > 0)
                {
                    if (GUI.Button(new Rect(12, 117, 24, 24), string.Empty, "chat_laba"))
                    {
                        GameChatEnum = ChatEnum.LABA;
                        ShowSelectChatEnum = false;
                    }
                }
                else
                {
                    GUI.Button(new Rect(12, 117, 24, 24), string.Empty, "chat_nolaba");
                }
                if (GUI.Button(new Rect(12, 93, 24, 24), string.Empty, "privatechat"))
                {
                    GameChatEnum = ChatEnum.PRIVATE_CHAT;
                    ShowSelectChatEnum = false;
                }
            }
            if (GUI.Button(new Rect(12, 141, 24, 24), string.Empty, "publicchat"))
            {
                GameChatEnum = ChatEnum.PUBLIC_CHAT;
                ShowSelectChatEnum = (ShowSelectChatEnum) ? false : true;
            }
        }
    }

    //发送聊天
    public void SendBtn()
    {
        // Sends TalkContent according to GameChatEnum and clears it when a branch completes; the
        // send button and Return both call this. The face panel flag is cleared first, even when
        // nothing is sent.
        ShowFacesWindow = false;
        // Empty text returns early; the next check also returns when Common.GetByteLengthOfString
        // reports 256 or more, keeping the text in the field in both cases.
        if (TalkContent.Length <= 0)
        {
            return;
        }
        if (Common.GetByteLengthOfString(TalkContent) >= 256)
        {
            return;
        }

        //私聊消息
        if (GameChatEnum == ChatEnum.PRIVATE_CHAT)
        {
            MessageStruct.FriendInfo f = new MessageStruct.FriendInfo();
            // Looks up the selected friend by nickname, with NULs at both ends of the char-array
            // nick trimmed before comparing.
            f = GlobalClass.MyFriendList.Find(item => new string(item.userNick).Trim(new char[] { '\0' }).Equals(SelectFriendName.ToString()));
            // No friend picked: returns before echoing or sending, leaving the text in place.
            if (SelectFriendName.Length <= 0)
            {
                return;
            }
            // Echoes the line into the local list under the player's own nickname, then passes it
            // to the form with the friend's login name.
            AddPrivateChatMessage(GlobalClass.CurrentPlayer.NickName, TalkContent, 0);
            Form.SendChatMessage(TalkContent, f.loginName);
        }
        else if (GameChatEnum == ChatEnum.PUBLIC_CHAT)
        {
        }
        else if (GameChatEnum == ChatEnum.LABA)
        {
            // Speaker broadcast goes out under the player's account, and one use is deducted from
            // the local count at once.
            Form.SendRoomSpeakerMsg(TalkContent, GlobalClass.CurrentPlayer.Account);
            GlobalClass.LabaCount--;
        }
        else
        {
            return;
        }
        // The final else (BALANCE) returns before this line, so the text is kept in that mode.
        TalkContent = string.Empty;
    }

    /// <summary>
    /// 聊天框里面内容
    /// </summary>
    /// <param name="id"></param>
    private void ChatDropDown(int id)
    {
        // Draws every stored message inside one GUILayout scroll view, two rows per message except
        // join and leave lines, with the same layout as DzpkChatDropDown. BeginScrollView clamps
        // the offset, so the huge y written by the Add methods lands on the last message.
        TalkContentScrollPostion = GUILayout.BeginScrollView(TalkContentScrollPostion);
        for (int i = 0; i < messages.Count; ++i)
        {
            // The cast expects every entry to be a ChatMessage, as the Add methods store.
            ChatMessage chatMessage = (ChatMessage)messages[i];
            GUILayout.BeginVertical();
            switch (chatMessage.type)
            {
                case (ChatMessage.ChatType.JIESUAN):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    // A 5x5 empty label indents system and settlement headers where chat kinds
                    // show an icon.
                    GUILayout.Label(string.Empty, GUILayout.Width(5), GUILayout.Height(5));
                    GUILayout.Label(chatMessage.name, SystemJiesuanNameStyle, GUILayout.Width(100));
                    GUILayout.Label(chatMessage.time, SystemJiesuanNameStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, SystemJiesuanStyle, GUILayout.Width(14));
                    // System and settlement bodies are buttons; a click opens the URL read from
                    // the URlConfig/IndexUrl node.
                    if (GUILayout.Button(chatMessage.message, SystemJiesuanStyle))
                    {
                        Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                    }
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.SYSTEM):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, GUILayout.Width(5), GUILayout.Height(5));
                    GUILayout.Label(chatMessage.name, SystemNameStyle, GUILayout.Width(100));
                    GUILayout.Label(chatMessage.time, SystemNameStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, SystemStyle, GUILayout.Width(14));
                    if (GUILayout.Button(chatMessage.message, SystemStyle))
                    {
                        Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));                    
                    }
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.PUBLICCHAT):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    // Person icon before public chat names.
                    GUILayout.Label(string.Empty, "chat_rentou", GUILayout.Width(16) , GUILayout.Height(16));
                    // Only public chat colors the name by VIP status; the other kinds use one
                    // style for both cases.
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, VIPNameStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, NormalNameStyle, GUILayout.Width(100));
                    }
                    GUILayout.Label(chatMessage.time, PublicChatStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    // Width rather than MaxWidth, so the wrapped body spans the full
                    // ScrollviewWidth2.
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12));
                    GUILayout.Label(chatMessage.message, PublicChatStyle);
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.PRIVATECHAT):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "privatechat_flag", GUILayout.Width(14), GUILayout.Height(13));

                    // VIP and non-VIP names share PrivateChatStyle.
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, PrivateChatStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, PrivateChatStyle, GUILayout.Width(100));
                    }
                    GUILayout.Label(chatMessage.time, PrivateChatStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PrivateChatStyle, GUILayout.Width(14));
                    GUILayout.Label(chatMessage.message, PrivateChatStyle);
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.LABA):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "labalaba", GUILayout.Width(12), GUILayout.Height(12));
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, LabaStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, LabaStyle, GUILayout.Width(100));
                    }
                    GUILayout.Label(chatMessage.time, LabaStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, LabaStyle, GUILayout.Width(14));
                    GUILayout.Label(chatMessage.message, LabaStyle);
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.JOIN):
                    // Join and leave lines show only the message as a 25-pixel grey label; their
                    // name and time are not drawn.
                    GUILayout.Label(chatMessage.message, UserEventStyle, GUILayout.Height(25));
                    break;
                case (ChatMessage.ChatType.LEAVE):
                    GUILayout.Label(chatMessage.message, UserEventStyle, GUILayout.Height(25));
                    break;
                // IGNORE, the default type, draws nothing but still opens and closes an empty
                // vertical group.
                default:
                    break;
            }
            GUILayout.EndVertical();
        }
        GUILayout.EndScrollView();
    }
    /// <summary>
    /// 聊天框里面内容
    /// </summary>
    /// <param name="id"></param>
    private void DzpkChatDropDown(int id)
    {
        // Window callback for ID 21 in DrawDzpk; lays messages out exactly like ChatDropDown and
        // shares its scroll offset.
        TalkContentScrollPostion = GUILayout.BeginScrollView(TalkContentScrollPostion);
        for (int i = 0; i < messages.Count; ++i)
        {
            ChatMessage chatMessage = (ChatMessage)messages[i];
            GUILayout.BeginVertical();
            switch (chatMessage.type)
            {
                case (ChatMessage.ChatType.JIESUAN):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, GUILayout.Width(5), GUILayout.Height(5));
                    GUILayout.Label(chatMessage.name, SystemJiesuanNameStyle, GUILayout.Width(100));
                    GUILayout.Label(chatMessage.time, SystemJiesuanNameStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, SystemJiesuanStyle, GUILayout.Width(14));
                    // Same URL-opening body button as in ChatDropDown.
                    if (GUILayout.Button(chatMessage.message, SystemJiesuanStyle))
                    {
                        Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                    }
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.SYSTEM):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, GUILayout.Width(5), GUILayout.Height(5));
                    GUILayout.Label(chatMessage.name, SystemNameStyle, GUILayout.Width(100));
                    GUILayout.Label(chatMessage.time, SystemNameStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, SystemStyle, GUILayout.Width(14));
                    if (GUILayout.Button(chatMessage.message, SystemStyle))
                    {
                        Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));          
                    }
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.PUBLICCHAT):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "chat_rentou", GUILayout.Width(16), GUILayout.Height(16));
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, VIPNameStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, NormalNameStyle, GUILayout.Width(100));
                    }
                    // The time uses PublicChatStyle, not the name style, so it keeps the blue body
                    // color.
                    GUILayout.Label(chatMessage.time, PublicChatStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12));
                    GUILayout.Label(chatMessage.message, PublicChatStyle);
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.PRIVATECHAT):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));

                    GUILayout.Label(string.Empty, "privatechat_flag", GUILayout.Width(14), GUILayout.Height(13));
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, PrivateChatStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, PrivateChatStyle, GUILayout.Width(100));
                    }
                    GUILayout.Label(chatMessage.time, PrivateChatStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PrivateChatStyle, GUILayout.Width(14));
                    GUILayout.Label(chatMessage.message, PrivateChatStyle);
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.LABA):
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "labalaba", GUILayout.Width(12), GUILayout.Height(12));
                    if (chatMessage.IsVIP)
                    {
                        GUILayout.Label(chatMessage.name, LabaStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(chatMessage.name, LabaStyle, GUILayout.Width(100));
                    }
                    GUILayout.Label(chatMessage.time, LabaStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, LabaStyle, GUILayout.Width(14));
                    GUILayout.Label(chatMessage.message, LabaStyle);
                    GUILayout.EndHorizontal();
                    break;
                case (ChatMessage.ChatType.JOIN):
                    GUILayout.Label(chatMessage.message, UserEventStyle, GUILayout.Height(25));
                    break;
                case (ChatMessage.ChatType.LEAVE):
                    GUILayout.Label(chatMessage.message, UserEventStyle, GUILayout.Height(25));
                    break;
                default:
                    break;
            }
            GUILayout.EndVertical();
        }
        GUILayout.EndScrollView();
    }
    /// <summary>
    /// 显示私聊对象
    /// </summary>
    /// <param name="id"></param>
    private void ShowFriends(int id)
    {
        // Content height grows 20 per friend beyond five, matching the 20-pixel rows: 8 friends
        // give 100 + 3 * 20 = 160, and five or fewer keep 100, so the 100-high view scrolls only
        // past five.
        float h = 100 + ((tempFriendList.Count != 0 && tempFriendList.Count > 5) ? (tempFriendList.Count - 5) * 20 : 0);
        SelectFriendScrollPostion = GUI.BeginScrollView(new Rect(0f, 0f, 106, 100f),
        SelectFriendScrollPostion, new Rect(0, 0, 90f, h), false, false);
        for (int i = 0; i < tempFriendList.Count; i++)
        {
            // NULs at both ends of the char-array nick are trimmed before display and selection.
            if (GUI.Button(new Rect(0, i * 20, 90, 20), new string(tempFriendList[i].userNick).Trim(new char[] { '\0' }), "FriendName"))
            {
                // Picking a name sets the private-chat target and closes the picker.
                SelectFriendName = new string(tempFriendList[i].userNick).Trim(new char[] { '\0' });
                ShowSelectFriends = false;
            }
        }
        GUI.EndScrollView();
    }

    //系统消息
    public void AddSystemMessage(string message)
    {
        // Evicts the oldest entry first so the list holds at most 10 after the add.
        if (messages.Count >= 10)
        {
            messages.RemoveAt(0);
        }
        //通知消息
        ChatMessage chatMessge = new ChatMessage();
        chatMessge.type = ChatMessage.ChatType.SYSTEM;
        chatMessge.name = "【系统消息】";
        // The time stamp is three spaces then HH:mm:ss with manual zero padding; for example,
        // 9:05:30 gives "   09:05:30" and 14:10:00 gives "   14:10:00".
        string temp = "   ";
        temp += (DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString());
        temp += ":";
        temp += (DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString());
        temp += ":";
        temp += (DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString());

        chatMessge.time = temp;
        // System text has NULs trimmed and every space removed, including those between words.
        chatMessge.message = message.ToString().Trim(new char[] { '\0' }).Replace(" ", string.Empty);
        messages.Add(chatMessge);
        // Pushes the scroll past the end; the next draw clamps it to show the newest line.
        TalkContentScrollPostion.y = 100000;
    }
    //公聊
    public void AddPublicChatMessage(string name, string message)
    {
        Debug.Log("添加公聊内容");
        if (messages.Count >= 10)
        {
            messages.RemoveAt(0);
        }
        UserInfo user = new UserInfo();
        // VIP status comes from the room user whose NickName equals the raw name, looked up before
        // the name is trimmed below; no match leaves user null and the line non-VIP.
        user = GlobalClass.RoomUsersList.Find(item => item.NickName.Equals(name));

        ChatMessage chatMessage = new ChatMessage();
        chatMessage.type = ChatMessage.ChatType.PUBLICCHAT;
        string temp = "   ";
        temp += (DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString());
        temp += ":";
        temp += (DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString());
        temp += ":";
        temp += (DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString());
        chatMessage.time = temp;
        // The shown name loses NULs at both ends and every space.
        chatMessage.name = name.ToString().Trim(new char[] { '\0' }).Replace(" ", string.Empty);
        //过滤字符
        string[] strArr = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < strArr.Length; i++)
        {
            message = message.ToString().Trim(new char[] { '\0' });
            if (strArr[i].Length > 0) message = message.Replace(strArr[i], new string('*', strArr[i].Length));
            chatMessage.message = message;
        }

        if (user != null && user.IsVIP > 0)
        {
            chatMessage.IsVIP = true;
        }

        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 1000000;
        // Only messages that arrive while the chat window is hidden raise ToBlink.
        if (!ShowChatWindow)
        {
            ToBlink = true;
        }
    }

    //私聊
    public void AddPrivateChatMessage(string name, string message, int flag)
    {
        // Same ten-entry eviction as the other Add methods.
        if (messages.Count >= 10)
        {
            messages.RemoveAt(0);
        }
        ChatMessage chatMessage = new ChatMessage();
        chatMessage.type = ChatMessage.ChatType.PRIVATECHAT;
        // The name is kept exactly as passed, unlike public chat names, which lose NULs and
        // spaces.
        chatMessage.name = name;
        string temp = "   ";
        temp += (DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString());
        temp += ":";
        temp += (DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString());
        temp += ":";
        temp += (DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString());
        chatMessage.time = temp;

        //过滤字符
        string[] strArr = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < strArr.Length; i++)
        {
            message = message.ToString().Trim(new char[] { '\0' });
            if (strArr[i].Length > 0) message = message.Replace(strArr[i], new string('*', strArr[i].Length));
            chatMessage.message = message;
        }
        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 100000;
        if (!ShowChatWindow)
        {
            ToBlink = true;
        }
    }

    //金币广播
    public void AddLabaMessage(string name, string message)
    {
        if (messages.Count >= 10)
        {
            messages.RemoveAt(0);
        }

        // Speaker lines follow the private-chat path: raw name, filtered text, and a blink request
        // while the chat window is hidden.
        ChatMessage chatMessage = new ChatMessage();
        chatMessage.type = ChatMessage.ChatType.LABA;
        chatMessage.name = name;
        string temp = "   ";
        temp += (DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString());
        temp += ":";
        temp += (DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString());
        temp += ":";
        temp += (DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString());
        chatMessage.time = temp;


        //过滤字符
        string[] strArr = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < strArr.Length; i++)
        {
            message = message.ToString().Trim(new char[] { '\0' });
            if (strArr[i].Length > 0) message = message.Replace(strArr[i], new string('*', strArr[i].Length));
            chatMessage.message = message;
        }

        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 1000000;
        if (!ShowChatWindow)
        {
            ToBlink = true;
        }
    }

    //玩家进入房间
    public void AddPlayerJoinMessage(string message)
    {
        if (messages.Count >= 10)
        {
            messages.RemoveAt(0);
        }
        // The two-argument constructor leaves name empty and time unset; the drawers read only the
        // message for these kinds.
        messages.Add(new ChatMessage(ChatMessage.ChatType.JOIN, message));
        TalkContentScrollPostion.y = 1000000;
    }
    //玩家离开房间
    public void AddPlayerLeftMessage(string message)
    {
        if (messages.Count >= 10)
        {
            messages.RemoveAt(0);
        }
        // Same as join, with the LEAVE type.
        messages.Add(new ChatMessage(ChatMessage.ChatType.LEAVE, message));
        TalkContentScrollPostion.y = 1000000;
    }

    //公聊结算
    public void AddPublicJiesuanMessage(string message)
    {
        Debug.Log("添加金币结算信息");
        if (messages.Count >= 10)
        {
            messages.RemoveAt(0);
        }

        // Settlement lines carry a fixed header name and a time stamp built like the others.
        ChatMessage chatMessage = new ChatMessage();
        chatMessage.type = ChatMessage.ChatType.JIESUAN;
        chatMessage.name = "【结算信息】";
        string temp = "   ";
        temp += (DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString());
        temp += ":";
        temp += (DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString());
        temp += ":";
        temp += (DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString());
        chatMessage.time = temp;
        // Settlement text is stored as given, with no NUL trimming and no word filter.
        chatMessage.message = message.ToString();
        messages.Add(chatMessage);
        TalkContentScrollPostion.y = 1000000;
    }
    //聊天类型枚举
    public enum ChatEnum
    {
        /// <summary>
        /// Modes of the input box; as the first member, PUBLIC_CHAT is the value GameChatEnum
        /// starts with.
        /// </summary>
        PUBLIC_CHAT,
        PRIVATE_CHAT,
        LABA,
        /// <summary>
        /// No switcher block draws for BALANCE, and SendBtn returns without sending in it.
        /// </summary>
        BALANCE
    }
    /// <summary>
    /// 聊天消息
    /// </summary>
    internal class ChatMessage
    {
        /// <summary>
        /// Chooses the style and layout branch in both list drawers.
        /// </summary>
        public ChatType type;
        public string name;
        /// <summary>
        /// Three leading spaces then HH:mm:ss, set by the Add methods that fill the message field
        /// by field.
        /// </summary>
        public string time;
        public string message;
        public int flag;
        public bool IsVIP;
        public ChatMessage()
        {
            // Starts as IGNORE, which the drawers skip, so a message appears only once its type is
            // set.
            type = ChatType.IGNORE;
            name = string.Empty;
            message = string.Empty;
            IsVIP = false;
        }
        public ChatMessage(ChatType type, string message)
        {
            this.type = type;
            name = string.Empty;
            this.message = message;
            IsVIP = false;
        }
        //枚举消息类型
        public enum ChatType
        {
            /// <summary>
            /// Anything left at IGNORE or unmatched falls to the drawers' default case and shows
            /// nothing.
            /// </summary>
            IGNORE,
            SYSTEM,
            PUBLICCHAT,
            PRIVATECHAT,
            LABA,
            JOIN,
            LEAVE,
            JIESUAN
        }
    }
}
