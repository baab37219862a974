/*
 * Draws a private chat dialog for one friend with Unity's immediate-mode GUI, as two windows: an
 * outer frame with the friend's profile, a blacklist button and an input field, and an inner
 * scrolling message list placed relative to that frame. Show must be called during each GUI pass.
 * It draws the frame under window id 10 first, then the list under id 60, so the list can follow
 * the frame's updated position. AddChatMessage timestamps each message, masks filtered words and
 * appends it to MessageList, which Chat renders. Admin mode changes the background and sizes, and
 * replaces the profile and input with a single confirm button.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TalkBoxToFriend
{
    /// <summary>
    /// Only width and height persist between frames, because Show rebuilds x and y from the outer
    /// window every pass; this keeps the list attached to the frame while it is dragged.
    /// </summary>
    private Rect ChatWindowRect = new Rect(25, 300, 292, 131);
    private GUIStyle PublicChatStyle;
    private GUIStyle VIPNameStyle;
    private GUIStyle NormalNameStyle;
    private GUIStyle ImageStyle;
    private bool ShowFacesWindow = false;
    private Vector2 ChatScrollPostion = new Vector2(0, 0);
    private string TalkContent = string.Empty;
    /// <summary>
    /// Centred on the screen once, when the object is built, using the 335x361 frame size and the
    /// Screen size at that moment.
    /// </summary>
    private Rect TalkBoxWindowRect = new Rect((Screen.width - 335) / 2f, (Screen.height - 361) / 2f, 335, 361);
    private Vector2 TalkContentScrollPostion = new Vector2(0, 0);
    /// <summary>
    /// Holds ChatMessage objects only, since Chat casts every entry back to ChatMessage.
    /// </summary>
    public ArrayList MessageList = new ArrayList();

    public MessageStruct.FriendInfo SelectedFriendInfo;

    private CommonParent Form;

    private OnAddToBlackListButtonClick BtnAddBlackListClick;

    private bool IsAdminMessage = false;

    // Constructor without isAdmin parameter
    public TalkBoxToFriend(MessageStruct.FriendInfo fi, CommonParent form, OnAddToBlackListButtonClick click)
        : this(fi, form, click, false)
    { }

    // Main constructor
    public TalkBoxToFriend(MessageStruct.FriendInfo fi, CommonParent form, OnAddToBlackListButtonClick click, bool isAdmin)
    {
        SelectedFriendInfo = fi;
        Form = form;
        BtnAddBlackListClick = click;
        
        // The styles are built once per dialog. The "as Font" cast gives null instead of throwing
        // if the "msyh" entry is not a Font.
        PublicChatStyle = new GUIStyle();
        PublicChatStyle.normal.textColor = new Color(50.0f / 255.0f, 70.0f / 255.0f, 90.0f / 255.0f);
        PublicChatStyle.wordWrap = true;
        PublicChatStyle.alignment = TextAnchor.LowerLeft;
        PublicChatStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        PublicChatStyle.fontSize = 12;
        PublicChatStyle.padding.left = 4;
        PublicChatStyle.padding.top = 4;
        
        VIPNameStyle = new GUIStyle();
        VIPNameStyle.normal.textColor = new Color(245.0f / 255.0f, 0.0f, 0.0f);
        VIPNameStyle.wordWrap = true;
        VIPNameStyle.alignment = TextAnchor.UpperLeft;
        VIPNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        VIPNameStyle.fontSize = 12;
        VIPNameStyle.padding.top = 4;
        VIPNameStyle.padding.left = 2;
        
        NormalNameStyle = new GUIStyle();
        NormalNameStyle.normal.textColor = new Color(30.0f / 255.0f, 130.0f / 255.0f, 90.0f / 255.0f);
        NormalNameStyle.wordWrap = true;
        NormalNameStyle.alignment = TextAnchor.LowerLeft;
        NormalNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        NormalNameStyle.fontSize = 12;
        NormalNameStyle.padding.top = 4;
        NormalNameStyle.padding.left = 2;
        
        ImageStyle = new GUIStyle();
        ImageStyle.normal.textColor = new Color(0f, 150.0f / 255.0f, 60f / 255.0f);
        ImageStyle.wordWrap = true;
        ImageStyle.alignment = TextAnchor.UpperLeft;
        ImageStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        ImageStyle.fontSize = 12;
        ImageStyle.imagePosition = ImagePosition.ImageLeft;

        IsAdminMessage = isAdmin;
        // In admin mode the frame shrinks from 361 to 278 pixels and the list window grows from
        // 131 to 151 pixels.
        if (isAdmin)
        {
            TalkBoxWindowRect.height -= 83;
            ChatWindowRect.height += 20;
        }
    }

    /// <summary>
    /// 显示聊天框
    /// </summary>
    public void Show()
    {
        string PicBG = "friend_TalkBoxBG";
        if (IsAdminMessage)
        {
            PicBG = "message_admin_bg";
        }
        // TalkBoxWindowRect is passed by ref, so WindowAbs can adjust it in place before
        // GUI.Window reads it.
        UICommon.WindowAbs(ref TalkBoxWindowRect);
        TalkBoxWindowRect = GUI.Window(10, TalkBoxWindowRect, ShowWidow, string.Empty, PicBG);
        GUI.BringWindowToFront(10);
        // The list window sits 185 pixels below the frame's top edge normally, and 58 pixels below
        // it in admin mode.
        int height = 185;
        if (IsAdminMessage)
        {
            height = 58;
        }
        ChatWindowRect = GUI.Window(60, new Rect(TalkBoxWindowRect.x + 20, TalkBoxWindowRect.y + height, ChatWindowRect.width, ChatWindowRect.height), Chat, string.Empty, GUIStyle.none);
        GUI.BringWindowToFront(60);
    }

    public void ShowWidow(int id)
    {
        if (GUI.Button(new Rect(306, 12, 16, 16), string.Empty, "bt_close"))
        {
            CloseTalkBox();
            return;
        }
        
        if (!IsAdminMessage)
        {
            // Until the last fetched detail belongs to this friend, the method returns early. That
            // skips the input field and DragWindow, so the frame shows only its close button and
            // cannot be dragged.
            if (GlobalClass.LastViewFriendDetail == null ||  GlobalClass.LastViewFriendDetail.Value.dwUserID != SelectedFriendInfo.userId)
                return;

            MessageStruct.GetUserInfoResult result = GlobalClass.LastViewFriendDetail.Value;

            GUI.contentColor = Color.white;
            GUI.Label(new Rect(23, 57, 80, 100), GlobalClass.LastFriendLogo);
            //VIP
            if (SelectedFriendInfo.isVip > 0)
            {
                // An isVip value of 1 or 2 picks its own badge style, and any higher positive
                // value falls through to "huangguan".
                string style = SelectedFriendInfo.isVip == 1 ? "lanzuan" : (SelectedFriendInfo.isVip == 2 ? "hongzuan" : "huangguan");
                GUI.Label(new Rect(109, 65, 16, 16), string.Empty, style);
            }
            
            // When status is 1, the nickname is coloured by VIP state and a game line is drawn.
            // Any other status draws a gray nickname and no game line.
            if (SelectedFriendInfo.status == 1 )
            {
                if (SelectedFriendInfo.isVip > 0)
                {
                    GUI.contentColor = Color.red;
                    // userNick is a char array padded with '\0', so the padding is trimmed before
                    // display.
                    GUI.Label(new Rect(125, 59, 100, 25), new string(SelectedFriendInfo.userNick).Trim(new char[] { '\0' }));
                    GUI.contentColor = Color.black;
                }
                else
                {
                    GUI.contentColor = new Color(30f/255f, 130f/255f, 90f/255f, 1f);
                    GUI.Label(new Rect(125, 59, 100, 25), new string(SelectedFriendInfo.userNick).Trim(new char[] { '\0' }));
                }

                GUI.contentColor = new Color(0.22f, 0.5f, 0.87f, 1f);
                // Game IDs in AllGamesInfo are strings, so the numeric GameID is compared through
                // ToString.
                if (SelectedFriendInfo.GameID > 0)
                {
                    string gameName = string.Empty;
                    try
                    {
                        // Single throws when no game or more than one game matches the ID. Those
                        // exceptions are logged here and the game name stays empty.
                        gameName = GlobalClass.AllGamesInfo.Single(item => item.ID == SelectedFriendInfo.GameID.ToString()).Name;
                    }
                    catch (System.InvalidOperationException ex)
                    {
                        Common.Log(ex.Message);
                    }

                    GUI.Label(new Rect(184, 129, 100, 25), gameName);
                }
                else
                {
                    GUI.Label(new Rect(184, 129, 100, 25), "游戏大厅(闲逛)");
                }
            }
            else
            {
                GUI.contentColor = Color.gray;
                GUI.Label(new Rect(124, 59, 100, 25), new string(SelectedFriendInfo.userNick).Trim(new char[] { '\0' }));
                GUI.contentColor = Color.black;
            }

            GUI.Label(new Rect(158, 76, 20, 25), SelectedFriendInfo.bBoy == 1 ? "男" : "女");
            GUI.Label(new Rect(230, 76, 20, 25), result.age.ToString());
            // The city is trimmed of '\0' padding first and then of whitespace.
            GUI.Label(new Rect(158, 101, 150, 25), new string(result.city).Trim(new char[] { '\0' }).Trim());
            
            if (GUI.Button(new Rect(216, 155, 93, 20), string.Empty, "btn_ToBlackList"))
            {
                // The blacklist click is dropped while ShowFacesWindow is set.
                if (ShowFacesWindow)
                    return;
                
                if (BtnAddBlackListClick != null)
                {
                    // The callback runs before the dialog closes, so it still sees this dialog
                    // assigned to Form.PrivateDialogBox.
                    BtnAddBlackListClick();
                }

                CloseTalkBox();
            }

            //发起聊天
            GUI.contentColor = Color.white;
            GUI.Label(new Rect(19, 317, 297, 25), string.Empty, "private_chat_box");
            TalkContent = GUI.TextField(new Rect(23, 317, 263, 25), TalkContent, "private_chat_none");
            // Sending fires on the button or on a key down event carrying Return. Key up is
            // ignored.
            if (GUI.Button(new Rect(293, 321, 16, 16), string.Empty, "chat_enter") || (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return))
            {
                // Empty input does not send. It calls Form.ShowTips, and Chat then draws the
                // warning image while Form.IsShowTips holds.
                if (TalkContent.Length > 0)
                {
                    // Sending is allowed only while Form.TipsCount is below 2, and each send
                    // increments it. For example, a third message sent while the count is 2 is
                    // silently ignored and the typed text is kept.
                    if (Form.TipsCount < 2)
                    {
                        // The message is echoed locally before any send, so it appears in the list
                        // even when neither connection is up.
                        AddChatMessage(GlobalClass.CurrentPlayer.NickName, TalkContent, true);
                        // A new SmartFox is created for each send. When it is not connected, the
                        // form's own client is tried instead.
                        SmartFox _mIOCPSocket = new SmartFox();
                        if (_mIOCPSocket.IsConnected)
                        {
                            _mIOCPSocket.SendChatMessage(TalkContent, SelectedFriendInfo.loginName);
                        }
                        else if (Form != null && Form.SmartClient.IsConnected())
                        {
                            Form.SendChatMessage(TalkContent, SelectedFriendInfo.loginName);
                        }
                        TalkContent = string.Empty;
                        Form.TipsCount++;
                        Form.CountTips();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    Form.ShowTips();
                    return;
                }
            }
        }
        else
        {
            // In admin mode this confirm button is the only control besides close, and it closes
            // the dialog the same way.
            if (GUI.Button(new Rect(130, 237, 74, 27), string.Empty, "bt_confirm"))
            {
                CloseTalkBox();
                return;
            }
        }

        // DragWindow with no rectangle makes the whole frame draggable. It is called last so the
        // controls drawn above get their clicks first.
        GUI.DragWindow();
    }

    private void Chat(int id)
    {
        GUI.contentColor = Color.white;
        // The list area is 130 pixels tall normally and 154 in admin mode. Only the normal mode
        // draws the custom scrollbar background.
        int scrollheight = 130;
        if (!IsAdminMessage)
        {
            Common.ScrollBackGround(new Rect(270, 0, 23, 129), AssetsLoader.LoadingRes.images["privately_scroll"] as Texture2D);
        }
        else
        {
            scrollheight = 154;
        }

        TalkContentScrollPostion = GUILayout.BeginScrollView(TalkContentScrollPostion, false, true, GUILayout.Width(290), GUILayout.Height(scrollheight));

        for (int i = 0; i < MessageList.Count; i++)
        {
            ChatMessage message = (ChatMessage)MessageList[i];

            GUILayout.BeginHorizontal(GUILayout.MaxWidth(210));
            GUILayout.Label(string.Empty, "chat_rentou", GUILayout.Width(16), GUILayout.Height(16));
            if (message.IsVIP)
            {
                // A null or empty sender name is shown with a fixed label instead of blank text.
                GUILayout.Label(string.IsNullOrEmpty(message.name) ? "系统管理员" : message.name, VIPNameStyle);
            }
            else
            {
                GUILayout.Label(string.IsNullOrEmpty(message.name) ? "系统管理员" : message.name, NormalNameStyle);
            }
            GUILayout.Label(message.time, PublicChatStyle);
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal(GUILayout.Width(260));
            GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12));
            GUILayout.Label(message.message, PublicChatStyle);
            GUILayout.EndHorizontal();
        }
        
        GUILayout.EndScrollView();

        // The empty-message warning is drawn over the list, after the scroll view closes.
        if (Form.IsShowTips)
        {
            GUI.Label(new Rect(25, 100, 214, 32), string.Empty, "Dontsendemptypopo");
        }
    }

    /// <summary>
    /// Closing only clears the form's PrivateDialogBox field and does not reset this object's
    /// state.
    /// </summary>
    private void CloseTalkBox()
    {
        Form.PrivateDialogBox = null;
    }

    /// <summary>
    /// Builds a ChatMessage from the sender, the text and whether the sender is the current player,
    /// then appends it and scrolls the list to the newest entry.
    /// </summary>
    public void AddChatMessage(string name, string message, bool self)
    {
        ChatMessage chatmessage = new ChatMessage();
        chatmessage.type = ChatMessage.ChatType.PUBLICCHAT;

        string time = "   ";
        // Each part below 10 gets a leading zero, so 9:05:07 becomes "   09:05:07", keeping the
        // three leading spaces.
        time += System.DateTime.Now.Hour > 9 ? System.DateTime.Now.Hour.ToString() : "0" + System.DateTime.Now.Hour.ToString();
        time += ":";
        time += System.DateTime.Now.Minute > 9 ? System.DateTime.Now.Minute.ToString() : "0" + System.DateTime.Now.Minute.ToString();
        time += ":";
        time += System.DateTime.Now.Second > 9 ? System.DateTime.Now.Second.ToString() : "0" + System.DateTime.Now.Second.ToString();
        chatmessage.time = time;

        chatmessage.name = name;

        // Split always returns at least one element, so the loop runs at least once and
        // chatmessage.message is always assigned. Empty entries, such as one left by a trailing
        // '|', are skipped.
        string[] Filterstr = GlobalClass.GameFilter.Split('|');
        for (int i = 0; i < Filterstr.Length; i++)
        {
            message = message.ToString().Trim(new char[] { '\0' });
            // Each filtered word becomes asterisks of the same length. For example, with filter
            // "ab|cd", the text "xabcd" becomes "x****".
            if (Filterstr[i].Length > 0) message = message.Replace(Filterstr[i], new string('*', Filterstr[i].Length));
            chatmessage.message = message;
        }

        // The VIP flag for your own messages comes from CurrentPlayer.IsVIP, and for incoming ones
        // from the friend's isVip.
        if (self)
        {
            if (GlobalClass.CurrentPlayer.IsVIP > 0)
            {
                chatmessage.IsVIP = true;
            }
        }
        else if (SelectedFriendInfo.isVip > 0)
        {
            chatmessage.IsVIP = true;
        }

        MessageList.Add(chatmessage);
        // A very large y offset is clamped by the scroll view to its bottom, so the newest message
        // stays in view.
        TalkContentScrollPostion.y = 1000000;
    }

    /// <summary>
    /// One rendered line pair in the list. Chat reads name, time, message and IsVIP from it.
    /// </summary>
    internal class ChatMessage
    {
        public enum ChatType { IGNORE, SYSTEM, PUBLICCHAT, PRIVATECHAT, LABA, JOIN, LEAVE };
        public ChatType type;
        public string name;
        public string time;
        public string message;
        public bool IsVIP = false;

        /// <summary>
        /// 构造聊天信息对象
        /// </summary>
        public ChatMessage()
        {
            // This constructor leaves name and time null. Chat replaces a null name with its fixed
            // label.
            type = ChatType.IGNORE;
            message = string.Empty;
        }

        /// <summary>
        /// 构造聊天信息对象
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public ChatMessage(ChatType type, string message)
        {
            this.type = type;
            this.message = message;
        }

        /// <summary>
        /// 获取消息类型
        /// </summary>
        /// <returns></returns>
        public ChatType GetChatType()
        {
            return this.type;
        }

        /// <summary>
        /// 获取聊天信息
        /// </summary>
        /// <returns></returns>
        public string GetMessage()
        {
            return this.message;
        }
    }

    /// <summary>
    /// A parameterless callback that the blacklist button invokes just before the dialog closes.
    /// </summary>
    public delegate void OnAddToBlackListButtonClick();
}
