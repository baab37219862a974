/*
 * Shows a room chat panel drawn with Unity's immediate-mode GUI, plus a pop-up "laba" window for
 * sending speaker messages. The Add*Message methods stamp incoming text with the local time, mask
 * filtered words, flag VIP senders and append a ChatMessage to one shared list. They also push the
 * scroll position to the bottom. Draw must be called from an OnGUI pass each frame: it draws the
 * chat window, whose callback renders the list and sends typed text through Form. It then draws
 * the laba window, which limits and sends speaker text and lowers GlobalClass.LabaCount.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;


public class RoomChatWindow 
{

    private enum ChatEnum
    { 
        PUBLIC_CHAT,
        PRIVATE_CHAT,
        LABA

    }

    /// <summary>
    /// 窗体坐标、大小
    /// </summary>
    private int posX;
    /// <summary>
    /// Position and size are copied into chatWindow in the constructor; width and height also size
    /// the scroll view on every draw.
    /// </summary>
    private int posY;
    private int width;
    private int height;

    /// <summary>
    /// 公聊背景样式
    /// </summary>
    private GUIStyle PublicChatStyle;

    /// <summary>
    /// 系统消息样式
    /// </summary>
    private GUIStyle SystemStyle;

    /// <summary>
    /// 用户Vip样式
    /// </summary>
    private GUIStyle VIPNameStyle;

    /// <summary>
    /// 系统消息用户样式
    /// </summary>
    private GUIStyle SystemNameStyle;

    /// <summary>
    /// 普通用户名样式
    /// </summary>
    private GUIStyle NormalNameStyle;

    /// <summary>
    /// 喇叭样式
    /// </summary>
    private GUIStyle LabaStyle;

    /// <summary>
    ///  私聊样式
    /// </summary>
    private GUIStyle PrivateChatStyle;

    /// <summary>
    /// 用户进入/退出消息样式
    /// </summary>
    private GUIStyle UserEventStyle;

    private GUIStyle ImageStyle;

    /// <summary>
    /// 消息记录
    /// </summary>
    private ArrayList messages = new ArrayList();

    /// <summary>
    /// 要发送的消息
    /// </summary>
    private string newMessage = string.Empty;

    /// <summary>
    /// 喇叭消息
    /// </summary>
    private string LabaMessage = string.Empty;

    /// <summary>
    /// 聊天框滚动
    /// </summary>
    private Vector2 chatScrollPosition = Vector2.zero;
    /// <summary>
    /// Owner of this panel, used to send packets, to read tip flags and, in the laba window, cast
    /// to RoomParent.
    /// </summary>
    private CommonParent Form;
    private bool ShowFacesWindow = false;
    private UnityEngine.Rect FacesWindow = new UnityEngine.Rect(732, 550, 265, 161);

    private Rect chatWindow;
    private Rect LabaWindowRect;

    /// <summary>
    /// Toggled by the laba button in the chat window and cleared by closing, sending, or any
    /// pending message box.
    /// </summary>
    public bool ShowLabaWindow = false;

    /// <summary>
    /// Remaining allowance for the laba text, computed as 90 minus the value
    /// Common.GetByteLengthOfString returns; when it reaches zero or below, the text field's
    /// maximum length is frozen at the current length.
    /// </summary>
    int Count = 90;

    /// <summary>
    /// Uses a 100 by 100 window at the origin; the scroll view is then 78 by 73, the size minus 22
    /// and 27.
    /// </summary>
    public RoomChatWindow(CommonParent from)
        : this(0, 0, 100, 100, from)
    { }

    public RoomChatWindow(int x, int y, int width, int height, CommonParent from)
    {
        posX = x;
        posY = y;
        this.width = width;
        this.height = height;

        this.chatWindow = new Rect(posX, posY, this.width, this.height);
        SetStyle();
        this.Form = from;
        // Sized 352 by 276 with its top-left at half the screen minus 176 and 188, so on a 1024 by
        // 768 screen it starts at 336, 196. That places it centred horizontally and 50 pixels
        // above vertical centre.
        LabaWindowRect = new Rect(Screen.width / 2 - 176, Screen.height / 2 - 188, 352, 276);
    }

    /// <summary>
    /// Builds every text style once per instance; each takes the "msyh" font from
    /// AssetsLoader.LoadingRes, so that font must be loaded before construction.
    /// </summary>
    private void SetStyle()
    {
        this.PublicChatStyle = new GUIStyle();
        this.PublicChatStyle.normal.textColor = new Color(0.196f, 0.275f, 0.353f);
        this.PublicChatStyle.wordWrap = true;
        this.PublicChatStyle.alignment = TextAnchor.LowerLeft;
        this.PublicChatStyle.imagePosition = ImagePosition.ImageLeft;
        this.PublicChatStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        this.PublicChatStyle.fontSize = 12;
        this.PublicChatStyle.padding.left = 4;

        this.VIPNameStyle = new GUIStyle();
        this.VIPNameStyle.normal.textColor = new Color(0.961f, 0, 0);
        this.VIPNameStyle.wordWrap = true;
        this.VIPNameStyle.alignment = TextAnchor.LowerLeft;
        this.VIPNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        this.VIPNameStyle.fontSize = 12;
        this.VIPNameStyle.padding.top = 2;
        this.VIPNameStyle.padding.left = 2;

        this.NormalNameStyle = new GUIStyle();
        this.NormalNameStyle.normal.textColor = new Color(0f, 0.588f, 0.235f);
        this.NormalNameStyle.wordWrap = true;
        this.NormalNameStyle.alignment = TextAnchor.LowerLeft;
        this.NormalNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        this.NormalNameStyle.fontSize = 12;
        this.NormalNameStyle.padding.top = 2;
        this.NormalNameStyle.padding.left = 2;

        this.LabaStyle = new GUIStyle();
        this.LabaStyle.normal.textColor = new Color(0.843f, 0.325f, 0);
        this.LabaStyle.wordWrap = true;
        this.LabaStyle.alignment = TextAnchor.LowerLeft;
        this.LabaStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        this.LabaStyle.fontSize = 12;

        this.SystemNameStyle = new GUIStyle();
        this.SystemNameStyle.normal.textColor = new Color(0.0863f, 0.302f, 0.4549f);
        this.SystemNameStyle.wordWrap = true;
        this.SystemNameStyle.alignment = TextAnchor.LowerLeft;
        this.SystemNameStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        this.SystemNameStyle.fontSize = 12;
        this.SystemNameStyle.padding.top = 4;
        this.SystemNameStyle.padding.left = 2;

        this.SystemStyle = new GUIStyle();
        this.SystemStyle.normal.textColor = new Color(0.0863f, 0.302f, 0.4549f);
        this.SystemStyle.wordWrap = true;
        this.SystemStyle.alignment = TextAnchor.LowerLeft;
        this.SystemStyle.imagePosition = ImagePosition.ImageLeft;
        this.SystemStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        this.SystemStyle.fontSize = 12;
        this.SystemStyle.padding.left = 5;

        this.UserEventStyle = new GUIStyle();
        this.UserEventStyle.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
        this.UserEventStyle.wordWrap = true;
        this.UserEventStyle.alignment = TextAnchor.LowerLeft;
        this.UserEventStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        this.UserEventStyle.fontSize = 12;

        this.ImageStyle = new GUIStyle();
        this.ImageStyle.normal.textColor = new Color(0f, 0.588f, 0.235f);
        this.ImageStyle.wordWrap = true;
        this.ImageStyle.alignment = TextAnchor.UpperLeft;
        this.ImageStyle.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        this.ImageStyle.fontSize = 12;
        this.ImageStyle.imagePosition = ImagePosition.ImageOnly;
    }

    /// <summary>
    /// 添加一条系统消息
    /// </summary>
    public void AddSystemMessage(string message)
    {
        // Null or empty text adds nothing and leaves the scroll position alone.
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        // Only one entry is removed per call, and the list is shared with chat and laba messages.
        // With 12 entries, adding a system message drops the oldest and leaves 12, so 10 is not a
        // hard size for the list.
        if (messages.Count >= 10)
        {
            messages.RemoveAt(0);
        }

        ChatMessage newMessage = new ChatMessage();
        newMessage.type = ChatMessage.ChatType.SYSTEM;
        // Builds a time label with three leading spaces and two-digit fields; at 7:05:09 it
        // becomes "   07:05:09".
        string time = "   ";
        time += DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
        time += ":";
        time += DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
        time += ":";
        time += DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString();
        newMessage.time = time;
        newMessage.name = string.Format("【系统消息】");
        // Drops NUL padding at both ends and removes every space, including ones between words.
        newMessage.message = message.ToString().Trim('\0').Replace(" ", string.Empty);
        messages.Add(newMessage);
        // A value far past any content height, so the next layout pass shows the newest entry at
        // the bottom.
        chatScrollPosition.y = 100000;
    }

    /// <summary>
    /// 添加一条普通消息
    /// </summary>
    public void AddChatMessage(string name1, string message)
    {
        // Caps the shared list at 30 for chat input by dropping the oldest entry before adding.
        if (messages.Count >= 30)
        {
            messages.RemoveAt(0);
        }
        string name = name1.ToString();

        ChatMessage newMessage = new ChatMessage();
        newMessage.type = ChatMessage.ChatType.PUBLICCHAT;
        string time = "   ";
        time += DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
        time += ":";
        time += DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
        time += ":";
        time += DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString();
        newMessage.time = time;
        newMessage.name = name;

        // Split always yields at least one element, even for an empty filter string, so the loop
        // below runs and message is always assigned.
        string[] filters = GlobalClass.GameFilter.Split('|');

        for (int i = 0; i < filters.Length; i++)
        {
            message = message.ToString().Trim('\0');
            if (filters[i].Length > 0)
            {
                // Each filter word is replaced by asterisks of equal length. With filter "ab|cd",
                // "xaby" becomes "x**y"; empty pieces from "||" are skipped.
                message = message.Replace(filters[i], new string('*', filters[i].Length));
            }
            newMessage.message = message;
        }

        UnityEngine.Debug.Log(name);
        UnityEngine.Debug.Log(newMessage.message);

        // Matches the sender by NickName against the room user list. The first equal nickname
        // decides VIP, and a name not in the room stays non-VIP.
        UserInfo user = GlobalClass.RoomUsersList.Find(delegate(UserInfo item)
        {
            return item.NickName.Equals(name);
        });
        if (user != null && user.IsVIP > 0)
        {
            newMessage.IsVIP = true;
        }
        messages.Add(newMessage);
        chatScrollPosition.y = 1000000;
    }

    /// <summary>
    /// 添加一条消息
    /// </summary>
    public void AddLabaMessage(string name, string message)
    {
        // Shares the 30-entry cap with public chat, so speaker and chat lines compete for the same
        // history.
        if (messages.Count >= 30)
        {
            messages.RemoveAt(0);
        }

        ChatMessage newMessage = new ChatMessage();
        newMessage.type = ChatMessage.ChatType.LABA;
        newMessage.name = name;
        string time = "   ";
        time += DateTime.Now.Hour > 9 ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
        time += ":";
        time += DateTime.Now.Minute > 9 ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
        time += ":";
        time += DateTime.Now.Second > 9 ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString();
        newMessage.time = time;
        // Same masking as public chat: NUL trimming plus asterisk replacement for each non-empty
        // filter word.
        string[] filters = GlobalClass.GameFilter.Split('|');

        for (int i = 0; i < filters.Length; i++)
        {
            message = message.ToString().Trim('\0');
            if (filters[i].Length > 0)
            {
                message = message.Replace(filters[i], new string('*', filters[i].Length));
            }
            newMessage.message = message;
        }

        UserInfo user = GlobalClass.RoomUsersList.Find(delegate(UserInfo item)
        {
            return item.NickName.Equals(name);
        });
        if (user != null)
        {

            if (user.IsVIP > 0)
            {
                newMessage.IsVIP = true;
            }
        }

        messages.Add(newMessage);
        chatScrollPosition.y = 1000000;
    }

    /// <summary>
    /// 添加一条消息
    /// </summary>
    public void AddPlayerJoinMessage(string message )
    {
    }

    /// <summary>
    /// 添加一条消息
    /// </summary>
    public void AddPlayerLeftMessage(string message )
    {
    }

    /// <summary>
    /// 聊天框显示
    /// </summary>
    public void Draw()
    {
        // Window id 1 for chat; the "Chat_bg" style draws its background and ShowChatWindow draws
        // its contents.
        chatWindow = GUI.Window(1, chatWindow, ShowChatWindow, string.Empty, "Chat_bg");

        // Any queued message box closes the laba window, so it cannot sit on top of a dialog.
        if (GlobalClass.MsgBox.MessageCount > 0)
        {
            ShowLabaWindow = false;
        }
        if (ShowLabaWindow)
        {
            UICommon.WindowAbs(ref LabaWindowRect);

            // Window id 2 keeps it distinct from the chat window; it is brought to front each
            // frame it is shown.
            LabaWindowRect = GUI.Window(2, LabaWindowRect, LabaWindow, string.Empty, "laba_window");

            GUI.BringWindowToFront(2);
        }
    }

    /// <summary>
    /// 显示聊天框
    /// </summary>
    /// <param name="id"></param>
    private void ShowChatWindow(int id)
    {
        //显示聊天界面
        Common.ScrollBackGround(new Rect(267, -3, 23, 156), AssetsLoader.CoomonRes.images["chat_scroll"] as Texture2D);
        // Scroll view sized from the window minus room for the scrollbar and the input row, with
        // the vertical bar always shown.
        chatScrollPosition = GUILayout.BeginScrollView(chatScrollPosition, false, true, GUILayout.Width(width - 22), GUILayout.Height(height - 27));
        GUI.contentColor = Color.white;
        if (messages.Count > 0)
        {
            for (int i = 0; i < messages.Count; ++i)
            {
                ChatMessage message = (ChatMessage)messages[i];
                // Entries are laid out as a header row holding an icon or spacer, the name and the
                // time, then a body row. Join and leave entries are a single grey line; IGNORE and
                // PRIVATECHAT draw nothing.
                switch (message.GetChatType())
                {
                    case ChatMessage.ChatType.SYSTEM:
                        //显示系统消息
                        GUILayout.BeginHorizontal(GUILayout.MaxWidth(200));
                        GUILayout.Label(string.Empty, GUILayout.Width(4), GUILayout.Height(4));
                        GUILayout.Label(message.name, this.SystemNameStyle, GUILayout.Width(100));
                        GUILayout.Label(message.time, this.SystemNameStyle, GUILayout.Width(100));
                        GUILayout.EndHorizontal();

                        GUILayout.BeginHorizontal(GUILayout.Width(260));
                        GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12));
                        // System text is drawn as a button; clicking it opens the index URL read
                        // from UrlConfig.
                        if (GUILayout.Button(message.GetMessage(), this.SystemStyle))
                        {
                            Application.OpenURL(UrlConfig.Instance.GetNode("URlConfig/IndexUrl"));
                        }
                        GUILayout.EndHorizontal();
                        break;
                    case ChatMessage.ChatType.PUBLICCHAT:
                        //显示公共消息
                        GUILayout.BeginHorizontal(GUILayout.MaxWidth(200));
                        GUILayout.Label(string.Empty, "chat_rentou", GUILayout.Width(16), GUILayout.Height(16));
                        if (message.IsVIP)
                        {
                            GUILayout.Label(message.name, this.VIPNameStyle, GUILayout.Width(100));
                        }
                        else
                        {
                            GUILayout.Label(message.name, this.NormalNameStyle, GUILayout.Width(100));
                        }
                        GUILayout.Label(message.time, this.PublicChatStyle, GUILayout.Width(100));
                        GUILayout.EndHorizontal();

                        GUILayout.BeginHorizontal(GUILayout.Width(260));
                        GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(12));
                        GUILayout.Label(message.GetMessage(), PublicChatStyle);
                        GUILayout.EndHorizontal();


                        break;
                    case ChatMessage.ChatType.LABA:
                        //显示喇叭消息
                        GUILayout.BeginHorizontal(GUILayout.MaxWidth(200));
                        GUILayout.Label(string.Empty, "labalaba", GUILayout.Width(13), GUILayout.Height(16));
                        if (message.IsVIP)
                        {
                            GUILayout.Label(message.name, VIPNameStyle, GUILayout.Width(100));
                        }
                        else
                        {
                            GUILayout.Label(message.name, this.PublicChatStyle, GUILayout.Width(100));
                        }
                        GUILayout.Label(message.time, this.PublicChatStyle, GUILayout.Width(100));

                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal(GUILayout.Width(260));
                        GUILayout.Label(string.Empty, PublicChatStyle, GUILayout.Width(14));

                        GUILayout.Label(message.GetMessage(), this.LabaStyle);
                        GUILayout.EndHorizontal();

                        break;
                    case ChatMessage.ChatType.JOIN:
                    case ChatMessage.ChatType.LEAVE:
                        //显示进入/退出消息
                        GUILayout.Label(message.GetMessage(), this.UserEventStyle, GUILayout.Height(25));
                        break;
                    default:
                        break;
                }
            }
        }
        GUILayout.EndScrollView();
        GUILayout.BeginHorizontal();

        GUI.Label(new Rect(0, 155, 265, 22), string.Empty, "chat_box");

        //设置下一个控件的名称
        GUI.SetNextControlName("txtMessage");
        newMessage = GUI.TextField(new Rect(0, 155, 243, 26), newMessage, "private_chat_none");
        GUILayout.Space(4);
        // Sends on the enter button or on any key event for Return while this window runs.
        if (GUI.Button(new Rect(245, 158, 16, 16), string.Empty, "chat_enter") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
        {
            if (string.IsNullOrEmpty(newMessage))
            {
                return;//不能为空或者空字符串 
            }
            // Players with Experience below 1000 who are not VIP cannot chat publicly. A message
            // box with a member link is queued and the text stays in the field.
            if (GlobalClass.CurrentPlayer.Experience < 1000 && GlobalClass.CurrentPlayer.IsVIP <= 0)
            {
                //您的游戏等级未达二级，不能发送公聊，会员享有此优先权
                MessageBufferStruct MSG = new MessageBufferStruct();
                MSG.MsgType = MsgDialogType.Infomation;
                MSG.IsUrlLink = true;
                MSG.UrlAddress = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/BlueDiamondMemberUrl");
                MSG.Msg = "您的游戏等级未达二级，不能发送公聊，会员享有此特权！";
                MSG.UnderLineCounts = 32;
                GlobalClass.MsgBox.AddToBuffer(MSG);                
                return;
            }

            MessageStruct.ChatMessage msg = new MessageStruct.ChatMessage();
            // Account and trimmed text are fixed to 32 and 256 characters with space filling
            // before Form sends the struct with arguments 300 and 41.
            msg.loginname = DataParse.InitCharArray(GlobalClass.CurrentPlayer.Account.ToCharArray(), 32, ' ');
            msg.msg = DataParse.InitCharArray(newMessage.Trim().ToCharArray(), 256, ' ');
            Form.SendData<MessageStruct.ChatMessage>(msg, 300, 41);

            // Clearing only after a send keeps the text when sending is refused above.
            newMessage = string.Empty;
        }
        GUILayout.Space(4);
        GUI.contentColor = Color.white;
        GUILayout.EndHorizontal();

        if (GUI.Button(new Rect(270, 158, 18, 18), string.Empty, "chat_laba"))
        {
            ShowLabaWindow = !ShowLabaWindow;
        }

        //输入不能为空
        if (Form.IsShowTips && Form.PrivateDialogBox == null)
        {
            GUI.Label(new Rect(18, 120, 214, 32), string.Empty, "Dontsendemptypopo");
        }
    }

    /// <summary>
    /// 喇叭面板
    /// </summary>
    /// <param name="id"></param>
    void LabaWindow(int id)
    {
        if (GUI.Button(new Rect(325, 12, 16, 16), "", "bt_close"))
        {
            ShowLabaWindow = false;
        }

        // Buying casts Form to RoomParent, so this window must only be used inside a room. It
        // opens shop page 2 and then returns to the hall.
        if (GUI.Button(new Rect(145, 59, 35, 19), "", "bt_buy"))
        {
            RoomParent p = (RoomParent)Form;
            p.GoToShop(2);
            p.BackToHall();
        }

        // Like chat sending, this responds to the send button or a Return key event.
        if (GUI.Button(new Rect(146, 233, 74, 27), "", "bt_send") || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
        {
            // With no speakers left the typed text is discarded rather than kept.
            if (GlobalClass.LabaCount <= 0)
            {
                LabaMessage = string.Empty;
                return;
            }

            if (string.IsNullOrEmpty(LabaMessage))
            {
                //喇叭消息不能为空
                return;//空字符串或者空
            }
            // Sends through a fresh SmartFox instance with the player's account. The local counter
            // is lowered right away and the allowance reset for the next message.
            SmartFox sf = new SmartFox();
            sf.SendRoomSpeakerMsg(LabaMessage, GlobalClass.CurrentPlayer.Account);
            GlobalClass.LabaCount--;
            LabaMessage = string.Empty;
            Count = 90;
            ShowLabaWindow = false;
        }
        // While allowance remains, the field accepts up to 90 characters; at zero or below, the
        // limit equals the current length, so only deletions are possible.
        if (Count > 0)
        {
            LabaMessage = GUI.TextField(new Rect(29, 110, 295, 56), LabaMessage, 90, "LabaMessage");
        }
        else
        {
            LabaMessage = GUI.TextField(new Rect(29, 110, 295, 56), LabaMessage, LabaMessage.Length, "LabaMessage");
        }
        int NousbaoOfbyte = 0;
        // Recounts only when a GUI control changed this frame. Trailing characters are then
        // removed one at a time until the count is at most 90, so a text measuring 93 loses
        // characters until it fits.
        if (GUI.changed)
        {
            NousbaoOfbyte = Common.GetByteLengthOfString(LabaMessage);
            Count = 90 - NousbaoOfbyte;

            //剔除多余字符
            if (Count < 0)
            {

                while (Count < 0)
                {
                    LabaMessage = LabaMessage.Remove(LabaMessage.Length - 1);
                    NousbaoOfbyte = Common.GetByteLengthOfString(LabaMessage);
                    Count = 90 - NousbaoOfbyte;
                }
            }
        }
        GUI.contentColor = new Color(0.2352941f, 0.5686275f, 0.1568628f);
        // Shows the speakers left and the remaining allowance in the window's labels.
        GUI.Label(new Rect(120, 59, 40, 20), GlobalClass.LabaCount.ToString(), "xiaolabaNum");
        GUI.Label(new Rect(104, 82, 40, 20), Count.ToString(), "xiaolabaNum");

        // Called last so the buttons and text field above take their clicks before dragging.
        GUI.DragWindow();
    }
    /// <summary>
    /// 汉字转Unicode编码
    /// </summary>
    /// <param name="srcText">源文本</param>
    /// <returns>转换后的Unicode编码文本</returns>
    public string StringToUnicode(string srcText)
    {
        string dst = "";
        if (!string.IsNullOrEmpty(srcText))
        {
            for (int i = 0; i < srcText.Length; i++)
            {
                dst += ("\\u" + ((int)srcText[i]).ToString("x"));//每个字符前加入\\u
            }
            return dst;
        }
        else
        {
            return string.Empty;
        }

    }
    /// <summary> 
    /// Unicode转字符串 
    /// </summary> 
    /// <param name="str">unicode编码字符串 </param> 
    /// <returns>中文字符串</returns>
    private string UnicodeToString(string str)
    {
        string result = string.Empty;
        if (!string.IsNullOrEmpty(str))
        {
            string[] UnicodeArray = str.Replace("\\", string.Empty).Split('u');
            for (int i = 1; i < UnicodeArray.Length; i++)
            {
                result += (char)(int.Parse(UnicodeArray[i],
                    System.Globalization.NumberStyles.HexNumber));

            }
            return result;
        }
        else
        {
            return "null";
        }

    }
    #region ChatMessage

    /// <summary>
    /// One line of chat history; type selects how ShowChatWindow draws it, and entries start as
    /// IGNORE, which is never drawn.
    /// </summary>
    internal class ChatMessage
    {

        public enum ChatType
        {
            IGNORE,
            SYSTEM,
            PUBLICCHAT,
            PRIVATECHAT,
            LABA,
            JOIN,
            LEAVE
        }

        public ChatType type;
        public string name;
        public string time;
        public string message;
        public bool IsVIP;

        /// <summary>
        /// time is not set here, so it stays null until the adding method assigns it.
        /// </summary>
        public ChatMessage()
        {
            type = ChatType.IGNORE;
            name = string.Empty;
            message = string.Empty;
            IsVIP = false;
        }

        /// <summary>
        /// Leaves name and time null and IsVIP false.
        /// </summary>
        public ChatMessage(ChatType type, string message)
        {
            this.type = type;
            this.message = message;
        }

        public ChatType GetChatType()
        {
            return type;
        }

        public string GetMessage()
        {
            return message;
        }
    }

    #endregion
}
