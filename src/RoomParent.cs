using System.Collections;
using System.Collections.Generic;
using SmartFoxClientAPI.Data;
using UnityEngine;

/// <summary>
/// 房间场景的基类（DoudizhuRoom、YBMJRoom、HuaTuRoom、YbhsRoom、JlhsRoom、MagicJokerRoom）。
/// A room scene is entered from the hall once the room server accepted the login (see Hall.RoomLoginResult): it asks
/// the room for its data (300/31), keeps the desk list the server sends (RoomDeskInfo 300/11, then UpdateDeskData /
/// UpdateSigleDesk in CommonParent), draws the desks (ShowDesktopsList, overridden per game), sends the player's
/// join request (Joindesk, 300/30; quick join; a password desk asks for its password first) and, once the derived
/// room's JoinDeskResult accepted the seat, hides the room page (flag = false) and draws its loading screen
/// (ShowLoading) until the game's resources are loaded and it goes to "MJ_Loading".
/// </summary>
public class RoomParent : CommonParent
{
    #region 场景资源（场景里设置）
    /// <summary>The room's desk skin: styles empty_3p, waiting_3p, playing, emptyDesk, waiting... by name.</summary>
    public GUISkin GameSkin;
    #endregion

    /// <summary>The right-hand panel (players in the room, friends, details).</summary>
    protected HallRightNavUI hrnav;
    /// <summary>The room chat window (room chat and the speaker window).</summary>
    protected RoomChatWindow ChatWindow;
    /// <summary>The logo, the menu (its settings window) and the screenshot button at the top of the room page.</summary>
    private readonly ToolBar toolBar = new ToolBar();

    /// <summary>The 1-based number of the desk being drawn (the last one drawn after ShowDesktopsList).</summary>
    protected int DeskNum;
    /// <summary>Scroll position of the desk list.</summary>
    protected Vector2 deskScrollPosition = Vector2.zero;
    /// <summary>True from a join request until the room's JoinDeskResult refuses it: the sit buttons are hidden.</summary>
    protected bool IsJoinDeskIng = false;
    /// <summary>The SmartFox rooms of the room server's zone (OnRoomList). A zone of a single room has no desks to list.</summary>
    protected List<Room> AllRoomList = new List<Room>();
    /// <summary>True while the room page shows; false once a join succeeded and the game's resources load.</summary>
    protected bool flag = true;
    /// <summary>True until the room's desk list arrived (a "getting desks" line shows instead).</summary>
    protected bool flg = true;
    /// <summary>True while the password window of a password desk is open.</summary>
    protected bool BPaswindow = false;

    /// <summary>The desk the password window is for (-1: the desk last drawn, taken when the window opens).</summary>
    private int passwordDeskId = -1;
    private string passwordText = string.Empty;

    public virtual void Awake()
    {
        GlobalClass.CurrentHallState = CurrentState.DeskSelect;
        hrnav = new HallRightNavUI(true, this, new SmartFox());
        ChatWindow = new RoomChatWindow(this);
        Common.Log("房间 " + GlobalClass.CurrentRoomInfo.RoomName + "：请求房间数据");
        // The room data (user list, desk list) is asked for once per visit of the room.
        if (!GlobalClass.IsRequestDeskData)
        {
            GlobalClass.IsRequestDeskData = true;
            SendData(300, 31);
        }
    }

    public virtual void Update()
    {
        // The loading picture steps through its eight frames (loading_00..loading_07).
        index = (int)(Time.time / changeInterval) % 8;
    }

    /// <summary>
    /// Pumps the room connection's events (base) and the hall connection's, as the game scenes (GameParent) and the hall
    /// do: what the hall server sends (invitations, big speaker lines, announcements, friends) reaches the room too.
    /// </summary>
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        new SmartFox().ProcessEventQueue();
    }

    public virtual void OnGUI()
    {
        if (flag)
        {
            ShowRoom();
        }
        ShowLoading();
        GlobalClass.MsgBox.Show();
    }

    /// <summary>The room page: the links and the player's info, the room, the buttons, the desks, the chat, the right panel and the tool bar.</summary>
    private void ShowRoom()
    {
        RoomInfo room = GlobalClass.CurrentRoomInfo;
        UICommon.Default.ShowPublicElement();
        UICommon.Default.ShowMyInfo(this);
        GUI.Label(new Rect(16, 20, 400, 24), "房间：" + room.RoomName);
        if (GUI.Button(new Rect(16, 230, 90, 30), "返回大厅"))
        {
            LeaveRoom();
            return;
        }
        if (!IsConnectIngAnotherServer && !IsJoinDeskIng && !room.bMatchRoom)
        {
            if (GUI.Button(new Rect(116, 230, 90, 30), "快速加入"))
            {
                QuickJoin();
            }
        }
        if (flg)
        {
            GUI.Label(new Rect(16, 267, 400, 24), "正在获取桌子信息……");
        }
        else
        {
            ShowDesktopsList();
        }
        if (BPaswindow)
        {
            ShowPasswordWindow();
        }
        ChatWindow.Draw();
        hrnav.Show();
        toolBar.show();
    }

    /// <summary>
    /// The desk list, for games without their own (mahjong and the red-ten games): a row of four desks, each with its
    /// number, its players by seat and a sit-down button while a seat is free; a password desk asks for its password.
    /// </summary>
    protected virtual void ShowDesktopsList()
    {
        if (GlobalClass.CurrentHallState != CurrentState.DeskSelect || GlobalClass.CurrentRoomInfo == null || GlobalClass.CurrentRoomInfo.bMatchRoom)
            return;
        if (AllRoomList.Count == 1)
            return;

        int deskCount = GlobalClass.RoomDeskList.Count;
        int lineCount = deskCount / 4 + (deskCount % 4 == 0 ? 0 : 1);
        deskScrollPosition = GUI.BeginScrollView(new Rect(16, 267, 685, 468), deskScrollPosition, new Rect(0, 8, 667, 200 * (lineCount + 1)));
        for (int i = 0; i < lineCount; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                DeskNum = i * 4 + 1 + j;
                if (DeskNum > deskCount)
                    break;
                ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == DeskNum - 1);
                if (desk == null)
                    continue;
                int seats = desk.UserList.Length;
                int seated = 0;
                for (int k = 0; k < seats; k++)
                {
                    UserInfo user = desk.UserList[k];
                    if (user == null)
                        continue;
                    seated++;
                    GUI.Label(new Rect(10 + j * 164, 40 + k * 22 + i * 188, 150, 20), user.NickName + (user.IsReady && desk.deskStatus != 1 ? " 已准备" : string.Empty));
                }
                string state = desk.deskStatus == 1 ? "playing" : seated == 0 ? "empty" : "waiting";
                GUI.Label(new Rect(7 + j * 164, 13 + i * 188, 159, 184), DeskNum.ToString().PadLeft(2, '0') + (desk.deskPwd != 0 ? " 密码桌" : string.Empty), state);
                if (seated < seats && !IsConnectIngAnotherServer && !IsJoinDeskIng)
                {
                    if (GUI.Button(new Rect(62 + j * 165, 114 + i * 188, 50, 25), "坐下 " + DeskNum.ToString().PadLeft(2, '0'), "cone_btn4"))
                    {
                        if (desk.deskPwd != 0)
                        {
                            passwordDeskId = desk.DeskID;
                            BPaswindow = true;
                            continue;
                        }
                        Joindesk(NewJoinDesk(desk.DeskID, FreeSeat(desk), "xxxxx"));
                    }
                }
                else
                {
                    GUI.Label(new Rect(62 + j * 165, 114 + i * 188, 50, 25), string.Empty, "cone_btngry");
                }
            }
        }
        GUI.EndScrollView();
    }

    /// <summary>The first seat of the desk nobody sits on (-1 when the desk is full).</summary>
    protected static int FreeSeat(ClientDeskInfo desk)
    {
        for (int k = 0; k < desk.UserList.Length; k++)
        {
            if (desk.UserList[k] == null)
                return k;
        }
        return -1;
    }

    private static MessageStruct.JoinDesk NewJoinDesk(int deskId, int station, string password)
    {
        MessageStruct.JoinDesk joindesk = new MessageStruct.JoinDesk();
        joindesk.deskId = deskId;
        joindesk.station = (byte)station;
        joindesk.lookMode = 0; //0坐下，1为旁观，2:匹配
        joindesk.quickJoin = 0;
        joindesk.password = DataParse.InitCharArray(password.ToCharArray(), 5, ' ');
        return joindesk;
    }

    /// <summary>Asks the room server for a seat (300/30); the sit buttons stay hidden until the answer (JoinDeskResult).</summary>
    protected void Joindesk(MessageStruct.JoinDesk joindesk)
    {
        IsJoinDeskIng = true;
        Common.Log("请求入桌：桌子" + joindesk.deskId + " 座位" + joindesk.station + (joindesk.quickJoin == 1 ? " (快速加入)" : string.Empty));
        SendData(joindesk, 300, 30);
    }

    /// <summary>Quick join: the server picks the desk and the seat.</summary>
    protected void QuickJoin()
    {
        MessageStruct.JoinDesk joindesk = NewJoinDesk(0, 0, "xxxxx");
        joindesk.quickJoin = 1;
        Joindesk(joindesk);
    }

    /// <summary>The password window of a password desk: the password typed is sent with the join request.</summary>
    private void ShowPasswordWindow()
    {
        if (passwordDeskId < 0)
        {
            // A room's own desk list opens the window on the desk whose button was clicked, the last one drawn.
            passwordDeskId = DeskNum - 1;
        }
        GUI.BeginGroup(new Rect(362, 300, 300, 150), string.Empty, "friend_InfoBG");
        GUI.Label(new Rect(20, 20, 260, 24), "请输入桌子 " + (passwordDeskId + 1).ToString().PadLeft(2, '0') + " 的密码：");
        GUI.SetNextControlName("deskpwd");
        passwordText = GUI.PasswordField(new Rect(20, 55, 260, 24), passwordText, '*', 5);
        if (GUI.Button(new Rect(40, 100, 90, 30), "确定"))
        {
            ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == passwordDeskId);
            int seat = desk == null ? -1 : FreeSeat(desk);
            MessageStruct.JoinDesk joindesk = NewJoinDesk(passwordDeskId, seat, passwordText);
            if (desk != null && desk.guiBin)
            {
                joindesk.moenylimi = 1;
            }
            ClosePasswordWindow();
            Joindesk(joindesk);
        }
        if (GUI.Button(new Rect(170, 100, 90, 30), "取消"))
        {
            ClosePasswordWindow();
        }
        GUI.EndGroup();
    }

    private void ClosePasswordWindow()
    {
        BPaswindow = false;
        passwordDeskId = -1;
        passwordText = string.Empty;
    }

    /// <summary>Drawn every GUI pass: the game's loading screen once a join succeeded (overridden per game).</summary>
    public virtual void ShowLoading()
    {
    }

    /// <summary>The room's desks (300/11, DeskInfo[], read as CommonParent reads them): the desks show from now on.</summary>
    public override void RoomDeskInfo(object message)
    {
        base.RoomDeskInfo(message);
        flg = false;
        Common.Log("桌子列表：" + GlobalClass.RoomDeskList.Count + " 张");
    }

    /// <summary>The room server's SmartFox room list.</summary>
    public override void OnRoomList(Hashtable roomList)
    {
        base.OnRoomList(roomList);
        AllRoomList.Clear();
        foreach (object room in roomList.Values)
        {
            AllRoomList.Add((Room)room);
        }
    }

    /// <summary>Back to the hall from the room's page: the room connection closes and the hall shows its rooms.</summary>
    protected void LeaveRoom()
    {
        Common.Log("返回大厅");
        LostConnectType = 2;
        BackToHall();
    }

    /// <summary>
    /// Opens the hall's shop on the given page, numbered as HallShop.GoToShop(int) numbers them (1 image, 2 consumables
    /// - the speaker window's buy button asks for 2 -, 3 mahjong props, 4 own props, anything else the image page); the
    /// caller then goes back to the hall (BackToHall), whose new HallShop opens on GlobalClass.ShopSelect.
    /// </summary>
    public void GoToShop(int shopPage)
    {
        GlobalClass.IsShop = true;
        GlobalClass.ShopBackSence = Application.loadedLevelName;
        switch (shopPage)
        {
            case 2: GlobalClass.ShopSelect = HallShop.Shop.xiaohaoping; break;
            case 3: GlobalClass.ShopSelect = HallShop.Shop.majiangzhuanyong; break;
            case 4: GlobalClass.ShopSelect = HallShop.Shop.wodewuping; break;
            default: GlobalClass.ShopSelect = HallShop.Shop.xingxiang; break;
        }
        if (shopPage == 3 || shopPage == 4)
        {
            GlobalClass.Boyhand = GlobalClass.CurrentPlayer.Sex;
            GlobalClass.Girlhand = !GlobalClass.CurrentPlayer.Sex;
        }
        LostConnectType = 2;
    }

    #region 房间聊天、喇叭、公告、邀请
    /// <summary>A room chat line (300/41, ChatMessageResult): shown in the room's chat window.</summary>
    public override void RoomGeneralMsg(object message)
    {
        MessageStruct.ChatMessageResult result = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);
        ChatWindow.AddChatMessage(Common.CutAtNul(result.loginname).Trim(), Common.CutAtNul(result.msg));
    }

    /// <summary>A speaker line of this room (300/42, ChatMessage): shown in the chat window as a speaker line.</summary>
    public override void RoomSpeakerMsg(object message)
    {
        MessageStruct.ChatMessage result = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);
        ChatWindow.AddLabaMessage(Common.CutAtNul(result.loginname).Trim(), Common.CutAtNul(result.msg));
    }

    /// <summary>A big speaker line, heard in every room (200/212, ChatMessage): shown as a speaker line too.</summary>
    public override void BigLabaMessage(object message)
    {
        RoomSpeakerMsg(message);
    }

    /// <summary>A system announcement (200/211): kept in the hall's list (base) and shown as a system line.</summary>
    public override void ReceiveSystemAffiche(object message)
    {
        base.ReceiveSystemAffiche(message);
        MessageStruct.Announcement announcement = DataParse.AnalysisData<MessageStruct.Announcement>((byte[])message);
        ChatWindow.AddSystemMessage(Common.CutAtNul(announcement.message));
    }

    /// <summary>
    /// An invitation to a desk of this room (200/418, InvitePlayerGameWithMe: who invites, the desk): while the player
    /// is choosing a desk and that desk exists with a free seat, a question box asks "【inviter】邀请您到N号桌游戏，是否接受？";
    /// its OK takes the desk as the room's own sit button does (checked again then; a password desk asks for its
    /// password), cancel leaves it. Anything else (no such desk, a full desk, already joining) is only logged.
    /// </summary>
    public override void ReceiveInvate(object message)
    {
        MessageStruct.InvitePlayerGameWithMe invite = DataParse.AnalysisData<MessageStruct.InvitePlayerGameWithMe>((byte[])message);
        string inviter = Common.CutAtNul(invite.loginName).Trim();
        UserInfo user = GlobalClass.RoomUsersList.Find(item => item.Account == inviter);
        if (user != null)
        {
            inviter = user.NickName;
        }
        int deskId = invite.deskIndex;
        if (InvitedDeskSeat(deskId) < 0)
        {
            Common.Log("邀请无效：" + inviter + " 邀请到" + (deskId + 1) + "号桌");
            return;
        }
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Question;
        msg.Msg = "【" + inviter + "】邀请您到" + (deskId + 1) + "号桌游戏，是否接受？";
        msg.MsgEscCallBack = delegate() { };
        msg.MsgOKCallback = delegate()
        {
            int seat = InvitedDeskSeat(deskId);
            if (seat < 0)
            {
                Common.Log("邀请无效：" + (deskId + 1) + "号桌已无空位");
                return;
            }
            ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == deskId);
            if (desk.deskPwd != 0)
            {
                passwordDeskId = deskId;
                BPaswindow = true;
                return;
            }
            Joindesk(NewJoinDesk(deskId, seat, "xxxxx"));
        };
        GlobalClass.MsgBox.AddToBuffer(msg);
    }

    /// <summary>
    /// The seat an invitation to the desk would take: its first free seat while the room page shows the desks and no
    /// join is under way (-1 otherwise, or when the desk is not in this room or full). A Doudizhu desk has three seats
    /// of its four slots (as GameInvate counts them).
    /// </summary>
    private int InvitedDeskSeat(int deskId)
    {
        if (!flag || flg || IsJoinDeskIng || IsConnectIngAnotherServer || GlobalClass.CurrentHallState != CurrentState.DeskSelect)
            return -1;
        ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == deskId);
        if (desk == null)
            return -1;
        int seat = FreeSeat(desk);
        bool threeSeats = GlobalClass.CurrentRoomInfo != null && GlobalClass.CurrentRoomInfo.GameID == (int)GameID.DDZ;
        return threeSeats && seat >= 3 ? -1 : seat;
    }

    #endregion
}
