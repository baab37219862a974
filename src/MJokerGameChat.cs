/*
 * Builds and draws an IMGUI chat panel for a game room and keeps up to 15 recent messages of
 * several kinds (public, private, LABA, system, settlement, join and leave) in one shared list.
 * Other code pushes messages in through the Add methods, which stamp the local time, mask filtered
 * words and drop the oldest entry when the list is full. Draw, run during an OnGUI pass, lays out
 * the main window, the message list, the friend picker and a LABA popup as separate numbered
 * windows. Typed text is held in TalkContent and sent by SendBtn according to the selected
 * ChatEnum mode. Layout sizes depend on whether the loaded scene is named "MagicJoker".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MJokerGameChat
{

    /// <summary>
    /// Outgoing chat mode chosen in the panel; SendBtn sends for PUBLIC_CHAT, PRIVATE_CHAT and
    /// LABA, and for BALANCE it returns without sending and leaves TalkContent as it is.
    /// </summary>
    public enum ChatEnum
    {
         PUBLIC_CHAT,
         PRIVATE_CHAT,
         LABA,
         BALANCE
    }

    /// <summary>
    /// One entry of the message list; ChatDropDown picks the icon and styles from type and draws
    /// name and time on a header row above message.
    /// </summary>
    internal class ChatMessage
    {
        public enum ChatType
        {
            /// <summary>
            /// Default set by the parameterless constructor; ChatDropDown has no case for it, so
            /// such an entry produces only an empty vertical group.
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

        public ChatType type;
        public string name;
        /// <summary>
        /// Holds "   HH:mm:ss" text built by the Add methods; entries built with the two-argument
        /// constructor leave it null.
        /// </summary>
        public string time;
        public string message;
        public int flag;
        /// <summary>
        /// Chooses VIPNameStyle over NormalNameStyle for public messages; private and LABA entries
        /// use the same style whether it is set or not.
        /// </summary>
        public bool IsVIP;

        public ChatMessage()
        {
            this.type = ChatType.IGNORE;
            this.name = string.Empty;
            this.message = string.Empty;
            this.IsVIP = false;
        }

        /// <summary>
        /// Used for join and leave lines, which carry only message text and no name or time.
        /// </summary>
        public ChatMessage(ChatType type, string message)
        {
            this.type = type;
            this.name = string.Empty;
            this.message = message;
            this.IsVIP = false;
        }
    }

    /// <summary>
    /// Main window rectangle; window 10 writes it back each frame so dragging moves it, and the
    /// message list and friend picker are positioned from its x and y.
    /// </summary>
    Rect PubChatRect;
    /// <summary>
    /// Origin of the collapsed blink button and base of LaBaTipRect; posX sits two pixels left of
    /// the constructor's left argument.
    /// </summary>
    public int posX;
    public int posY;

    #region Gui.Group

    GUIStyle PublicChatStyle;
    GUIStyle ImageStyle;
    GUIStyle SystemStyle;
    GUIStyle VIPNameStyle;
    GUIStyle SystemNameStyle;
    GUIStyle SystemJiesuanNameStyle;
    GUIStyle SystemJiesuanStyle;
    GUIStyle NormalNameStyle;
    GUIStyle LabaStyle;
    GUIStyle PrivateChatStyle;
    GUIStyle LabaTipStyle;
    GUIStyle UserEventStyle;
    /// <summary>
    /// Cleared by SendBtn and by a click in FacesWindow.
    /// </summary>
    public bool ShowFacesWindow;
    public bool ShowChatWindow;
    /// <summary>
    /// Current send mode; PublicChat draws a different input row for PRIVATE_CHAT and its mode
    /// buttons switch this value between public and private.
    /// </summary>
    public ChatEnum GameChatEnum;
    /// <summary>
    /// When true, a second mode button appears above the current one at y 117 so the user can
    /// switch modes.
    /// </summary>
    bool ShowSelectChatEnum;
    bool ShowSelectFriends;
    Rect SelectFriendsRect;
    Rect ChatRect;
    /// <summary>
    /// Picker contents, rebuilt on each press of the friend drop-down button: online friends minus
    /// anyone seated at the current desk.
    /// </summary>
    List<MessageStruct.FriendInfo> tempFriendList = new List<MessageStruct.FriendInfo>();
    /// <summary>
    /// Message list of ChatMessage objects; each Add method removes index 0 first when it already
    /// holds 15, so it never grows past 15.
    /// </summary>
    ArrayList messages = new ArrayList();
    /// <summary>
    /// The Add methods set y to a value far larger than the content, so the list opens on its
    /// newest entry at the bottom.
    /// </summary>
    Vector2 TalkContentScrollPostion = new Vector2(0f,0f);
    /// <summary>
    /// 聊天的内容
    /// </summary>
    public string TalkContent = string.Empty;
    /// <summary>
    /// 密聊好友
    /// </summary>
    public string SelectFriendName = string.Empty;
    Vector2 SelectFriendScrollPostion = new Vector2(0f,0f);

    private CommonParent Form;
    /// <summary>
    /// Raised by incoming public, private and LABA messages while the window is hidden; Draw then
    /// shows a button that reopens the window.
    /// </summary>
    bool ToBlink;
    /// <summary>
    /// One-shot request consumed by PublicChat on its next pass to focus the message field.
    /// </summary>
    public bool SetFocusControl;

    /// <summary>
    /// True only when the constructor ran in the scene named "MagicJoker"; picks widths and
    /// positions throughout the panel.
    /// </summary>
    bool MJokerGame;
    /// <summary>
    /// Set by AddLabaMessage for two GameIDs; Draw shows window 12 only while this is true, the
    /// chat window is hidden and TipLb is false.
    /// </summary>
    public bool bLaBaTip;
    /// <summary>
    /// Set by the popup's close button; while true, Draw skips the LABA popup even if bLaBaTip is
    /// set.
    /// </summary>
    public bool TipLb;
    public Rect LaBaTipRect;
    /// <summary>
    /// Entry shown in the LABA popup; LaBaTipWindow draws nothing while it is null.
    /// </summary>
    ChatMessage LaBaTipMessage;
    /// <summary>
    /// Kept so a newer LABA message can stop the previous timer before that timer's timeout clears
    /// bLaBaTip.
    /// </summary>
    MyTimer LaBaTipTimer;
    /// <summary>
    /// Maximum width of each entry's header row; ScrollviewWidth2 is the width of its body row.
    /// </summary>
    private float ScrollviewWidth1;
    private float ScrollviewWidth2;
    #endregion
    /// <summary>
    /// The right argument serves as the vertical coordinate of the panel. Every style fetches the
    /// "msyh" font from AssetsLoader.LoadingRes.Fonts, so those resources must be loaded before
    /// construction.
    /// </summary>
    public MJokerGameChat(int left, int right,int width,int height,CommonParent form)
    {
        if (UnityEngine.Application.loadedLevelName.Equals("MagicJoker"))
        {
            this.MJokerGame = true;
           
        }
        this.Form = form;

        this.posX = left-2;

        this.posY = right;

        SelectFriendsRect = new Rect(left + 41, right + 41, 106, 100);

        PubChatRect = new Rect(left, right, width, height);
        // In the MagicJoker scene the list and rows scale with width; for width 300 the list is
        // 280 wide, headers 120 and bodies 247, while other scenes use fixed 373, 200 and 350
        // whatever the width.
        if (MJokerGame)
        {
            ChatRect = new Rect(left + 12, right + 23, width - 20, 113);
            ScrollviewWidth1 = PubChatRect.width - 180;
            ScrollviewWidth2 = PubChatRect.width - 53;
        }
        else
        {
            ChatRect = new Rect(left + 12, right + 23, 373, 113);
            ScrollviewWidth1 = 200;
            ScrollviewWidth2 = 350;
        }


        // The styles below share the msyh font at size 12 and word wrap and differ mainly in text
        // colour and padding; the ones with ImageAbove put a content image above the text.
        PublicChatStyle = new GUIStyle();
        PublicChatStyle.normal.textColor = new Color(160f / 255f, 170f / 255f, 1);
        PublicChatStyle.wordWrap = true;
        PublicChatStyle.alignment = TextAnchor.LowerLeft;
        PublicChatStyle.imagePosition = ImagePosition.ImageAbove;
        PublicChatStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        PublicChatStyle.fontSize = 12;
        PublicChatStyle.padding.top = 4;
        PublicChatStyle.padding.left = 5;

        VIPNameStyle = new GUIStyle();
        VIPNameStyle.normal.textColor = new Color(221f / 255f, 18f / 255f, 20f / 255f);
        VIPNameStyle.wordWrap = true;
        VIPNameStyle.alignment = TextAnchor.LowerLeft;
        VIPNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        VIPNameStyle.fontSize = 12;
        VIPNameStyle.padding.top = 4;
        VIPNameStyle.padding.left = 2;

        NormalNameStyle = new GUIStyle();
        NormalNameStyle.normal.textColor = new Color(30f / 255f, 130f / 255f, 90f / 255f);
        NormalNameStyle.wordWrap = true;
        NormalNameStyle.alignment = TextAnchor.LowerLeft;
        NormalNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        NormalNameStyle.fontSize = 12;
        NormalNameStyle.padding.top = 4;
        NormalNameStyle.padding.left = 2;

        LabaStyle = new GUIStyle();
        LabaStyle.normal.textColor = new Color(200f / 255f, 1, 0);
        LabaStyle.wordWrap = true;
        LabaStyle.alignment = TextAnchor.LowerLeft;
        LabaStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        LabaStyle.fontSize = 12;
        LabaStyle.padding.top = 2;
        LabaStyle.padding.left = 2;

        PrivateChatStyle = new GUIStyle();
        PrivateChatStyle.normal.textColor = new Color(20f / 255f, 140f / 255f, 230f / 255f);
        PrivateChatStyle.wordWrap = true;
        PrivateChatStyle.alignment = TextAnchor.LowerLeft;
        PrivateChatStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        PrivateChatStyle.fontSize = 12;
        PrivateChatStyle.padding.top = 2;
        PrivateChatStyle.padding.left = 2;

        SystemNameStyle = new GUIStyle();
        SystemNameStyle.normal.textColor = new Color(219f / 255f, 18f / 255f, 174f / 255f);
        SystemNameStyle.wordWrap = true;
        SystemNameStyle.alignment = TextAnchor.LowerLeft;
        SystemNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        SystemNameStyle.fontSize = 12;
        SystemNameStyle.padding.top = 4;
        SystemNameStyle.padding.left = 2;

        SystemStyle = new GUIStyle();
        SystemStyle.normal.textColor = new Color(219f / 255f, 18f / 255f, 174f / 255f);
        SystemStyle.wordWrap = true;
        SystemStyle.alignment = TextAnchor.LowerLeft;
        SystemStyle.imagePosition = ImagePosition.ImageAbove;
        SystemStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        SystemStyle.fontSize = 12;
        SystemStyle.padding.top = 4;
        SystemStyle.padding.left = 3;
        
        SystemJiesuanNameStyle = new GUIStyle();
        SystemJiesuanNameStyle.normal.textColor = new Color(75f / 255f, 243f / 255f, 249f / 255f);
        SystemJiesuanNameStyle.wordWrap = true;
        SystemJiesuanNameStyle.alignment = TextAnchor.LowerLeft;
        SystemJiesuanNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        SystemJiesuanNameStyle.fontSize = 12;
        SystemJiesuanNameStyle.padding.top = 4;

        SystemJiesuanStyle = new GUIStyle();
        SystemJiesuanStyle.normal.textColor = new Color(75f / 255f, 243f / 255f, 249f / 255f);
        SystemJiesuanStyle.wordWrap = true;
        SystemJiesuanStyle.alignment = TextAnchor.LowerLeft;
        SystemJiesuanStyle.imagePosition = ImagePosition.ImageAbove;
        SystemJiesuanStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        SystemJiesuanStyle.fontSize = 12;
        SystemJiesuanStyle.padding.top = 4;
        SystemJiesuanStyle.padding.left = 3;

        // Supplies the left padding of the settlement name style, which its own block above leaves
        // out.
        SystemJiesuanNameStyle.padding.left = 2;

        UserEventStyle = new GUIStyle();
        UserEventStyle.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
        UserEventStyle.wordWrap = true;
        UserEventStyle.alignment = TextAnchor.LowerLeft;
        UserEventStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        UserEventStyle.fontSize = 12;

        ImageStyle = new GUIStyle();
        ImageStyle.normal.textColor = new Color(0, 150f/255f, 60f/255f);
        ImageStyle.wordWrap = true;
        ImageStyle.alignment = TextAnchor.UpperLeft;
        ImageStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        ImageStyle.fontSize = 12;
        ImageStyle.imagePosition = ImagePosition.ImageLeft;

        // LABA popup placed 30 right and 32 below the panel origin; window 12 writes its position
        // back each frame.
        LaBaTipRect = new Rect(posX + 30, posY + 32, 281, 126);
        LabaTipStyle = new GUIStyle();
        LabaTipStyle.normal.textColor = new Color(200f / 255f, 1, 0);
        LabaTipStyle.wordWrap = true;
        LabaTipStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        LabaTipStyle.fontSize = 13;
    }


    /// <summary>
    /// Calls GUI.Window and reads Event.current, so it works only inside OnGUI. The main window 10
    /// is sent to the back and the list window 11 is drawn over it; popups 12 and 13 follow.
    /// </summary>
    public void Draw()
    {
        if (ShowChatWindow)
        {
            UICommon.WindowAbs(ref PubChatRect);
            this.PubChatRect = GUI.Window(10, this.PubChatRect, PublicChat, string.Empty, "chat_bg");
            GUI.BringWindowToBack(10);

            // Window 11 is rebuilt each frame at offset 12,23 from the main window, so the message
            // list follows the panel when dragged while keeping its own width and height.
            this.ChatRect = GUI.Window(11, new Rect(this.PubChatRect.x + 12,this.PubChatRect.y + 23,this.ChatRect.width,this.ChatRect.height), ChatDropDown, string.Empty, "NoneStyle");
		    // While the mode switcher or friend picker is open, the list is pushed behind so
		    // clicks reach the popup buttons in window 10 and window 13, which overlap the list
		    // area.
		    if ( this.ShowSelectChatEnum || this.ShowSelectFriends )
            {
                GUI.BringWindowToBack(11);
            }
            Event e = Event.current;
            // Escape hides the panel, except in the room whose GameID is 30000003, where it stays
            // open.
            if ( e.isKey && e.keyCode.ToString() == "Escape" )
            {
                if (GlobalClass.CurrentRoomInfo.GameID != 30000003)
                {
                    ShowChatWindow = false;
                }
            }
        }
        else if ( this.ToBlink )
        {
            // Collapsed state: a 35×180 button whose texture key is "showChat0" followed by
            // Form.TheTime; a click reopens public chat, asks for focus and hides the LABA popup.
            if(GUI.Button(new Rect(this.posX,this.posY,35,180),AssetsLoader.CoomonRes.images["showChat0" + Form.TheTime.ToString()] as Texture,GUIStyle.none))
            {
                this.ToBlink = false;
                this.ShowChatWindow = true;
                GameChatEnum = ChatEnum.PUBLIC_CHAT;
                SetFocusControl = true;
                bLaBaTip = false;
            }
        }
        // The LABA popup appears only while the chat panel is hidden.
        if ( this.bLaBaTip && !ShowChatWindow )
        {
            if ( !TipLb )
            {
                this.LaBaTipRect = GUI.Window(12, this.LaBaTipRect,LaBaTipWindow, string.Empty, "MJTMK");
            }
        }
        if(ShowSelectFriends)
        {
            // Friend picker window 13 sits at 41,35 inside the panel and is brought to the front
            // so it covers the list and input row.
            SelectFriendsRect = GUI.Window(13, new Rect(PubChatRect.x + 41, PubChatRect.y + 35, SelectFriendsRect.width, 100), ShowFriends, string.Empty, "friends_box");
            GUI.BringWindowToFront(13);
        }
    }

    /// <summary>
    /// Window function for id 10; all control rectangles are relative to the window. The close
    /// button and drag strip exist only outside the MagicJoker scene.
    /// </summary>
    void PublicChat(int id)
    {
        if (!MJokerGame)
        {
            // Closing also discards the draft text and closes the friend picker.
            if (GUI.Button(new Rect(375, 5, 12, 12), string.Empty, "bt_close"))
            {
                TalkContent = string.Empty;
                ShowChatWindow = false;
                ShowSelectFriends = false;
            }
            GUI.DragWindow(new Rect(0, 0, 345, 30));
        }
        // Every mode but PRIVATE_CHAT uses the wide field starting at x 43; private mode draws its
        // own narrower field further down.
        if ( this.GameChatEnum != ChatEnum.PRIVATE_CHAT )
        {
            
            // The name binds the next field for the GUI.FocusControl calls here and in
            // FacesWindow.
            GUI.SetNextControlName("txtMessage");
            if (this.MJokerGame)
            {
                this.TalkContent = GUI.TextField(new Rect(43, 141, 193, 25), this.TalkContent, "NoneStyle");
            }
            else
            {
                this.TalkContent = GUI.TextField(new Rect(43, 141, 325, 25), this.TalkContent, "NoneStyle");
            }
            // Focus is applied once and the flag cleared, so the user can move focus away
            // afterwards.
            if (SetFocusControl)
            {
                SetFocusControl = false;
                GUI.FocusWindow(10);
                GUI.FocusControl("txtMessage");
            }
           

        }
        if (this.MJokerGame)
        {
            // Pressing Return sends too. The early returns end this window function for that
            // event, so the mode buttons below are not drawn on that pass.
            if (GUI.Button(new Rect(240, 143, 20, 20), string.Empty, "chat_enter") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
            {
                if (TalkContent.Length <= 0)
                {
                    return;
                }
                // In match rooms nothing is sent; a notice is queued to GlobalClass.MsgBox and the
                // draft is kept.
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    MessageBufferStruct msgpaneldata = new MessageBufferStruct();
                    msgpaneldata.MsgType = MsgDialogType.Infomation;
                    msgpaneldata.Msg = "比赛场不允许聊天！";
                    GlobalClass.MsgBox.AddToBuffer(msgpaneldata);
                    return;
                }
                SendBtn();
            }
        }
        else
        {
            // Same send handling as the MagicJoker branch, with the button moved to x 369 for the
            // wider layout.
            if (GUI.Button(new Rect(369, 143, 20, 20), string.Empty, "chat_enter") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
            {
                if (TalkContent.Length <= 0)
                {
                    return;
                }
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    MessageBufferStruct msgpaneldata = new MessageBufferStruct();
                    msgpaneldata.MsgType = MsgDialogType.Infomation;
                    msgpaneldata.Msg = "比赛场不允许聊天！";
                    GlobalClass.MsgBox.AddToBuffer(msgpaneldata);
                    return;
                }
                SendBtn();
            }
        }
       

        // Private row: shorter message field from x 153, the chosen friend's name at x 41 and a
        // drop-down button at x 128.
        if ( this.GameChatEnum == ChatEnum.PRIVATE_CHAT )
        {
            if (MJokerGame)
            {
                this.TalkContent = GUI.TextField(new Rect(153, 141, 85, 25), this.TalkContent, "NoneStyle");
            }
            else
            {
                this.TalkContent = GUI.TextField(new Rect(153, 141, 210, 25), this.TalkContent, "NoneStyle");
            }
            // The return value is discarded, so the box shows SelectFriendName but typing in it
            // does not change it.
            GUI.TextField(new Rect(41,143,86,20),this.SelectFriendName,"friends_box");
            if (GUI.Button(new Rect(128,143,20,20),string.Empty,"selectFriend_xiala"))
            {
                // Example: online friends A, B and C with B seated at the desk gives A and C. If
                // nobody is left, the method returns before the toggle, so the picker keeps its
                // current state.
                tempFriendList.Clear();
                tempFriendList.AddRange(GlobalClass.OnlineFriends);
                foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
                {
                    if(null != user)
                    {
                        if(tempFriendList.Exists(item => item.userId == user.UserID))
                        {
                            tempFriendList.Remove(tempFriendList.Find(item => item.userId == user.UserID));
                        }
                    }
                }
                if(tempFriendList.Count <= 0) return;
                ShowSelectFriends = ShowSelectFriends ? false :  true;
            }
            // Mode switcher: the bottom button at y 141 shows the current mode and toggles
            // ShowSelectChatEnum; when open, the top button at y 117 selects the other mode and
            // closes the switcher.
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
		// Mirror of the private block for public mode, with the two button styles swapped.
		if ( this.GameChatEnum == ChatEnum.PUBLIC_CHAT )
		{
			if ( this.ShowSelectChatEnum )
			{
                if (GUI.Button(new Rect(12, 117, 24, 24), string.Empty, "privatechat"))
				{
					GameChatEnum = ChatEnum.PRIVATE_CHAT;
					ShowSelectChatEnum = false;
				}
			}
            if (GUI.Button(new Rect(12, 141, 24, 24), string.Empty, "publicchat"))
			{
				GameChatEnum = ChatEnum.PUBLIC_CHAT;
				ShowSelectChatEnum = ShowSelectChatEnum ? false : true;
			}
		}
    }

    /// <summary>
    /// Window 12 body: LABA icon, sender name in the VIP colour, the message text and a close
    /// button.
    /// </summary>
    void LaBaTipWindow(int id)
    {
        if ( this.LaBaTipMessage == null )
        {
            return;
        }
        GUI.Label(new Rect(10,20,13,16),string.Empty,"labalaba");
        GUI.Label(new Rect(25,15,100,20),this.LaBaTipMessage.name,VIPNameStyle); 
        GUI.Label(new Rect(10,50,255,50),this.LaBaTipMessage.message,LabaTipStyle);
        if ( GUI.Button(new Rect(175,20,70,22),string.Empty,"laba_close") )
        {
            this.TipLb = true;
        }
    }
    /// <summary>
    /// Sends TalkContent according to GameChatEnum and clears it only after a send call; every
    /// early return keeps the draft. PublicChat calls it after its own empty and match-room checks.
    /// </summary>
    public void SendBtn()
    {

        ShowFacesWindow = false;
        if (TalkContent.Length <= 0)
        {
            return;
        }
        // Text whose byte length by Common.GetByteLengthOfString is 256 or more is rejected with
        // no notice.
        if (Common.GetByteLengthOfString(TalkContent) >= 256)
        {
            return;
        }
        if (GameChatEnum == ChatEnum.PRIVATE_CHAT)
        {
            MessageStruct.FriendInfo finfo;
            finfo = new MessageStruct.FriendInfo();
             // The friend is matched by nickname after trimming the '\0' characters that pad the
             // char array; this lookup happens before the empty-name check below.
             finfo = GlobalClass.MyFriendList.Find(item => new String(item.userNick).Trim(new char[1]).Equals(SelectFriendName.ToString()));
             if (SelectFriendName.Length <= 0)
             {
                 return;
             }
            // The sender's own line is added to the list under the player's nickname before it
            // goes out.
            AddPrivateChatMessage(GlobalClass.CurrentPlayer.NickName, TalkContent, 0);
            // A new SmartFox instance's IsConnected picks the route; otherwise
            // Form.SendChatMessage is used. Both get the matched friend's loginName.
            SmartFox smartFox = new SmartFox();
            if (smartFox.IsConnected)
            {
                smartFox.SendChatMessage(TalkContent, finfo.loginName);
            }
            else
            {
                Form.SendChatMessage(TalkContent, finfo.loginName);
            }

        }
        else if (GameChatEnum == ChatEnum.PUBLIC_CHAT)
        {
            // No local copy is added here; the text goes out with the player's nickname.
            Form.SendGameChat(TalkContent, GlobalClass.CurrentPlayer.NickName);
        }
        else if (GameChatEnum == ChatEnum.LABA)
        {
            // LABA text goes out with the player's account, and the local LabaCount drops by one
            // per send.
            Form.SendRoomSpeakerMsg(TalkContent, GlobalClass.CurrentPlayer.Account);
            GlobalClass.LabaCount--;
        }
        else 
        {
            return;
        }
        TalkContent = string.Empty;
    }
    /// <summary>
    /// Window 11 body: each entry is a vertical group inside one scroll view, with a header row
    /// capped at ScrollviewWidth1 and a body row sized by ScrollviewWidth2.
    /// </summary>
    void ChatDropDown(int id)
    {
        TalkContentScrollPostion = GUILayout.BeginScrollView(TalkContentScrollPostion);
        for (int i = 0; i < messages.Count; i++)
        {
            MJokerGameChat.ChatMessage msg = (MJokerGameChat.ChatMessage)messages[i];
            GUILayout.BeginVertical();
            switch (msg.type)
            {
                // System and settlement entries differ only in styles; their body text is a button
                // that opens the IndexUrl node read from UrlConfig.
                case MJokerGameChat.ChatMessage.ChatType.JIESUAN:
                    {
                        GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                        // A 5×5 empty label indents the name on the header row.
                        GUILayout.Label(string.Empty, GUILayout.Width(5), GUILayout.Height(5));
                        GUILayout.Label(msg.name, SystemJiesuanNameStyle, GUILayout.Width(100));
                        GUILayout.Label(msg.time, SystemJiesuanNameStyle, GUILayout.Width(100));
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                        GUILayout.Label(string.Empty, SystemJiesuanStyle, GUILayout.Width(14));
                        if (GUILayout.Button(msg.message, SystemJiesuanStyle))
                        {
                            Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                        }
                        GUILayout.EndHorizontal();
                    }
                    break;
                case MJokerGameChat.ChatMessage.ChatType.SYSTEM:
                    {
                        GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                        GUILayout.Label(string.Empty, GUILayout.Width(5), GUILayout.Height(5));
                        GUILayout.Label(msg.name, SystemNameStyle, GUILayout.Width(100));
                        GUILayout.Label(msg.time, SystemNameStyle, GUILayout.Width(100));
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth2));
                        GUILayout.Label(string.Empty, SystemStyle, GUILayout.Width(14));
                        if (GUILayout.Button(msg.message, SystemStyle))
                        {
                            Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                        }
                        GUILayout.EndHorizontal();
                    }
                    break;
                // Public entry: person icon, name in VIP or normal colour, then time.
                case MJokerGameChat.ChatMessage.ChatType.PUBLICCHAT:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "chat_rentou", GUILayout.Width(16), GUILayout.Height(16));
                    if (msg.IsVIP)
                    {
                        GUILayout.Label(msg.name, VIPNameStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(msg.name, NormalNameStyle, GUILayout.Width(100));
                    }
                    GUILayout.Label(msg.time, PublicChatStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();

                    // Width rather than MaxWidth, so the body row is always ScrollviewWidth2 wide.
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12));
                    GUILayout.Label(msg.message, PublicChatStyle);
                    GUILayout.EndHorizontal();
                    break;
                case MJokerGameChat.ChatMessage.ChatType.PRIVATECHAT:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "privatechat_flag", GUILayout.Width(14), GUILayout.Height(13));
                    if (msg.IsVIP)
                    {
                        GUILayout.Label(msg.name, PrivateChatStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(msg.name, PrivateChatStyle, GUILayout.Width(100));
                    }
                    GUILayout.Label(msg.time, PrivateChatStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, PrivateChatStyle, GUILayout.Width(14));
                    GUILayout.Label(msg.message, PrivateChatStyle);
                    GUILayout.EndHorizontal();
                    break;
                case MJokerGameChat.ChatMessage.ChatType.LABA:
                    GUILayout.BeginHorizontal(GUILayout.MaxWidth(ScrollviewWidth1));
                    GUILayout.Label(string.Empty, "labalaba", GUILayout.Width(13), GUILayout.Height(16));
                    if (msg.IsVIP)
                    {
                        GUILayout.Label(msg.name, LabaStyle, GUILayout.Width(100));
                    }
                    else
                    {
                        GUILayout.Label(msg.name, LabaStyle, GUILayout.Width(100));
                    }
                    GUILayout.Label(msg.time, LabaStyle, GUILayout.Width(100));
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal(GUILayout.Width(ScrollviewWidth2));
                    GUILayout.Label(string.Empty, LabaStyle, GUILayout.Width(14));
                    GUILayout.Label(msg.message, LabaStyle);
                    GUILayout.EndHorizontal();
                    break;
                // Join and leave entries draw one grey label 25 high, without name or time.
                case MJokerGameChat.ChatMessage.ChatType.JOIN:
                case MJokerGameChat.ChatMessage.ChatType.LEAVE:
                    GUILayout.Label(msg.message, UserEventStyle, GUILayout.Height(25));
                    break;
            }
            GUILayout.EndVertical();
        }
        GUILayout.EndScrollView();
    }
/// <summary>
/// Window 13 body: a scrollable column of 20-pixel name buttons. Content height is 100 plus 20 per
/// friend beyond five; with 8 friends it is 100 + 3 × 20 = 160, exactly 8 rows.
/// </summary>
void ShowFriends(int id)
{
    float tempHeigth = 100 + (tempFriendList.Count == 0 || tempFriendList.Count <= 5 ? 0 : (tempFriendList.Count - 5) * 20);
    SelectFriendScrollPostion = GUI.BeginScrollView(new Rect(0, 0, 106, 100), SelectFriendScrollPostion, new Rect(0, 0, 90, tempHeigth), false, false);
    for(int i = 0; i < tempFriendList.Count; i++)
    {
        // Labels use the nickname with '\0' padding trimmed; a click stores that name and closes
        // the picker.
        if (GUI.Button(new Rect(0, i * 20, 90, 20), (new String(tempFriendList[i].userNick)).Trim(new char[1]), "FriendName"))
        {
            SelectFriendName = new String(tempFriendList[i].userNick).Trim(new char[1]);
            ShowSelectFriends = false;
        }
    }
    GUI.EndScrollView();
   
}
    /// <summary>
    /// Grid of 6 rows by 10 columns of 26-pixel buttons; a click appends "/" and the two-digit cell
    /// index, so row 2 column 3 adds "/13" and the last cell adds "/60". The break leaves only the
    /// column loop.
    /// </summary>
    void FacesWindow(int id)
    {
        for (int i = 1; i <= 6; ++i)
        {
            for (int j = 1; j <= 10; ++j)
            {
                if (GUI.Button(new Rect((j - 1) * 26, (i - 1) * 26, 26, 26), string.Empty, "none"))
                {
                    TalkContent = TalkContent + "/" + ((i - 1) * 10 + j).ToString().PadLeft(2,'0');
                    ShowFacesWindow = false;
                    GUI.FocusControl("txtMessage");
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Pattern shared by the Add methods: drop index 0 when 15 entries exist, build the entry,
    /// append it and scroll to the bottom. The time is padded by hand, so 9:05:30 becomes "
    /// 09:05:30".
    /// </summary>
    public void AddSystemMessage(string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        MJokerGameChat.ChatMessage msg = new MJokerGameChat.ChatMessage();
        msg.type = MJokerGameChat.ChatMessage.ChatType.SYSTEM;
        msg.name = "【系统消息】";
        string msgTag = "   ";
        msgTag += System.DateTime.Now.Hour>9?System.DateTime.Now.Hour.ToString():"0" + System.DateTime.Now.Hour.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Minute > 9 ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Second > 9 ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        msg.time = msgTag;
        // System text is trimmed of '\0' and has every space removed, so "a b" becomes "ab".
        msg.message = message.ToString().Trim(new char[1]).Replace(" ",string.Empty);
		
        this.messages.Add(msg);
        TalkContentScrollPostion.y = 10 * 10000;
    }

    /// <summary>
    /// VIP status comes from RoomUsersList by exact nickname; in match rooms the sender name is
    /// replaced by a fixed label. The window blinks if hidden.
    /// </summary>
    public void AddPublicChatMessage(string name, string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        UserInfo tempUser = new UserInfo();
        // tempUser is null when no room user has that nickname, and IsVIP then stays false.
        tempUser = GlobalClass.RoomUsersList.Find(item => item.NickName.Equals(name));
        MJokerGameChat.ChatMessage msg = new MJokerGameChat.ChatMessage();
        msg.type = MJokerGameChat.ChatMessage.ChatType.PUBLICCHAT;
        string msgTag = "   ";
        msgTag += System.DateTime.Now.Hour > 9 ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Minute > 9 ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Second > 9 ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        msg.time = msgTag;

        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            // Outside match rooms the name is trimmed of '\0' and has all spaces removed.
            msg.name = name.ToString().Trim(new char[1]).Replace(" ", string.Empty);
        }
        else
        {
            msg.name = "玩家";
        }
        // Each non-empty filter word becomes asterisks of equal length: with filter "ab|cd",
        // "xabcdx" becomes "x****x". Empty words such as those from "||" are skipped, and Split
        // yields at least one element, so msg.message is always set.
        string[] arrayFilter = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < arrayFilter.Length; ++i)
        {
            message = message.ToString().Trim(new char[1]);
            if (arrayFilter[i].Length > 0) message = message.Replace(arrayFilter[i], new String('*',arrayFilter[i].Length));
            msg.message = message;
        }

        if (tempUser != null && tempUser.IsVIP > 0)
        {
            msg.IsVIP = true;
        }

        this.messages.Add(msg);
        TalkContentScrollPostion.y = 100 * 10000;
        if (!this.ShowChatWindow)
        {
            this.ToBlink = true;
        }
    }
    /// <summary>
    /// Same masking and timestamp as public messages, but the name is stored unchanged and no VIP
    /// lookup is made.
    /// </summary>
    public void AddPrivateChatMessage(string name, string message,int flag)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        MJokerGameChat.ChatMessage msg = new MJokerGameChat.ChatMessage();
        msg.type = MJokerGameChat.ChatMessage.ChatType.PRIVATECHAT;
        msg.name = name;
        string msgTag = "   ";
        msgTag += System.DateTime.Now.Hour > 9 ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Minute > 9 ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Second > 9 ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        msg.time = msgTag;
        string[] arrayFilter = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < arrayFilter.Length; ++i)
        {
            message = message.ToString().Trim(new char[1]);
            if (arrayFilter[i].Length > 0) message = message.Replace(arrayFilter[i], new String('*', arrayFilter[i].Length));
            msg.message = message;
        }
        this.messages.Add(msg);
        TalkContentScrollPostion.y = 10 * 10000;
        if (!this.ShowChatWindow)
        {
            this.ToBlink = true;
        }
    }

    /// <summary>
    /// Handled like a private message, plus the popup below.
    /// </summary>
    public void AddLabaMessage(string name, string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        MJokerGameChat.ChatMessage msg = new MJokerGameChat.ChatMessage();
        msg.type = MJokerGameChat.ChatMessage.ChatType.LABA;
        msg.name = name;
        string msgTag = "   ";
        msgTag += System.DateTime.Now.Hour > 9 ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Minute > 9 ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Second > 9 ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        msg.time = msgTag;
        string[] arrayFilter = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < arrayFilter.Length; ++i)
        {
            message = message.ToString().Trim(new char[1]);
            if (arrayFilter[i].Length > 0) message = message.Replace(arrayFilter[i], new String('*', arrayFilter[i].Length));
            msg.message = message;
        }
        this.messages.Add(msg);
        TalkContentScrollPostion.y = 100 * 10000;
        if (!this.ShowChatWindow)
        {
            this.ToBlink = true;
        }
        // For these two GameIDs, while the panel is hidden, the previous timer is stopped, this
        // entry goes to the popup and a new timer with 5 clears bLaBaTip on timeout. TipLb is not
        // reset here, so a popup closed earlier stays hidden.
        if(GlobalClass.CurrentRoomInfo.GameID == 20038400 || GlobalClass.CurrentRoomInfo.GameID == 20000400)
        {
            if ( !this.ShowChatWindow )
            {
                if ( this.LaBaTipTimer != null )
                {
                    this.LaBaTipTimer.StopTimer();
                }
                LaBaTipMessage = msg;
                this.bLaBaTip = true;
                this.LaBaTipTimer = new MyTimer(5, false); 
                this.LaBaTipTimer.OnTimeOut = delegate() {
                    this.bLaBaTip = false;
                }; 
                this.LaBaTipTimer.StartTimer();
            }
        }
    }
    /// <summary>
    /// Join lines have no time, no word masking and do not trigger the blink button.
    /// </summary>
    public void AddPlayerJoinMessage(string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        this.messages.Add(new MJokerGameChat.ChatMessage(MJokerGameChat.ChatMessage.ChatType.JOIN, message));
        TalkContentScrollPostion.y = 100 * 10000;
    }

    /// <summary>
    /// Same as the join line, drawn with the same grey style.
    /// </summary>
    public void AddPlayerLeftMessage(string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        this.messages.Add(new MJokerGameChat.ChatMessage(MJokerGameChat.ChatMessage.ChatType.LEAVE, message));
        TalkContentScrollPostion.y = 100 * 10000;
    }

    /// <summary>
    /// Settlement entry with a fixed name label and timestamp; its text is stored unmasked and it
    /// does not trigger the blink button.
    /// </summary>
    public void AddPublicJiesuanMessage(string message)
    {
        if (messages.Count >= 15)
        {
            messages.RemoveAt(0);
        }
        MJokerGameChat.ChatMessage msg = new MJokerGameChat.ChatMessage();
        msg.type = MJokerGameChat.ChatMessage.ChatType.JIESUAN;
        msg.name = "【结算信息】";
        string msgTag = "   ";
        msgTag += System.DateTime.Now.Hour > 9 ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Minute > 9 ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        msgTag += ":";
        msgTag += System.DateTime.Now.Second > 9 ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        msg.time = msgTag;
        msg.message = message.ToString();
        this.messages.Add(msg);
        TalkContentScrollPostion.y = 100 * 10000;
    }

}
