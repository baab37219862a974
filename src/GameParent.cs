/*
 * Base behaviour for the in-game room screens: it keeps two connections alive, the room server
 * through SmartClient and the lobby through a SmartFox wrapper, and turns incoming server messages
 * into method calls. FixedUpdate pumps both event queues each step. OnExtensionResponse maps each
 * header's main and assistant IDs to an enum name and invokes the public method of that name by
 * reflection, so handlers here and in subclasses are picked by name alone. When the room link
 * drops mid-game, OnConnectionLost shows a reconnect prompt and calls ConnectRoom; OnConnection
 * retries for about five seconds and then asks the user; RoomLoginResult either resumes the saved
 * desk or sends the player back out. Kick, desk-change, higher-stakes and match-room offers share
 * flags such as BChangeDesk, BChangeRoom, BChangeRoomIng, isGamingTip and MatchRoom, and they end
 * in ProcessQuit, GoBackToHall or the ChangeRoomClearSence hook that subclasses fill in.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System.Collections.Generic;
using static MessageStruct;
using System;

public class GameParent : CommonParent
{
    /// <summary>
    /// 是否失去连接,如果是,就不连接了
    /// </summary>
    public bool IsLostConnect = false;

    /// <summary>
    /// 等级选
    /// </summary>
    public Dictionary<string, Texture> ExpLevel_Textures = new Dictionary<string, Texture>();

    /// <summary>
    /// Invitation UI handles kept so subclasses can reach them; this class only declares them.
    /// </summary>
    public GameInvate GameInvateShow = null;
    protected LaBaInvate LaBaInvateShow;


    public bool IsFullScrren = false;
    /// <summary>
    /// Set by OnConnectionLost when an in-game reconnect starts and checked there so a second loss
    /// event does not start another one; OnConnection also reads it to drop the lobby link once the
    /// room link is back.
    /// </summary>
    protected bool bGameReConnect = false;
    /// <summary>
    /// Start of the current reconnect attempt; OnConnection keeps retrying only while now is under
    /// five seconds past this value.
    /// </summary>
    private DateTime ReConnectTime;

    /// <summary>
    /// 重连提示框
    /// </summary>

    private GameObject ReConnectObject;
    /// <summary>
    /// Set by the desk-change button in ChangeDesk; JoinDeskResult reads it to reset the desk index
    /// and send the follow-up request once the new desk accepts the player.
    /// </summary>
    protected bool BChangeDesk = false;
    protected GameRank gameRank;
    /// <summary>
    /// Tells OnConnection whether the next connect result belongs to the lobby (true) or the room
    /// server (false); ConnectRoom clears it before every room connect.
    /// </summary>
    private bool bHallConnceting = false;
    /// <summary>
    /// Toggle used only while a room change is in progress: the first room-link loss during a
    /// change just sets it, and each later loss reconnects the room.
    /// </summary>
    private bool IsBigRoomConnect = false;
    protected GameObject JumpObject;
    protected GameObject Jumping_BG;
    protected GameObject MatchTip;
    protected GameObject MatchTip2;
    public List<FriendInfo> OnlineFriends = new List<FriendInfo>();
    public GameTask RoomTaskInstance;
    /// <summary>
    /// Records a server reset that arrived mid-game so it can be applied later by NoMoneyQuitRoom
    /// instead of interrupting the hand.
    /// </summary>
    private bool bServerReset = false;
    /// <summary>
    /// Match room that the match tip offers; filled by MatchBeginNotice and refreshed by
    /// GameRoomList, whose LimitMoney decides between joining and the pay prompt.
    /// </summary>
    private RoomInfo MatchRoom;
    /// <summary>
    /// Pending match tip: set when a match offer arrives outside the Ready state, cleared by
    /// MatchTip_isGaming, and while set it also suppresses the JumpBigRoom offer.
    /// </summary>
    protected bool isGamingTip;
    /// <summary>
    /// Desk index of the player last confirmed for kicking in SendKickUser; -1 until a kick is
    /// sent.
    /// </summary>
    public int KickUserDeskIndex=-1;
    /// <summary>
    /// Computed once when the object is created, from the screen size at that moment: a 428x153 box
    /// centred on the screen.
    /// </summary>
    protected Rect ReconnectWindowRect = new Rect(Screen.width / 2 - 214, Screen.height / 2 - 76, 428, 153);//重连界面坐标
//----------------------------
    #region 链接服务器
    /// <summary>
    /// 连接丢失
    /// </summary>
    public override void OnConnectionLost()
    {
        // Another login has taken the session, so no reconnect is tried.
        if (bAnotherLogin == true)
        {
            return;
        }
        // A dropped room link is handled here; otherwise the room link is fine and only the lobby
        // connection is checked in the else branch.
        if (SmartClient.IsConnected() == false)
        {
            // Only a player at a desk, playing or ready, gets an automatic reconnect; anyone else
            // gets the dialog in the else branch that closes the client.
            if (gameStatus == GameStatus.Gameing || gameStatus == GameStatus.Ready)
            {
                // During a room change the old link is expected to close. Trace: first loss,
                // IsBigRoomConnect is false, so nothing is reconnected and it becomes true; on the
                // second loss it is true, ConnectRoom runs, and it ends true again, so every later
                // loss reconnects too.
                if (BChangeRoom || BChangeRoomIng)
                {
                    if (BChangeRoom || BChangeRoomIng)
                    {
                        if (IsBigRoomConnect)
                        {
                            ConnectRoom();
                            Debug.Log("===============ConnectRoom");
                            IsBigRoomConnect = false;
                        }
                    }
                    IsBigRoomConnect = true;

                    return;
                }
                // A reconnect is already running; further loss events must not stack more attempts
                // or prompts.
                if (bGameReConnect)
                {
                    return;
                }
                Debug.Log("自动重连1");
                // The prompt object is created once and only shown again on later losses, so it
                // keeps the placement set below.
                if (ReConnectObject == null)
                {
                    Debug.Log("自动重连2");
                    ReConnectObject = (GameObject)GameObject.Instantiate(AssetsLoader.CoomonRes.prefab["Reconnect"] as GameObject);

                    // The prompt prefab is placed by hand for these scenes; the other game IDs
                    // keep the prefab's own transform.
                    if (GlobalClass.CurrentRoomInfo.GameID == (int)GameID.ybhs || GlobalClass.CurrentRoomInfo.GameID == (int)GameID.jlhs)
                    {
                        Vector3 ver3;
                        Quaternion q;
                        ver3.x = 1.653408f;
                        ver3.y = 0;
                        ver3.z = 0.2785851f;
                        q = new Quaternion();
                        q.eulerAngles = new Vector3(270, 0, 0);
                        ReConnectObject.transform.position = new Vector3(-0.7965565f, -0.4238913f, -6.402832f);
                        ReConnectObject.transform.rotation = q;
                        ReConnectObject.transform.localScale = ver3;
                        Debug.Log("自动重连333333333333333333333333333332333");
                    }
                    else if (GlobalClass.CurrentRoomInfo.GameID == (int)GameID.DDZ)
                    {
                        Vector3 ver3;
                        Quaternion q;
                        ver3.x = 2.0f;

                        ver3.y = 0;
                        ver3.z = 0.3f;
                        q = new Quaternion();
                        q.eulerAngles = new Vector3(270, 0, 0);
                        ReConnectObject.transform.position = new Vector3(-1.87f, 0.56f, -6.402832f);
                        ReConnectObject.transform.rotation = q;
                        ReConnectObject.transform.localScale = ver3;
                        Debug.Log("自动重连444444444444444444444");
                    }
                }
                else
                {
                    ReConnectObject.active = true;
                }
                // Mark the reconnect, restart heartbeats and stamp the start time before
                // connecting, because OnConnection measures its five-second retry window from
                // ReConnectTime.
                bGameReConnect = true;
                GlobalClass.IsStartHeartSend = true;
                LostConnectType = 1;
                ReConnectTime = DateTime.Now;
                ConnectRoom();
            }
            else
            {
                // Not at a desk, so there is no game to resume: the user is told and the OK button
                // shuts the client down.
                MessageBufferStruct msgBuf = new MessageBufferStruct();
                msgBuf.MsgType = MsgDialogType.Infomation;
                Common.Log("游戏中监听到丢失连接,与游戏服务器断开连接。。。。。。。。");
                msgBuf.Msg = "您的网络不稳定，请尝试重新登陆......";
                msgBuf.style = "fwf_InfoBG";
                msgBuf.ZheZhao = 2;
                msgBuf.MsgOKCallback = () =>
                {
                    IsLostConnect = true;
                    SmartFox smartfox = new SmartFox();
                    smartfox.DisConnectServer();
                    Common.CloseClient();
                };
                GlobalClass.MsgBox.AddToBuffer(msgBuf);
            }
        }
        else
        {
            // The room link is still up, so only the lobby link is checked; bHallConnceting makes
            // OnConnection treat the result as a lobby connect and log in again.
            SmartFox fox = new SmartFox();
            if (fox.IsConnected == false)
            {
                Debug.Log("大厅开始自动重连--------");
                bHallConnceting = true;
                fox.ConnectServer(GlobalClass.HallInfo.lobbyIpAddr, GlobalClass.HallInfo.port);
            }
        }
    }

    /// <summary>
    /// 游戏房间响应窗口是否关闭
    /// </summary>
    /// <param name="showExitDialog"></param>
    /// <param name="senceName"></param>
    protected void ProcessQuit(ref bool showExitDialog, string senceName, bool isQiangtui)
    {
        // A forced quit only raises the caller's flag so its own exit dialog appears; nothing is
        // cleared or loaded on this path.
        if (isQiangtui)
        {
            if (showExitDialog == false)
            {
                showExitDialog = true;
            }
        }
        else
        {
            // Leaving the game scene restores a 1024x768 window before the hall scene loads, and
            // re-applies fill-screen if the user had it on.
            if (Screen.width != 1024)
            {
                Screen.SetResolution(1024, 768, false);
            }
            if (IsFullScrren)
            {
                Common.FillScreen();
            }
            // Clears the player's seat data and marks their room entry as seated nowhere (-1)
            // before GoBackToHall switches scenes.
            UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
            UserInfo userInfo = GlobalClass.RoomUsersList.Find(item => item.NickName == GlobalClass.CurrentPlayer.NickName);
            if (userInfo != null)
            {
                userInfo.DeskNumber = -1;
            }
            GlobalClass.IsLeaveDesktop = true;
            GoBackToHall(senceName);
        }
    }

    /// <summary>
    /// 连接服务器
    /// </summary>
    /// <param name="success"></param>
    /// <param name="error"></param>
    public override void OnConnection(bool success, string error)
    {
        // The same callback serves both links; bHallConnceting, set only by the lobby reconnect in
        // OnConnectionLost and cleared by ConnectRoom, picks which one this result belongs to.
        if (bHallConnceting == false)
        {
            if (success)
            {
                base.OnConnection(success, error);
                // After an in-game reconnect the lobby connection is closed once the room link is
                // back.
                if (bGameReConnect)
                {
                    SmartFox fox = new SmartFox();
                    fox.DisConnectServer();
                }
            }
            else
            {
                Common.Log("重连失败--------------------");
                // Retries one second apart until five seconds have passed since ReConnectTime.
                // Trace: loss at t=0, a failure at t=1.2 schedules a retry at t=2.2, and the first
                // failure reported after t=5 brings up the question instead.
                if (ReConnectTime.AddSeconds(5) > DateTime.Now)
                {
                    Invoke("ConnectRoom", 1);
                }
                else
                {
                    MessageBufferStruct msgBuf = new MessageBufferStruct();
                    msgBuf.MsgType = MsgDialogType.Question;
                    // ReConnectObject is created in OnConnectionLost, but a connect started
                    // during a room change runs without it.
                    if (ReConnectObject != null) ReConnectObject.active = false;
                    msgBuf.Msg = "连接服务器失败,是否继续尝试连接？";
                    // Choosing to continue restamps ReConnectTime, so a fresh five-second retry
                    // window starts.
                    msgBuf.MsgOKCallback = () =>
                    {
                        if (ReConnectObject != null) ReConnectObject.active = true;
                        ReConnectTime = DateTime.Now;
                        LostConnectType = 1;
                        ConnectRoom();
                    };
                    // Refusing ends the session: the lobby link is dropped and the client closes.
                    msgBuf.MsgEscCallBack = () =>
                    {
                        IsLostConnect = true;
                        SmartFox smartfox = new SmartFox();
                        smartfox.DisConnectServer();
                        Common.CloseClient();
                    };
                    GlobalClass.MsgBox.AddToBuffer(msgBuf);
                }
            }
        }
        else
        {
            if (success)
            {

                SmartFox fox = new SmartFox();
                Debug.Log("大厅登录1");
                // Logs in again with the stored account once the lobby socket is open; the flag is
                // cleared only here, so a failed lobby connect leaves it set until ConnectRoom
                // clears it.
                if (fox.IsConnected)
                {
                    Debug.Log("大厅登录2");
                    LostConnectType = 0;
                    fox.LoginIn(GlobalClass.HallInfo.lobbyIpAddr + ":" + GlobalClass.HallInfo.port, GlobalClass.CurrentPlayer.Account, GlobalClass.CurrentPlayer.Pwd);
                    bHallConnceting = false;
                }
            }
            else
            {
                // A failed lobby connect is only logged; no retry is scheduled from here.
                Debug.Log("大厅连接失败---------------");

            }
        }
    }

    /// <summary>
    /// Also called by name through Invoke from OnConnection, which is how the one-second retries
    /// reach this method.
    /// </summary>
    private void ConnectRoom()
    {
        // Cleared first so OnConnection reads the coming result as the room connection.
        bHallConnceting = false;
        ConnectServer(GlobalClass.CurrentRoomInfo.ServiceIP, GlobalClass.CurrentRoomInfo.ServicePort);
    }

    /// <summary>
    /// 退出返回房间选择界面
    /// </summary>
    public void GoBackToHall(string senceName)
    {
        // Without a current room there is nothing to return to, so the hall scene loads and is
        // told to fetch its data again.
        if (GlobalClass.CurrentRoomInfo == null)
        {
            GlobalClass.IsRequestHallData = false;
            Application.LoadLevel("Hall");
        }
        else
        {
            // Rooms flagged Yiquan go through BackToHall with LostConnectType 2 and load no scene
            // here; other rooms return to desk selection by loading the given scene.
            if (GlobalClass.CurrentRoomInfo.Yiquan)
            {
                LostConnectType = 2;
                BackToHall();
            }
            else
            {
                GlobalClass.CurrentHallState = CurrentState.DeskSelect;
            }
            if (!GlobalClass.CurrentRoomInfo.Yiquan)
            {
                Application.LoadLevel(senceName);
            }
        }
    }
    /// <summary>
    /// 如果点退出发现金币还是不够,按照ESC
    /// </summary>
    /// <param name="senceName"></param>
    public void NoMoneyQuitRoom(string senceName)
    {
        // A server reset postponed by Get_ServerReset is applied now, passing null as the message,
        // and replaces the quit.
        if (bServerReset)
        {
            base.Get_ServerReset(null);
            return;
        }

        // Tips 3 and 4 are the kick results that KickUserResult did not quit on, so the quit
        // happens here instead.
        if (GlobalClass.KickUserTip == 3 || GlobalClass.KickUserTip == 4)
        {
            bool showExitDialog = false;
            ProcessQuit(ref showExitDialog, senceName,false);
        }
    }

    #endregion

//------------------信息处理-------------------
    #region 信息处理

    /// <summary>
    /// 游戏主循环
    /// </summary>
    public override void FixedUpdate()
    {
        // Both event queues are drained each fixed step, so connection and message callbacks run
        // on Unity's main thread from here.
        SmartClient.ProcessEventQueue();
        SmartFox fox = new SmartFox();
        fox.ProcessEventQueue();
    }

    /// <summary>
    /// 接受消息
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    public override void OnExtensionResponse(object data, string type)
    {
        // The payload is split into a header and a body; the header picks the handler and the body
        // is what the handler gets.
        byte[] inmsg;
        byte[] head = DataParse.ReceiveData(data, out inmsg);

        MessageStruct.NetMessageHead headStruct = DataParse.AnalysisData<MessageStruct.NetMessageHead>(head);
        object objChangeAll = this;

        string msgName = string.Empty;
        // Each main ID has its own enum of assistant IDs; the enum name becomes the handler
        // method's name. An assistant ID not defined in the enum turns into its number as text,
        // which matches no method.
        if (headStruct.bMainID == (byte)MessageMainID.Login ||
            headStruct.bMainID == (byte)MessageMainID.System)
        {
            msgName = ((MessageID.AssistantID)headStruct.bAssistantID).ToString();
        }
        else if (headStruct.bMainID == (int)MessageMainID.Room)
        {
            msgName = ((RoomDeskID.RoomID)headStruct.bAssistantID).ToString();
        }
        else if (headStruct.bMainID == (int)MessageMainID.Game)
        {
            msgName = ((RoomDeskID.DeskID)headStruct.bAssistantID).ToString();
            Common.Log(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "桌子消息：" + msgName);
        }
        else
        {
            // Any other main ID is a game-specific message, read with the enum of the current
            // game; for a game ID not listed here msgName stays empty.
            switch (GlobalClass.CurrentRoomInfo.GameID)
            {
                case (int)GameID.YBMJ:
                    msgName = ((YbmjMessageID.ReceiveID)headStruct.bAssistantID).ToString();
                    break;
                case (int)GameID.ybhs:
                    msgName = ((YbhsMessageID.ResponseID)headStruct.bAssistantID).ToString();
                    break;
                case (int)GameID.DZMJ:
                    msgName = ((DzmjMessageID.ReceiveID)headStruct.bAssistantID).ToString();
                    break;
                case (int)GameID.jlhs:
                    msgName = ((JlhsMessageID.ResponseID)headStruct.bAssistantID).ToString();
                    break;
                case (int)GameID.DDZ:
                    msgName = ((DDZMessageID.ReceiveID)headStruct.bAssistantID).ToString();
                    break;
                case (int)GameID.YBHU:
                    msgName = ((YBHUMessageID.ReceiveID)headStruct.bAssistantID).ToString();
                    break;
            }

            Common.Log(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "游戏消息：" + msgName + "===========headStruct.bMainID ===" + headStruct.bMainID);
        }

        // GetMethod looks only at public methods by exact name on the runtime type, so a subclass
        // can handle a message just by declaring a public method named after it that takes one
        // object; when none exists the message is dropped silently.
        Type myType = objChangeAll.GetType();
        System.Reflection.MethodInfo method = myType.GetMethod(msgName);
        if (method != null)
        {
            // The handler always receives the body bytes as its single object argument, so
            // handlers cast it back to byte[].
            method.Invoke(objChangeAll, new object[] { inmsg });
        }
    }

    /// <summary>
    /// Empty hooks named after server messages; the reflective dispatch in OnExtensionResponse
    /// calls them, and subclasses override the ones they need.
    /// </summary>
    public virtual void UserForceExit(object message)
    {
    }

    public virtual void UserJoin(object message)
    {
    }


    public virtual void UserLeave(object message)
    {
    }

    public virtual void UserCut(object message)
    {
    }

    public virtual void UserReady(object message)
    {
    }

    public virtual void UserReCome(object message)
    {
    }

    /// <summary>
    /// 玩家进入游戏房间
    /// </summary>
    /// <param name="message"></param>
    public override void UserEnterRoom(object message)
    {
        base.UserEnterRoom(message);
    }

    /// <summary>
    /// 玩家离开游戏房间
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserLeaveRoom(object message)
    {
        // A departure is ignored unless the user is in RoomUsersList.
        MessageStruct.RoomUserLeft result = DataParse.AnalysisData<RoomUserLeft>((byte[])message);
        UserInfo user = GlobalClass.RoomUsersList.Find(item => item.UserID == result.userID);
        if (user == null)
        {
            return;
        }
        FriendInfo of;
        of = new FriendInfo();
        try
        {
            // If the user is not also in OtherUsersInRoom the method returns early, and the user
            // is then left in RoomUsersList as well.
            if (GlobalClass.OtherUsersInRoom.Exists(item => item.userId == result.userID) == false)
            {
                return;
            }
            of = GlobalClass.OtherUsersInRoom.Find(item => item.userId == result.userID);
            GlobalClass.OtherUsersInRoom.Remove(of);
        }
        catch (InvalidOperationException E)
        {
            Common.Log(E.Message);
        }
        GlobalClass.RoomUsersList.Remove(user);
    }

    public virtual void UserProp(object message)
    {
    }

    /// <summary>
    /// 接收到玩家发送的私聊
    /// </summary>
    /// <param name="message"></param>
    public override void ReceiveChatMessage(object message)
    {
        // An IsAllowChatInSecret setting of 2 drops incoming private messages without showing
        // them.
        int allowChat = UserPrefs.getInstance().IsAllowChatInSecret;
        if (allowChat == 2)
        {
            return;
        }
        MessageStruct.ChatMessageResult result;
        result = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);
        // The fixed-size char fields are NUL-padded, so trailing NULs are trimmed before the text
        // is compared or shown.
        string logname = new string(result.loginname).Trim('\0');

        string chat = new string(result.msg).Trim('\0');
        string nickname = string.Empty;

        // The login name admin is shown with a fixed system-administrator label instead of a
        // friend lookup.
        if (logname.Equals("admin"))
        {
            nickname = "系统管理员";
        }
        else
        {
            // If no friend matches, the sender's login name is shown.
            nickname = logname;
            // Linear scan of the friend list for the sender's login name; the first match supplies
            // the nickname shown.
            for (int i = 0; i < GlobalClass.MyFriendList.Count; i++)
            {
                string friendLogin = new string(GlobalClass.MyFriendList[i].loginName).Trim('\0');
                if (friendLogin.Equals(logname))
                {
                    nickname = new string(GlobalClass.MyFriendList[i].userNick).Trim('\0');
                    break;
                }
            }
        }
        PublicChat.AddPrivateChatMessage(nickname, chat, 1);
    }

    /// <summary>
    /// 游戏房间玩家聊天
    /// </summary>
    /// <param name="message"></param>
    public override void RoomGeneralMsg(object message)
    {
        // Room-wide chat is shown under the sender's login name, NUL padding trimmed, with no
        // friend lookup.
        MessageStruct.ChatMessageResult result;
        result = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);
        PublicChat.AddPublicChatMessage(new string(result.loginname).Trim('\0'), new string(result.msg).Trim('\0'));
    }

    /// <summary>
    /// Copies the announcement text and URL up to their first NUL into a new Announcement, then
    /// adds it to the announcement view and to chat as a system message.
    /// </summary>
    public override void ReceiveSystemAffiche(object message)
    {
        MessageStruct.Announcement anno;
        anno = DataParse.AnalysisData<MessageStruct.Announcement>((byte[])message);

        Announcement ann = new Announcement();
        ann.Id = anno.id;
        foreach (char c0 in anno.message)
        {
            if (c0 == '\0') break;
            ann.Message += c0.ToString();
        }
        foreach (char c1 in anno.url)
        {
            if (c1 == '\0') break;
            ann.Url += c1.ToString();
        }
        AnnouncementFrameView.AddNewAnnouncement(ann);
        PublicChat.AddSystemMessage(ann.Message);
    }

    /// <summary>
    /// 踢人
    /// </summary>
    /// <param name="message"></param>
    public virtual void KickUserResult(object message)
    {
        // Two seat indexes come in: station2 is compared with this player's desk index for the
        // result codes, and station is both the seat looked up for case 0 and the seat compared
        // when showing the failure message.
        KickPlayerResult kp = DataParse.AnalysisData<KickPlayerResult>((byte[])message);
        UnityEngine.Debug.Log("踢人结果station2:" + kp.station2 + "_____resutl:" + kp.bResult);
        if (kp.station2 == (byte)GlobalClass.CurrentPlayer.DeskIndex)
        {
            // Result 1 takes no part in the mapping below; it only triggers the failure message
            // further down.
            if (kp.bResult != 1)
            {
                // Result codes map to KickUserTip as 0 to 1, 2 to 3, 3 to 2 and 4 to 4; any other
                // code leaves KickUserTip as it was.
                switch (kp.bResult)
                {
                    case 0://被踢方
                        // For code 0 the user in seat station is stored as GlobalClass.kickUser,
                        // if that seat is occupied.
                        UserInfo kickInfo = GlobalClass.CurrenDeskInfo.UserList[kp.station];
                        if (kickInfo != null)
                        {
                            GlobalClass.kickUser = GlobalClass.CurrenDeskInfo.UserList[kp.station];
                        }
                        GlobalClass.KickUserTip = 1;
                        break;
                    case 2:
                        GlobalClass.KickUserTip = 3;
                        break;
                    case 3:
                        GlobalClass.KickUserTip = 2;
                        break;
                    case 4://踢人方,金币不足
                        GlobalClass.KickUserTip = 4;
                        break;
                }
                string SceneName = string.Empty;
                // Scene to return to for each game; ybhs and jlhs also clear the role-selected
                // flag, and a game ID not listed here leaves the scene name empty.
                switch (GlobalClass.CurrentRoomInfo.GameID)
                {
                    case (int)GameID.YBMJ:
                        SceneName = "YbmjRoom";
                        break;
                    case (int)GameID.DDZ:
                        SceneName = "DdzRoom";
                        break;
                    case (int)GameID.ybhs:
                        SceneName = "YanBianHongShiRoom";
                        GlobalClass.CurrentPlayer.HasSelectedRole = false;
                        break;
                    case (int)GameID.JLMJ:
                        SceneName = "JlmjRoom";
                        break;
                    case (int)GameID.jlhs:
                        SceneName = "JiLinHongShiRoom";
                        GlobalClass.CurrentPlayer.HasSelectedRole = false;
                        break;
                    case (int)GameID.DZMJ:
                        SceneName = "DzmjRoom";
                        break;
                }
                // Tips 3 and 4 keep the player in the scene here; their exit goes through
                // NoMoneyQuitRoom instead.
                if (GlobalClass.KickUserTip != 3 && GlobalClass.KickUserTip != 4)
                {
                    bool showExitDialog = false;
                    ProcessQuit(ref showExitDialog, SceneName,false);
                }
            }
        }
        // Runs independently of the block above, so both can apply to one message.
        if (kp.station == (byte)GlobalClass.CurrentPlayer.DeskIndex && kp.bResult == 1)
        {
            MessageBufferStruct msgBuf = new MessageBufferStruct();
            msgBuf.MsgType = MsgDialogType.Infomation;
            msgBuf.Msg = "踢人失败！";
            GlobalClass.MsgBox.AddToBuffer(msgBuf);
        }
    }

    /// <summary>
    /// 系统任务
    /// </summary>
    /// <param name="message"></param>
    public virtual void SystemMision(object message)
    {
        // Each of these handlers forwards its message to the RoomTaskInstance method with the
        // matching role, which must be set before such messages arrive.
        RoomTaskInstance.ResponseRoomConfig(message);
    }

    /// <summary>
    /// Forwards the prize-type reply to RoomTaskInstance.
    /// </summary>
    public void SystemMisionType(object message)
    {
        RoomTaskInstance.ResponsePrizeType(message);
    }

    /// <summary>
    /// Forwards the game-count reply to RoomTaskInstance.
    /// </summary>
    public void SystemMisionCount(object message)
    {
        RoomTaskInstance.ResponseGameCount(message);
    }
    /// <summary>
    /// Forwards the mission-count limit reply to RoomTaskInstance.
    /// </summary>
    public void SystemMisionGameCountLimit(object message)
    {
        RoomTaskInstance.ResponseMissionCount(message);
    }

    /// <summary>
    /// 是否准备
    /// </summary>
    protected virtual void SendReady()
    {

    }

    #endregion

//---------------------游戏房间与游戏桌子信息-------------
    #region 游戏房间信息

    /// <summary>
    /// 发送游戏中聊天文字
    /// </summary>
    /// <param name="message"></param>
    public override void SendGameChat(string message, string nickname)
    {
        // Both fields are sized to fixed lengths, 32 characters for the name and 256 for the text,
        // with ' ' as the fill argument, after trimming the input; it is sent with IDs 301 and 41.
        MessageStruct.ChatMessage data;
        data = new MessageStruct.ChatMessage();
        data.loginname = DataParse.InitCharArray(nickname.Trim().ToCharArray(), 32, ' ');
        data.msg = DataParse.InitCharArray(message.Trim().ToCharArray(), 256, ' ');
        UnityEngine.Debug.Log("发送游戏公聊-------------：" + message);
        SendData(data, 301, 41);
    }


    /// <summary>
    /// Nothing is sent unless the user confirms; only then is the target seat recorded in
    /// KickUserDeskIndex and the request sent with IDs 301 and 56.
    /// </summary>
    public void SendKickUser(short deskindex)
    {
        MessageBufferStruct msgBuf = new MessageBufferStruct();
        msgBuf.MsgType = MsgDialogType.Question;
        msgBuf.Msg = "确定将此人踢出游戏？";
        msgBuf.MsgOKCallback = () =>
        {
            KickUserDeskIndex = deskindex;
            MessageStruct.KickPlayer kp;
            kp = new MessageStruct.KickPlayer();
            kp.station = deskindex;
            SendData(kp, 301, 56);
        };
        GlobalClass.MsgBox.AddToBuffer(msgBuf);
    }

    /// <summary>
    /// 连接游戏房间的结果
    /// </summary>
    /// <param name="message"></param>
    public void RoomLoginResult(object message)
    {
        // A resultID of 0 means the room accepted the login; any other value is reported with its
        // number and sets LostConnectType to 3.
        MessageStruct.RoomLoginInfo info = DataParse.AnalysisData<MessageStruct.RoomLoginInfo>((byte[])message);
        if (info.resultID == 0)
        {
            // Sends the 300/31 request before anything else, including on the room-change path
            // that returns right after.
            SendData(300, 31);
            // During a room change nothing is resumed: heartbeats stop and the subclass's own flow
            // continues.
            if (BChangeRoom || BChangeRoomIng)
            {
                GlobalClass.IsStartHeartSend = false;
                return;
            }
            GlobalClass.IsQiangTuing = false;
            GlobalClass.CurrentRoomInfo.GameID = info.uNameID;
            GlobalClass.LabaCount = info.labaCount;
            // A deskId of -1 means the server holds no desk for this player, so the reconnect
            // cannot resume and the OK button leaves to the room's scene.
            if (info.deskId == -1)
            {
                GlobalClass.IsReconnect = false;
                MessageBufferStruct msgBuf = new MessageBufferStruct();
                msgBuf.MsgType = MsgDialogType.Infomation;
                ReConnectObject.active = false;
                msgBuf.Msg = "重连成功，游戏结束了或还未开始，请重新入桌";
                msgBuf.MsgOKCallback = () =>
                {
                    bool showExitDialog = false;
                    string SceneName = string.Empty;
                    // Picks the scene for the current game; a game ID not listed leaves it empty.
                    switch (GlobalClass.CurrentRoomInfo.GameID)
                    {
                        case (int)GameID.YBMJ:
                            SceneName = "ybmjRoom";
                            break;
                        case (int)GameID.ybhs:
                            SceneName = "YanBianHongShiRoom";
                            break;
                        case (int)GameID.DZMJ:
                            SceneName = "DzmjRoom";
                            break;
                        case (int)GameID.jlhs:
                            SceneName = "JiLinHongShiRoom";
                            break;
                        case (int)GameID.DDZ:
                            SceneName = "DdzRoom";
                            break;
                    }
                    GlobalClass.IsStartHeartSend = false;
                    ProcessQuit(ref showExitDialog, SceneName, false);
                };
                GlobalClass.MsgBox.AddToBuffer(msgBuf);

            }
            else
            {
                // Resuming: the saved desk number is stored, the subclass restores its view in
                // LostConnectDeal, and 301/52 is sent to ask for the desk state.
                GlobalClass.IsReconnect = true;
                GlobalClass.Src_DeskNum = info.deskId;
                ReConnectObject.active = false;
                LostConnectDeal();
                SendData(301, 52);
                GlobalClass.IsStartHeartSend = false;
            }
        }
        else
        {
            IsConnectIngAnotherServer = false;
            LostConnectType = 3;
            MessageBufferStruct msgBuf = new MessageBufferStruct();
            msgBuf.MsgType = MsgDialogType.Infomation;
            msgBuf.Msg = "房间登陆失败，未知错误。ErrorType=" + info.resultID;
            GlobalClass.MsgBox.AddToBuffer(msgBuf);
        }
    }

    /// <summary>
    /// 进入游戏桌子返回
    /// </summary>
    /// <param name="message"></param>
    public void JoinDeskResult(object message)
    {
        // The raw result code is read as a JoinDeskError, so a code missing from that enum shows
        // as its number in the default message.
        MessageStruct.JoinGameDeskResult joindeskResult = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult>((byte[])message);
        Common.Log("加入桌子结果：" + joindeskResult.result + "__桌子ID:" + joindeskResult.deskId);
        RoomDeskID.JoinDeskError error = (RoomDeskID.JoinDeskError)joindeskResult.result;
        if (error == RoomDeskID.JoinDeskError.成功坐下)
        {
            // The joined desk becomes the current desk from the cached room desk list.
            ClientDeskInfo deskInfo = GlobalClass.RoomDeskList.Find(item => item.DeskID == joindeskResult.deskId);
            GlobalClass.CurrenDeskInfo = deskInfo;
            // After a desk or room change the desk index is reset to its initial value and 301/51
            // is sent to continue at the new desk.
            if (BChangeDesk || BChangeRoom || BChangeRoomIng)
            {
                GlobalClass.CurrentPlayer.DeskIndex = DeskPosition.Init;
                SendData(301, 51);
            }
        }
        else
        {
            MessageBufferStruct msgBuf = new MessageBufferStruct();
            msgBuf.MsgType = MsgDialogType.Infomation;
            // Codes 65 and 53 get a written explanation; every other failure shows the enum
            // member's name as the message.
            if(joindeskResult.result==65)
            {
                msgBuf.Msg = "对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
            }
            else if (joindeskResult.result == 53)
            {
                msgBuf.Msg = "此桌已有相同IP玩家，请选择其他游戏桌！";
            }
            else
            {
                msgBuf.Msg = error.ToString();
            }            
            // Whatever the failure, confirming the message leaves to the current game's scene
            // through ProcessQuit.
            msgBuf.MsgOKCallback = () =>
            {
                bool showExitDialog = false;
                string SceneName = string.Empty;
                switch (GlobalClass.CurrentRoomInfo.GameID)
                {
                    case (int)GameID.YBMJ:
                        SceneName = "ybmjRoom";
                        break;
                    case (int)GameID.ybhs:
                        SceneName = "YanBianHongShiRoom";
                        break;
                    case (int)GameID.DZMJ:
                        SceneName = "DzmjRoom";
                        break;
                    case (int)GameID.jlhs:
                        SceneName = "JiLinHongShiRoom";
                        break;
                    case (int)GameID.DDZ:
                        SceneName = "DdzRoom";
                        break;
                }
                ProcessQuit(ref showExitDialog, SceneName,false);
            };
            GlobalClass.MsgBox.AddToBuffer(msgBuf);
        }
    }

    /// <summary>
    /// 游戏房间小喇叭消息
    /// </summary>
    /// <param name="message"></param>
    public override void RoomSpeakerMsg(object message)
    {
        // Room speaker messages and the big-speaker broadcast below are both shown as speaker
        // lines from the NUL-trimmed name and text.
        MessageStruct.ChatMessage result = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);
        PublicChat.AddLabaMessage(new string(result.loginname).Trim('\0'), new string(result.msg).Trim('\0'));
    }

    /// <summary>
    /// Same handling as RoomSpeakerMsg.
    /// </summary>
    public override void BigLabaMessage(object message)
    {
        MessageStruct.ChatMessage result = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);
        PublicChat.AddLabaMessage(new string(result.loginname).Trim('\0'), new string(result.msg).Trim('\0'));
    }

    /// <summary>
    /// 玩家完成任务
    /// </summary>
    /// <param name="message"></param>

    public override void CompleatMisssionMessage(object message)
    {
        // The mission-complete notice is copied up to its first NUL and added at the end of the
        // scrolling list as type 3, with the broadcast count set to 1.
        MessageStruct.taskSystemTip result = DataParse.AnalysisData<MessageStruct.taskSystemTip>((byte[])message);
        ScrollMsgStruct smsg = new ScrollMsgStruct();

        System.Text.StringBuilder Content_TB = new System.Text.StringBuilder(string.Empty);
        foreach (char c in result.Content)
        {
            if (c == '\0')
                break;
            Content_TB.Append(c);
        }

        Common.Log("content:" + Content_TB);
        smsg.Type = 3;
        smsg.Msg = Content_TB.ToString();
        AnnouncementView.iBroadcastCount = 1;
        AnnouncementView.ScrollMsgList.Add(smsg);
    }
    /// <summary>
    /// 收到服务器子类奖池广播
    /// </summary>
    /// <param name="data"></param>
    public override void GetAnnouncement(object data)
    {
        UnityEngine.Debug.Log("收到广播---------------------" + System.DateTime.Now.ToString("yyyy-MM-ss hh:mm:ss"));
        // The body holds a list of scroll messages, each copied up to its first NUL.
        List<MessageStruct.ScrollMessage> MessageList = DataParse.ByteListToStructList<MessageStruct.ScrollMessage>((byte[])data);

        foreach (MessageStruct.ScrollMessage msg in MessageList)
        {
            ScrollMsgStruct msgss = new ScrollMsgStruct();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in msg.message)
            {
                if (c == '\0')
                    break;
                sb.Append(c);
            }
            msgss.Msg = sb.ToString();
            UnityEngine.Debug.Log("Message:" + msgss.Msg);
            msgss.Type = msg.type;
            // Reset to 3 for every message, so the last one processed decides the value.
            AnnouncementView.iBroadcastCount = 3;

            // Type 1 jumps to the front of the scrolling list; every other type waits at the end.
            if (msgss.Type == 1)//插入到第一个
            {
                AnnouncementView.ScrollMsgList.Insert(0, msgss);
            }
            else
            {
                AnnouncementView.ScrollMsgList.Add(msgss);
            }
        }
    }
    /// <summary>
    /// A server reset is applied at once only in the Ready state; during play it is flagged and
    /// applied later by NoMoneyQuitRoom.
    /// </summary>
    public override void Get_ServerReset(object message)
    {
        if (gameStatus == GameStatus.Ready)
        {
            base.Get_ServerReset(message);
        }
        else
        {
            bServerReset = true;

        }
    }
    /// <summary>
    /// Reply to the game-list request sent by MatchBeginNotice: it finds the entry for MatchRoom
    /// and shows the match tip now in Ready state or marks it as pending.
    /// </summary>
    public void GameRoomList(object message)
    {
        List<GameRoomInfo> GRoom_Info = DataParse.ByteListToStructList<GameRoomInfo>((byte[])message);
        GameRoomInfo Recevid_RoomInfo = GRoom_Info.Find(item => item.uRoomID == MatchRoom.RoomID);
        if (gameStatus == GameStatus.Ready)
        {
            MatchTip_isGaming(true);
        }
        else
        {
            isGamingTip = true;
        }
        // If the player cannot afford the match room, only its entry limit is stored on MatchRoom
        // and the room list is left as it was; the tip's confirm button then finds the money short
        // and opens the pay prompt.
        if (GlobalClass.CurrentPlayer.WalletMoney < Recevid_RoomInfo.limitMoney)
        {
            MatchRoom.LimitMoney = Recevid_RoomInfo.limitMoney;
            return;
        }
        GlobalClass.RoomList.Clear();
        foreach (GameRoomInfo roomInfo in GRoom_Info)
        {
            Common.Log("房间名称：___" + new string(roomInfo.szGameRoomName).Trim('\0') + "IP：" + new string(roomInfo.szServiceIP).Trim('\0') + "___Port：" + roomInfo.uServicePort + "___金币限制:"+roomInfo.limitMoney);
            RoomInfo room = NewRoomInfo(roomInfo);
            if (room.bMatchRoom)
            {
                // The last five characters of the match times are cut off; a time string 19
                // characters long keeps its first 14.
                room.BeginTime = room.BeginTime.Substring(0, room.BeginTime.Length - 5);
                room.EndTime = room.EndTime.Substring(0, room.EndTime.Length - 5);
                MatchRoom = room;
            }
            // An entry that Contains reports as equal is removed and added again, so the newly
            // built room replaces the stored one.
            if (!GlobalClass.RoomList.Contains(room))
            {
                GlobalClass.RoomList.Add(room);
            }
            else
            {
                GlobalClass.RoomList.Remove(room);
                GlobalClass.RoomList.Add(room);
            }
        }
        // Sorted with RoomInfo's own ordering after the rebuild, the same list JumpBigRoom picks
        // its target from.
        GlobalClass.RoomList.Sort();
    }
    #endregion

//---------------不同的游戏的连接和断线提示---------------------
    #region 不同的游戏的连接和断线提示

    protected virtual void LostConnectDeal()
    {
    }
    #endregion

    /// <summary>
    /// Draws an IMGUI offer to move to a fuller desk, so it has to be called from OnGUI; it only
    /// shows while the player is ready, not in a Yiquan match and not already changing desk.
    /// </summary>
    protected void ChangeDesk()
    {
        if (gameStatus == GameStatus.Ready && BChangeDesk == false && GlobalClass.CurrentPlayer.IsReady == true && GlobalClass.IsYiQuanSai == false)
        {
            int num = 0;
            // Seats on the current desk; DDZ counts only the first three. num is how many of them
            // are taken.
            int DeskNum = GlobalClass.CurrenDeskInfo.UserList.Length;
            if (GlobalClass.CurrentRoomInfo.GameID == (int)GameID.DDZ)
            {
                DeskNum = 3;
            }
            for (int i = 0; i < DeskNum; i++)
            {
                if (GlobalClass.CurrenDeskInfo.UserList[i] != null)
                {
                    num++;
                }
            }
            // A full desk gets no offer. Otherwise fewUser counts down from one below the seat
            // count to num, looking for another free desk without the guiBin flag holding exactly
            // that many players: with 4 seats and 2 taken it looks for a desk of 3, then one of 2.
            if (num < DeskNum)
            {
                int fewUser = DeskNum - 1;
                bool bFindSuitDesk = false;
                int findDeskIndex = -1;
                for (; fewUser >= num; fewUser--)
                {
                    for (int desk = 0; desk < GlobalClass.RoomDeskList.Count; desk++)
                    {
                        // Desks with status 1 and the player's own desk are skipped.
                        if (GlobalClass.RoomDeskList[desk].deskStatus == 1 || GlobalClass.RoomDeskList[desk].DeskID == GlobalClass.CurrenDeskInfo.DeskID)
                        {
                            continue;
                        }
                        int iUser = 0;
                        for (int i = 0; i < GlobalClass.RoomDeskList[desk].UserList.Length; i++)
                        {
                            if (GlobalClass.RoomDeskList[desk].UserList[i] != null)
                            {
                                iUser++;
                            }
                        }
                        if (iUser == fewUser && GlobalClass.RoomDeskList[desk].guiBin == false)
                        {
                            bFindSuitDesk = true;
                            findDeskIndex = desk;
                            break;
                        }
                    }
                    // The outer loop stops at the first match, so the fullest level wins and
                    // within it the lowest desk index.
                    if (bFindSuitDesk)
                    {
                        break;
                    }
                }
                if (bFindSuitDesk)
                {
                    GUIStyle changegand3 = new GUIStyle();
                    changegand3.normal.background = AssetsLoader.CoomonRes.images["ksjr_tip"] as Texture2D;
                    // The desk is shown 1-based and padded to two digits: index 4 shows 05 and
                    // index 12 shows 13.
                    string showDesk = findDeskIndex < 9 ? "0" + (findDeskIndex + 1) : (findDeskIndex + 1).ToString();
                    GUI.BeginGroup(new Rect(Screen.width / 2 - 150, Screen.height - 250, 309, 102), string.Empty, changegand3);
                    GUIStyle chszcsz = SetGUIStyle.SetFontStyle(14, new Color(1f, 1f, 0f), FontStyle.Bold);
                    GUI.Label(new Rect(74, 22, 20, 20), showDesk + string.Empty, chszcsz);
                    GUI.Label(new Rect(154, 22, 15, 20), fewUser.ToString(), chszcsz);
                    GUIStyle changgd4 = new GUIStyle();
                    changgd4.normal.background = AssetsLoader.CoomonRes.images["ksjr_b1"] as Texture2D;
                    changgd4.hover.background = AssetsLoader.CoomonRes.images["ksjr_b2"] as Texture2D;
                    changgd4.active.background = AssetsLoader.CoomonRes.images["ksjr_b3"] as Texture2D;
                    if (GUI.Button(new Rect(160, 50, 119, 31), string.Empty, changgd4))
                    {
                        // Non-VIP players get a message with a membership link instead; EndGroup
                        // runs before the return so the BeginGroup above stays paired.
                        if(GlobalClass.CurrentPlayer.IsVIP<=0)
                        {
                            MessageBufferStruct msgBuf = new MessageBufferStruct();
                            msgBuf.MsgType = MsgDialogType.Infomation;
                            msgBuf.IsUrlLink = true;
                            msgBuf.UrlAddress = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/BlueDiamondMemberUrl");
                            msgBuf.UnderLineCounts = 20;
                            msgBuf.Msg = "您需要开通会员才可使用该功能！";
                            GlobalClass.MsgBox.AddToBuffer(msgBuf);
                            GUI.EndGroup();
                            return;
                        }
                        // Only the flag is set; the found desk is just displayed, and
                        // JoinDeskResult acts on BChangeDesk when a desk join succeeds.
                        BChangeDesk = true;
                        CloseHelp();
                    }
                    GUI.EndGroup();
                }
            }
        }
    }

    /// <summary>
    /// 高倍场续币功能
    /// </summary>
    /// <param name="winMoney"></param>
    protected void JumpBigRoom(int winMoney)
    {
        // The higher-stakes offer is skipped in Yiquan or match rooms, when the win is under 30
        // times the room's coin (with a coin of 100, 3000 continues and 2900 stops), and while a
        // match tip is pending.
        if (GlobalClass.IsYiQuanSai||GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            return;
        }
        if (winMoney / GlobalClass.CurrentRoomInfo.Coin < 30)
        {
            return;
        }
        if (isGamingTip)
        {
            return;
        }
        List<RoomInfo> jumproomlist = new List<RoomInfo>();
        // Candidates are ordinary rooms with a higher coin than the current one whose entry limit
        // the wallet meets.
        foreach (RoomInfo room in GlobalClass.RoomList)
        {
            if (room.bMatchRoom || room.Yiquan || room.Coin <= GlobalClass.CurrentRoomInfo.Coin)
            {
                continue;
            }
            else if (GlobalClass.CurrentPlayer.WalletMoney >= room.LimitMoney)
            {
                jumproomlist.Add(room);
            }
        }
        if (jumproomlist.Count > 0)
        {
            JumpObject = GameObject.Instantiate(AssetsLoader.MaJiangRes.spare1["jump_button_UI"]) as GameObject;
            // The close button is found by name across the scene, so it has to be an active object
            // once the jump prefab has been instantiated.
            GameObject cancelbtn = GameObject.Find("Jump_close_btn");
            JumpObject.GetComponent<ButtonAction>().OnClicked = () =>
            {
                // Accepting leaves the current room: logs out and disconnects the room link,
                // clears the cached room data, and sets BChangeRoom so OnConnectionLost,
                // RoomLoginResult and JoinDeskResult follow the room-change path.
                SmartClient.Logout();
                SmartClient.Disconnect();
                GlobalClass.RoomUsersList.Clear();
                GlobalClass.RoomDeskList.Clear();
                GlobalClass.OtherUsersInRoom.Clear();
                GlobalClass.IsRequestDeskData = false;
                LostConnectType = 2;
                BChangeRoom = true;
                GlobalClass.IsStartHeartSend = true;

                // Takes the last candidate in RoomList order as the new room.
                GlobalClass.CurrentRoomInfo = jumproomlist[jumproomlist.Count - 1];

                GameObject.Destroy(JumpObject);
                if (RoomTaskInstance.Mission_Button != null)
                {
                    GameObject.Destroy(RoomTaskInstance.Mission_Button);
                }
                if (RoomTaskInstance.Mission_Content != null)
                {
                    GameObject.Destroy(RoomTaskInstance.Mission_Content);
                }
                // The subclass hook takes over clearing the scene and entering the new room.
                ChangeRoomClearSence();
            };
            cancelbtn.GetComponent<ButtonAction>().OnClicked = () =>
            {
                GameObject.Destroy(JumpObject);
            };
        }
    }

    /// <summary>
    /// Empty hook called after a room switch is set up in JumpBigRoom or MatchTip_isGaming;
    /// subclasses clear their scene and continue into the new room.
    /// </summary>
    protected virtual void ChangeRoomClearSence()
    {
    }
    public override void MatchBeginNotice(object message)
    {
        // Ignored while already in a match room.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom == true) return;
        MessageStruct.MatchBeginNotcie nb = DataParse.AnalysisData<MessageStruct.MatchBeginNotcie>((byte[])message);
        MatchRoom = GlobalClass.RoomList.Find(item => item.RoomID == nb.roomid);

        // A match room not in the cached list is set up from the notice alone, and the room list
        // for its game is requested through the lobby with IDs 200 and 206; GameRoomList handles
        // the reply and shows the tip.
        if (MatchRoom == null)
        {
            MatchRoom = new RoomInfo();
            MatchRoom.RoomID = nb.roomid;
            MatchRoom.GameID = nb.gameid;
            GameList gl;
            gl = new GameList();
            gl.uGameID = nb.gameid;
            new SmartFox().SendData(gl, 200, 206);
        }
        else
        {
            // A known match room shows the tip now if the player is only ready; during play it is
            // marked pending.
            if (gameStatus == GameStatus.Ready)
            {
                MatchTip_isGaming(true);
            }
            else
            {
                isGamingTip = true;
            }
        }
    }
    /// <summary>
    /// Clears the pending flag, creates the tip window for game ID 10101010 or 20038400 if it does
    /// not exist yet, and binds its buttons again each time it is called.
    /// </summary>
    public void MatchTip_isGaming(bool MovePos)
    {
        isGamingTip = false;
        if (MatchTip == null)
        {
            if (GlobalClass.CurrentRoomInfo == null)
            {
                return;
            }
            switch (GlobalClass.CurrentRoomInfo.GameID)
            {
                case 10101010:
                    MatchTip = (GameObject)GameObject.Instantiate(AssetsLoader.CoomonRes.Spare1["MatchTip_Window"] as GameObject);
                    MatchTip.transform.position = new Vector3(0.01167021f, 0.08271851f, -6.428593f);
                    MatchTip.transform.localScale = new Vector3(0.2972492f, 0.2286423f, 0.2691704f);
                    break;
                case 20038400:
                    MatchTip = GameObject.Instantiate(AssetsLoader.CoomonRes.Spare1["MatchTip_Window"]) as GameObject;
                    // MovePos only affects the 20038400 window; the 10101010 window always gets
                    // its fixed placement.
                    if (MovePos) MatchTip.transform.position = new Vector3(-5.926249f, 15.78938f, -35.5924f);
                    break;
            }
        }
        GameObject confirm = Common.FindChild(MatchTip, "MatchTip_confirm");
        GameObject cancel = Common.FindChild(MatchTip, "MatchTip_cancel");
        confirm.GetComponent<ButtonAction>().OnClicked = () =>
        {
            // Short of the entry limit: the tip closes and a second window offers the pay centre.
            // Its buttons are bound only when it is created, so an existing MatchTip2 keeps its
            // earlier handlers.
            if (GlobalClass.CurrentPlayer.WalletMoney < MatchRoom.LimitMoney)
            {
                GameObject.Destroy(MatchTip);
                if (MatchTip2 == null)
                {
                    if (GlobalClass.CurrentRoomInfo == null)
                    {
                        return;
                    }
                    switch (GlobalClass.CurrentRoomInfo.GameID)
                    {
                        case 10101010:
                            MatchTip2 = (GameObject)GameObject.Instantiate(YbhsResourceInAssetsBundle.Spare1["MatchTip2_Window"] as GameObject);
                            MatchTip2.transform.position = new Vector3(0.08172017f, 0.07432556f, -6.162735f);
                            MatchTip2.transform.localScale = new Vector3(0.2414601f, 0.2412008f, 0.1024364f);
                            break;
                        case 20038400:
                            MatchTip2 = GameObject.Instantiate(AssetsLoader.MaJiangRes.spare1["MatchTip2_Window"]) as GameObject;
                            break;
                    }
                    GameObject confirm2 = Common.FindChild(MatchTip2, "MatchTip2_confirm");
                    GameObject cancel2 = Common.FindChild(MatchTip2, "MatchTip2_cancel");
                    confirm2.GetComponent<ButtonAction>().OnClicked = () =>
                    {
                        LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
                        GameObject.Destroy(MatchTip2);
                    };
                    cancel2.GetComponent<ButtonAction>().OnClicked = () =>
                    {
                        GameObject.Destroy(MatchTip2);
                    };
                }
            }
            else
            {
                // For ybhs, either as the current game or the match's game, the room is handed
                // over through JoinMatchRoom and CloseHelp without leaving the room here.
                if (GlobalClass.CurrentRoomInfo.GameID == (int)GameID.ybhs || MatchRoom.GameID == (int)GameID.ybhs)
                {
                    GlobalClass.JoinMatchRoom = MatchRoom;
                    CloseHelp();
                }
                else
                {
                    // Otherwise the room is left the same way as in JumpBigRoom, but flagged with
                    // BChangeRoomIng, and the match room becomes the current room.
                    SmartClient.Logout();
                    SmartClient.Disconnect();
                    GlobalClass.RoomUsersList.Clear();
                    GlobalClass.RoomDeskList.Clear();
                    GlobalClass.OtherUsersInRoom.Clear();
                    GlobalClass.IsRequestDeskData = false;
                    LostConnectType = 2;
                    BChangeRoomIng = true;
                    GlobalClass.IsStartHeartSend = true;

                    GlobalClass.CurrentRoomInfo = MatchRoom;
                    if (RoomTaskInstance.Mission_Button != null)
                    {
                        GameObject.Destroy(RoomTaskInstance.Mission_Button);
                    }
                    if (RoomTaskInstance.Mission_Content != null)
                    {
                        GameObject.Destroy(RoomTaskInstance.Mission_Content);
                    }
                    ChangeRoomClearSence();


                    GameObject.Destroy(MatchTip);
                }
            }
        };
        // Cancel only closes the tip; MatchRoom stays set.
        cancel.GetComponent<ButtonAction>().OnClicked = () =>
        {
            GameObject.Destroy(MatchTip);
        };
    }
    /// <summary>
    /// Coroutine that waits the given seconds and then writes the room and desk title into the
    /// TextMesh on ob.
    /// </summary>
    public System.Collections.IEnumerator ChangDeskInfo(GameObject ob, float time)
    {
        yield return new WaitForSeconds(time);

        // A bJiabei desk gets the VIP label and doubled coin; with a coin of 50 and DeskID 4 the
        // text ends in -贵宾房100金币场-5桌, since the desk number is shown 1-based.
        if (GlobalClass.CurrenDeskInfo.bJiabei)
        {
            ob.GetComponent<TextMesh>().text = GlobalClass.CurrentRoomInfo.RoomName + "-贵宾房" + GlobalClass.CurrentRoomInfo.Coin * 2 + "金币场-" + (GlobalClass.CurrenDeskInfo.DeskID + 1) + "桌";
        }
        else
        {
            ob.GetComponent<TextMesh>().text = GlobalClass.CurrentRoomInfo.RoomName + "-" + GlobalClass.CurrentRoomInfo.Coin + "金币场-" + (GlobalClass.CurrenDeskInfo.DeskID + 1) + "桌";
        }
    }
}
