/*
 * Draws a right-hand side panel with Unity's immediate-mode GUI, so Show must be called on every
 * GUI pass, where Event.current and GUI.Button are valid. The global RNavState picks the tab: the
 * room player list, the money ranking, or the friends and blacklist list (a match ranking replaces
 * that last tab in match rooms). A right-click on a row records the row's user in
 * SelectedFriendInfo and opens a context menu window. That menu, the detail window and every Send
 * method then act on that shared selection. Requests go out through the room form when IsInRoom is
 * set, and otherwise through the SmartFox client.
 */
using Ralbevan.Winform.Library;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds per-panel GUI state between passes: scroll offsets, highlighted rows, open-menu kind and
/// position, the search text and the selected user.
/// </summary>
public class HallRightNavUI
{
    /// <summary>
    /// Which context menu is open. None means no menu, and row clicks are accepted; the other
    /// values pick the menu's size, background and buttons.
    /// </summary>
    public enum UsersRightMenuType
    {
        None = 0,
        Friend = 1,
        BlackList = 2,
        Stranger = 3
    }

    /// <summary>
    /// Index of the right-clicked friend row, or -1. It is cleared when a blacklist row is
    /// right-clicked, and again by ActionDelFriend.
    /// </summary>
    private int SelectedFriendID = -1;

    /// <summary>
    /// Index of the right-clicked blacklist row, or -1. It is cleared when a friend row is
    /// right-clicked, and again by ActionDelFriend.
    /// </summary>
    private int SelectedBlackListID = -1;

    /// <summary>
    /// Index of the right-clicked row in the room player list, or -1.
    /// </summary>
    private int SelectedUserID = -1;

    /// <summary>
    /// Row index highlighted in the room player list, or -1. ShowPlayersList clamps it to the last
    /// row when the list shrinks.
    /// </summary>
    private int SelectedZhezhaoID = -1;

    /// <summary>
    /// Row index highlighted in the friend section, or -1. It is independent of the blacklist
    /// highlight.
    /// </summary>
    private int SelectFriendZheZhao = -1;

    /// <summary>
    /// Row index highlighted in the blacklist section, counted from the first blacklist row, or -1.
    /// </summary>
    private int SelectedBlackZheZhao = -1;

    /// <summary>
    /// Set once by the constructor. It picks the three-tab room layout over the two-tab hall
    /// layout, and Form over SmartForm as the default transport.
    /// </summary>
    private bool IsInRoom;

    /// <summary>
    /// Scroll offset of the friends/blacklist view. ShowUserListRightMenu also subtracts it to
    /// place the context menu.
    /// </summary>
    private Vector2 FriendListScrollView = Vector2.zero;

    /// <summary>
    /// Room-side connection and owner of PrivateDialogBox. Several methods read PrivateDialogBox to
    /// block menus and searches while a private chat is open.
    /// </summary>
    private CommonParent Form;

    /// <summary>
    /// Hall-side SmartFox client. Some send methods create a new one when this is null.
    /// </summary>
    private SmartFox SmartForm;

    /// <summary>
    /// Mouse position captured at the right-click, in scroll-content coordinates. It is shifted
    /// left in place when too far right.
    /// </summary>
    private Vector2 UserListRightMenuPosition = Vector2.zero;

    /// <summary>
    /// Initial position and size of the detail window; GUI.Window's return value is stored back
    /// each pass so a drag persists.
    /// </summary>
    private Rect FriendDetailWindowRect = new Rect(344.5f, 289.5f, 303f, 319f);

    /// <summary>
    /// Rect of the context menu as last drawn. Show uses it to close the menu on any mouse event
    /// outside it.
    /// </summary>
    private Rect CurrentRightMenuRect = default(Rect);

    /// <summary>
    /// Friend section starts expanded, blacklist section collapsed.
    /// </summary>
    private bool IsExpendFriend = true;

    private bool IsExpendBlackList;

    private bool IsShowFriendDetailForm;

    private Vector2 PlayerScrollPosition = Vector2.zero;

    /// <summary>
    /// Current context menu kind; the row loops draw rows as plain labels while this is not None,
    /// so rows cannot be clicked under an open menu.
    /// </summary>
    private UsersRightMenuType ShowUsersRightMenuType;

    /// <summary>
    /// The three tabs are 97 wide and sit edge to edge: 720, 817 (720+97), 914 (817+97).
    /// </summary>
    private Rect TAB_1_POSITION = new Rect(720f, 203f, 97f, 29f);

    private Rect TAB_2_POSITION = new Rect(817f, 203f, 97f, 29f);

    private Rect TAB_3_POSITION = new Rect(914f, 203f, 97f, 29f);

    /// <summary>
    /// Text of the room search box, limited to 12 characters by the TextField call.
    /// </summary>
    private string SearchName = string.Empty;

    /// <summary>
    /// User the menu, detail window, search and all send methods act on. It is set by a
    /// right-click, a search or GetDetialInfo.
    /// </summary>
    private MessageStruct.FriendInfo SelectedFriendInfo;

    /// <summary>
    /// The room form and the SmartFox client are kept as given; either may be null, and Show only
    /// bails out when both are.
    /// </summary>
    public HallRightNavUI(bool isInRoom, CommonParent form, SmartFox smartClient)
    {
        IsInRoom = isInRoom;
        Form = form;
        SmartForm = smartClient;
    }

    /// <summary>
    /// Draws the active tab's content, its switch buttons, then the context menu and the detail
    /// window. The order matters: the outside-click check must run before rows decide whether to be
    /// buttons.
    /// </summary>
    public void Show()
    {
        // Only the case where both connections are null is skipped; a null Form with a SmartFox
        // client still draws, and later reads Form.PrivateDialogBox.
        if (Form == null && SmartForm == null)
        {
            return;
        }
        // Any mouse event (down, up or drag) outside the open menu closes it first. In the same
        // pass the rows are then drawn as clickable buttons again.
        if (ShowUsersRightMenuType != 0 && Event.current.isMouse && !CurrentRightMenuRect.Contains(Event.current.mousePosition))
        {
            CloseRightClickMenu();
        }
        // In a room there are three tabs. The inactive ones are buttons, and the active tab draws
        // its own highlighted image inside its Show method.
        if (IsInRoom)
        {
            // Tab 3's inactive image; in a match room tab 3 is the match ranking instead of the
            // friend list.
            string text = "bt_wdhy1";
            if (GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                text = "match_title";
            }
            switch (GlobalClass.RNavState)
            {
                case RightNavState.ShowPlayerlist:
                    ShowPlayersList();
                    if (GUI.Button(TAB_2_POSITION, string.Empty, "bt_jbpm1"))
                    {
                        // The ranking is fetched when its tab is entered. GetMoneyRank only sends
                        // a request while HallMoneyRank is still empty.
                        GetMoneyRank();
                        GlobalClass.RNavState = RightNavState.Showjiangjuan;
                    }
                    if (GUI.Button(TAB_3_POSITION, string.Empty, text))
                    {
                        GlobalClass.RNavState = RightNavState.Showfriends;
                    }
                    break;
                case RightNavState.Showjiangjuan:
                    ShowMoneyRank();
                    if (GUI.Button(TAB_1_POSITION, string.Empty, "bt_wjlb1"))
                    {
                        GlobalClass.RNavState = RightNavState.ShowPlayerlist;
                    }
                    if (GUI.Button(TAB_3_POSITION, string.Empty, text))
                    {
                        GlobalClass.RNavState = RightNavState.Showfriends;
                    }
                    break;
                case RightNavState.Showfriends:
                    // In a match room the third tab shows RoomMatchRank in place of the friends
                    // list.
                    if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
                    {
                        ShowFriendsList();
                    }
                    else
                    {
                        ShowMatchRank();
                    }
                    if (GUI.Button(TAB_1_POSITION, string.Empty, "bt_wjlb1"))
                    {
                        GlobalClass.RNavState = RightNavState.ShowPlayerlist;
                    }
                    if (GUI.Button(TAB_2_POSITION, string.Empty, "bt_jbpm1"))
                    {
                        GetMoneyRank();
                        GlobalClass.RNavState = RightNavState.Showjiangjuan;
                    }
                    break;
            }
        }
        else if (!GlobalClass.IsCircleBaoMing)
        {
            switch (GlobalClass.RNavState)
            {
                case RightNavState.ShowPlayerlist:
                case RightNavState.Showjiangjuan:
                    ShowMoneyRank();
                    if (GUI.Button(TAB_2_POSITION, string.Empty, "bt_wdhy1"))
                    {
                        GlobalClass.RNavState = RightNavState.Showfriends;
                    }
                    break;
                case RightNavState.Showfriends:
                    ShowFriendsList();
                    if (GUI.Button(TAB_1_POSITION, string.Empty, "bt_jbpm1"))
                    {
                        GetMoneyRank();
                        GlobalClass.RNavState = RightNavState.ShowPlayerlist;
                    }
                    break;
            }
        }
        else
        {
            // While IsCircleBaoMing is set, the other tab is drawn as a label, so the user cannot
            // switch tabs. The friend rows also ignore clicks in this state.
            switch (GlobalClass.RNavState)
            {
                case RightNavState.ShowPlayerlist:
                case RightNavState.Showjiangjuan:
                    ShowMoneyRank();
                    GUI.Label(TAB_2_POSITION, string.Empty, "bt_wdhy1");
                    break;
                case RightNavState.Showfriends:
                    ShowFriendsList();
                    GUI.Label(TAB_1_POSITION, string.Empty, "bt_jbpm1");
                    break;
            }
        }
        // Drawn after the tab content on every pass; each returns or draws nothing when its own
        // flag is off.
        ShowUserListRightMenu();
        ShowFriendDetailWindow();
    }

    /// <summary>
    /// Draws the money ranking from HallMoneyRank: position number, gender icon, nickname (red for
    /// isVip == 1 only), and money with thousands separators. Rows are 25 apart in a 500-high
    /// content area, so the 20 rows requested by GetMoneyRank fit: row 19 starts at 7+19*25 = 482.
    /// </summary>
    private void ShowMoneyRank()
    {
        GUI.Label(new Rect(721f, 253f, 289f, 297f), string.Empty, "bailan");
        // In the hall, the ranking's active tab image goes in the first slot; that rect equals
        // TAB_1_POSITION.
        if (IsInRoom)
        {
            GUI.Label(TAB_2_POSITION, string.Empty, "bt_jbpm2");
        }
        else
        {
            GUI.Label(new Rect(720f, 203f, 97f, 29f), string.Empty, "bt_jbpm2");
        }
        GUI.Label(new Rect(721f, 232f, 289f, 22f), string.Empty, "jbph");
        Common.ScrollBackGround(new Rect(987f, 254f, 23f, 296.5f), AssetsLoader.LoadingRes.images["list_scroll"] as Texture2D);
        PlayerScrollPosition = GUI.BeginScrollView(new Rect(721f, 254f, 286f, 296.5f), PlayerScrollPosition, new Rect(3f, 3f, 268f, 500f));
        for (int i = 0; i < GlobalClass.HallMoneyRank.Count; i++)
        {
            GUI.Label(new Rect(15f, 7 + i * 25, 20f, 20f), (i + 1).ToString(), SetGUIStyle.SetFontStyle(12, new Color(0.5294118f, 0.78431374f, 0.9137255f), FontStyle.Bold));
            GUI.Label(new Rect(165f, 5 + i * 25, 95f, 22f), GlobalClass.HallMoneyRank[i].money.ToString("N0"), SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal, TextAnchor.UpperRight));
            if (GlobalClass.HallMoneyRank[i].bBoy == 1)
            {
                GUI.Label(new Rect(51f, 8 + i * 25, 8f, 12f), string.Empty, "boy");
            }
            else
            {
                GUI.Label(new Rect(51f, 8 + i * 25, 8f, 12f), string.Empty, "girl");
            }
            if (GlobalClass.HallMoneyRank[i].isVip == 1)
            {
                // Nicknames are fixed-size char arrays, so trailing '\0' padding is trimmed before
                // display; the same pattern is used for every nickname below.
                GUI.Label(new Rect(60f, 8 + i * 25, 102f, 25f), new string(GlobalClass.HallMoneyRank[i].userNick).Trim('\0'), SetGUIStyle.SetFontStyle(12, Color.red, FontStyle.Normal));
            }
            else
            {
                GUI.Label(new Rect(60f, 8 + i * 25, 102f, 25f), new string(GlobalClass.HallMoneyRank[i].userNick).Trim('\0'), SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal));
            }
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Draws the match ranking from RoomMatchRank with the same row layout as the money ranking,
    /// showing each entry's WinMoney and nickname but no gender or VIP marks.
    /// </summary>
    private void ShowMatchRank()
    {
        GUI.Label(TAB_3_POSITION, string.Empty, "match_title2");
        GUI.Label(new Rect(721f, 232f, 289f, 318f), string.Empty, "bailan");
        GUI.Label(new Rect(721f, 232f, 289f, 22f), string.Empty, "jbph");
        Common.ScrollBackGround(new Rect(987f, 254f, 23f, 296.5f), AssetsLoader.LoadingRes.images["list_scroll"] as Texture2D);
        PlayerScrollPosition = GUI.BeginScrollView(new Rect(721f, 254f, 286f, 296.5f), PlayerScrollPosition, new Rect(3f, 3f, 268f, 500f));
        for (int i = 0; i < GlobalClass.RoomMatchRank.Count; i++)
        {
            GUI.Label(new Rect(15f, 7 + i * 25, 20f, 20f), (i + 1).ToString(), SetGUIStyle.SetFontStyle(12, new Color(0.5294118f, 0.78431374f, 0.9137255f), FontStyle.Bold));
            Rect position = new Rect(165f, 5 + i * 25, 95f, 22f);
            MessageStruct.MatchRank matchRank = GlobalClass.RoomMatchRank[i];
            GUI.Label(position, matchRank.WinMoney.ToString("N0"), SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal, TextAnchor.UpperRight));
            GUI.Label(new Rect(60f, 8 + i * 25, 102f, 25f), new string(GlobalClass.RoomMatchRank[i].nickName).Trim('\0'), SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal));
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Draws the room player list. Each row is a button that highlights it or, on a right-click,
    /// opens the stranger menu. Under the list is a nickname search box that opens the detail
    /// window for the first matching player.
    /// </summary>
    private void ShowPlayersList()
    {
        GUI.Label(new Rect(721f, 253f, 289f, 297f), string.Empty, "bailan");
        GUI.Label(TAB_1_POSITION, string.Empty, "bt_wjlb2");
        GUI.Label(new Rect(721f, 232f, 289f, 22f), string.Empty, "UserListTitle");
        GUIStyle style = GUI.skin.GetStyle("friend_buttongrid");
        // Returning before BeginScrollView means no EndScrollView is owed; the search box is also
        // not drawn while RoomUsersList is empty.
        if (GlobalClass.RoomUsersList.Count <= 0)
        {
            return;
        }
        // The content height grows by 30 per player beyond 12; for example, 15 other players give
        // 270 + 30*3 = 360, and 12 or fewer keep 270.
        float height = 270 + ((GlobalClass.OtherUsersInRoom.Count == 0 || GlobalClass.OtherUsersInRoom.Count <= 12) ? 0 : (30 * (GlobalClass.OtherUsersInRoom.Count - 12)));
        Common.ScrollBackGround(new Rect(987f, 254f, 23f, 270f), AssetsLoader.CoomonRes.images["playerlist_scroll"] as Texture2D);
        PlayerScrollPosition = GUI.BeginScrollView(new Rect(721f, 254f, 286f, 270f), PlayerScrollPosition, new Rect(721f, 251f, 268f, height), false, true);
        // The highlight is only drawn when more than one other player is listed. An index past the
        // end after players leave is pulled back to the last row.
        if (SelectedZhezhaoID > -1 && GlobalClass.OtherUsersInRoom.Count > 1)
        {
            if ((float)SelectedZhezhaoID > (float)(GlobalClass.OtherUsersInRoom.Count - 1))
            {
                SelectedZhezhaoID = GlobalClass.OtherUsersInRoom.Count - 1;
            }
            GUI.Label(new Rect(722f, 253f + (float)SelectedZhezhaoID * (style.fixedHeight - 2f), 264f, style.fixedHeight - 2f), string.Empty, "friend_rowselectedbg");
        }
        float y = 0f;
        for (int i = 0; i < GlobalClass.OtherUsersInRoom.Count; i++)
        {
            MessageStruct.FriendInfo fi = GlobalClass.OtherUsersInRoom[i];
            UserInfo userInfo = null;
            try
            {
                // Single throws InvalidOperationException on zero or several matches, which is
                // caught here. The row is then drawn without the level and money columns.
                userInfo = GlobalClass.RoomUsersList.Single((UserInfo item) => item.UserID == fi.userId);
            }
            catch (InvalidOperationException)
            {
                userInfo = null;
            }
            // Rows step by fixedHeight - 2. The highlight uses the same step, starting at 253
            // instead of the row's button top of y - 5.
            y = 258f + (style.fixedHeight - 2f) * (float)i;
            if (ShowUsersRightMenuType == UsersRightMenuType.None)
            {
                if (GUI.Button(new Rect(722f, y - 5f, 264f, style.fixedHeight - 2f), string.Empty, style))
                {
                    SelectedZhezhaoID = i;
                    Event current = Event.current;
                    // Any click selects the row. A right-click opens the stranger menu, but only
                    // while no private chat box is open; any other click closes an open menu.
                    if (current.button == 1 && Form.PrivateDialogBox == null)
                    {
                        SelectedFriendInfo = fi;
                        SelectedUserID = i;
                        IsShowFriendDetailForm = false;
                        ShowUsersRightMenuType = UsersRightMenuType.Stranger;
                        UserListRightMenuPosition = current.mousePosition;
                    }
                    else
                    {
                        CloseRightClickMenu();
                    }
                }
            }
            else
            {
                GUI.Label(new Rect(722f, y - 5f, 264f, style.fixedHeight - 2f), string.Empty, style);
            }
            if (fi.isVip > 0)
            {
                // VIP level picks the badge: 1 gives "lanzuan", 2 gives "hongzuan", any other
                // positive value gives "huangguan". The same mapping is used in every list and the
                // detail window.
                string style2 = (fi.isVip != 1) ? ((fi.isVip != 2) ? "huangguan" : "hongzuan") : "lanzuan";
                GUI.Label(new Rect(723f, y + 2f, 16f, 16f), string.Empty, style2);
                GUI.Label(new Rect(753f, y + 2f, 100f, 26f), new string(fi.userNick).Trim('\0'), SetGUIStyle.SetFontStyle(12, Color.red, FontStyle.Normal));
            }
            else
            {
                GUI.Label(new Rect(753f, y + 2f, 100f, 26f), new string(fi.userNick).Trim('\0'), SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal));
            }
            if (fi.bBoy == 1)
            {
                GUI.Label(new Rect(743f, y + 2f, 8f, 12f), string.Empty, "boy");
            }
            else
            {
                GUI.Label(new Rect(743f, y + 2f, 8f, 12f), string.Empty, "girl");
            }
            if (userInfo != null)
            {
                // Level and wallet money come from the matching RoomUsersList entry, not from the
                // FriendInfo row.
                GUI.Label(new Rect(845f, y + 1f, 50f, 25f), Common.GetExperienceLevelHelp(GlobalClass.CurrentRoomInfo.GameID, userInfo.Experience), SetGUIStyle.SetFontStyle(13, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal));
                GUI.Label(new Rect(888f, y, 92f, 25f), string.Empty + userInfo.WalletMoney.ToString("N0"), SetGUIStyle.SetFontStyle(12, new Color(0.19215687f, 0.5294118f, 0.7019608f), FontStyle.Normal, TextAnchor.UpperRight));
            }
        }
        GUI.EndScrollView();
        GUI.Label(new Rect(720f, 525f, 290f, 25f), string.Empty, "seachplayer");
        GUI.SetNextControlName("search");
        // Sets the tint before the text field so the typed name shows in the list's blue.
        GUI.contentColor = new Color(0.19215687f, 0.5294118f, 0.7019608f);
        SearchName = GUI.TextField(new Rect(780f, 527f, 200f, 25f), SearchName, 12);
        // A search runs on the button or on Return while the field named "search" has focus. It is
        // skipped while a private chat box is open.
        if (GUI.Button(new Rect(983f, 525f, 26f, 25f), string.Empty, "bt_serch") || (GUI.GetNameOfFocusedControl() == "search" && Event.current.keyCode == KeyCode.Return))
        {
            if (Form.PrivateDialogBox != null)
            {
                return;
            }
            if (string.IsNullOrEmpty(SearchName))
            {
                // An empty search shows an information box instead of searching.
                MessageBufferStruct item2 = new MessageBufferStruct
                {
                    Msg = "您输入的格式不正确！",
                    MsgType = MsgDialogType.Infomation
                };
                GlobalClass.MsgBox.AddToBuffer(item2);
                return;
            }
            // The search looks in OtherUsersInRoom by trimmed nickname; the first match is shown.
            if (!GlobalClass.OtherUsersInRoom.Exists((MessageStruct.FriendInfo item) => new string(item.userNick).Trim('\0').Equals(SearchName)))
            {
                MessageBufferStruct item3 = new MessageBufferStruct
                {
                    Msg = "未能找到您要查找的玩家！",
                    MsgType = MsgDialogType.Infomation
                };
                GlobalClass.MsgBox.AddToBuffer(item3);
                return;
            }
            // Exists has already confirmed a match, so First cannot throw here.
            SelectedFriendInfo = GlobalClass.OtherUsersInRoom.First((MessageStruct.FriendInfo item) => new string(item.userNick).Trim('\0').Equals(SearchName));
            // Detail is requested only when the cached detail belongs to another user. Clearing
            // the cache first means that, if the player is not in RoomUsersList, the window shows
            // no data rather than the previous user's.
            if (!GlobalClass.LastViewFriendDetail.HasValue || !GlobalClass.LastViewFriendDetail.HasValue || GlobalClass.LastViewFriendDetail.Value.dwUserID != SelectedFriendInfo.userId)
            {
                GlobalClass.LastViewFriendDetail = default(MessageStruct.GetUserInfoResult);
                GetUserDetailInfoRoom();
            }
            IsShowFriendDetailForm = true;
        }
    }

    /// <summary>
    /// Draws only the highlighted image for tab 2.
    /// </summary>
    private void ShowJiangQuan()
    {
        GUI.Label(TAB_2_POSITION, string.Empty, "bt_jq2");
    }

    /// <summary>
    /// Draws the friends and blacklist sections as two collapsible groups in one scroll view. Rows
    /// are counted through i, so the blacklist header sits right under the last friend row, or
    /// under the friend header when that group is collapsed.
    /// </summary>
    private void ShowFriendsList()
    {
        if (IsInRoom)
        {
            GUI.Label(TAB_3_POSITION, string.Empty, "bt_wdhy2");
        }
        else
        {
            GUI.Label(TAB_2_POSITION, string.Empty, "bt_wdhy2");
        }
        GUIStyle style = GUI.skin.GetStyle("friend_buttongrid");
        int i = 0;
        GUI.Label(new Rect(721f, 232f, 289f, 318f), string.Empty, "bailan");
        int num = GlobalClass.MyBlackList.Count + GlobalClass.MyFriendList.Count;
        // The content height grows by 30 per entry beyond 10 across both lists; for example, 6
        // friends and 8 blacklisted give 319 + 30*4 = 439.
        int height = 319 + ((num == 0 || num <= 10) ? 0 : (30 * (num - 10)));
        Common.ScrollBackGround(new Rect(986f, 232f, 23f, 319f), AssetsLoader.LoadingRes.images["friend_scroll"] as Texture2D);
        FriendListScrollView = GUI.BeginScrollView(new Rect(717f, 232f, 289f, 319f), FriendListScrollView, new Rect(719f, 232f, 266f, height), false, true);
        if (!GlobalClass.IsCircleBaoMing)
        {
            if (GUI.Button(new Rect(723.5f, 232f, 262.5f, 22f), string.Empty, "friend_titlebg_gray"))
            {
                IsExpendFriend = !IsExpendFriend;
            }
        }
        else
        {
            GUI.Label(new Rect(723.5f, 232f, 262.5f, 22f), string.Empty, "friend_titlebg_gray");
        }
        // The header shows online over total, where online means status == 1; num2 is reused below
        // for the blacklist count.
        int num2 = GlobalClass.MyFriendList.Count((MessageStruct.FriendInfo item) => item.status == 1);
        IsExpendFriend = GUI.Toggle(new Rect(733f, 236f, 11f, 11f), IsExpendFriend, "   好友[" + num2 + "/" + GlobalClass.MyFriendList.Count + "]", "toggle_arrow");
        if (IsExpendFriend)
        {
            ShowMyFriends(style, ref i);
        }
        // i is the number of friend rows drawn (0 when collapsed), so with 3 friends the blacklist
        // header is at 256 + 3*fixedHeight.
        float top = 256f + style.fixedHeight * (float)i;
        if (!GlobalClass.IsCircleBaoMing)
        {
            if (GUI.Button(new Rect(723.5f, top, 262.5f, 22f), string.Empty, "friend_titlebg_gray"))
            {
                IsExpendBlackList = !IsExpendBlackList;
            }
        }
        else
        {
            GUI.Label(new Rect(723.5f, top, 262.5f, 22f), string.Empty, "friend_titlebg_gray");
        }
        num2 = GlobalClass.MyBlackList.Count((MessageStruct.FriendInfo item) => item.status == 1);
        IsExpendBlackList = GUI.Toggle(new Rect(733f, top + 4f, 11f, 11f), IsExpendBlackList, "   黑名单[" + num2 + "/" + GlobalClass.MyBlackList.Count + "]", "toggle_arrow");
        // The blacklist rows start 22 below their header.
        top += 22f;
        if (IsExpendBlackList)
        {
            ShowMyBlackList(top, style);
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Draws one row per MyFriendList entry, advancing the caller's i by one per row; the style
    /// parameter is the row button style. Online friends show their current game, or the hall text
    /// when GameID is 0 or less.
    /// </summary>
    private void ShowMyFriends(GUIStyle none, ref int i)
    {
        float top = 0f;
        if (SelectFriendZheZhao >= 0)
        {
            // The highlight sits at 255 + index*fixedHeight, two above each row's 257 +
            // index*fixedHeight text top.
            GUI.Label(new Rect(723.5f, 255f + (float)SelectFriendZheZhao * none.fixedHeight, 262.5f, none.fixedHeight), string.Empty, "friend_rowselectedbg");
        }
        int num = 0;
        foreach (MessageStruct.FriendInfo fi in GlobalClass.MyFriendList)
        {
            top = 257f + none.fixedHeight * (float)i;
            if (!GlobalClass.IsCircleBaoMing && ShowUsersRightMenuType == UsersRightMenuType.None)
            {
                if (GUI.Button(new Rect(723.5f, top - 2f, 262.5f, none.fixedHeight), string.Empty, none))
                {
                    Event current = Event.current;
                    SelectFriendZheZhao = num;
                    // A right-click opens the friend menu and marks this friend as the selection.
                    // It also drops any blacklist selection and hides the detail window.
                    if (current.button == 1 && Form.PrivateDialogBox == null)
                    {
                        IsShowFriendDetailForm = false;
                        SelectedFriendID = num;
                        if (SelectedBlackListID > -1)
                        {
                            SelectedBlackListID = -1;
                        }
                        SelectedFriendInfo = fi;
                        ShowUsersRightMenuType = UsersRightMenuType.Friend;
                        UserListRightMenuPosition = current.mousePosition;
                    }
                    else
                    {
                        CloseRightClickMenu();
                    }
                }
            }
            else
            {
                GUI.Label(new Rect(723.5f, top - 2f, 262.5f, none.fixedHeight), string.Empty, none);
            }
            if (fi.isVip > 0)
            {
                string style = (fi.isVip != 1) ? ((fi.isVip != 2) ? "huangguan" : "hongzuan") : "lanzuan";
                GUI.Label(new Rect(733f, top + 6f, 16f, 16f), string.Empty, style);
            }
            if (fi.bBoy == 1)
            {
                GUI.Label(new Rect(761f, top + 6f, 8f, 12f), string.Empty, "boy");
            }
            else
            {
                GUI.Label(new Rect(761f, top + 6f, 8f, 12f), string.Empty, "girl");
            }
            if (fi.status == 1)
            {
                if (fi.isVip > 0)
                {
                    GUI.contentColor = Color.red;
                    GUI.Label(new Rect(773f, top, 100f, 25f), new string(fi.userNick).Trim('\0'));
                }
                else
                {
                    GUI.contentColor = Color.black;
                    GUI.Label(new Rect(773f, top, 100f, 25f), new string(fi.userNick).Trim('\0'));
                }
                GUI.contentColor = new Color(0.22f, 0.5f, 0.87f, 1f);
                if (fi.GameID <= 0)
                {
                    GUI.Label(new Rect(885f, top, 100f, 25f), "游戏大厅(闲逛)");
                }
                else
                {
                    try
                    {
                        // The game name is matched by comparing GameInfo.ID with GameID as a
                        // string. When there is no single match, the exception is logged and no
                        // location label is drawn.
                        string text2 = GlobalClass.AllGamesInfo.Single((GameInfo item) => item.ID == fi.GameID.ToString()).Name;
                        GUI.Label(new Rect(885f, top, 100f, 25f), text2);
                    }
                    catch (InvalidOperationException ex)
                    {
                        Common.Log(ex.Message);
                    }
                }
            }
            else
            {
                GUI.contentColor = Color.gray;
                GUI.Label(new Rect(773f, top, 100f, 25f), new string(fi.userNick).Trim('\0'));
                GUI.contentColor = Color.black;
            }
            i++;
            num++;
        }
    }

    /// <summary>
    /// Draws blacklist rows below the given top with the same click handling as friends, opening
    /// the blacklist menu. Only online state and nickname are shown; no game location is given.
    /// </summary>
    private void ShowMyBlackList(float top, GUIStyle none)
    {
        if (SelectedBlackZheZhao >= 0)
        {
            // The highlight index counts from the first blacklist row, so it is offset from top,
            // not from the friend list.
            GUI.Label(new Rect(723.5f, top + 1f + (float)SelectedBlackZheZhao * none.fixedHeight, 262.5f, none.fixedHeight), string.Empty, "friend_rowselectedbg");
        }
        float top2 = top;
        int num = 0;
        int num2 = 0;
        foreach (MessageStruct.FriendInfo myBlack in GlobalClass.MyBlackList)
        {
            top2 = top + 2f + none.fixedHeight * (float)num2;
            if (!GlobalClass.IsCircleBaoMing && ShowUsersRightMenuType == UsersRightMenuType.None)
            {
                if (GUI.Button(new Rect(723.5f, top2 - 1f, 262.5f, none.fixedHeight), string.Empty, none))
                {
                    Event current = Event.current;
                    SelectedBlackZheZhao = num;
                    if (current.button == 1 && Form.PrivateDialogBox == null)
                    {
                        IsShowFriendDetailForm = false;
                        SelectedBlackListID = num;
                        if (SelectedFriendID > -1)
                        {
                            SelectedFriendID = -1;
                        }
                        SelectedFriendInfo = myBlack;
                        ShowUsersRightMenuType = UsersRightMenuType.BlackList;
                        UserListRightMenuPosition = current.mousePosition;
                    }
                    else
                    {
                        CloseRightClickMenu();
                    }
                }
            }
            else
            {
                GUI.Label(new Rect(723.5f, top2 - 1f, 262.5f, none.fixedHeight), string.Empty, none);
            }
            if (myBlack.isVip > 0)
            {
                string style = (myBlack.isVip != 1) ? ((myBlack.isVip != 2) ? "huangguan" : "hongzuan") : "lanzuan";
                GUI.Label(new Rect(733f, top2 + 6f, 16f, 16f), string.Empty, style);
            }
            if (myBlack.bBoy == 1)
            {
                GUI.Label(new Rect(761f, top2 + 6f, 8f, 12f), string.Empty, "boy");
            }
            else
            {
                GUI.Label(new Rect(761f, top2 + 6f, 8f, 12f), string.Empty, "girl");
            }
            if (myBlack.status == 1)
            {
                if (myBlack.isVip > 0)
                {
                    GUI.contentColor = Color.red;
                    GUI.Label(new Rect(773f, top2, 100f, 25f), new string(myBlack.userNick).Trim('\0'));
                    GUI.contentColor = Color.black;
                }
                else
                {
                    GUI.contentColor = Color.black;
                    GUI.Label(new Rect(773f, top2, 100f, 25f), new string(myBlack.userNick).Trim('\0'));
                }
            }
            else
            {
                GUI.contentColor = Color.gray;
                GUI.Label(new Rect(773f, top2, 100f, 25f), new string(myBlack.userNick).Trim('\0'));
                GUI.contentColor = Color.black;
            }
            num2++;
            num++;
        }
    }

    /// <summary>
    /// Draws the context menu as GUI window 5 at the right-click position, kept between 265 and 407
    /// vertically. Buttons copy the nickname, show details, talk, delete, add, and blacklist or
    /// unblacklist. Which of these are live depends on menu kind, online state, list membership and
    /// whether the target is the current player.
    /// </summary>
    private void ShowUserListRightMenu()
    {
        if (ShowUsersRightMenuType == UsersRightMenuType.None)
        {
            return;
        }
        // Friend and stranger menus are 122x125 with five slots; the blacklist menu is 122x82, and
        // its remove button moves up to y 51.
        Vector2 vector = new Vector2(122f, 125f);
        Rect addToBlackListRect = new Rect(32f, 96f, 84f, 23f);
        string text = "friend_FriendMenu_delBG";
        string addOrDelBlacklistStyleName = "friend_FM_ToBlackList_btn";
        // Membership is decided by Contains with the type's default equality on the whole
        // FriendInfo value, not by comparing userId alone.
        bool isMyBlack = GlobalClass.MyBlackList.Contains(SelectedFriendInfo);
        bool isMyFriend = GlobalClass.MyFriendList.Contains(SelectedFriendInfo);
        switch (ShowUsersRightMenuType)
        {
            case UsersRightMenuType.BlackList:
                vector = new Vector2(122f, 82f);
                addToBlackListRect = new Rect(32f, 51f, 84f, 23f);
                text = "friend_BlackListMenuBG";
                addOrDelBlacklistStyleName = "friend_BLM_Delete_btn";
                break;
            case UsersRightMenuType.Stranger:
                text = "friend_FriendMenuBG";
                break;
        }
        // Near the right edge the menu is moved 100 left, so a click at x 950 opens it at 850.
        // This check runs every pass on the stored position.
        if (UserListRightMenuPosition.x > 924f)
        {
            UserListRightMenuPosition.x -= 100f;
        }
        // The stored mouse position is in scroll-content space, so the list's scroll offset is
        // subtracted. In the Showjiangjuan state neither branch runs and the previous rect is
        // kept.
        if (GlobalClass.RNavState == RightNavState.Showfriends)
        {
            CurrentRightMenuRect = new Rect(UserListRightMenuPosition.x, UserListRightMenuPosition.y - FriendListScrollView.y, vector.x, vector.y);
        }
        else if (GlobalClass.RNavState == RightNavState.ShowPlayerlist)
        {
            CurrentRightMenuRect = new Rect(UserListRightMenuPosition.x, UserListRightMenuPosition.y - PlayerScrollPosition.y, vector.x, vector.y);
        }
        // Clamped vertically; for example, a computed y of 520 becomes 407 and 200 becomes 265.
        if (CurrentRightMenuRect.y < 265f)
        {
            CurrentRightMenuRect.y = 265f;
        }
        if (CurrentRightMenuRect.y > 407f)
        {
            CurrentRightMenuRect.y = 407f;
        }
        GUI.Window(5, CurrentRightMenuRect, delegate
        {
            if (GUI.Button(new Rect(32f, 5f, 84f, 21f), string.Empty, "friend_CopyNickName_btn"))
            {
                Clipboard.SetText(new string(SelectedFriendInfo.userNick).Trim('\0').Trim(), "UnicodeText");
                CloseRightClickMenu();
            }
            if (GUI.Button(new Rect(32f, 28f, 84f, 21f), string.Empty, "friend_AboutIt_btn"))
            {
                // Detail is only fetched when the cached entry is for another user. Room-list
                // targets are filled from local room data; friends are requested from the server.
                if (!GlobalClass.LastViewFriendDetail.HasValue || GlobalClass.LastViewFriendDetail.Value.dwUserID != SelectedFriendInfo.userId)
                {
                    if (GlobalClass.RNavState == RightNavState.ShowPlayerlist)
                    {
                        GetUserDetailInfoRoom();
                    }
                    else
                    {
                        GetUserDetailInfo();
                    }
                }
                IsShowFriendDetailForm = true;
                CloseRightClickMenu();
            }
            // Talk is live only for an online friend. On the blacklist menu this slot is not drawn
            // at all, because the remove button occupies it.
            if (SelectedFriendInfo.status == 1 && isMyFriend)
            {
                if (GUI.Button(new Rect(32f, 50f, 84f, 21f), string.Empty, "friend_FM_Talk_btn"))
                {
                    if (!GlobalClass.LastViewFriendDetail.HasValue || !GlobalClass.LastViewFriendDetail.HasValue || GlobalClass.LastViewFriendDetail.Value.dwUserID != SelectedFriendInfo.userId)
                    {
                        if (GlobalClass.RNavState == RightNavState.ShowPlayerlist)
                        {
                            GetUserDetailInfoRoom();
                        }
                        else
                        {
                            GetUserDetailInfo();
                        }
                    }
                    // A chat box is only created when none is open. Its callback either refuses
                    // (VIP) or queues the blacklist confirmation for the same user.
                    if (Form.PrivateDialogBox == null)
                    {
                        if (SelectedFriendInfo.isVip > 0)
                        {
                            Form.PrivateDialogBox = new TalkBoxToFriend(SelectedFriendInfo, Form, delegate
                            {
                                VipCantAddToBlackList();
                            });
                        }
                        else
                        {
                            Form.PrivateDialogBox = new TalkBoxToFriend(SelectedFriendInfo, Form, delegate
                            {
                                ActionAddToBlackList();
                            });
                        }
                    }
                    CloseRightClickMenu();
                }
            }
            else if (ShowUsersRightMenuType != UsersRightMenuType.BlackList)
            {
                GUI.Label(new Rect(32f, 50f, 84f, 21f), string.Empty, "friend_ml_grey");
            }
            // Delete exists only on the friend menu and asks for confirmation first; the deletion
            // is sent by ActionDelFriend when OK is pressed.
            if (ShowUsersRightMenuType == UsersRightMenuType.Friend && GUI.Button(new Rect(32f, 75f, 84f, 21f), string.Empty, "friend_FM_Del_btn"))
            {
                // The callback uses the user id taken when the dialog is queued.
                int delUserId = SelectedFriendInfo.userId;
                MessageBufferStruct item2 = new MessageBufferStruct
                {
                    Msg = "您确定要删除【" + new string(SelectedFriendInfo.userNick).Trim('\0') + "】这个好友吗？\r\n注意：删除后无法再恢复！",
                    MsgOKCallback = delegate
                    {
                        ActionDelFriend(delUserId);
                    },
                    MsgType = MsgDialogType.Question
                };
                GlobalClass.MsgBox.AddToBuffer(item2);
                CloseRightClickMenu();
            }
            // The add button appears only on the stranger menu. It is disabled for the current
            // player and for anyone already a friend or blacklisted.
            if (ShowUsersRightMenuType != UsersRightMenuType.Friend && ShowUsersRightMenuType != UsersRightMenuType.BlackList)
            {
                if (GlobalClass.CurrentPlayer.UserID != SelectedFriendInfo.userId && !isMyFriend && !isMyBlack)
                {
                    if (GUI.Button(new Rect(32f, 75f, 84f, 21f), string.Empty, "friend_FM_Add_btn"))
                    {
                        SendAddUser();
                        CloseRightClickMenu();
                    }
                }
                else
                {
                    GUI.Label(new Rect(32f, 75f, 84f, 21f), string.Empty, "add_Tofriend_gray");
                }
            }
            // The blacklist slot is disabled for the current player and for a stranger already on
            // the blacklist. On the blacklist menu it removes the entry immediately, without
            // confirmation, through the same delete message used for friends.
            if ((ShowUsersRightMenuType != UsersRightMenuType.Stranger || !isMyBlack) && GlobalClass.CurrentPlayer.UserID != SelectedFriendInfo.userId)
            {
                if (GUI.Button(addToBlackListRect, string.Empty, addOrDelBlacklistStyleName))
                {
                    if (ShowUsersRightMenuType == UsersRightMenuType.BlackList)
                    {
                        ActionDelFriend(SelectedFriendInfo.userId);
                    }
                    else if (SelectedFriendInfo.isVip > 0)
                    {
                        VipCantAddToBlackList();
                    }
                    else
                    {
                        ActionAddToBlackList();
                    }
                    CloseRightClickMenu();
                }
            }
            else
            {
                GUI.Label(addToBlackListRect, string.Empty, "add_tobacklist_gray");
            }
        }, string.Empty, text);
    }

    /// <summary>
    /// The confirmation's OK callback uses the user id taken when the dialog is queued.
    /// </summary>
    private void ActionAddToBlackList()
    {
        // Queues a confirmation; nothing is sent until the user presses OK.
        int userId = SelectedFriendInfo.userId;
        MessageBufferStruct item = new MessageBufferStruct
        {
            Msg = "您确定要将好友【" + new string(SelectedFriendInfo.userNick).Trim('\0') + "】放入黑名单吗？",
            MsgType = MsgDialogType.Question,
            ZheZhao = 2,
            MsgOKCallback = delegate
            {
                SendActionAddToBlackList(userId);
            }
        };
        GlobalClass.MsgBox.AddToBuffer(item);
    }

    /// <summary>
    /// Shows an information box saying the selected VIP player cannot be blacklisted; nothing is
    /// sent.
    /// </summary>
    private void VipCantAddToBlackList()
    {
        MessageBufferStruct item = new MessageBufferStruct
        {
            Msg = "玩家【" + new string(SelectedFriendInfo.userNick).Trim('\0') + "】是尊贵的VIP会员，无法将其加入黑名单",
            MsgType = MsgDialogType.Infomation,
            ZheZhao = 2
        };
        GlobalClass.MsgBox.AddToBuffer(item);
    }

    /// <summary>
    /// Resetting the kind makes rows clickable again on the next pass and stops the window from
    /// drawing. The position and rect are zeroed too.
    /// </summary>
    private void CloseRightClickMenu()
    {
        ShowUsersRightMenuType = UsersRightMenuType.None;
        UserListRightMenuPosition = Vector2.zero;
        CurrentRightMenuRect = default(Rect);
    }

    /// <summary>
    /// Draws the detail window (GUI window 11) while IsShowFriendDetailForm is set. Any open
    /// private chat box clears the flag on every pass, so opening a chat closes the window.
    /// </summary>
    private void ShowFriendDetailWindow()
    {
        if (Form.PrivateDialogBox != null)
        {
            CloseFDWindow();
        }
        else if (IsShowFriendDetailForm)
        {
            UICommon.WindowAbs(ref FriendDetailWindowRect);
            // Until the cached detail matches the selected user, only the close button is drawn,
            // and the window cannot be dragged because DragWindow is not reached.
            FriendDetailWindowRect = GUI.Window(11, FriendDetailWindowRect, delegate
            {
                if (GUI.Button(new Rect(280f, 8f, 16f, 16f), string.Empty, "bt_close"))
                {
                    CloseFDWindow();
                }
                else if (GlobalClass.LastViewFriendDetail.HasValue && GlobalClass.LastViewFriendDetail.Value.dwUserID == SelectedFriendInfo.userId)
                {
                    MessageStruct.GetUserInfoResult value = GlobalClass.LastViewFriendDetail.Value;
                    bool flag = GlobalClass.MyFriendList.Contains(SelectedFriendInfo);
                    bool flag2 = GlobalClass.MyBlackList.Contains(SelectedFriendInfo);
                    ShowFriendDetailInWindow(value);
                    // The add, blacklist and talk buttons are all hidden for the current player.
                    // Each button that acts also closes the window.
                    if (GlobalClass.CurrentPlayer.UserID != SelectedFriendInfo.userId)
                    {
                        if (!flag && !flag2)
                        {
                            if (GUI.Button(new Rect(54f, 290f, 81f, 20f), string.Empty, "btn_AddToFriend"))
                            {
                                SendAddUser();
                                CloseFDWindow();
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(54f, 290f, 81f, 20f), string.Empty, "btn_AddToFriend_grey");
                        }
                    }
                    if (SelectedFriendInfo.userId != GlobalClass.CurrentPlayer.UserID)
                    {
                        if (!flag2)
                        {
                            if (GUI.Button(new Rect(140f, 290f, 93f, 20f), string.Empty, "btn_ToBlackList"))
                            {
                                if (SelectedFriendInfo.isVip > 0)
                                {
                                    VipCantAddToBlackList();
                                }
                                else
                                {
                                    ActionAddToBlackList();
                                }
                                CloseFDWindow();
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(140f, 290f, 93f, 20f), string.Empty, "btn_ToBlackList_grey");
                        }
                    }
                    if (SelectedFriendInfo.userId != GlobalClass.CurrentPlayer.UserID)
                    {
                        if (SelectedFriendInfo.status == 1 && flag)
                        {
                            if (GUI.Button(new Rect(238f, 290f, 56f, 20f), string.Empty, "btn_Talk"))
                            {
                                if (Form.PrivateDialogBox == null)
                                {
                                    if (SelectedFriendInfo.isVip > 0)
                                    {
                                        Form.PrivateDialogBox = new TalkBoxToFriend(SelectedFriendInfo, Form, delegate
                                        {
                                            VipCantAddToBlackList();
                                        });
                                    }
                                    else
                                    {
                                        Form.PrivateDialogBox = new TalkBoxToFriend(SelectedFriendInfo, Form, delegate
                                        {
                                            ActionAddToBlackList();
                                        });
                                    }
                                }
                                CloseFDWindow();
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(238f, 290f, 56f, 20f), string.Empty, "btn_Talk_grey");
                        }
                    }
                    GUI.DragWindow();
                }
            }, string.Empty, "friend_AboutBoxBG");
        }
    }

    private void CloseFDWindow()
    {
        IsShowFriendDetailForm = false;
    }

    /// <summary>
    /// Fills the detail window. Nickname, gender, VIP badge, online state and game come from
    /// SelectedFriendInfo; age, city, email, money, experience and match counts come from gamefi. A
    /// result built by GetUserDetailInfoRoom leaves city and email unset; new string of a null
    /// array is empty, so city is blank and email shows "--".
    /// </summary>
    private void ShowFriendDetailInWindow(MessageStruct.GetUserInfoResult gamefi)
    {
        MessageStruct.FriendInfo friendInfo = SelectedFriendInfo;
        GUI.contentColor = Color.white;
        GUI.Label(new Rect(15f, 36f, 80f, 100f), GlobalClass.LastFriendLogo);
        if (friendInfo.isVip > 0)
        {
            string style = (friendInfo.isVip != 1) ? ((friendInfo.isVip != 2) ? "huangguan" : "hongzuan") : "lanzuan";
            GUI.Label(new Rect(100f, 36f, 16f, 16f), string.Empty, style);
            GUI.Label(new Rect(118f, 32f, 100f, 25f), new string(friendInfo.userNick).Trim('\0'), SetGUIStyle.SetFontStyle(14, Color.red, FontStyle.Bold));
            GUI.contentColor = Color.black;
        }
        else
        {
            GUI.contentColor = Color.black;
            GUI.Label(new Rect(118f, 32f, 100f, 25f), new string(friendInfo.userNick).Trim('\0'), SetGUIStyle.SetFontStyle(14, Color.black, FontStyle.Bold));
        }
        GUI.Label(new Rect(152f, 57f, 20f, 25f), (friendInfo.bBoy != 1) ? "女" : "男");
        GUI.Label(new Rect(217f, 57f, 20f, 25f), gamefi.age.ToString());
        GUI.Label(new Rect(152f, 85f, 150f, 25f), new string(gamefi.city).Trim('\0').Trim());
        string text = new string(gamefi.email).Trim('\0');
        GUI.Label(new Rect(152f, 113f, 148f, 50f), string.IsNullOrEmpty(text) ? "--" : text);
        if (friendInfo.status == 1)
        {
            GUI.contentColor = new Color(0.2f, 0.49f, 0.86f);
            if (friendInfo.GameID > 0)
            {
                string text2 = string.Empty;
                try
                {
                    text2 = GlobalClass.AllGamesInfo.Single((GameInfo item) => item.ID == friendInfo.GameID.ToString()).Name;
                }
                catch (InvalidOperationException ex)
                {
                    Common.Log(ex.Message);
                }
                GUI.Label(new Rect(155f, 165f, 100f, 25f), text2);
            }
            else
            {
                GUI.Label(new Rect(155f, 165f, 100f, 25f), "游戏大厅(闲逛)");
            }
            GUI.contentColor = Color.black;
        }
        else
        {
            GUI.contentColor = Color.black;
            GUI.Label(new Rect(155f, 165f, 100f, 25f), "--");
        }
        if (friendInfo.bBoy == 1)
        {
            GUI.Label(new Rect(26f, 177f, 36f, 36f), string.Empty, "table_boy");
        }
        else
        {
            GUI.Label(new Rect(26f, 177f, 36f, 36f), string.Empty, "table_girl");
        }
        GUI.Label(new Rect(125f, 187f, 150f, 25f), gamefi.dwMoney.ToString("N0"));
        int num = 0;
        int num2 = 0;
        // Level and progress are only shown when the user is in a game; num2 is filled by the
        // helper and shown after the experience.
        if (friendInfo.GameID > 0)
        {
            GUI.Label(new Rect(125f, 209f, 150f, 25f), Common.GetExperienceLevelHelp(friendInfo.GameID, gamefi.experience, ref num, ref num2));
            GUI.Label(new Rect(155f, 209f, 150f, 25f), "(" + gamefi.experience + "/" + num2 + ")");
        }
        else
        {
            GUI.contentColor = Color.black;
            GUI.Label(new Rect(125f, 209f, 150f, 25f), "--");
        }
        GUI.Label(new Rect(140f, 232f, 100f, 25f), gamefi.uWinCount.ToString());
        GUI.Label(new Rect(187f, 232f, 100f, 25f), gamefi.uMidCount.ToString());
        GUI.Label(new Rect(236f, 232f, 100f, 25f), gamefi.uLostCount.ToString());
        // The win rate is wins over wins, draws and losses, truncated; for example, 7, 2 and 1
        // give 7/10*100 = 70%. A zero total shows 0% instead of dividing by zero, and the cut
        // count is not part of the total.
        int num3 = gamefi.uWinCount + gamefi.uMidCount + gamefi.uLostCount;
        int num4 = 0;
        num4 = ((num3 != 0) ? ((int)((float)gamefi.uWinCount / (float)num3 * 100f)) : 0);
        GUI.Label(new Rect(150f, 253f, 50f, 25f), num4.ToString() + "%");
        GUI.Label(new Rect(213f, 253f, 100f, 25f), gamefi.uCutCount.ToString());
    }

    /// <summary>
    /// Requests the top 20 of the money ranking only while HallMoneyRank is empty, so the list is
    /// fetched once and then reused. The request goes through Form in a room and through SmartForm
    /// in the hall.
    /// </summary>
    private void GetMoneyRank()
    {
        if (GlobalClass.HallMoneyRank.Count <= 0)
        {
            MessageStruct.TopList msg = default(MessageStruct.TopList);
            msg.topnum = 20;
            if (IsInRoom)
            {
                Form.SendData(msg, 200, 202);
            }
            else
            {
                SmartForm.SendData(msg, 200, 202);
            }
        }
    }

    /// <summary>
    /// Sends the delete message (200, 402) for the given id. It serves both friend deletion and
    /// blacklist removal. Both row selections are cleared first.
    /// </summary>
    private void ActionDelFriend(int userID)
    {
        MessageStruct.DelFriend msg = default(MessageStruct.DelFriend);
        SelectedFriendID = -1;
        SelectedBlackListID = -1;
        msg.friendid = userID;
        // Prefers a connected SmartFox client, creating an instance when none is held. If that
        // client is not connected, it falls back to Form.
        if (SmartForm == null)
        {
            SmartForm = new SmartFox();
        }
        if (SmartForm.IsConnected)
        {
            SmartForm.SendData(msg, 200, 402);
        }
        else
        {
            Form.SendData(msg, 200, 402);
        }
    }

    /// <summary>
    /// Sends the add-to-blacklist message (200, 403) for SelectedFriendInfo's userId, using the
    /// same transport choice as ActionDelFriend.
    /// </summary>
    private void SendActionAddToBlackList(int friendID)
    {
        MessageStruct.AddToBlackList msg = default(MessageStruct.AddToBlackList);
        msg.friendid = SelectedFriendInfo.userId;
        if (SmartForm == null)
        {
            SmartForm = new SmartFox();
        }
        if (SmartForm.IsConnected)
        {
            SmartForm.SendData(msg, 200, 403);
        }
        else
        {
            Form.SendData(msg, 200, 403);
        }
    }

    /// <summary>
    /// Sends the add-friend message (200, 401) for the selected user. It always goes through
    /// SmartForm, with no connection check and no Form fallback.
    /// </summary>
    private void SendAddUser()
    {
        MessageStruct.AddFriend msg = default(MessageStruct.AddFriend);
        msg.friendid = SelectedFriendInfo.userId;
        if (SmartForm == null)
        {
            SmartForm = new SmartFox();
        }
        SmartForm.SendData(msg, 200, 401);
    }

    /// <summary>
    /// Clears the cached detail, so the window shows no data, and requests the selected user's
    /// detail (200, 412) from the server.
    /// </summary>
    private void GetUserDetailInfo()
    {
        GlobalClass.LastViewFriendDetail = default(MessageStruct.GetUserInfoResult);
        MessageStruct.GetUserInfo msg = default(MessageStruct.GetUserInfo);
        msg.userid = SelectedFriendInfo.userId;
        if (IsInRoom)
        {
            Form.SendData(msg, 200, 412);
        }
        else
        {
            SmartForm.SendData(msg, 200, 412);
        }
    }

    /// <summary>
    /// Builds a detail result at once from the user's RoomUsersList entry and caches it, so the
    /// window can draw immediately, then sends a 420 request for that user. If the user is not in
    /// the room list, nothing is cached or sent.
    /// </summary>
    private void GetUserDetailInfoRoom()
    {
        MessageStruct.GetUserInfoResult value = default(MessageStruct.GetUserInfoResult);
        UserInfo userInfo = GlobalClass.RoomUsersList.Find((UserInfo item) => item.UserID == SelectedFriendInfo.userId);
        if (userInfo != null)
        {
            value.bBoy = (byte)(userInfo.Sex ? 1 : 0);
            value.dwMoney = userInfo.WalletMoney;
            value.dwUserID = userInfo.UserID;
            value.experience = userInfo.Experience;
            value.nickName = userInfo.NickName.ToCharArray();
            value.szName = userInfo.Account.ToCharArray();
            value.uCutCount = userInfo.EscapeCount;
            value.uWinCount = userInfo.WinCount;
            value.uLostCount = userInfo.LoseCount;
            value.uMidCount = userInfo.MidCount;
            GlobalClass.LastViewFriendDetail = value;
            MessageStruct.GetUserInfo msg = default(MessageStruct.GetUserInfo);
            msg.userid = userInfo.UserID;
            if (IsInRoom)
            {
                Form.SendData(msg, 200, 420);
            }
            else
            {
                SmartForm.SendData(msg, 200, 420);
            }
        }
    }

    private void ScrollBg()
    {
        // Draws the scroll-track background at a fixed rect 348 high.
        Common.ScrollBackGround(new Rect(991f, 255f, 23f, 348f), AssetsLoader.LoadingRes.images["list_scroll"] as Texture2D);
    }

    /// <summary>
    /// This opens the detail window for a room player by nickname. It follows the same rule as the
    /// search: the first match in OtherUsersInRoom is shown.
    /// </summary>
    public void GetDetialInfo(string nickname)
    {
        // First throws InvalidOperationException when no room player has this nickname; nothing
        // here catches it.
        SelectedFriendInfo = GlobalClass.OtherUsersInRoom.First((MessageStruct.FriendInfo item) => new string(item.userNick).Trim('\0').Equals(nickname));
        // As with the search, cached detail is reused when it already belongs to this user;
        // otherwise it is rebuilt from room data.
        if (!GlobalClass.LastViewFriendDetail.HasValue || !GlobalClass.LastViewFriendDetail.HasValue || GlobalClass.LastViewFriendDetail.Value.dwUserID != SelectedFriendInfo.userId)
        {
            GetUserDetailInfoRoom();
        }
        IsShowFriendDetailForm = true;
    }
}
