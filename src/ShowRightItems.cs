/*
 * Draws a player's right-click menu, a detail window and the top close and full-screen buttons
 * with Unity's immediate-mode GUI, and packs requests into SmartFox extension messages.
 * RightClickItemSetup records the clicked user, works out the friend and blacklist flags from
 * GlobalClass lists and opens the menu; ShowRightClickItem must then run on every GUI pass to draw
 * whichever windows are flagged. Menu buttons either send a request through SmartFox or
 * CP.SendData, or queue a dialog on GlobalClass.MsgBox. SmartFox keeps its clients in static
 * fields, so every instance shares them, and each message is a 20-byte header followed by the
 * struct's bytes, Base64-encoded.
 */
using System;
using UnityEngine;

public class ShowRightItems
{
    #region 用户自定义事件
    public GUISkin HallSkin;
    public bool IsShowRightItems;
    public bool IsFriends;//是否为好友
    /// <summary>
    /// Set only in RightClickItemSetup; together with IsFriends it picks the menu style and which
    /// buttons appear.
    /// </summary>
    private bool IsBlackList;//是否为黑名单
    public Rect RightItemrect;
    public UserInfo ShowRightItemUser;

    public Rect PlayerDetailWindowRect;
    public bool IsShowPlayerDetailInfo;


    #region 右键选项框矩形区域
    private Rect rectBtnCopyNickName;
    private Rect rectBtnDetailInfo;
    private Rect rectBtnBlackList;
    private Rect rectBtnAddFriends;
    private Rect rectBtnKickOut;
    public Rect RectBtnCopyNickName
    {
        get { return rectBtnCopyNickName; }
        set { rectBtnCopyNickName = value; }
    }

    public Rect RectBtnDetailInfo
    {
        get { return rectBtnDetailInfo; }
        set { rectBtnDetailInfo = value; }
    }

    public Rect RectBtnBlackList
    {
        get { return rectBtnBlackList; }
        set { rectBtnBlackList = value; }
    }

    public Rect RectBtnAddFriends
    {
        get { return rectBtnAddFriends; }
        set { rectBtnAddFriends = value; }
    }

    public Rect RectBtnKickOut
    {
        get { return rectBtnKickOut; }
        set { rectBtnKickOut = value; }
    }

    #endregion

    public GameParent CP;
    public SmartFox SmartFoxSend = new SmartFox();
    #region 初始化
    public ShowRightItems(GameParent CP)
    {
        this.CP = CP;
        IsShowRightItems = false;
        IsShowPlayerDetailInfo = false;
        // The detail window starts as a fixed 303 by 319 rectangle; ShowRightClickItem clamps it
        // onto the screen each pass before drawing it.
        PlayerDetailWindowRect = new Rect(344.5f, 289.5f, 303f, 319f);
        ShowRightItemUser = new UserInfo();
        IsFriends = false;
        IsEnter = false;

        // The five menu buttons are stacked 22 pixels apart (y 9, 31, 53, 75, 97), each 21 high,
        // in the menu window's own coordinates.
        rectBtnCopyNickName = new Rect(30, 9, 79, 21);
        rectBtnDetailInfo = new Rect(30, 31, 79, 21);
        rectBtnAddFriends = new Rect(30, 53, 79, 21);
        rectBtnBlackList = new Rect(30, 75, 79, 21);
        rectBtnKickOut = new Rect(30, 97, 79, 21);
        // Both top buttons are placed once from Screen.width at construction, 25 and 50 pixels
        // from the right edge, so a later change of screen width does not move them.
        CloseRect = new Rect(Screen.width - 25, 5, 21, 21);
        FullScrrenRect = new Rect(Screen.width - 50, 5, 21, 21);
    }
    #endregion
    #endregion

    #region 顶部按纽=================================
    private Rect CloseRect;//关闭窗口的按钮（X）
    private Rect FullScrrenRect;
    #endregion

    #region 右键单击玩家用户名弹出功能菜单
    /// <summary>
    /// Only read in this class: while it is true, a mouse event outside the menu does not close it.
    /// </summary>
    public bool IsEnter;
    /// <summary>
    ///  右键玩家用户名弹出菜单设置
    /// </summary>
    /// <param name="RightItemrect"></param>
    /// <param name="User"></param>
    public void RightClickItemSetup(Rect RightItemrect, UserInfo User, GUISkin HallSkin)
    {
        this.HallSkin = HallSkin;
        // The friend entry is looked up by user ID, and the friend flag below is derived from this
        // entry's nickname rather than from whether Find matched.
        MessageStruct.FriendInfo fred = GlobalClass.MyFriendList.Find(item => item.userId == User.UserID);
        if (GlobalClass.MyBlackList.Exists(item => item.userId == User.UserID))
        {
            IsBlackList = true;
        }
        else
        {
            IsBlackList = false;
        }
        // The nickname buffer becomes a string with NUL padding trimmed and spaces removed, so
        // IsFriends is true only when some other character remains; a buffer holding "ab" followed
        // by NULs gives length 2 and true.
        IsFriends = new string(fred.userNick).Trim(new char[] { (char)0 }).Replace(" ", string.Empty).Length > 0;
        Common.Log(">>>>>>>>>>>>>>>>>>User：" + User.NickName + "___Myfriend：" + IsFriends + "___BlackList：" + IsBlackList);
        this.RightItemrect = RightItemrect;
        ShowRightItemUser = User;
        IsShowRightItems = true;
        IsShowPlayerDetailInfo = false;
        // Setting hotControl to 0 releases any control still holding the mouse from the click that
        // opened the menu.
        GUIUtility.hotControl = 0;
    }

    public void ShowRightClickItem()
    {
        if (IsShowRightItems)
        {
            // The style follows the two flags: neither gives RightClickWindow1, friend only gives
            // RightClickWindow2, blacklist only gives RightClickWindow5; when both are true no
            // case matches and no menu window is drawn that pass.
            if (CP.gameStatus != GameStatus.Gameing && GlobalClass.CurrentPlayer.IsVIP > 0)
            {
                if (!IsFriends && !IsBlackList)
                {
                    // GUI.Window returns the possibly moved rectangle, which is stored back so the
                    // position carries to the next pass.
                    RightItemrect = GUI.Window(33, RightItemrect, ShowRightClickItems, "", "RightClickWindow1");
                }
                else if (IsFriends && !IsBlackList)
                {
                    RightItemrect = GUI.Window(33, RightItemrect, ShowRightClickItems, "", "RightClickWindow2");
                }
                else if (!IsFriends && IsBlackList)
                {
                    RightItemrect = GUI.Window(33, RightItemrect, ShowRightClickItems, "", "RightClickWindow5");
                }
            }
            else
            {
                //显示玩家右击菜单界面
                if (!IsFriends && !IsBlackList)
                {
                    RightItemrect = GUI.Window(33, RightItemrect, ShowRightClickItems, "", "RightClickWindow1");
                }
                else if (IsFriends && !IsBlackList)
                {
                    RightItemrect = GUI.Window(33, RightItemrect, ShowRightClickItems, "", "RightClickWindow2");
                }
                else if (!IsFriends && IsBlackList)
                {
                    RightItemrect = GUI.Window(33, RightItemrect, ShowRightClickItems, "", "RightClickWindow5");
                }
            }

            // Any mouse event outside the menu rectangle closes the menu on this pass unless
            // IsEnter is set; clicks inside are left to the window's buttons.
            if (Event.current.isMouse && !RightItemrect.Contains(Event.current.mousePosition) && !IsEnter)
            {
                IsShowRightItems = false;
            }
        }
        if (IsShowPlayerDetailInfo)
        {
            UICommon.WindowAbs(ref PlayerDetailWindowRect);//校正显示信息窗口的超出屏幕位置
            // Window id 24 keeps the detail window distinct from the menu's id 33 across GUI
            // passes.
            PlayerDetailWindowRect = GUI.Window(24, PlayerDetailWindowRect, ShowFriendDetailWindow, "", HallSkin.GetStyle("friend_AboutBoxBG"));//玩家详细信息  
        }
        if (GlobalClass.CurrentRoomInfo.GameID != 20038400 && GlobalClass.CurrentRoomInfo.GameID != 20000400)//过老虎机和 20点不要显示右上角的按钮
        {
            ShowTopButton();//顶部按纽(可显示也可以不显示)
        }

    }
    /// <summary>
    /// 右击用户名显示功能菜单
    /// </summary>
    /// <param name="id"></param>
    private void ShowRightClickItems(int id)
    {
        // The event is read after a button reports a click; button 1 is the right mouse button,
        // and returning then skips the action, leaves the menu open and stops the remaining
        // buttons from being drawn that pass.
        Event e = Event.current;

        if (GUI.Button(rectBtnCopyNickName, "", "fznc"))
        {
            if (e.button == 1) { return; }
            Bzw.Winform.Library.Clipboard.SetText(ShowRightItemUser.NickName, "UnicodeText");
            IsShowRightItems = false;
        }
        if (GUI.Button(rectBtnDetailInfo, "", "ckxxxx"))
        {
            if (e.button == 1) { return; }
            // GetUserDetailInfo fills GlobalClass.LastViewFriendDetail, but the flag is set even
            // when the user is missing from the room list, in which case the window shows the
            // previously stored detail or nothing below its close button if none exists.
            GetUserDetailInfo();
            IsShowPlayerDetailInfo = true;// 本人大厅是否显示详细信息窗口
            IsShowRightItems = false;
        }
        // The blacklist button appears only for users not already blacklisted, and a VIP target
        // (IsVIP above 0) gets an information dialog instead of a request.
        if (!IsBlackList)
        {
            if (GUI.Button(rectBtnBlackList, "", "tjdhmd"))
            {
                Debug.Log("================+ShowRightItemUser.IsVI==" + ShowRightItemUser.IsVIP);
                if (e.button == 1) { return; }
                if (ShowRightItemUser.IsVIP > 0)
                {
                    MessageBufferStruct msg = new MessageBufferStruct();
                    // NUL characters are trimmed from the nickname before it goes into the dialog
                    // text.
                    msg.Msg = "玩家【"+ShowRightItemUser.NickName.Trim(new char[] { (char)0 }) + "】是尊贵的VIP会员，无法将其加入黑名单";
                    msg.MsgType = MsgDialogType.Infomation;
                    msg.ZheZhao = 2;
                    GlobalClass.MsgBox.AddToBuffer(msg);
                }
                else
                {
                    SendActionAddToBlackList();
                }
                IsShowRightItems = false;
            }
        }
        // Adding a friend is offered only to users who are neither friends nor blacklisted.
        if (!IsFriends && !IsBlackList)
        {
            if (GUI.Button(rectBtnAddFriends, "", "jwhy"))
            {
                if (e.button == 1) { return; }
                SendAddUser();
                IsShowRightItems = false;
            }
        }
        // Kicking compares VIP levels as numbers: a VIP strictly above the target (2 against 1)
        // gets a confirmation dialog; a VIP not above it (1 against 2, or 1 against 1) gets a
        // dialog with an upgrade link; anyone else (IsVIP 0 or below) gets a dialog saying
        // membership expired (exactly 0) or is needed.
        if (CP.gameStatus != GameStatus.Gameing)//在游戏中无法踢人
        {
            if (GlobalClass.CurrentPlayer.IsVIP > 0 && GlobalClass.CurrentPlayer.IsVIP > ShowRightItemUser.IsVIP)
            {
                if (GUI.Button(rectBtnKickOut, "", "tr"))
                {
                    if (e.button == 1) { return; }
                    SendKickUser((short)ShowRightItemUser.DeskIndex);
                    IsShowRightItems = false;
                }
            }
            else if (GlobalClass.CurrentPlayer.IsVIP > 0 && ShowRightItemUser.IsVIP >= GlobalClass.CurrentPlayer.IsVIP)
            {
                if (GUI.Button(rectBtnKickOut, "", "tr"))
                {
                    if (e.button == 1) { return; }
                    MessageBufferStruct msg1 = new MessageBufferStruct();
                    msg1.MsgType = MsgDialogType.Infomation;
                    if (GlobalClass.CurrentPlayer.IsVIP < ShowRightItemUser.IsVIP)
                    {
                        // Casting to VipLevel puts the enum member's name for the target's level
                        // into the message.
                        msg1.Msg = "对方是" + ((VipLevel)ShowRightItemUser.IsVIP) + "玩家，不能使用此功能，点击开通更高级别会员";
                    }
                    else
                    {
                        msg1.Msg = "会员等级相同，不能使用此功能，点击开通更高级别会员！";
                    }

                    msg1.IsUrlLink = true;
                    // The link is the IndexUrl node from the URL configuration followed by the
                    // BlueDiamondMemberUrl value from the hall configuration; the branch below
                    // builds the same address.
                    msg1.UrlAddress = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/BlueDiamondMemberUrl");
                    msg1.UnderLineCounts = 25;
                    GlobalClass.MsgBox.AddToBuffer(msg1);
                }
            }
            else
            {
                if (GUI.Button(rectBtnKickOut, "", "tr"))
                {
                    if (e.button == 1) { return; }
                    MessageBufferStruct msg1 = new MessageBufferStruct();
                    msg1.MsgType = MsgDialogType.Infomation;
                    msg1.IsUrlLink = true;
                    msg1.UrlAddress = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/BlueDiamondMemberUrl");
                    if (GlobalClass.CurrentPlayer.IsVIP == 0)
                    {
                        msg1.UnderLineCounts = 14;
                        msg1.Msg = "您的会员已过期，点击续费！";
                    }
                    else
                    {
                        msg1.UnderLineCounts = 20;
                        msg1.Msg = "您需要开通会员才可使用该功能！";
                    }
                    GlobalClass.MsgBox.AddToBuffer(msg1);
                }
            }
        }
    }
    #endregion

    #region 显示玩家详细信息
  
    /// <summary>
    /// 用户头像窗口
    /// </summary>
    /// <param name="id"></param>
    public void ShowFriendDetailWindow(int id)
    {
        // The drag strip is the top 25 pixels minus the right 35; with width 303 it ends at x 268,
        // so the close button at x 280 to 292 stays clickable instead of starting a drag.
        GUI.DragWindow(new Rect(0, 0, PlayerDetailWindowRect.width - 35, 25));

        if (GUI.Button(new Rect(280, 8, 12, 12), "", HallSkin.GetStyle("bt_close")))
        {
            IsShowPlayerDetailInfo = false;
        }

        var CurrentViewPlayer = new MessageStruct.GetUserInfoResult();

        // Nothing below the close button is drawn until a detail record has been stored in
        // LastViewFriendDetail.
        if (GlobalClass.LastViewFriendDetail == null) return;
        CurrentViewPlayer = (MessageStruct.GetUserInfoResult)GlobalClass.LastViewFriendDetail;
        ShowFriendDetailInWindow(CurrentViewPlayer);
    }
    private void ShowFriendDetailInWindow(MessageStruct.GetUserInfoResult gamefi)
    {
        UserInfo user = new UserInfo();
        // The room-list entry only decides whether the experience level is shown; name, sex and
        // VIP come from ShowRightItemUser and the other figures from gamefi.
        user = GlobalClass.RoomUsersList.Find(item => item.UserID == ShowRightItemUser.UserID);//获取玩家的信息
        GUI.contentColor = Color.white;
        GUI.Label(new Rect(15, 36, 80, 100), GlobalClass.LastFriendLogo);
        // Each coloured label sets GUI.contentColor and then resets it to black so later labels
        // keep the usual text colour.
        GUI.contentColor = Color.black;
        if (ShowRightItemUser.IsVIP > 0)
        {
            // VIP level 1 maps to the lanzuan style, 2 to hongzuan and any higher value to
            // huangguan.
            string LevelStr = ShowRightItemUser.IsVIP == 1 ? "lanzuan" : (ShowRightItemUser.IsVIP == 2 ? "hongzuan" : "huangguan");
            GUI.Label(new Rect(100, 36, 15, 12), string.Empty, HallSkin.GetStyle(LevelStr));

            GUI.contentColor = Color.red;
            GUI.Label(new Rect(118, 32, 100, 25), ShowRightItemUser.NickName);
            GUI.contentColor = Color.black;
        }
        else
        {
            GUI.Label(new Rect(120, 36, 100, 25), ShowRightItemUser.NickName);
        }

        GUI.Label(new Rect(152, 57, 20, 25), ShowRightItemUser.Sex ? "男" : "女");
        GUI.Label(new Rect(217, 57, 20, 25), gamefi.age.ToString());
        // City and email are fixed-size char buffers, so NUL padding is trimmed first and ordinary
        // whitespace after it.
        GUI.Label(new Rect(152, 85, 150, 25), new string(gamefi.city).Trim(new char[] { (char)0 }).Trim());
        GUI.Label(new Rect(152, 113, 200, 25), new string(gamefi.email).Trim(new char[] { (char)0 }).Trim());

        GUI.contentColor = new Color(0.2f, 0.49f, 0.86f);//蓝色
        GUI.Label(new Rect(155, 165, 100, 25), "(当前游戏中)");
        GUI.contentColor = Color.black;

        if (ShowRightItemUser.Sex)//帅哥
        {
            GUI.Label(new Rect(26, 177, 36, 36), "", HallSkin.GetStyle("table_boy"));
        }
        else//美女
        {
            GUI.Label(new Rect(26, 177, 36, 36), "", HallSkin.GetStyle("table_girl"));
        }

        // "N0" formats the money with group separators and no decimals, so 1234567 shows as
        // 1,234,567 in a culture that groups with commas.
        GUI.Label(new Rect(125, 187, 150, 25), gamefi.dwMoney.ToString("N0"));
        if (user != null)
        GUI.Label(new Rect(125, 209, 150, 25), Common.GetExperienceLevelHelp(GlobalClass.CurrentRoomInfo.GameID, gamefi.experience));
        GUI.Label(new Rect(145, 232, 100, 25), gamefi.uWinCount.ToString());
        GUI.Label(new Rect(190, 232, 100, 25), gamefi.uMidCount.ToString());
        GUI.Label(new Rect(236, 232, 100, 25), gamefi.uLostCount.ToString());

        int playCount = gamefi.uWinCount + gamefi.uMidCount + gamefi.uLostCount;
        int winPercent = 0;
        // With no games played the percentage stays 0 instead of dividing by zero; otherwise it is
        // wins over the total times 100, truncated, so 3 wins, 1 mid and 1 lost give 3 / 5 × 100 =
        // 60.
        if (playCount == 0)
        {
            winPercent = 0;
        }
        else
        {
            winPercent = (int)((float)((float)gamefi.uWinCount / (float)playCount) * 100);
        }
        GUI.Label(new Rect(150, 253, 50, 25), winPercent.ToString());
        GUI.Label(new Rect(213, 253, 100, 25), gamefi.uCutCount.ToString());
    }

    private void GetUserDetailInfo()
    {
        // A record is built locally from the room-list user so the detail window has data at once;
        // age, city and email stay at their defaults in this copy.
        var userFriend = new MessageStruct.GetUserInfoResult();

        var user = GlobalClass.RoomUsersList.Find(item => item.UserID == ShowRightItemUser.UserID);
        // If the user is not in the room list nothing is stored and no request is sent.
        if (user == null)
        {
            return;
        }
        userFriend.bBoy = user.Sex ? (byte)1 : (byte)0;
        userFriend.dwMoney = user.WalletMoney;
        userFriend.dwUserID = user.UserID;
        userFriend.experience = user.Experience;
        userFriend.nickName = user.NickName.ToCharArray();
        userFriend.szName = user.Account.ToCharArray();
        userFriend.uCutCount = user.EscapeCount;
        userFriend.uWinCount = user.WinCount;
        userFriend.uLostCount = user.LoseCount;
        userFriend.uMidCount = user.MidCount;
        GlobalClass.LastViewFriendDetail = userFriend;

        var gameFriend = new MessageStruct.GetUserInfo();
        gameFriend.userid = user.UserID;
        // The request carries only the user ID and goes out through CP, not through SmartFox.
        CP.SendData(gameFriend, (int)MainID.MDM_GP_USER_SERVICE, (int)ASS_GP_USER_SERVICE.ASS_GP_USER_INFO);

    }
    #endregion

    #region 功能菜单点击事件
    /// <summary>
    /// 把玩家添加为好友
    /// </summary>
    private void SendAddUser()
    {
        MessageStruct.AddFriend rankInfo = new MessageStruct.AddFriend();
        rankInfo.friendid = ShowRightItemUser.UserID;
        // A new SmartFox instance still sends over the shared static client behind Connection2.
        SmartFox smt = new SmartFox();
        //加游戏好友
        smt.SendData(rankInfo, (int)MainID.MDM_GP_USER_SERVICE, (int)ASS_GP_USER_SERVICE.ASS_GP_YHGX_ADD_FRIEND);
    }
    /// <summary>
    /// 把玩家加为黑名单
    /// </summary>
    private void SendActionAddToBlackList()
    {
        MessageStruct.AddToBlackList blackinfo = new MessageStruct.AddToBlackList();
        blackinfo.friendid = ShowRightItemUser.UserID;
        SmartFox smt = new SmartFox();
        // When the SmartFox client is not connected, the same request is sent through CP instead.
        if (smt.IsConnected)
        {
            smt.SendData(blackinfo, (int)MainID.MDM_GP_USER_SERVICE, (int)ASS_GP_USER_SERVICE.ASS_GP_USER_ADDTO_BLACK_LIST);
        }
        else
        {
            CP.SendData<MessageStruct.AddToBlackList>(blackinfo, (int)MainID.MDM_GP_USER_SERVICE, (int)ASS_GP_USER_SERVICE.ASS_GP_USER_ADDTO_BLACK_LIST);
        }
    }
    /// <summary>
    ///  踢人
    /// </summary>
    /// <param name="deskindex"></param>
    public void SendKickUser(short deskindex)
    {
        MessageBufferStruct msg = new MessageBufferStruct();//提示
        msg.MsgType = MsgDialogType.Question;
        msg.Msg = "确定将此人踢出游戏？";
        // The kick request is built and sent only inside the OK callback, which captures deskindex
        // from this call, so dismissing the dialog otherwise sends nothing.
        msg.MsgOKCallback = delegate
            {
                MessageStruct.KickPlayer kick = new MessageStruct.KickPlayer();//踢人请求
                kick.station = deskindex;
                CP.SendData(kick, (int)MainID.MDM_GM_GAME_FRAME, (int)ASS_GM_GAME_FRAME.ASS_GM_KICK_PLAYER);

          };
        GlobalClass.MsgBox.AddToBuffer(msg);
    }

    #endregion

    #region 顶部按纽
    /// <summary>
    /// 显现关闭，全屏按纽
    /// </summary>
    private void ShowTopButton()
    {
        if (GUI.Button(CloseRect, "", "game_close"))
        {
            CP.CloseHelp();
        }
        //全屏按纽
        string strName = "full_scrren";
        // The button style shows the available action: full_scrren while windowed, exit_fullscreen
        // while the flag says full screen.
        if (CP.IsFullScrren)
        {
            strName = "exit_fullscreen";
        }
        if (GUI.Button(FullScrrenRect, "", strName))
        {
            // FillScreen is called and the flag flipped together, so the style chosen above
            // matches the new state on the next pass.
            Common.FillScreen();
            CP.IsFullScrren = !CP.IsFullScrren;

        }
        // Escape only acts while the flag says full screen; it clears the flag and calls
        // FillScreen.
        if (Input.GetKeyDown(KeyCode.Escape) && CP.IsFullScrren)
        {
            CP.IsFullScrren = false;
            Common.FillScreen();
        }
    }
    #endregion

}

public class SmartFox
{
    public SmartFox()
    {
    }
    #region 连接服务器
    /// <summary>
    ///  连接到大厅
    /// </summary>
    private static SmartFoxClientAPI.SmartFoxClient smartFox;//定义一个大厅对象

    /// <summary>
    /// Both client properties create their client lazily on first read and keep it in a static
    /// field, so every SmartFox instance shares the same two clients; the setter replaces the
    /// shared one.
    /// </summary>
    public static SmartFoxClientAPI.SmartFoxClient Connection
    {
        get
        {
            const bool isDebug = true;
            if (smartFox != null)
            {
                return smartFox;
            }
            smartFox = new SmartFoxClientAPI.SmartFoxClient(isDebug);
            // With queue mode on, received events wait until ProcessEventQueue is called, so that
            // method has to be called regularly for callbacks to run.
            smartFox.runInQueueMode = true;
            smartFox.SetSocketPollDelay(500);
            smartFox.smartConnect = false;

            return smartFox;
        }
        set { smartFox = value; }
    }

    /// <summary>
    /// 连接到mmm
    /// </summary>
    private static SmartFoxClientAPI.SmartFoxClient smartFox2;//定义一个mmm对象
    
    /// <summary>
    /// An instance property over a static field; every connect, login, send and status member of
    /// this class goes through it.
    /// </summary>
    public SmartFoxClientAPI.SmartFoxClient Connection2
    {
        get
        {
            const bool isDebug = true;
            if (smartFox2 != null)
            {
                return smartFox2;
            }
            smartFox2 = new SmartFoxClientAPI.SmartFoxClient(isDebug);
            smartFox2.runInQueueMode = true;
            smartFox2.SetSocketPollDelay(500);
            smartFox2.smartConnect = false;

            return smartFox2;
        }
        set { smartFox2 = value; }
    }
    /// <summary>
    ///  连接服务器
    /// </summary>
    /// <param name="serverIP"></param>
    /// <param name="serverPort"></param>
    public void ConnectServer(string serverIP, int serverPort)
    {
        Common.Log("连接服务器......" + serverIP + "___" + serverPort);
        Connection2.Connect(serverIP, serverPort);
    }
    #endregion

    #region 用户请求登录
    //登陆服务器
    public void LoginIn(string zoneName, string userName, string userPwd)
    {
        // The password is passed through DataParse.Encrypt first, and only that result goes to
        // Login.
        Connection2.Login(zoneName, userName, DataParse.Encrypt(userPwd));//通过登陆来判断能否进入大厅
    }

    //所有的请求cmd统一组包发送
    public void SendData(int mainId, int assistantID)
    {
        MessageStruct.NetMessageHead head = new MessageStruct.NetMessageHead();
        // A header-only message declares size 20, the header's own length, matching the 20-byte
        // header used by the struct overloads.
        head.uMessageSize = 20;
        head.bMainID = mainId;
        head.bAssistantID = assistantID;
        var data = DataParse.DataPackage(head);//要发送的数据

        string dataString = Convert.ToBase64String(data);
        // The packed bytes are Base64-encoded and sent as an extension message named by
        // Config/Hall/ExtentionName, with "str" as the format.
        Connection2.SendXtMessage(Config.GetInstance().GetNodeValue("Config/Hall/ExtentionName"), dataString, null, "str");
    }

    //发送要结构体数据
    public void SendData<T>(T t, int mainId, int assistantID) where T : struct
    {
            var data2 = DataParse.DataPackage(t);
            const int size = 20;
            // For a 30-byte body len is 50; the header's uMessageSize is also 50, bytes 0 to 19
            // take the header and bytes 20 to 49 the body.
            int len = size + data2.Length;
            var data = new byte[len];
            var data1 = DataParse.DataPackage(new MessageStruct.NetMessageHead()
            {
                uMessageSize = size + data2.Length,
                bMainID = mainId,
                bAssistantID = assistantID
            });
            // The loop needs the packed header to be at least 20 bytes; only its first 20 are
            // copied.
            for (int i = 0; i < len; i++)
            {
                if (i < size)
                {
                    data[i] = data1[i];
                }
                else
                {
                    data[i] = data2[i - size];
                }
            }

            string dataString = Convert.ToBase64String(data);
            Connection2.SendXtMessage(Config.GetInstance().GetNodeValue("Config/Hall/ExtentionName"), dataString, null, "str");
       
    }
    #endregion

    #region 处理大厅端口的消息
    public void SendData<T>(T t, int mainId, int assistantID, int len) where T : struct
    {
        // Same layout as the overload above, except len is passed to DataParse.DataPackage along
        // with the struct.
        var data2 = DataParse.DataPackage(t, len);
        const int size = 20;
        int len1 = size + data2.Length;
        var data = new byte[len1];
        var data1 = DataParse.DataPackage(new MessageStruct.NetMessageHead()
        {
            uMessageSize = size + data2.Length,
            bMainID = mainId,
            bAssistantID = assistantID
        });
        for (int i = 0; i < len1; i++)
        {
            if (i < size)
            {
                data[i] = data1[i];
            }
            else
            {
                data[i] = data2[i - size];
            }
        }

        string dataString = Convert.ToBase64String(data);
        Connection2.SendXtMessage(Config.GetInstance().GetNodeValue("Config/Hall/ExtentionName"), dataString, null, "str"); 
    }
    #endregion

    #region 发送系统聊天
    public void SendChatMessage(string message, char[] account)
    {
      
        Debug.Log("你发送了私聊消息  发送人：  " + GlobalClass.CurrentPlayer.Account);
        var cm = new MessageStruct.ChatMessage();
        // The account buffer's NUL padding is trimmed, then whitespace, before it is fitted to
        // MAX_Accouont_LEN with space as the fill character.
        string jayAccount = new string(account).Trim(new char[] { (char)0 });
       
        cm.loginname = DataParse.InitCharArray(jayAccount.Trim().ToCharArray(), (int)MessageStruct.MAX_Accouont_LEN, ' ');
        cm.msg = DataParse.InitCharArray(message.Trim().ToCharArray(), (int)MessageStruct.MAX_CHAT_LEN, ' ');
        // Chat uses MDM_GP_USER_SERVICE and ASS_GP_USER_CHAT, while the speaker message below
        // sends the same struct under MDM_GR_CUSTOM and ASS_GR_SPEAKER.
        SendData(cm, (int)MainID.MDM_GP_USER_SERVICE, (int)ASS_GP_USER_SERVICE.ASS_GP_USER_CHAT);//发送  
    }
    /// <summary>
    /// 公共喇叭
    /// </summary>
    /// <param name="message"></param>
    public void SendRoomSpeakerMsg(string message, string account)
    {
        var cm = new MessageStruct.ChatMessage();
        cm.loginname = DataParse.InitCharArray(account.Trim().ToCharArray(), (int)MessageStruct.MAX_Accouont_LEN, ' ');
        cm.msg = DataParse.InitCharArray(message.Trim().ToCharArray(), (int)MessageStruct.MAX_CHAT_LEN, ' ');
        SendData(cm, (int)MainID.MDM_GR_CUSTOM, (int)ASS_GR_CUSTOM.ASS_GR_SPEAKER);//发送  

    }
    #endregion


    #region 链接属性
    /// <summary>
    /// 判断连接状态
    /// </summary>
    public bool IsConnected
    {
        get
        {
            return Connection2.IsConnected();
        }
    }
    /// <summary>
    ///  断连服务器
    /// </summary>
    public void DisConnectServer()
    {
         Connection2.Disconnect();
    }
    /// <summary>
    /// 登出
    /// </summary>
    public void Logout()
    {
        Connection2.Logout();
    }
    public  void ProcessEventQueue()
    {
        // Runs the events that queue mode holds back on the shared Connection2 client.
        Connection2.ProcessEventQueue();
    }
    #endregion
}
