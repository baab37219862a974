/*
 * Runs the client side of a four-seat card table scene by decoding server byte messages with
 * DataParse, updating the shared GlobalClass desk and player records, writing the results into the
 * role views of GameView, and then calling GameStateManager.Execution so the current state can
 * react. Server seat numbers are turned into screen directions with
 * JlhsGameConfigData.GetPlayerDirection before they index RolesVO. Messages that arrive while the
 * state machine cannot take them are parked in static lists or instance queues. Kick results with
 * code 2 are held back behind a short animation before they reach the base handler. OnGUI draws
 * the chat, settings, volume, exit and invite windows, and audio settings are kept in PlayerPrefs.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class JlhsMain : GameParent
{

    /// <summary>
    /// Holds raw kick messages whose result is 2, from KickUserResult until HideFlyingAllInPrefab
    /// hands each one to the base handler. It is null when no such batch is pending, and both
    /// readers check for that.
    /// </summary>
    private List<object> CollapseMessages = null;
    public JlhsResource GameResource;
    public JlhsGameModel GameModel;
    /// <summary>
    /// This is static, so the server object outlives this component, and every run of Init replaces
    /// it.
    /// </summary>
    public static JlhsServer ybhsServer;
    public JlhsView GameView;
    public JlhsGameStateManager GameStateManager;

    /// <summary>
    /// 暂存的阶段切换消息
    /// </summary>
    public static List<JlhsDataClass.PhaseGoto> PhaseGotoMessageList = new List<JlhsDataClass.PhaseGoto>();
    /// <summary>
    /// These queues and the PhaseGoto list above hold responses that arrived while the state
    /// machine was in a state that could not take them. Because they are static, they keep their
    /// contents across instances and scene loads. This class only appends to them and never clears
    /// them.
    /// </summary>
    public static List<JlhsDataClass.BidCardResponseData> BidCardResponseDataList = new List<JlhsDataClass.BidCardResponseData>();
    public static List<JlhsDataClass.LiangCardResult> LiangResponseDataList = new List<JlhsDataClass.LiangCardResult>();
    public static List<JlhsDataClass.QiuCardResult> JiuResponseDataList = new List<JlhsDataClass.QiuCardResult>();
    public static List<MessageStruct.UserAction> UserLeaveList = new List<MessageStruct.UserAction>();

    private AnnouncementView JLHS_announcementView;

    /// <summary>
    /// 退出游戏界面显示
    /// </summary>
    private bool ShowExitDiag = false;
    /// <summary>
    /// The field initializer computes this once, before Awake changes the resolution, so the dialog
    /// is centred on whatever screen size existed when the component was created. At 1024x768 its
    /// top-left corner would be (338, 297). GUI.Window in OnGUI writes the dragged position back
    /// into it.
    /// </summary>
    Rect ExitRect_Hs = new Rect(Screen.width / 2 - 87 * 2, Screen.height / 2 - 87, 347, 175);

    private Dictionary<string, GameObject> UserName;

    /// <summary>
    /// 当前用户右家的玩家
    /// </summary>
    public UserInfo RightPlayer;
    /// <summary>
    /// 当前用户左家的玩家
    /// </summary>
    public UserInfo LeftPlayer;
    /// <summary>
    /// 当前用户对家的玩家
    /// </summary>
    public UserInfo DmPlayer;

    public GUISkin GameSkin;

    string urlToHelp;

    #region 界面UI

    Rect positionTopCamera, positionTopSetter, positionTopVolume, positionTopHelp;
    Rect positionSetterFrame, positionMusicSetterFrame;
    bool isShowSetterFrame, isShowMusicSetterFrame;

    Rect positionEffectVolumeSlider, positionBackGroundVolumeSlider, positionHumanVolumeSlider;
    Rect positionBtnSaveSetter, positionBtnCancelSetter;
    /// <summary>
    /// -1 is a sentinel that means no pending edit. OnGUI copies the ConstString volumes in only
    /// while tempEffectVolume is negative. SaveGameSettingValue writes back only non-negative
    /// values and then resets all three to -1.
    /// </summary>
    float tempEffectVolume = -1f, tempBgvolume = -1f, tempHumanvolume = -1f;
    /// <summary>
    /// The master slider value runs opposite to the stored volumes, because each volume is 1 minus
    /// the slider. The 0.3 set in Init therefore corresponds to volumes of 0.7.
    /// </summary>
    float AllSoundvolume;

    Rect positionExitGameMessageBox, positionBtnSureExitGame, positionBtnCancelExitGame;

    Rect LeftPositionPlayerInfoFrame, RightPositionPlayerInfoFrame, DmPositionPlayerInfoFrame;

    /// <summary>
    /// 邀请按钮
    /// </summary>
    Rect RectInvateBtn;
    #endregion

    /// <summary>
    /// Holds join messages deferred while the kick animation flag is set. A null value means no
    /// replay is scheduled, and UserJoin uses that to decide whether to Invoke DelayUserJoin.
    /// </summary>
    List<object> delayUserJoinMessageList = null;


    /// <summary>
    /// OnResponseGetChooseRoleResult appends choose-role results here, and ChooseRoleHelp applies
    /// them oldest first.
    /// </summary>
    List<JlhsDataClass.ChooseRoleResult> UserChooseRoleDataList = new List<JlhsDataClass.ChooseRoleResult>();

    /// <summary>
    /// UserReady appends ready notices here, and ReadyHelp applies them oldest first.
    /// </summary>
    List<MessageStruct.UserAction> UserReadyDataList = new List<MessageStruct.UserAction>();

    Rect RectRoomInfo;

    /// <summary>
    /// PlayFlyingAllInPrefabs adds the objects it spawns to this list, and HideFlyingAllInPrefab
    /// destroys them and empties it.
    /// </summary>
    List<GameObject> flyingAllInPrefabs = new List<GameObject>();

    /// <summary>
    /// Delay and EnforceOnTimerInvokeEvent raise this event with this component's gameObject.
    /// RemoveOnTimerInvokeEvent drops every subscriber at once.
    /// </summary>
    public event TimerInvokeEventHandler OnTimerInvokeEvent;
    public delegate void TimerInvokeEventHandler(GameObject e);


    /// <summary>
    /// Init runs before the connection check, so the skins, chat, views and announcement view that
    /// OnGUI uses exist even when Awake returns early after disconnecting. Outside the editor, a
    /// missing connection skips every request. In the editor the check is bypassed.
    /// </summary>
    void Awake()
    {
        Screen.SetResolution(1024, 768, false);
        Application.targetFrameRate = 60;
        Application.runInBackground = true;

        Init();

        if (!SmartClient.IsConnected() && !Application.isEditor) //check is lost connect
        {
            Common.Log("进入游戏丢失链接.......");
            Common.DisConnectServer();
            return;
        }
        // A first entry sends one code pair and asks for the role table right away. A reconnect
        // first joins a room if none is active and then sends a different code pair.
        if (!GlobalClass.IsReconnect)
        {
            SendData(301, 51);

            OnRequestGetRole();
        }
        else
        {
            if (SmartClient.GetActiveRoom() == null)
            {
                SmartClient.AutoJoin();
            }
            SendData(301, 52);
        }

        GlobalClass.IsStartHeartSend = false; // 不再让QA超时断开能点机制起作用

        // The announcement coroutine starts in both branches above. It is not reached when the
        // disconnect branch returns.
        StartCoroutine(JLHS_announcementView.ReBroadcast());
    }

    /// <summary>
    /// 桌面上创建4个玩家播放选择角色动画
    /// </summary>
    void Start()
    {
        // Init left GameStateManager in StateSelectRole, so this first Execution runs that state.
        GameStateManager.Execution();
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        CloseHelp();
    }

    /// <summary>
    /// OnApplicationQuit also calls this method. While the connection is alive,
    /// Application.CancelQuit stops the quit, and the player leaves the room and sends the leave
    /// message instead. LeaveDeskResult handles the server's answer through ProcessQuit. When
    /// IsLostConnect is set, only the base behaviour runs.
    /// </summary>
    public override void CloseHelp()
    {
        base.CloseHelp();
        if (! this.IsLostConnect)
        {
            GlobalClass.CurrentPlayer.HasSelectedRole = false;
            Application.CancelQuit();
            NoMoneyQuitRoom("JiLinHongShiRoom");
            SendUserLeave();
        }
    }



    /// <summary>
    /// HasSelectedRole is reset here, in OnConnectionLost and in CloseHelp. ChooseRoleHelp,
    /// OnResponseGetRoles and OnResponseRestoreData read this flag to decide whether the
    /// role-select frame still needs updating.
    /// </summary>
    public override void OnLogout()
    {
        GlobalClass.CurrentPlayer.HasSelectedRole = false;
        Application.LoadLevel("Hall");
    }

    public override void OnConnectionLost()
    {
        GlobalClass.CurrentPlayer.HasSelectedRole = false;
        base.OnConnectionLost();
    }


    /// <summary>
    /// 用户加入房间
    /// 先显示自己在桌上的信息界面
    /// 在显示其他玩家的提示
    /// </summary>
    /// <param name="message"></param>
    public override void UserJoin(object message)
    {
        //接收当前加入用户的信息
        MessageStruct.UserAction ua =
            DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);

        // The selected chat friend is cleared on every join message, including the ones that are
        // then queued for later.
        PublicYBHS_Chat.SelectFriendName = string.Empty;
        //进入游戏界面
        if (GameStateManager.GameJudge.IsReceiveCollapseMessage)
        {
            // While a kick animation is running, joins are queued and replayed after five seconds
            // instead of being drawn at once. The join that starts a list schedules its replay;
            // later joins wait in the same list.
            if (delayUserJoinMessageList == null)
            {
                delayUserJoinMessageList = new List<object>();
                Invoke("DelayUserJoin", 5.0f);
            }
            delayUserJoinMessageList.Add(message);
            return;
        }
        // The desk is looked up in GlobalClass.RoomDeskList by the message's desk id, so it must
        // already be listed. If Find returns null, the reads of DeskID and UserList below throw.
        ClientDeskInfo clientDeskInfo = GlobalClass.RoomDeskList.Find(item => item.DeskID == ua.deskID);
        GlobalClass.CurrenDeskInfo = clientDeskInfo;

        // The label shows the desk id plus one, so desk 0 appears as table 1.
        this.GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>()
            .text = string.Format("吉林红十【{0}金币场/{1}/{2}号桌】", 
            GlobalClass.CurrentRoomInfo.Coin.ToString(), GlobalClass.CurrentRoomInfo.RoomName, GlobalClass.CurrenDeskInfo.DeskID + 1);
        GameResource.ResourceInScenes.resTopTegs["RoomInfo"].SetActiveRecursively(true);
        GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<MeshRenderer>().material.color = new Color(0.6784314F, 0.572549F, 0.1529412F);
        //如果登陆用户桌子方向为=999  说明刚刚进入房间
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            // The local seat is found by matching the user id, and the loop stops at the first
            // match. The direction stored here is what every later RolesVO index for the local
            // player relies on.
            foreach (UserInfo user in clientDeskInfo.UserList)
            {
                if (user == null)
                {
                    continue;
                }
                if (user.UserID == GlobalClass.CurrentPlayer.UserID)
                {
                    GlobalClass.CurrentPlayer.DeskIndex = user.DeskIndex;
                    //获取  当前玩家的方向
                    GlobalClass.CurrentPlayer.DeskDirection = JlhsGameConfigData.GetPlayerDirection((int)GlobalClass.CurrentPlayer.DeskIndex);
                    break;
                }
            }
            //初始化自己的信息到桌子集合中
            clientDeskInfo.UserList[(int)GlobalClass.CurrentPlayer.DeskIndex] = GlobalClass.CurrentPlayer;
            //遍历桌子ID  显示桌上其他用户头像
            foreach (UserInfo user in clientDeskInfo.UserList)
            {
                //获取桌面信息
                if (user != null)
				{
					// AddUserInfo updates the neighbour fields and the role view for each occupied
					// seat. The local player's slot was just replaced with
					// GlobalClass.CurrentPlayer, so that object is the one shown for the own seat.
					AddUserInfo(user);
				}
            }
        }
        else // 其他玩家进入游戏界面
        {

            // For another player's join, the new player is read from the desk slot named by the
            // message's station. That slot must already hold a user, or reading NickName throws.
            UserInfo player = clientDeskInfo.UserList[ua.station];
			PublicYBHS_Chat.AddSystemMessage(player.NickName + "进入了");
			
			GameStateManager.main.GameView.ScenesVO.OtherSound.audio.PlayOneShot(
                AssetsLoader.LoadingRes.Sounds["ssg_fx_User_in"] as AudioClip);
            //头像显示玩家信息
            AddUserInfo(player);
        }
    }

    /// <summary>
    /// DelayUserJoin is invoked five seconds after the first deferred join, and it does nothing
    /// when the queue is empty. The kick path clears the collapse flag about three seconds after
    /// the kick (1 s before the animation plus 2 s before hiding it). A join queued after the kick
    /// is therefore normally replayed after the flag has already been cleared.
    /// </summary>
    private void DelayUserJoin()
    {
        if (delayUserJoinMessageList == null)
        {
            return;
        }
        if (delayUserJoinMessageList.Count == 0)
        {
            return;
        }
        // A replayed join may find the collapse flag still set and queue itself again. The pending
        // joins are taken out first, so such a join goes into a new list with its own Invoke.
        List<object> pendingJoins = delayUserJoinMessageList;
        delayUserJoinMessageList = null;
        for (int i = 0; i < pendingJoins.Count; i++)
        {
            UserJoin(pendingJoins[i]);
        }
        // The field no longer refers to this list, so clearing it only empties the local copy.
        pendingJoins.Clear();
    }
    /// <summary>
    /// 增加玩家信息
    /// </summary>
    /// <param name="user"></param>
    private void AddUserInfo(UserInfo user)
    {
        // The user's direction is recomputed from the seat every time the user is shown, so any
        // DeskDirection stored earlier is overwritten.
        int place = (int)user.DeskIndex;
        //获取玩家的方向
        user.DeskDirection = JlhsGameConfigData.GetPlayerDirection(place);

        // The current-seat case and any unknown direction fall through without touching
        // RightPlayer, DmPlayer or LeftPlayer.
        switch (user.DeskDirection)
        {
            case DeskDircetion.当前:
            default:
                break;
            case DeskDircetion.右边:
                RightPlayer = user;
                break;
            case DeskDircetion.对面:
                DmPlayer = user;
                break;
            case DeskDircetion.左边:
                LeftPlayer = user;
                break;
        }
        DisPlayerInfo(user);
    }


    /// <summary>
    /// Fills the role view at the user's direction. Both RoleId and Seat are taken from the desk
    /// index here. OnResponseGetRoles and ChooseRoleHelp later write the server's role ids over
    /// RoleId. Level and experience come from GetLevelAndExp filling the two ref variables, which
    /// start at -1.
    /// </summary>
    private void DisPlayerInfo(UserInfo user)
    {
        int direction = (int)user.DeskDirection;
        int roleID = (int)user.DeskIndex;
        int level = -1;
        int exp = -1;
        int eExp = user.Experience;

        GameModel.GaneCinfigData.GetLevelAndExp(eExp, ref level, ref exp);
        GameView.RolesVO.RolesVO[direction].RoleId = roleID;
        GameView.RolesVO.RolesVO[direction].Level = level;
        GameView.RolesVO.RolesVO[direction].CurrectExp = exp;
        //玩家的座位
        GameView.RolesVO.RolesVO[direction].Seat = (JlhsRoleSeatIDEnum)roleID;
        GameView.RolesVO.RolesVO[direction].SeatDirection = (DeskDircetion)direction;
        //切换玩家状态
        GameView.RolesVO.RolesVO[direction].CurrectState = JlhsRoleStateEnum.SelectRole;
        // When the shown user sits at the local player's direction, the role table is requested
        // again, so OnResponseGetRoles repaints the seats once the reply is handled.
        if (user.DeskDirection == GlobalClass.CurrentPlayer.DeskDirection)
        {
            OnRequestGetRole();
        }
    }

    /// <summary>
    /// Sends an empty NoData body, so the request is identified only by its two codes.
    /// </summary>
    public void OnRequestGetRole()
    {
        SendData<JlhsDataClass.NoData>(new JlhsDataClass.NoData(), 302, 133);
    }

    /// <summary>
    /// The reply is a char array of "seat,role" pairs separated by ';'. The last ';' is removed so
    /// that Split yields one entry per seat, and a pair whose role part contains "-1" is skipped.
    /// For example, "2,5;0,-1;1,7;3,-1;" sets role 5 at seat 2 and role 7 at seat 1. A string
    /// without any ';' makes LastIndexOf return -1, and then Remove throws.
    /// </summary>
    public void OnResponseGetRoles(object message)
    {
        JlhsDataClass.StationRoleID obj = DataParse.AnalysisData<JlhsDataClass.StationRoleID>((byte[])message);

        string result = new string(obj.result);

        result = result.Remove(result.LastIndexOf(';'), 1).Trim();

        //0,11;1,-1;2,-1;3,-1
        string[] strRoleIDs = result.Split(';');

        int direction = -1;
        int seatID = -1;
        int roleID = -1;

        foreach (string id in strRoleIDs)
        {
            string[] data = id.Split(',');
            if (data[1].Contains("-1"))
            {
                continue;
            }
            seatID = int.Parse(data[0]);
            roleID = int.Parse(data[1]);

            direction = (int)JlhsGameConfigData.GetPlayerDirection(seatID);
            GameView.RolesVO.RolesVO[direction].RoleId = roleID;
            GameView.RolesVO.RolesVO[direction].Seat = (JlhsRoleSeatIDEnum)seatID;
            GameView.RolesVO.RolesVO[direction].CurrectState = JlhsRoleStateEnum.SitDown;
            GameView.RolesVO.RolesVO[direction].UpdateBody();


            // The select frame receives this role with true only while the local player has not
            // picked a role. UserLeave passes false for a departing player's role.
            if (!GlobalClass.CurrentPlayer.HasSelectedRole)
            {
                GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(roleID, true);
            }

            // The ready bubble for the own direction comes from the local IsReady flag. For any
            // direction it also comes from the first desk user whose direction matches.
            if (direction == (int)GlobalClass.CurrentPlayer.DeskDirection && GlobalClass.CurrentPlayer.IsReady)
            {
                GameView.RolesVO.RolesVO[direction].DisPlayBubbleTipReady();
            }

            foreach (UserInfo info in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (info == null)
                {
                    continue;
                }
                if ((int)info.DeskDirection == direction)
                {
                    if (info.IsReady)
                    {
                        GameView.RolesVO.RolesVO[direction].DisPlayBubbleTipReady();
                    }
                    break;
                }
            }
        }
        // The frame is shown after all entries are handled, even when every entry was skipped.
        GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
    }

    /// <summary>
    /// Disconnect notices for other users are received and ignored here.
    /// </summary>
    public override void UserCut(object message)
    {
    }

    /// <summary>
    /// 断线重连
    /// </summary>
    /// <param name="message"></param>
    public override void UserReCome(object message)
    {
        // Rebinds the desk and the neighbour fields after a reconnect. The own seat is taken from
        // the message only while DeskIndex is still Init.
        MessageStruct.UserAction userAction =
            DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);

        GlobalClass.CurrenDeskInfo =
            GlobalClass.RoomDeskList.Find(item => item.DeskID == userAction.deskID);

        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)userAction.station;

            GlobalClass.CurrentPlayer.DeskDirection =
                JlhsGameConfigData.GetPlayerDirection(userAction.station);
        }

        foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
        {
            if (user == null)
            {
                continue;
            }
            user.DeskDirection = JlhsGameConfigData.GetPlayerDirection((int)user.DeskIndex);
            // Directions other than left, right and opposite, including the local player's, leave
            // the three neighbour fields unchanged.
            switch (user.DeskDirection)
            {
                case DeskDircetion.左边:
                    LeftPlayer = user;
                    break;
                case DeskDircetion.右边:
                    RightPlayer = user;
                    break;
                case DeskDircetion.对面:
                    DmPlayer = user;
                    break;
            }
        }
    }

    /// <summary>
    /// After the base update, each neighbour whose UserID equals the message's userId gets its data
    /// refreshed, and the three checks are independent. Init assigns a fresh UserInfo to each of
    /// the three fields.
    /// </summary>
    public override void UpdateSingleInfo(object message)
    {
        base.UpdateSingleInfo(message);

        MessageStruct.PlayerList objPlayer =
            DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);

        if (RightPlayer != null && RightPlayer.UserID == objPlayer.userId)
        {
            UpdateDeskOtherUserInfo(objPlayer, RightPlayer);
        }

        if (DmPlayer != null && DmPlayer.UserID == objPlayer.userId)
        {
            UpdateDeskOtherUserInfo(objPlayer, DmPlayer);
        }

        if (LeftPlayer != null && LeftPlayer.UserID == objPlayer.userId)
        {
            UpdateDeskOtherUserInfo(objPlayer, LeftPlayer);
        }

    }

    /// <summary>
    /// 请求选定的角色
    /// </summary>
    /// <param name="roleId"></param>
    public void OnRequestChooseRole(int roleId)
    {
        JlhsDataClass.ChooseRole objForSend = new JlhsDataClass.ChooseRole();
        objForSend.roleID = roleId;
        SendData<JlhsDataClass.ChooseRole>(objForSend, 302, 130);
    }

    /// <summary>
    /// 接收到返回的 选择的角色 后重构场景
    /// </summary>
    /// <param name="message"></param>
    public void OnResponseGetChooseRoleResult(object message)
    {
        JlhsDataClass.ChooseRoleResult obj = DataParse.AnalysisData<JlhsDataClass.ChooseRoleResult>((byte[])message);


        // In the role-selection state the select frame is rebuilt from scratch on every result.
        // This happens before the Init guard below, so the frame is recreated even when the result
        // is then ignored.
        if (GameStateManager.StateCurrect == GameStateManager.StateSelectRole)
        {
            GameView.ScenesVO.ScenesRolesSelectFrame = new JlhsRolesSelectFrame(GameStateManager, GameStateManager.main.GameResource);
            GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
        }

        // Results that arrive before the local seat is known are dropped, because ChooseRoleHelp
        // compares directions with the local player's.
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            return;
        }
        //记录接收到的数据
        UserChooseRoleDataList.Add(obj);

        // Count is 1 only when the queue was empty before this Add. If ChooseRoleHelp is already
        // running further up the stack, for example when a result is delivered during its
        // Execution call, the new entry is only queued and the running loop picks it up.
        if (UserChooseRoleDataList.Count < 2)
        {
            ChooseRoleHelp();
        }
    }

    /// <summary>
    /// Applies the queued results oldest first. For each result it sets the role view for that
    /// seat, marks the local player or the matching desk user ready with USER_ARGEE, shows the
    /// ready bubbles, shows the frame and runs the state machine once. Entry 0 is removed only
    /// after Execution returns, so a reentrant call sees a non-empty queue and does not start a
    /// second loop.
    /// </summary>
    protected void ChooseRoleHelp()
    {
        //处理接收到的数据
        while (UserChooseRoleDataList.Count > 0)
        {
            int direction = (int)JlhsGameConfigData.GetPlayerDirection(UserChooseRoleDataList[0].station);
            GameView.RolesVO.RolesVO[direction].RoleId = UserChooseRoleDataList[0].roleID;
            GameView.RolesVO.RolesVO[direction].Seat = (JlhsRoleSeatIDEnum)UserChooseRoleDataList[0].station;
            GameView.RolesVO.RolesVO[direction].SeatDirection = (DeskDircetion)direction;
            GameView.RolesVO.RolesVO[direction].CurrectState = JlhsRoleStateEnum.SitDown;
            //随机给玩家选择的角色 配置一个假的随机身体动画
            GameView.RolesVO.RolesVO[direction].UpdateBody();

            if (!GlobalClass.CurrentPlayer.HasSelectedRole)
            {
                GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(UserChooseRoleDataList[0].roleID, true);
            }

            // A result for the local direction flags the role as chosen and makes the player
            // ready. The wait timer is stopped, hidden and detached only on the first such result,
            // because IsReady guards it.
            if (direction == (int)GlobalClass.CurrentPlayer.DeskDirection)
            {
                GlobalClass.CurrentPlayer.HasSelectedRole = true;

                if (!GlobalClass.CurrentPlayer.IsReady)
                {
                //如果是自己准备好了显示准备好了的玩家
                GlobalClass.CurrentPlayer.IsReady = true;
                GlobalClass.CurrentPlayer.UserState = PlayerState.USER_ARGEE;
                //当前等待时间停止
                if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                {
                    GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
                }
                GameView.ScenesVO.ScenesTimer.HideTimer();
                GameView.ScenesVO.ScenesTimer.TimerComponent.RemoveEvent();
                }
            }


            //如果是其他玩家 就设置准备
            foreach (UserInfo info in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (info == null)
                {
                    continue;
                }
                // Desk users are matched by seat index here rather than by direction, and only the
                // first match is marked ready.
                if ((int)info.DeskIndex == UserChooseRoleDataList[0].station)
                {
                    if (!info.IsReady)
                    {
                        info.IsReady = true;
                        info.UserState = PlayerState.USER_ARGEE;
                    }
                    break;
                }
            }

            if (direction == (int)GlobalClass.CurrentPlayer.DeskDirection &&
                GlobalClass.CurrentPlayer.IsReady)
            {
                GameView.RolesVO.RolesVO[direction].DisPlayBubbleTipReady();
            }

            foreach (UserInfo info in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (info == null)
                {
                    continue;
                }
                if ((int)info.DeskIndex == UserChooseRoleDataList[0].station)
                {
                    if (info.IsReady)
                    {
                        GameView.RolesVO.RolesVO[direction].DisPlayBubbleTipReady();
                    }
                    break;
                }
            }

            GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
            GameStateManager.Execution();
            //删除该项
            UserChooseRoleDataList.Remove(UserChooseRoleDataList[0]);
       
        }
       UserChooseRoleDataList.Clear();
    }

    /// <summary>
    /// 发送准备请求
    /// </summary>
    protected override void SendReady()
    {
        // Sends a ready value of 1 with its own code pair. SendReadyGame is the public entry point
        // for this.
        MessageStruct.RequestReady ready = new MessageStruct.RequestReady();

        ready.ready = 1;
        SendData(ready, 301, 54);
    }


    /// <summary>
    /// This uses the same queueing as OnResponseGetChooseRoleResult: only a call that finds the
    /// queue empty starts ReadyHelp.
    /// </summary>
    public override void UserReady(object message)
    {
        MessageStruct.UserAction ua =
            DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);

        UserReadyDataList.Add(ua);

        if (UserReadyDataList.Count < 2)
        {
            ReadyHelp();
        }
    }

    /// <summary>
    /// For each ready notice, CurrectPlayingStation is set to the direction of the seat that became
    /// ready and keeps that value when Execution runs. The directions of all desk users are
    /// recomputed first. Then every other user at that direction is marked ready with USER_ARGEE.
    /// </summary>
    protected void ReadyHelp()
    {
        while (UserReadyDataList.Count > 0)
        {
            GameStateManager.CurrectPlayingStation =
                (int)JlhsGameConfigData.GetPlayerDirection(UserReadyDataList[0].station);

            foreach (UserInfo info in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (info == null)
                {
                    continue;
                }
                if (info.DeskIndex == GlobalClass.CurrentPlayer.DeskIndex)
                {
                    GlobalClass.CurrentPlayer.DeskDirection =
                        JlhsGameConfigData.GetPlayerDirection((int)GlobalClass.CurrentPlayer.DeskIndex);
                }
                else
                {
                    info.DeskDirection =
                        JlhsGameConfigData.GetPlayerDirection((int)info.DeskIndex);
                }
            }
            foreach (UserInfo info in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (info == null)
                {
                    continue;
                }
                if (info.DeskDirection == GlobalClass.CurrentPlayer.DeskDirection)
                {
                    continue;
                }

                if ((int)info.DeskDirection == GameStateManager.CurrectPlayingStation)
                {
                    info.IsReady = true;
                    info.UserState = PlayerState.USER_ARGEE;
                }
            }

            // The local player's own notice stops the wait timer and hides the role-select frame.
            // This happens only once, because IsReady guards it.
            if (UserReadyDataList[0].station == (int)GlobalClass.CurrentPlayer.DeskIndex &&
                !GlobalClass.CurrentPlayer.IsReady)
            {
                //当前等待时间停止
                if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                {
                    GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
                }

                GlobalClass.CurrentPlayer.IsReady = true;
                GlobalClass.CurrentPlayer.UserState = PlayerState.USER_ARGEE;
                GameView.ScenesVO.ScenesRolesSelectFrame.HideFrame();
            }


            GameStateManager.Execution();
            UserReadyDataList.Remove(UserReadyDataList[0]);
        }
        UserReadyDataList.Clear();
    }

   

    /// <summary>
    /// 当用户进入房间用户中心会通知其他的玩家
    /// </summary>
    /// <param name="message"></param>
    public override void UserEnterRoom(object message)
    {
        base.UserEnterRoom(message);
    }

    /// <summary>
    /// 发送自己离开房间的消息
    /// </summary>
    protected override void SendUserLeave()
    {
        base.SendUserLeave();
    }

    /// <summary>
    /// 检查是否退出没钱房，数据不接收了
    /// </summary>
    /// <param name="message"></param>
    public override void UserLeave(object message)
    {
        MessageStruct.UserAction ua =
            DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);

        // During a game, leave notices are dropped entirely and are not queued.
        if (GlobalClass.CurrentPlayer.IsGaming)
        {
            return;
        }

        //如果当前玩家离开
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == ua.station)
        {
            GlobalClass.CurrentPlayer.HasSelectedRole = false;
        }
        else
        {
            // Only a departing user other than the local player gets the chat message, the leave
            // sound and the HasSelectedRole reset.
            foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (user == null)
                {
                    continue;
                }
                if (GlobalClass.CurrentPlayer.DeskIndex == user.DeskIndex)
                {
                    continue;
                }
                if ((int)user.DeskIndex == ua.station)
                {
					PublicYBHS_Chat.AddSystemMessage(user.NickName + "离开了");
					
					GameStateManager.main.GameView.ScenesVO.OtherSound.audio.PlayOneShot(
                        AssetsLoader.LoadingRes.Sounds["ssg_fx_User_out"] as AudioClip);
                    user.HasSelectedRole = false;
                }
            }
        }

        //如果当前状态为准备进入下一轮 还没有开始洗牌 保存玩家离开的信息等待 洗牌结束重置角色视图
        if (GameStateManager.StateCurrect == GameStateManager.StateReadyNextRound ||
          GameStateManager.StateCurrect == GameStateManager.StateSelectRole ||
          GameStateManager.StateCurrect == GameStateManager.StateWaitStart)
        {
            // The role id is read before the view slot is reset, so it can still be handed back to
            // the select frame with false.
            int direction = (int)JlhsGameConfigData.GetPlayerDirection(ua.station);
            //获取选择的角色ID
            int roleId = GameView.RolesVO.RolesVO[direction].RoleId;

            GameView.RolesVO.RolesVO[direction].RoleId = -1;
            GameView.RolesVO.RolesVO[direction].Level = 1;
            GameView.RolesVO.RolesVO[direction].CurrectExp = 0;
            GameView.RolesVO.RolesVO[direction].Seat = JlhsRoleSeatIDEnum.NoSeat;
            GameView.RolesVO.RolesVO[direction].CurrectState = JlhsRoleStateEnum.NoState;
            GameView.RolesVO.RolesVO[direction].SeatDirection = (DeskDircetion)direction;

            UserLeaveDataClear(ua.station, 3);

            if (!GlobalClass.CurrentPlayer.HasSelectedRole)
            {
                //重置角色选择界面
                GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(roleId, false);
                GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
            }
        }
        else//其他情况都是已经开始游戏 向新游戏转变的 保存退出用户信息
        {
            // Once a game is under way, the leave is only recorded in the static UserLeaveList and
            // the role view keeps its current contents.
            UserLeaveList.Add(ua);
        }
    }


    /// <summary>
    /// 服务器返回用户离开房间的处理
    /// </summary>
    /// <param name="message"></param>
    public override void LeaveDeskResult(object message)
    {
        // A status of 2 is passed to ProcessQuit as a disconnect, and any other status counts as a
        // normal leave. ShowExitDiag is passed by ref so that ProcessQuit can change it.
        MessageStruct.UserLeftAction leaveResult =
            DataParse.AnalysisData<MessageStruct.UserLeftAction>((byte[])message);

        bool isDisconenct = false;
        if (leaveResult.status == 2)
        {
            isDisconenct = true;
        }

        ProcessQuit(ref ShowExitDiag, "JiLinHongShiRoom", isDisconenct);
    }

    /// <summary>
    /// 处理服务器发牌的事件
    /// </summary>
    /// <param name="message"></param>
    public void OnResponseDeal(object message)
    {
        // Only the local player's hand is built from this message. The card id string loses its
        // last ';' first, so it must contain one. The ready-next-round state is ended and the
        // state is switched to shuffling before Execution, without checking which state was
        // current.
        JlhsDataClass.SendCard responseData = DataParse.AnalysisData<JlhsDataClass.SendCard>((byte[])message);
        
        GameStateManager.GameJudge.Forehander = responseData.forehander;

        string ids = new string(responseData.cardID);
        ids = ids.Remove(ids.LastIndexOf(';'), 1);

        GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ConstructCardListVO(ids);

        GameStateManager.GameJudge.IsTheFirstOutCard = true;

        GameStateManager.StateReadyNextRound.OnEnd();
        GameStateManager.StateCurrect = GameStateManager.StateShuffling;

        GameStateManager.Execution();
    }

    /// <summary>
    /// Outside the deal state the current state is ended. Phase 1 then moves to bidding, and phase
    /// 3 also ends the bidding state before moving to the round. Any other phase id ends the
    /// current state but leaves it as StateCurrect for Execution. During the deal the phase is only
    /// parked in PhaseGotoMessageList, and Execution still runs in the deal state.
    /// </summary>
    public void OnResponseTurnNextPhase(object message)
    {
        JlhsDataClass.PhaseGoto phase = DataParse.AnalysisData<JlhsDataClass.PhaseGoto>((byte[])message);

        //如果不是处于发牌阶段  就先暂停接收混牌的状态
        if (GameStateManager.StateCurrect != GameStateManager.StateDeal)
        {
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }

            GameStateManager.GameStateFromServer = phase.phaseID;

            GameStateManager.StateCurrect.OnEnd();
            if (GameStateManager.GameStateFromServer == 1)
            {
                GameStateManager.StateCurrect = GameStateManager.StateBidCard;
            }
            else if (GameStateManager.GameStateFromServer == 3)
            {
                GameStateManager.StateBidCard.OnEnd();
                GameStateManager.StateCurrect = GameStateManager.StateStartRound;
            }

            GameStateManager.Execution();
        }
        else //如果是发牌状态则暂停 暂时记录结果
        {
            PhaseGotoMessageList.Add(phase);
            GameStateManager.Execution();
        }
    }

    /// <summary>
    /// 接收中心方发上来交牌报文
    /// </summary>
    /// <param name="message"></param>
    public void OnResponseStartJiaoCard(object message)
    {

        // Outside the sort-out and deal states, the bid-card turn takes effect at once. The timer
        // stops, the playing state becomes WaitForBidCard, RecordJiaoPaiTime is called and the
        // bidder's direction becomes CurrectPlayingStation. In those two states the message is
        // only parked, and unlike the Liang and Qiu handlers, Execution does not run.
        JlhsDataClass.BidCardResponseData responseData = DataParse.AnalysisData<JlhsDataClass.BidCardResponseData>((byte[])message);

        //如果在游戏中接收到开始交牌  说明混牌结束了 可以准备播放发牌动画
        if (GameStateManager.StateCurrect != GameStateManager.StateSortOut && GameStateManager.StateCurrect != GameStateManager.StateDeal)
        {
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }

            GameStateManager.GameJudge.PlayingState = JlhsPlayingState.WaitForBidCard;

            GameStateManager.GameJudge.RecordJiaoPaiTime();

            GameStateManager.CurrectPlayingStation = (int)JlhsGameConfigData.GetPlayerDirection(responseData.station);

            GameStateManager.Execution();
        }
        else //保存数据
        {
            BidCardResponseDataList.Add(responseData);
        }
    }

    public void OnRequestLiangCard()
    {
        SendData<JlhsDataClass.NoData>(new JlhsDataClass.NoData(), 302, 106);
    }



    /// <summary>
    /// The result is applied only while bidding: it is recorded, bidding ends, IsVisable is set and
    /// the state moves to StateLiangCard. In any other state the result is parked in
    /// LiangResponseDataList, and the current state still executes.
    /// </summary>
    public void OnResponseGetLiangCardResult(object message)
    {
        JlhsDataClass.LiangCardResult responseData = DataParse.AnalysisData<JlhsDataClass.LiangCardResult>((byte[])message);

        //如果当前状态处于交牌阶段
        if (GameStateManager.StateCurrect == GameStateManager.StateBidCard)
        {
            //记录结果
            GameStateManager.GameJudge.RecordLiangCardResult(responseData.liangCardResult);

            GameStateManager.GameJudge.PlayingState = JlhsPlayingState.LiangPai;

            GameStateManager.StateBidCard.OnEnd();

            GameStateManager.GameJudge.IsVisable = true;
            
            GameStateManager.StateCurrect = GameStateManager.StateLiangCard;
            
            GameStateManager.Execution();
        }
        else // 暂时记录
        {
            LiangResponseDataList.Add(responseData);
            GameStateManager.Execution();
        }
    }


    public void OnRequestQiuCard(string qiuCardIDs)
    {
        JlhsDataClass.QiuCard qiuCard = new JlhsDataClass.QiuCard();
        // The trimmed id string goes through DataParse.InitCharArray with 16 and ' '.
        // OnRequestOutCard uses 64 for its card field.
        qiuCard.cardIDs = DataParse.InitCharArray(qiuCardIDs.Trim().ToCharArray(), 16, ' ');

        SendData<JlhsDataClass.QiuCard>(qiuCard, 302, 108);
    }

    /// <summary>
    /// 收到中心方的求牌消息
    /// </summary>
    /// <param name="message"></param>
    public void OnResponseGetQiuCardResult(object message)
    {
        // This works like the Liang handler, but it records both the Liang and the Jiu parts
        // before switching to StateJiuCard. Outside bidding the result is parked in
        // JiuResponseDataList.
        JlhsDataClass.QiuCardResult qiuCardResult = DataParse.AnalysisData<JlhsDataClass.QiuCardResult>((byte[])message);

        if (GameStateManager.StateCurrect == GameStateManager.StateBidCard)
        {
            GameStateManager.GameJudge.PlayingState = JlhsPlayingState.JiuPai;
            GameStateManager.GameJudge.RecordLiangCardResult(qiuCardResult.liangCardResult);
            GameStateManager.GameJudge.RecordJiuCardResult(qiuCardResult.jiuCardResult);

            GameStateManager.StateBidCard.OnEnd();
            
            GameStateManager.GameJudge.IsVisable = true;

            GameStateManager.StateCurrect = GameStateManager.StateJiuCard;

            GameStateManager.Execution();
        }
        else
        {
            JiuResponseDataList.Add(qiuCardResult);
            GameStateManager.Execution();
        }
    }

    /// <summary>
    /// 发送玩家取消 （每个玩家有三次放弃重选交牌的机会）
    /// </summary>
    public void OnRequestCancel()
    {
        JlhsDataClass.NoData data = new JlhsDataClass.NoData();
        // OnResponseGetCancelResult raises CountCancel, not this method. Once the count exceeds 3,
        // the next request starts it again at 0. For example, after four cancel results
        // CountCancel is 4, and this request resets it and still sends.
        if (GameStateManager.CountCancel > 3)
        {
            GameStateManager.CountCancel = 0;
        }
        SendData<JlhsDataClass.NoData>(data, 302, 125);
    }


    /// <summary>
    /// Each cancel result adds one to CountCancel and stops the running timer. The give-up sound
    /// plays only when the server phase is neither 2 nor 3. Execution is skipped while the server
    /// phase is 1.
    /// </summary>
    public void OnResponseGetCancelResult(object message)
    {
        JlhsDataClass.Cancel responseData = DataParse.AnalysisData<JlhsDataClass.Cancel>((byte[])message);

        GameStateManager.CountCancel++;
        int direction = (int)JlhsGameConfigData.GetPlayerDirection(responseData.station);

        //如果不是发牌阶段再播放放弃的声音
        if (GameStateManager.GameStateFromServer != 3 &&
            GameStateManager.GameStateFromServer != 2)
        {
            GameView.RolesVO.RolesVO[direction].HumanSound.PlayGiveUpSound();
        }

        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }

        if (GameStateManager.GameStateFromServer != 1)
        {
            GameStateManager.Execution();
        }
    }

    /// <summary>
    /// The message is decoded as NoData, and nothing else is done with it.
    /// </summary>
    public void OnResponseNoticeDingCardOrSurrender(object message)
    {
        JlhsDataClass.NoData responseData = DataParse.AnalysisData<JlhsDataClass.NoData>((byte[])message);
    }

    /// <summary>
    /// The wait timer is stopped, the next player's direction becomes current and the playing state
    /// is set to WaitForChuPai before Execution runs.
    /// </summary>
    public void OnResponseNextTurnPlayer(object message)
    {
        JlhsDataClass.CallCard responseData = DataParse.AnalysisData<JlhsDataClass.CallCard>((byte[])message);

        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }

        GameStateManager.CurrectPlayingStation = (int)JlhsGameConfigData.GetPlayerDirection(responseData.station); //对应的客户端站点
        GameStateManager.GameJudge.PlayingState = JlhsPlayingState.WaitForChuPai;

        GameStateManager.Execution();
    }

    /// <summary>
    /// 获取服务器发来的重新开始一轮的报文
    /// </summary>
    /// <param name="message"></param>
    public void OnResponseGetNewRound(object message)
    {
        // Only the two flags are set. Nothing runs the state machine here, so the flags wait for
        // the next Execution call made by another handler.
        JlhsDataClass.NoData responseData = DataParse.AnalysisData<JlhsDataClass.NoData>((byte[])message);

        GameStateManager.IsNewTurn = true;
        GameStateManager.IsTheFirst = true;
    }

    public void OnRequestOutCard(string outCardWills)
    {
        JlhsDataClass.OutCard requestData = new JlhsDataClass.OutCard();
        //添加选定的牌ID
        requestData.cardID = DataParse.InitCharArray(outCardWills.Trim().ToCharArray(), 64, ' ');
        //发送出牌报文
        SendData<JlhsDataClass.OutCard>(requestData, 302, 117);
    }

    /// <summary>
    /// 收到服务器返回出牌请求的结果
    /// </summary>
    /// <param name="message"></param>
    public void OnResponseGetChuCardsResult(object message)
    {
        // InitChuPaiDataList must run before CurrectChuPaiData.SeatDirection chooses the view that
        // gets the remaining-card count and the rank. A place of 0 or less shows no rank.
        JlhsDataClass.OutCardResult responseData = DataParse.AnalysisData<JlhsDataClass.OutCardResult>((byte[])message);
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }

        GameStateManager.GameJudge.OutCardType = System.Convert.ToInt32(responseData.OutCardType);

        GameStateManager.GameJudge.CurrectChuPaiData.InitChuPaiDataList(new string(responseData.OutCardResultData));

        GameStateManager.GameJudge.PlayingState = JlhsPlayingState.ChuPai;

        GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].SetLastCardCount(responseData.leftCardNum);
        if (responseData.place > 0)
        {
            //刷新玩家当前排名
            GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].DisplayRank(responseData.place);
        }
        GameStateManager.Execution();
    }

    public void OnRequestPass()
    {
        SendData<JlhsDataClass.NoData>(new JlhsDataClass.NoData(), 302, 135);
    }

    /// <summary>
    /// This has the same shape as the next-turn handler but sets the Pass playing state. The
    /// direction comes from the station in the Cancel body.
    /// </summary>
    public void OnResponseGetPassResult(object message)
    {
        JlhsDataClass.Cancel responseData = DataParse.AnalysisData<JlhsDataClass.Cancel>((byte[])message);
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.CurrectPlayingStation = (int)JlhsGameConfigData.GetPlayerDirection(responseData.station);
        GameStateManager.GameJudge.PlayingState = JlhsPlayingState.Pass;
        GameStateManager.Execution();
    }

    /// <summary>
    /// Execution runs twice. The first run happens in the round state with GameOver set and
    /// NOState. The second happens after the round state is ended and the checkout recorded, in
    /// StateEndRound. Liang and Ding arrive as ints where 1 means true, and the result chars are
    /// trimmed of '\0'.
    /// </summary>
    public void OnResponseGetSquare(object message)
    {
        JlhsDataClass.GameSquare responseData = DataParse.AnalysisData<JlhsDataClass.GameSquare>((byte[])message);
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.GameJudge.GameOver = true;
        GameStateManager.GameJudge.PlayingState = JlhsPlayingState.NOState;
        GameStateManager.Execution();

        GameStateManager.StateStartRound.OnEnd();

        GameStateManager.GameJudge.RecordCheckOutResult(((responseData.Liang == 1) ? true : false), ((responseData.Ding == 1) ? true : false), new string(responseData.result).Trim('\0'), GameModel.GaneCinfigData);

        GameStateManager.StateCurrect = GameStateManager.StateEndRound;

        Common.FlashWindow();
        Common.Log("吉林红十====================================结算");
        GameStateManager.Execution();
    }

    /// <summary>
    /// 数据恢复抽取出来
    /// </summary>
    /// <param name="message"></param>
    public void OnResponseRestoreData(object message)
    {
        // Rebuilds the table after a reconnect from one ReloadData snapshot. IsReconnect is
        // cleared first and the select-role state is ended. The seat and role views are rebuilt
        // only while bGameReConnect is false. After that the hand, card counts, ranks and
        // phase-specific state are restored, Execution runs once, and bGameReConnect is cleared at
        // the end.
        GlobalClass.IsReconnect = false;

        JlhsDataClass.ReloadData result = DataParse.AnalysisData<JlhsDataClass.ReloadData>((byte[])message);

        GameStateManager.StateSelectRole.OnEnd();

        gameStatus = GameStatus.Gameing;

        if (!bGameReConnect)
        {
            //初始化玩家的角色选择信息
            string stationRoleID = new string(result.stationRoleID).Trim();

            //Station1,RoleId1;Station2,RoleId2;Station3,RoleId3;Station4,RoleId4;
            stationRoleID = stationRoleID.Remove(stationRoleID.LastIndexOf(';'), 1);

            // Unlike OnResponseGetRoles, these entries split station and role on '|'. For example,
            // "0|3;1|-1;2|8;3|-1;" rebuilds stations 0 and 2 and skips the other two.
            string[] strChoosed = stationRoleID.Split(';');

            this.GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>()
            .text = string.Format("吉林红十【{0}金币场/{1}/{2}号桌】",
            GlobalClass.CurrentRoomInfo.Coin.ToString(), GlobalClass.CurrentRoomInfo.RoomName, GlobalClass.CurrenDeskInfo.DeskID + 1);
            this.GameResource.ResourceInScenes.resTopTegs["RoomInfo"].SetActiveRecursively(true);
            GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<MeshRenderer>().material.color = new Color(0.6784314F, 0.572549F, 0.1529412F);

            foreach (string choosed in strChoosed)
            {
                string[] stationAndRoleIDArray = choosed.Split('|');
                if (stationAndRoleIDArray[1].Contains("-1")) //has not been choosed
                {
                    continue;
                }

                int station = int.Parse(stationAndRoleIDArray[0]);
                int roleId = int.Parse(stationAndRoleIDArray[1]);

                int direction = (int)JlhsGameConfigData.GetPlayerDirection(station);

                int level = -1;
                int exp = -1;
                int eExp = 0;

                // Experience comes from the last desk user whose direction matches, and the local
                // player's own record wins for the own direction. If no user matches, the value
                // stays 0.
                foreach (UserInfo info in GlobalClass.CurrenDeskInfo.UserList)
                {
                    if (info == null)
                    {
                        continue;
                    }
                    if ((int)info.DeskDirection == direction)
                    {
                        eExp = info.Experience;
                    }
                }
                if (direction == (int)GlobalClass.CurrentPlayer.DeskDirection)
                {
                    eExp = GlobalClass.CurrentPlayer.Experience;
                }

                GameModel.GaneCinfigData.GetLevelAndExp(eExp, ref level, ref exp);

                GameView.RolesVO.RolesVO[direction].RoleId = roleId;
                GameView.RolesVO.RolesVO[direction].Level = level;
                GameView.RolesVO.RolesVO[direction].CurrectExp = exp;
                GameView.RolesVO.RolesVO[direction].Seat = (JlhsRoleSeatIDEnum)station;
                GameView.RolesVO.RolesVO[direction].SeatDirection = (DeskDircetion)direction;
                GameView.RolesVO.RolesVO[direction].CurrectState = JlhsRoleStateEnum.SitDown;
                GameView.RolesVO.RolesVO[direction].UpdateBody();
                // UpdateRoleInfo runs on the local player's view for every rebuilt seat, not only
                // for the own one.
                GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].UpdateRoleInfo();

                if (!GlobalClass.CurrentPlayer.HasSelectedRole)
                {
                    GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(roleId, true);
                }

                // Restored players are marked USER_PLAY_GAME, whereas the ready path uses
                // USER_ARGEE.
                if (direction == (int)GlobalClass.CurrentPlayer.DeskDirection)
                {
                    //如果是自己准备好了
                    GlobalClass.CurrentPlayer.IsReady = true;
                    GlobalClass.CurrentPlayer.UserState = PlayerState.USER_PLAY_GAME;
                    GlobalClass.CurrentPlayer.HasSelectedRole = true;
                }

                //如果是其他玩家
                foreach (UserInfo info in GlobalClass.CurrenDeskInfo.UserList)
                {

                    if (info == null)
                    {
                        continue;
                    }
                    if ((int)info.DeskIndex == station)
                    {
                        info.IsReady = true;
                        info.UserState = PlayerState.USER_PLAY_GAME;
                        break;
                    }
                }

                #region 重连恢复角色选择界面的显示
                if (!GlobalClass.CurrentPlayer.HasSelectedRole)
                {
                    GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(roleId, true);
                }
                #endregion
            }
            GameStateManager.GameJudge.RecordLiangCardResult(result.liangCardStatus);
        }

//步骤2：请牌界面-------------------------------------------------
        GameStateManager.CountCancel = result.cancelCount;
        // The cancel count and the Jiu status are restored even when the rebuild above was
        // skipped. The Liang status is recorded only inside that rebuild.
        GameStateManager.GameJudge.RecordJiuCardResult(result.qiuCardStatus);//记录请牌的状态
//步骤2：请牌界面-------------------------------------------------
//步骤3：开局

        //获取自己的牌重构场景
        string myCards = new string(result.myCards).Trim('\0');
        // The own hand is comma separated, and its trailing ',' is removed before the card views
        // are built. An empty or blank hand skips building, sorting and layout.
        if (myCards.Trim().Length > 0)
        {
            myCards = myCards.Remove(myCards.LastIndexOf(','), 1);
            GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ConstructCardListVO(myCards);
            showMyCard();
        }

        //恢复其他玩家剩余牌的数据
        string otherCards = new string(result.otherCardNum).Trim();
        // The other seats' counts come as "station|count;" entries. A count above 0 shows the seat
        // waiting, and 0 shows it sitting. For example, "1|5;3|0;" leaves station 1 waiting with
        // five cards and station 3 sitting.
        otherCards = otherCards.Remove(otherCards.LastIndexOf(';'), 1);

        string[] cardNums = otherCards.Trim().Split(';');

        foreach (string cardNum in cardNums)
        {
            string[] numArray = cardNum.Trim().Split('|');
            int station = int.Parse(numArray[0]);
            int num = int.Parse(numArray[1]);

            GameView.RolesVO.RolesVO[(int)JlhsGameConfigData.GetPlayerDirection(station)].SetLastCardCount(num);

            if (num > 0)
            {
                GameView.RolesVO.RolesVO[(int)YbhsGameConfigData.GetPlayerDirection(station)].CurrectState = JlhsRoleStateEnum.Waitting;
            }
            else if (num == 0)
            {
                GameView.RolesVO.RolesVO[(int)YbhsGameConfigData.GetPlayerDirection(station)].CurrectState = JlhsRoleStateEnum.SitDown;
            }

        }

        //恢复游戏中的数据
        GameStateManager.main.GameView.AddMouseDoubleClickEvent();

        GameStateManager.GameStateFromServer = result.gamePhase;

        GameView.ScenesVO.ScenesRolesSelectFrame.HideFrame();

        //把准备好的玩家隐藏
        for (int i = 0; i < 4; i++)
        {
            GameView.RolesVO.RolesVO[i].HideBubbleTipReady();
        }

        string places = new string(result.place).Trim('\0');

        // Stations are listed in finishing order, so index i gives rank i + 1. For example, "2;0;"
        // shows rank 1 at station 2's direction and rank 2 at station 0's.
        if (places.Length > 0) // 说明有人的名次产生了
        {
            places = places.Remove(places.LastIndexOf(';'), 1);
            string[] strPlaces = places.Split(';');
            for (int i = 0; i < strPlaces.Length; i++)
            {
                int station = int.Parse(strPlaces[i]);
                int direction = (int)JlhsGameConfigData.GetPlayerDirection(station);
                GameView.RolesVO.RolesVO[direction].DisplayRank(i + 1);
            }
        }

        // Phase 1 chooses the bidding sub-state from the restored data. No cancels and no Liang or
        // Jiu data gives plain bidding. Cancels without either gives bidding with JiaoPaiTime set
        // to the cancel count. Liang data without Jiu data gives StateLiangCard, and any Jiu data
        // gives StateJiuCard. Phase 3 redraws the Jiu and Liang displays and the last played
        // cards, then enters StateStartRound. Any other phase leaves StateCurrect as it is.
        switch (result.gamePhase)
        {
            case 1://请求阶段
                   //如果不是从放弃重发牌界面进来的
                if (GameStateManager.CountCancel == 0 && GameStateManager.GameJudge.JiuPaiData == null &&
                 GameStateManager.GameJudge.LiangPaiDataList.Count == 0)
                {
                    GameStateManager.GameJudge.IsVisable = false;
                    GameStateManager.StateCurrect = GameStateManager.StateBidCard;
                }
                else if (GameStateManager.CountCancel > 0 && GameStateManager.GameJudge.JiuPaiData == null &&
                       GameStateManager.GameJudge.LiangPaiDataList.Count == 0)
                {
                    GameStateManager.GameJudge.IsVisable = false;
                    GameStateManager.GameJudge.JiaoPaiTime = GameStateManager.CountCancel;
                    GameStateManager.StateCurrect = GameStateManager.StateBidCard;
                }
                else if (GameStateManager.GameJudge.JiuPaiData == null &&
                 GameStateManager.GameJudge.LiangPaiDataList.Count > 0)
                {

                    GameStateManager.GameJudge.IsVisable = true;
                    GameStateManager.GameJudge.PlayingState = JlhsPlayingState.LiangPai;
                    GameStateManager.StateCurrect = GameStateManager.StateLiangCard;
                }
                else if (GameStateManager.GameJudge.JiuPaiData != null)
                {
                    GameStateManager.GameJudge.IsVisable = true;
                    GameStateManager.GameJudge.PlayingState = JlhsPlayingState.JiuPai;
                    GameStateManager.StateCurrect = GameStateManager.StateJiuCard;
                }
                break;
            case 3: //游戏阶段  
                RestoreJiuCard();
                RestoreLiangCard();
                // previousCards keeps the untrimmed string, and that is what InitChuPaiDataList
                // receives. Only the emptiness test trims '\0'.
                string previousCards = new string(result.maxCards);

                if (!new string(result.maxCards).Trim('\0').Equals(string.Empty))
                {
                    GameStateManager.IsNewTurn = false;
                    //重构上次出牌的信息
                    GameStateManager.GameJudge.CurrectChuPaiData.InitChuPaiDataList(previousCards);

                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].DrawOutCards(GameStateManager.GameJudge.CurrectChuPaiData);

                    // The view's out-card list is sorted before RecordOutCardType reads it. The
                    // cards are then shown at the position stored for that direction.
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CurrectOutCardList.Sort();

                    GameStateManager.GameJudge.RecordOutCardType(GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CurrectOutCardList);

                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].ShowOutCards(GameStateManager.GameJudge.OutCardPositionList[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection]);

                }
                GameStateManager.StateCurrect = GameStateManager.StateStartRound;
                break;
        }

        // When opStation is -1, no seat is marked as playing. If the restored turn belongs to the
        // local player during the round, the local view is put into IsTuoGuan.
        if (result.opStation > -1)//新增加的判断  防止万一谁的排名已经产生了
        {
            //刷新下一个出牌的玩家的方向
            GameStateManager.CurrectPlayingStation = (int)JlhsGameConfigData.GetPlayerDirection(result.opStation);
            //正在玩儿的人状态
            GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].CurrectState = JlhsRoleStateEnum.Playing;

            //托管代码保持不动  在重构方法外面做逻辑判断
            if (GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection
                && GameStateManager.StateCurrect == GameStateManager.StateStartRound)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan = true;
            }
        }
        GameStateManager.Execution();

        // The timer is stopped after Execution, so any countdown that Execution started is
        // cancelled.
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        // Clearing this flag makes the next restore rebuild the role views again.
        bGameReConnect = false;
    }


    /// <summary>
    /// Draws the Jiu prefab for the seat in JiuPaiData. A count of 3 uses JiuCardCannon and a count
    /// of 4 uses JiuCardBoom. Any other count initialises nothing but still calls
    /// PlayJiuCardPrefab. For the local seat the cards are bound to the hand, and the hand is laid
    /// out and sorted again.
    /// </summary>
    private void RestoreJiuCard()
    {
        if (GameStateManager.GameJudge.JiuPaiData != null)
        {
            GameStateManager.GameJudge.IsVisable = true;
            if (GameStateManager.GameJudge.JiuPaiData.CardCount == 3)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].
                    InitJiuCardPrefab(EnumJlhsBidCardType.JiuCardCannon, GameStateManager.GameJudge.JiuPaiData.Cards);
            }
            else if (GameStateManager.GameJudge.JiuPaiData.CardCount == 4)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].
                    InitJiuCardPrefab(EnumJlhsBidCardType.JiuCardBoom, GameStateManager.GameJudge.JiuPaiData.Cards);
            }
            //如果恢复的是自己的求牌牌
            if (GameStateManager.GameJudge.JiuPaiData.SeatDirection == (int)GlobalClass.CurrentPlayer.DeskDirection)
            {
                //绑定求牌
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].BindJiuCards(GameStateManager.GameJudge.JiuPaiData.Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].SortCards();
            }
            GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].PlayJiuCardPrefab();
        }
    }

    /// <summary>
    /// One Liang entry is shown as DoubleRedTen, and two entries as two SingleRedTen prefabs. With
    /// Jiu data present, the Liang seats get the ding option, and a single Liang seat also gets
    /// surrender. Without Jiu data, every other view gets the ding option.
    /// </summary>
    private void RestoreLiangCard()
    {
        if (GameStateManager.GameJudge.LiangPaiDataList.Count > 0)
        {
            GameStateManager.GameJudge.IsVisable = true;
            if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].
                    InitLiangCardPrefab(EnumJlhsBidCardType.DoubleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
                if (GameStateManager.GameJudge.JiuPaiData != null)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanDingPai = true;
                    GameStateManager.GameJudge.CountDingPai = 1;
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanSurrender = true;
                }
                else
                {
                    // countDing counts loop passes, so CountDingPai ends as the 1-based index of
                    // the last view whose SeatDirection differs from the Liang seat. If the Liang
                    // seat is at view 3 the result is 3, and otherwise it is 4.
                    int countDing = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        countDing++;
                        if ((int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection)
                        {
                            continue;
                        }
                        else
                        {
                            GameStateManager.main.GameView.RolesVO.RolesVO[i].CanDingPai = true;
                            GameStateManager.GameJudge.CountDingPai = countDing;
                        }
                    }
                }
            }
            else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].
                    InitLiangCardPrefab(EnumJlhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].
                    InitLiangCardPrefab(EnumJlhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[1].Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].PlayLiangCardPrefab();
                if (GameStateManager.GameJudge.JiuPaiData != null)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanDingPai = true;
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].CanDingPai = true;
                    GameStateManager.GameJudge.CountDingPai = 2;
                }
                else
                {
                    // Here CountDingPai is assigned after the loop, so it takes the number of
                    // passes, which is 4.
                    int countDing = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        countDing++;
                        if ((int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection ||
                           (int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection)
                        {
                            continue;
                        }
                        else
                        {
                            GameStateManager.main.GameView.RolesVO.RolesVO[i].CanDingPai = true;
                        }
                    }
                    GameStateManager.GameJudge.CountDingPai = countDing;
                }
            }
        }
    }

    /// <summary>
    /// Sorts the local hand first, then moves it to the middle and to the side, and finally
    /// attaches the card input events.
    /// </summary>
    private void showMyCard()
    {

        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].SortCards();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
        GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].AddCardsEvent();

    }



    /// <summary>
    /// 踢人
    /// </summary>
    /// <param name="message"></param>
    public override void KickUserResult(object message)
    {
        // A result of 2 starts the collapse path. The raw message is kept,
        // IsReceiveCollapseMessage makes UserJoin defer joins, the kicked side is flagged, and the
        // flying animation is scheduled after 1 s. Every other result goes straight to the base
        // handler.
        MessageStruct.KickPlayerResult kickPlayerResult =
            DataParse.AnalysisData<MessageStruct.KickPlayerResult>((byte[])message);

        if (kickPlayerResult.bResult == 2) // kick time out
        {
            if (CollapseMessages == null)
            {
                CollapseMessages = new List<object>();
            }
            CollapseMessages.Add(message);
            GameStateManager.GameJudge.IsReceiveCollapseMessage = true;
            int direction = (int)JlhsGameConfigData.GetPlayerDirection(kickPlayerResult.station2);
            if (direction == (int)GlobalClass.CurrentPlayer.DeskDirection)
            {
                GameStateManager.GameJudge.IsMeKicked = true;
            }
            else
            {
                GameStateManager.GameJudge.IsOthersKicked = true;
            }
            Invoke("PlayFlyingAllInPrefabs", 1.0f);
        }
        else
        {
            base.KickUserResult(message);
        }
    }

    /// <summary>
    /// Runs once per batch: the HasPlayedCollapsePrefabs latch makes later calls return early, and
    /// nothing in this class clears that latch.
    /// </summary>
    private void PlayFlyingAllInPrefabs()
    {
        if (!GameStateManager.GameJudge.IsReceiveCollapseMessage)
        {
            return;
        }
        if (CollapseMessages == null)
        {
            return;
        }
        if (CollapseMessages.Count == 0)
        {
            return;
        }
        if (GameStateManager.GameJudge.HasPlayedCollapsePrefabs)
        {
            return;
        }
        GameStateManager.GameJudge.HasPlayedCollapsePrefabs = true;


        GameObject go;
        // currectPosition is shared across iterations and only z is reset on each one. A direction
        // outside 0-3 therefore reuses the previous entry's x and y, or 0,0 for the first entry.
        Vector3 currectPosition = Vector3.zero;

        int direction = -1;

        // One prefab is spawned per stored message and named by its index. Directions 0 and 1 use
        // x 4.256 and directions 2 and 3 use x -3.732. Directions 0 and 3 sit at y 0.999, and
        // directions 1 and 2 at y 3.0.
        for (int i = 0; i < CollapseMessages.Count; i++)
        {
            MessageStruct.KickPlayerResult kickPlayerResult = DataParse.AnalysisData<MessageStruct.KickPlayerResult>((byte[])CollapseMessages[i]);
            direction = (int)JlhsGameConfigData.GetPlayerDirection(kickPlayerResult.station2);

            currectPosition.z = 0.154f;
            switch (direction)
            {
                case 0:
                    currectPosition.x = 4.256f;
                    currectPosition.y = 0.999f;
                    break;
                case 1:
                    currectPosition.x = 4.256f;
                    currectPosition.y = 3.0f;
                    break;
                case 2:
                    currectPosition.x = -3.732f;
                    currectPosition.y = 3.0f;
                    break;
                case 3:
                    currectPosition.x = -3.732f;
                    currectPosition.y = 0.999f;
                    break;
            }

            GameObject go_prefab = YbhsResourceInAssetsBundle.Prefabs["FlyingAllIn"] as GameObject;
            go = (GameObject)Instantiate(go_prefab, currectPosition, go_prefab.transform.rotation);
            go.SetActiveRecursively(true);
            go.name = "FlyingAllInPrefab_" + i;
            flyingAllInPrefabs.Add(go);
        }
        // Two seconds after spawning, HideFlyingAllInPrefab removes the prefabs and releases the
        // stored messages.
        Invoke("HideFlyingAllInPrefab", 2.0f);
    }

    /// <summary>
    /// Destroys the spawned prefabs, then replays every stored kick message through the base
    /// handler in arrival order. Only after that are the collapse flags cleared, so UserJoin stops
    /// deferring.
    /// </summary>
    private void HideFlyingAllInPrefab()
    {

        foreach (GameObject go in flyingAllInPrefabs)
        {
            GameObject go_temp = go;
            Destroy(go_temp);
        }
        flyingAllInPrefabs.Clear();

        for (int i = 0; i < CollapseMessages.Count; i++)
        {
            base.KickUserResult(CollapseMessages[i]);
        }

        CollapseMessages.Clear();
        CollapseMessages = null;
        GameStateManager.GameJudge.IsReceiveCollapseMessage = false;
        GameStateManager.GameJudge.IsMeKicked = false;
        GameStateManager.GameJudge.IsOthersKicked = false;
    }


    /// <summary>
    /// After the base update rewrites the desk, each user's direction is recomputed from the seat
    /// index, because the views are indexed by direction.
    /// </summary>
    public void UpdateDeskData(object message)
    {
        base.UpdateDeskData(message);

        foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
        {
            if (user == null)
            {
                continue;
            }
            user.DeskDirection = JlhsGameConfigData.GetPlayerDirection((int)user.DeskIndex);
        }
    }


    public void SendReadyGame()
    {
        SendReady();
    }

    public void SendLeave()
    {
        SendUserLeave();
    }

    /// <summary>
    /// 玩家太久没准备被踢出房间
    /// </summary>
    public void AutoKickUser()
    {
        // ProcessQuit takes the dialog flag by ref, so a local is passed and ShowExitDiag keeps
        // its value. The leave message is sent before ProcessQuit runs.
        bool ShowQuitDialog = false;
        GlobalClass.CurrentPlayer.HasSelectedRole = false;
        SendUserLeave();

        ProcessQuit(ref ShowQuitDialog, "JiLinHongShiRoom", false);
    }


    #region 聊天框
    public override void ReceiveChatMessage(object message)
    {
        // A private-chat preference of 2 drops incoming private messages before they are decoded.
        int accpetInSecret = UserPrefs.getInstance().IsAllowChatInSecret;
        if (accpetInSecret == 2)
        {
            return;
        }
        MessageStruct.ChatMessageResult result =
            DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);

        string loginName = new string(result.loginname).Trim('\0');

        string content = new string(result.msg).Trim('\0');

        // The display name defaults to the login name. "admin" is shown with a fixed administrator
        // label, and a friend's login is replaced by the nickname of the first friend that
        // matches.
        string name = loginName;
        if (loginName.Equals("admin"))
        {
            name = "系统管理员";
        }
        else
        {
            for (int i = 0; i < GlobalClass.MyFriendList.Count; i++)
            {
                string friendLoginName = new string(GlobalClass.MyFriendList[i].loginName).Trim('\0');
                if (friendLoginName.Equals(loginName))
                {
                    name = new string(GlobalClass.MyFriendList[i].userNick).Trim('\0');
                    break;
                }
            }
        }
        PublicYBHS_Chat.AddPrivateChatMessage(name, content, 1);
    }

    public override void RoomGeneralMsg(object message)
    {
        MessageStruct.ChatMessageResult result =
            DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);

        string strMessage = new string(result.loginname).Trim('\0').ToString().Trim() + ":" + new string(result.msg).Trim('\0');

        PublicYBHS_Chat.AddPublicChatMessage(new string(result.loginname).Trim('\0').ToString().Trim(), new string(result.msg).Trim('\0'));
    }

    public override void ReceiveSystemAffiche(object message)
    {
        MessageStruct.Announcement result =
            DataParse.AnalysisData<MessageStruct.Announcement>((byte[])message);

        Announcement announcement = new Announcement();

        announcement.Id = result.id;

        // Characters are copied up to the first '\0', and a field without '\0' is copied whole. +=
        // on a null string concatenates as if the string were empty.
        foreach (char c in result.message)
        {
            if (c == '\0')
            {
                break;
            }
            announcement.Message += c.ToString();
        }
        foreach (char c in result.url)
        {
            if (c == '\0')
            {
                break;
            }
            announcement.Url += c.ToString();
        }
        AnnouncementFrameView.AddNewAnnouncement(announcement);
		PublicYBHS_Chat.AddSystemMessage(announcement.Message);
    }

    public override void RoomSpeakerMsg(object message)
    {
        MessageStruct.ChatMessage sendData =
            DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);

        string strMessage = new string(sendData.loginname).Trim('\0').ToString().Trim() + ":" + new string(sendData.msg).Trim('\0');

        PublicYBHS_Chat.AddLabaMessage(new string(sendData.loginname).Trim('\0').ToString().Trim(), new string(sendData.msg).Trim('\0'));
    }

    #endregion
    /// <summary>
    /// Resets all four role views: the Liang and Jiu prefabs, the played, remaining and hand cards,
    /// the tip texts, the rank and card-count display, and the ding, surrender, overtime and
    /// hosting flags. RoleButtonVO may be null for a view, so its buttons are hidden only when it
    /// exists.
    /// </summary>
    protected override void LostConnectDeal()
    {
        for (int i = 0; i < 4; i++)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideLiangCardPrefab();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearLiangCardPrefab();

            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideJiuCardPrefab();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearJiuCardPrefab();

            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearOutCardList();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideOutCard();

            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideRemainCard();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearCurrectCardList();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideCurrectCardList();

            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayBubbleTipLiangCard(false, JlhsRoleBubbleRectEnum.LiangPai);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipHosting(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipIllegalCardRule(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipNoCardBig(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipPass(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipWaitForLiangCardOrQiuCard(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayGameRank(false, 1);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideLastCardCount();

            GameStateManager.main.GameView.RolesVO.RolesVO[i].CanDingPai = false;
            GameStateManager.main.GameView.RolesVO.RolesVO[i].CanSurrender = false;
            GameStateManager.main.GameView.RolesVO.RolesVO[i].CountOverTime = 0;
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HasDingPai = false;
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HasSurrender = false;
            GameStateManager.main.GameView.RolesVO.RolesVO[i].IsTuoGuan = false;

            if (GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO != null)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonBuChu();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonBuChuGray();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonCancelTuoGuan();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonChuPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonFangQi();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonJiuPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonJiuPaiGray();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonLiangPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonLiangPaiGray();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonTishi();
            }
        }
    }

    #region UI window

    /// <summary>
    /// Draws in a fixed order on each GUI pass: announcements first, then the chat under ChatSkin,
    /// then everything else under GameSkin. Opening the settings frame closes the volume frame, and
    /// opening the volume frame closes the settings frame.
    /// </summary>
    void OnGUI()
    {
        JLHS_announcementView.ShowBroadcast();

        GUI.skin = ChatSkin;
        PublicYBHS_Chat.Draw();
        GUI.skin = GameSkin;
        if (ShowExitDiag)
        {
            // Window ids 2 for the exit dialog and 1 for the settings frame keep the two windows
            // apart. The returned rect stores the dragged position.
            ExitRect_Hs = GUI.Window(2, ExitRect_Hs, this.ExitWindow, string.Empty, "NormalExit");
        }

        if (GUI.Button(positionTopCamera, string.Empty, "btnTopCamera"))
        {
            ScreenCaptor.captureScreenShot();
        }

        if (GUI.Button(positionTopSetter, string.Empty, "btnTopSetter"))
        {
            if (isShowMusicSetterFrame)
            {
                isShowMusicSetterFrame = false;
            }
            isShowSetterFrame = true;
        }

        if (GUI.Button(positionTopVolume, string.Empty, "btnTopVolume"))
        {
            if (isShowSetterFrame)
            {
                isShowSetterFrame = false;
            }
            isShowMusicSetterFrame = true;
        }

        if (GUI.Button(positionTopHelp, string.Empty, "btnTopHelp"))
        {
            Application.OpenURL(urlToHelp);
        }

        if (isShowSetterFrame)
        {
            // The editing values are loaded from ConstString only when the frame opens with no
            // pending edit (negative sentinel), so slider moves survive between GUI passes.
            if (tempEffectVolume < 0)
            {
                tempEffectVolume = ConstString.Effectvolume;
                tempBgvolume = ConstString.Bgvolume;
                tempHumanvolume = ConstString.Humanvolume;
            }
            ShowSetterFrame();
        }

        if (isShowMusicSetterFrame)
        {
            ShowMusicSetterFrame();
            // Any mouse event outside the volume rect closes the volume frame.
            if ((Event.current.isMouse) && (!positionMusicSetterFrame.Contains(Event.current.mousePosition)))
            {
                isShowMusicSetterFrame = false;
            }
        }

        if (JlhsCardConstant.isShowPlayerInfo)
        {
            // IsEnter is set right before it is tested, so a right click alone opens the menu
            // while the mouse is over a player-info object. The object name
            // "PlayerInfo_{direction}" decides which neighbour's data and frame rect are used.
            RightItems.IsEnter = true;
            if (RightItems.IsEnter && Input.GetKeyDown(KeyCode.Mouse1))
            {
                // The hall skin and its font are loaded on the first right click and then reused.
                if (PublicSkin == null)
                {
                    PublicSkin = AssetsLoader.LoadingRes.GUIskin["HallSkin"] as GUISkin;
                    PublicSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
                }

                if (JlhsCardConstant.MouserEnterObjName.Equals(string.Format("PlayerInfo_{0}", (int)LeftPlayer.DeskDirection)))
                {
                    RightItems.RightClickItemSetup(LeftPositionPlayerInfoFrame, LeftPlayer, PublicSkin);
                }
                else if (JlhsCardConstant.MouserEnterObjName.Equals(string.Format("PlayerInfo_{0}", (int)RightPlayer.DeskDirection)))
                {
                    RightItems.RightClickItemSetup(RightPositionPlayerInfoFrame, RightPlayer, PublicSkin);
                }
                else if (JlhsCardConstant.MouserEnterObjName.Equals(string.Format("PlayerInfo_{0}", (int)DmPlayer.DeskDirection)))
                {
                    RightItems.RightClickItemSetup(DmPositionPlayerInfoFrame, DmPlayer, PublicSkin);
                }
            }
        }
        else
        {
            RightItems.IsEnter = false;
        }

        RightItems.ShowRightClickItem();


        if (GUI.Button(RectInvateBtn, string.Empty, "Btn_Invate"))
        {
            GameInvateShow.Invate();
        }

        GameInvateShow.ShowInvateWindow();

        GlobalClass.MsgBox.Show();
    }


    private void ShowSetterFrame()
    {
        positionSetterFrame = GUI.Window(1, positionSetterFrame, CreateSetterFrame, string.Empty, GameSkin.GetStyle("BG_SetterFrame"));
    }
    /// <summary>
    /// Save copies the edited values into ConstString and writes them to PlayerPrefs.
    /// GetGameSetting reads them back, and SetGameSettingValue applies them to the audio sources.
    /// Cancel only resets the sentinels, so ConstString keeps its old values and the next opening
    /// reloads them.
    /// </summary>
    private void CreateSetterFrame(int windowID)
    {
        tempEffectVolume = GUI.HorizontalSlider(positionEffectVolumeSlider, tempEffectVolume, 0.0f, 1.0f);
        tempBgvolume = GUI.HorizontalSlider(positionBackGroundVolumeSlider, tempBgvolume, 0.0f, 1.0f);
        tempHumanvolume = GUI.HorizontalSlider(positionHumanVolumeSlider, tempHumanvolume, 0.0f, 1.0f);

        if (GUI.Button(positionBtnSaveSetter, string.Empty, "SaveSetter"))
        {
            SaveGameSettingValue();
            GetGameSetting();
            SetGameSettingValue();
            isShowSetterFrame = false;
        }
        if (GUI.Button(positionBtnCancelSetter, string.Empty, "CancelSetter"))
        {
            isShowSetterFrame = false;

            tempEffectVolume = -1.0f;
            tempBgvolume = -1.0f;
            tempHumanvolume = -1.0f;
        }
    }

    /// <summary>
    /// Runs on every OnGUI pass while the volume frame is open. All three volumes become 1 minus
    /// the slider, and they are saved and applied each time. For example, a slider at 0.3 sets each
    /// volume to 0.7, and SaveGameSettingValue then recomputes the slider as 1 - 0.7 = 0.3.
    /// </summary>
    private void ShowMusicSetterFrame()
    {
        GUI.Label(positionMusicSetterFrame, string.Empty, "volume");
        AllSoundvolume = GUI.VerticalSlider(new Rect(834, 30, 26, 95), AllSoundvolume, 0.0f, 1.0f);
        ConstString.Bgvolume = 1.0f - AllSoundvolume;
        ConstString.Effectvolume = 1.0f - AllSoundvolume;
        ConstString.Humanvolume = 1.0f - AllSoundvolume;
        SaveGameSettingValue();
        SetGameSettingValue();
    }
    /// <summary>
    /// The stored string holds the effect volume, the background volume and the HumanSound flag as
    /// 1 or 0, joined by '|', for example "0.7|0.7|1". Humanvolume is not written, although it
    /// enters the slider average. The temps are reset afterwards, so a second call with no new
    /// edits leaves ConstString alone.
    /// </summary>
    private void SaveGameSettingValue()
    {
        if (tempEffectVolume >= 0.0f)
        {
            ConstString.Effectvolume = tempEffectVolume;
        }
        if (tempBgvolume >= 0.0f)
        {
            ConstString.Bgvolume = tempBgvolume;
        }
        if (tempHumanvolume >= 0.0f)
        {
            ConstString.Humanvolume = tempHumanvolume;
        }
        string strDelimit = "|";

        StringBuilder builder = new StringBuilder();

        AllSoundvolume = 1.0f - (ConstString.Effectvolume + ConstString.Bgvolume + ConstString.Humanvolume) / 3.0f;

        builder.Append(ConstString.Effectvolume);
        builder.Append(strDelimit + ConstString.Bgvolume);
        builder.Append(strDelimit + (ConstString.HumanSound ? "1" : "0"));


        //保存当前用户设置记录
        PlayerPrefs.SetString("PlayerJlhsGameSetting", builder.ToString());
        tempEffectVolume = -1.0f;
        tempBgvolume = -1.0f;
        tempHumanvolume = -1.0f;
    }
    /// <summary>
    /// The background source uses Bgvolume. The deal, show-card, shuffle and other sources use
    /// Effectvolume, and the five sources HumanSound_0 to HumanSound_4 use Humanvolume.
    /// </summary>
    private void SetGameSettingValue()
    {
        GameResource.ResourceInScenes.resSounds["BackGround"].audio.volume = ConstString.Bgvolume;
        GameResource.ResourceInScenes.resSounds["Deal"].audio.volume = ConstString.Effectvolume;
        GameResource.ResourceInScenes.resSounds["ShowCard"].audio.volume = ConstString.Effectvolume;
        GameResource.ResourceInScenes.resSounds["Shuffling"].audio.volume = ConstString.Effectvolume;
        GameResource.ResourceInScenes.resSounds["OtherSound"].audio.volume = ConstString.Effectvolume;
        for (int i = 0; i < 5; i++)
        {
            GameResource.ResourceInScenes.resSounds[string.Format("HumanSound_{0}", i)].audio.volume = ConstString.Humanvolume;
        }
    }
    /// <summary>
    /// The top 428x35 strip drags the window. Confirming forces the leave and calls
    /// Common.FillScreen when IsFullScrren is set. It stops the timer while the view still exists,
    /// then disposes the model, view and state manager. Finally it clears the seat data, sets
    /// LostConnectType and returns to the hall.
    /// </summary>
    private void ExitWindow(int ID)
    {

        GUI.DragWindow(positionExitGameMessageBox);
        if (GUI.Button(positionBtnSureExitGame, string.Empty, "SetSure"))
        {
			ForceUserLeave();

            if (IsFullScrren)
            {
                Common.FillScreen();
            }
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            GameModel.Dispose();
            GameView.Dispose();
            GameStateManager.Dispose();
            UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
            LostConnectType = 2;
            BackToHall();
            ShowExitDiag = false;
        }
        if (GUI.Button(positionBtnCancelExitGame, string.Empty, "SetCancel"))
        {
            ShowExitDiag = false;
        }

    }

    #endregion

    /// <summary>
    /// The order of steps matters later. The chat needs ChatSkin, GameView is created and
    /// initialised before the state manager that receives this component, and the state is set to
    /// StateSelectRole before Start first executes it. The saved audio settings are read and
    /// applied before the background music starts.
    /// </summary>
    private void Init()
    {
        //加载聊天框
        ChatSkin =YbhsResourceInAssetsBundle.Guiskins["YBHSCHATSkin"] as GUISkin;
        ChatSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;

        GameSkin =AssetsLoader.CoomonRes.GUISkin["YBHSGUISkin"] as GUISkin;
        GameSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;

        PublicYBHS_Chat = new YBHS_Chat(0, 582, 265, 158, this);
        PublicYBHS_Chat.TalkContentRect = new Rect(43, 132, 190, 25);
        PublicYBHS_Chat.SentButtonRect = new Rect(233, 136, 20, 20);

        //创建其他三家玩家
        RightPlayer = new UserInfo();
        LeftPlayer = new UserInfo();
        DmPlayer = new UserInfo();

        GameResource = new JlhsResource();
        GameModel = new JlhsGameModel();
        ybhsServer = new JlhsServer(this);
        
        GameView = new JlhsView(this);
        GameView.Init();

        GameStateManager = new JlhsGameStateManager(this);
        GameStateManager.StateCurrect = GameStateManager.StateSelectRole;

        urlToHelp = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/GameRule_YBHS");

        positionTopCamera = new Rect(Screen.width - 327, 4, 54, 21);
        positionTopSetter = new Rect(Screen.width - 269, 4, 54, 21);
        positionTopVolume = new Rect(Screen.width - 217, 4, 54, 21);
        positionTopHelp = new Rect(Screen.width - 165, 4, 54, 21);

        positionSetterFrame = new Rect(Screen.width / 2 - 258, Screen.height / 2 - 106, 316, 212);

        positionMusicSetterFrame = new Rect(827, 30, 26, 95);

        positionEffectVolumeSlider = new Rect(125, 60, 124, 25);
        positionBackGroundVolumeSlider = new Rect(125, 93, 124, 25);
        positionHumanVolumeSlider = new Rect(125, 126, 124, 25);

        positionBtnSaveSetter = new Rect(56, 175, 67, 24);
        positionBtnCancelSetter = new Rect(166, 175, 67, 24);

        isShowSetterFrame = false;
        isShowMusicSetterFrame = false;
        AllSoundvolume = 0.3f;

        positionExitGameMessageBox = new Rect(0, 0, 428, 35);
        positionBtnSureExitGame = new Rect(61, 126, 67, 24);
        positionBtnCancelExitGame = new Rect(196, 126, 67, 24);


        RightItems = new ShowRightItems(this);

        GameInvateShow = new GameInvate(this,ChatSkin);

        GameInvateShow.AskRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 338, 265);
        GameInvateShow.PlayerScrollPostion = Vector2.zero;

        GameInvateShow.RectDragWindow = new Rect(0, 0, 338, 25);
        GameInvateShow.RectBeginScrollView = new Rect(20, 62, 299, 153);
        GameInvateShow.RectSelectPlayers = new Rect(2, 17, 15, 15);
        GameInvateShow.ViewRect = new Rect(0, 11, 260, 30);
        GameInvateShow.RectSex = new Rect(30, 18, 8, 12);
        GameInvateShow.RectVipName = new Rect(45, 19, 110, 30);
        GameInvateShow.RectLevel = new Rect(155, 19, 40, 30);
        GameInvateShow.RectJinBi = new Rect(205, 19, 40, 30);
        GameInvateShow.RectZheZhao = new Rect(0, 10, 283, 30);
        GameInvateShow.RectBtnSubmit = new Rect(87, 228, 67, 24);
        GameInvateShow.RectBtnCancel = new Rect(184, 228, 67, 24);
        LeftPositionPlayerInfoFrame = new Rect(100, 400, 118, 123);
        RightPositionPlayerInfoFrame = new Rect(810, 100, 118, 123);
        DmPositionPlayerInfoFrame = new Rect(100, 100, 118, 123);

        RectInvateBtn = new Rect(Screen.width - 112, Screen.height - 58, 67, 24);



        RightItems.RectBtnCopyNickName = new Rect(30, 4, 84, 23);
        RightItems.RectBtnDetailInfo = new Rect(30, 26, 84, 23);
        RightItems.RectBtnAddFriends = new Rect(30, 48, 84, 23);
        RightItems.RectBtnBlackList = new Rect(30, 71, 84, 23);
        RightItems.RectBtnKickOut = new Rect(30, 96, 84, 23);

        RectRoomInfo = new Rect(Screen.width - 850, 3, 300, 25);

        JLHS_announcementView = new AnnouncementView(AssetsLoader.LoadingRes.GUIskin["HallSkin"] as GUISkin);

        // GameObject.Find must locate "System_action" in the scene, or reading its renderer
        // throws.
        GameObject.Find("System_action").renderer.enabled = false;
        GetGameSetting();
        SetGameSettingValue();

        GameResource.ResourceInScenes.resSounds["BackGround"].audio.clip =YbhsResourceInAssetsBundle.Sounds["BackGround"] as AudioClip;
        GameResource.ResourceInScenes.resSounds["BackGround"].audio.Play();

    }

    /// <summary>
    /// Only the first two '|' fields are parsed, so the HumanSound flag and Humanvolume are not
    /// read here. float.TryParse writes 0 into the field when a part does not parse. The slider is
    /// recomputed only when the key exists; for example, volumes of 0.7, 0.7 and 0.7 give 0.3.
    /// </summary>
    private void GetGameSetting()
    {
        if (PlayerPrefs.HasKey("PlayerJlhsGameSetting"))
        {
            string str = PlayerPrefs.GetString("PlayerJlhsGameSetting");
            if (str != null && str.Length > 0)
            {
                string[] strList = str.Split('|');
                if (strList.Length >= 2)
                {
                    float.TryParse(strList[0], out ConstString.Effectvolume);
                    float.TryParse(strList[1], out ConstString.Bgvolume);
                }
            }
            AllSoundvolume = 1.0f - (ConstString.Effectvolume + ConstString.Bgvolume + ConstString.Humanvolume) / 3.0f;
        }
    }





    /// <summary>
    /// Schedules Delay after the given number of seconds through MonoBehaviour.Invoke, and each
    /// call schedules its own Delay run.
    /// </summary>
    public void TimerInvoke(float time)
    {
        Invoke("Delay", time);
    }

    /// <summary>
    /// Raises whatever handlers are attached when the delay ends, not the ones attached when it was
    /// scheduled.
    /// </summary>
    private void Delay()
    {
        if (OnTimerInvokeEvent != null)
        {
            OnTimerInvokeEvent(gameObject);
        }
    }

    public void RemoveOnTimerInvokeEvent()
    {
        OnTimerInvokeEvent = null;
    }

    public bool HasOnTimerInvokeEvent()
    {
        bool hasD = false;
        if (OnTimerInvokeEvent != null)
        {
            hasD = true;
        }
        return hasD;
    }
    /// <summary>
    /// Fires and detaches the handlers immediately. A Delay already scheduled by TimerInvoke still
    /// runs later and raises any handler attached by then.
    /// </summary>
    public void EnforceOnTimerInvokeEvent()
    {
        if (OnTimerInvokeEvent != null)
        {
            OnTimerInvokeEvent(gameObject);
            OnTimerInvokeEvent = null;
        }
    }
}
