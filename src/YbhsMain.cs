/*
 * Runs one four-seat card table in a Unity scene on the client. Server messages arrive as byte
 * arrays at the overridden and public handlers, are decoded with DataParse.AnalysisData, and
 * become seat, role and card changes on GameView.RolesVO, indexed by the direction that
 * YbhsGameConfigData.GetPlayerDirection derives from a station. Several game-phase handlers act
 * only when GameStateManager.StateCurrect is the state they expect and then call Execution;
 * otherwise they park the data in a cache field or list. Awake requests the first data and calls
 * Init, which builds the model, view, state manager and the GUI layout that OnGUI draws every
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using static YbhsDataClass;
using static MessageStruct;
/// <summary>
/// Overrides GameParent hooks such as UserJoin, UserLeave, LeaveDeskResult and KickUserResult, and
/// calls the base version where the shared handling should still run after or instead of the
/// table-specific part.
/// </summary>
public class YbhsMain : GameParent
{
    /// <summary>
    /// Raw kick messages with result code 2, collected by KickUserResult while the collapse
    /// animation is pending; null when nothing is pending, and set back to null by
    /// HideFlyingAllInPrefab once each message has been handed to the base handler.
    /// </summary>
    private List<object> CollapseMessages;

    public YbhsMain() { }
    /// <summary>
    /// These volumes are static, so the effect, background and voice levels outlive this component
    /// and are shared by every YbhsMain instance; the sliders keep them in the range 0 to 1.
    /// </summary>
    private static float Effectvolume = 0.6f;
    private static float Bgvolume = 0.1f;
    private static float Humanvolume = 0.6f;
    public YbhsResource GameResource;
    public YbhsGameModel GameModel;

    /// <summary>
    /// Static, and replaced with a new YbhsServer each time Init runs, so it always points at the
    /// most recently initialised table.
    /// </summary>
    public static YbhsServer ybhsServer;
    public YbhsView GameView;
    public YbhsGameStateManager GameStateManager;
    private AnnouncementView YBHS_announcementView;
    private bool ShowExitDiag = false;
    #region properties
    private Dictionary<string, GameObject> UserName;
    /// <summary>
    /// Side seats relative to the local player, filled by AddUserInfo and UserReCome from each
    /// user's computed direction; Init seeds them with empty UserInfo objects so OnGUI can read
    /// their DeskDirection before anyone has joined.
    /// </summary>
    public UserInfo RightPlayer;
    public UserInfo LeftPlayer;
    public UserInfo DmPlayer;
    /// <summary>
    /// Holds the phase ID that arrives while the shuffling state is current;
    /// OnResponseTurnNextPhase stores it here instead of switching state.
    /// </summary>
    public short CurrentPhaseGotoCache;
    /// <summary>
    /// Null means nothing is cached; a result is stored here only when it arrives while the bid
    /// state is not current.
    /// </summary>
    public QiuCardResult? QiuCardResultCache;
    public LiangCardResult? LiangCardResultCache;

    /// <summary>
    /// Each of these holds a server station received while the state that would act on it is not
    /// current; -1 means nothing is cached.
    /// </summary>
    public short CurrentJiaoPlayerCache = -1;
    public short DinPaiPlayerCache = -1;
    public short TouXiangPlayerCache = -1;
    public short CurrentChuPaiPlayerCache = -1;

    /// <summary>
    /// Choose-role results that arrived outside the three pre-game states, kept unprocessed.
    /// </summary>
    public List<ChooseRoleResult> UserChooseRoleDataList = new List<ChooseRoleResult>();
    /// <summary>
    /// FIFO of decoded ready notices; ReadyHelp drains it oldest first.
    /// </summary>
    public List<UserAction> UserReadyDataList = new List<UserAction>();

    /// <summary>
    /// OnTimerInvokeEvent is raised with this component's GameObject, either after the delay given
    /// to TimerInvoke or at once through EnforceOnTimerInvokeEvent.
    /// </summary>
    public delegate void TimerInvokeEventHandler(GameObject e);
    public event TimerInvokeEventHandler OnTimerInvokeEvent;
    #endregion
    private GUISkin GameSkin;
    /// <summary>
    /// A 347x175 window centred on the screen size at the time the component is created; GUI.Window
    /// in OnGUI returns the dragged position back into this field.
    /// </summary>
    private Rect ExitRect_Hs = new Rect(Screen.width / 2 - 174, Screen.height / 2 - 87, 347, 175);
    private string urlToHelp;
    #region Frames
    private Rect positionTopCamera;
    private Rect positionTopSetter;
    private Rect positionTopVolume;
    private Rect positionTopHelp;
    private Rect positionSetterFrame;
    private Rect positionMusicSetterFrame;
    private bool isShowSetterFrame;
    private bool isShowMusicSetterFrame;
    private Rect positionEffectVolumeSlider;
    private Rect positionBackGroundVolumeSlider;
    private Rect positionHumanVolumeSlider;
    private Rect positionBtnSaveSetter;
    private Rect positionBtnCancelSetter;
    /// <summary>
    /// -1 is the sentinel for no pending edit: OnGUI copies the live volumes in when the settings
    /// window opens, and saving or cancelling writes -1 back so the next opening copies again.
    /// </summary>
    private float tempEffectVolume = -1f;
    private float tempBgvolume = -1f;
    private float tempHumanvolume = -1f;
    /// <summary>
    /// Single master level for the quick volume slider; it is the inverse of the average of the
    /// three volumes, as computed in SaveGameSettingValue.
    /// </summary>
    private float AllSoundvolume;
    private Rect positionExitGameMessageBox;
    private Rect positionBtnSureExitGame;
    private Rect positionBtnCancelExitGame;
    #endregion

    #region ShowRightClickItem
    private bool isShowPlayerInfoFrame;
    private Rect LeftPositionPlayerInfoFrame;
    private Rect RightPositionPlayerInfoFrame;
    private Rect DmPositionPlayerInfoFrame;
    #endregion

    private Rect RectInvateBtn;
    private Rect SuonaBtn;


    /// <summary>
    /// Null means no replay is scheduled; the first join held back during a collapse creates the
    /// list and schedules DelayUserJoin.
    /// </summary>
    private List<object> delayUserJoinMessageList = null;

    /// <summary>
    /// UserLeaveList keeps leave notices that arrive outside the pre-game states; UserJoinCacheList
    /// keeps raw join messages that arrive outside them.
    /// </summary>
    public List<UserAction> UserLeaveList = new List<UserAction>();
    public List<object> UserJoinCacheList = new List<object>();
    /// <summary>
    /// Instances spawned by PlayFlyingAllInPrefabs, destroyed and cleared together by
    /// HideFlyingAllInPrefab.
    /// </summary>
    private List<GameObject> flyingAllInPrefabs = new List<GameObject>();

    /// <summary>
    /// Entry point for the scene: configures the window, checks the connection, asks the server for
    /// either fresh or reconnect data, then builds everything through Init.
    /// </summary>
    private void Awake()
    {
        // A 1024x768 window rather than full screen, capped at 60 frames, and kept running while
        // unfocused so network messages are still handled in the background.
        Screen.SetResolution(1024, 768, false);
        Application.targetFrameRate = 60;
		Application.runInBackground = true;
		// Without a connection outside the editor the method returns before Init, so this instance
		// never creates its model, view or state manager.
		if (!SmartClient.IsConnected() && !Application.isEditor)
		{
			Common.Log("进入游戏丢失链接.......");
			Common.DisConnectServer();
			return ;
        }
        // Exactly one of the two requests is sent: 301/51 for a fresh entry, 301/52 when
        // GlobalClass.IsReconnect is set.
        if (!GlobalClass.IsReconnect)
        {
            Common.Log("请求游戏数据");
            SendData(301, 51);
        }
        if (GlobalClass.IsReconnect)
        {
            // AutoJoin is attempted only when no room is active, so a reconnect that still has its
            // room goes straight to the data request.
            if (SmartClient.GetActiveRoom() == null)
            {
                SmartClient.AutoJoin();//断线重连的时候能再次进
            }
            Common.Log("请求断线重连数据");
            SendData(301, 52);
        }

        // Init must run before the coroutine below, because Init is what creates
        // YBHS_announcementView.
        Init();
        GlobalClass.IsStartHeartSend = false;
        StartCoroutine(YBHS_announcementView.ReBroadcast());

    }
    /// <summary>
    /// Runs the state Init selected, StateSelectRole; Unity calls Start after Awake, so the state
    /// manager already exists unless Awake returned early.
    /// </summary>
    void Start()
    {
        GameStateManager.Execution();
    }
    /// <summary>
    /// Quitting the application goes through CloseHelp, so a connected player leaves the room and
    /// desk before the process ends.
    /// </summary>
    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        CloseHelp();
        
    }
    /// <summary>
    /// While the connection is up, the quit is cancelled with Application.CancelQuit and the player
    /// first leaves the room and sends the desk leave; once IsLostConnect is set only the base
    /// handling runs. Clearing HasSelectedRole makes the next entry start with no role chosen.
    /// </summary>
    public override void CloseHelp()
    {
        base.CloseHelp();
        if (!IsLostConnect)
        {
            GlobalClass.CurrentPlayer.HasSelectedRole = false;
            Application.CancelQuit();
            NoMoneyQuitRoom("YanBianHongShiRoom");
            SendUserLeave();
        }
    }
    /// <summary>
    /// Logging out or losing the connection both drop the role choice, so a later entry asks for a
    /// role again.
    /// </summary>
    public override void OnLogout()
    {
        GlobalClass.CurrentPlayer.HasSelectedRole = false;
    }
    public override void OnConnectionLost()
    {
        GlobalClass.CurrentPlayer.HasSelectedRole = false;
        base.OnConnectionLost();
    }
    #region 自己和别人进入房间200
    /// <summary>
    /// Joins are applied now only in the three pre-game states (ready for next round, role
    /// selection, waiting to start); in any other state, such as settlement, the raw message is
    /// parked in UserJoinCacheList unprocessed. The state check compares object references with
    /// each state instance.
    /// </summary>
    public override void UserJoin(object message)
    {
        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateReadyNextRound || (object)GameStateManager.StateCurrect == (object)GameStateManager.StateSelectRole || (object)GameStateManager.StateCurrect == (object)GameStateManager.StateWaitStart)
        {
            UserJoninHelp(message);
        }
        else
        {
            Debug.Log("玩家在结算阶段进入，将消息缓存起来");
            UserJoinCacheList.Add(message);
        }
    }
    public void UserJoninHelp(object message)
	{
        UserAction ua = DataParse.AnalysisData<UserAction>((byte[])message);
        // Clears the chat's selected friend name whenever anyone joins.
        PublicYBHS_Chat.SelectFriendName = string.Empty;
        // While a kick/collapse sequence is animating, joins are held back and replayed five
        // seconds later through DelayUserJoin. The message that starts a list schedules its
        // replay; later messages wait in the same list.
        if (this.GameStateManager.GameJudge.IsReceiveCollapseMessage)
        {
            if (delayUserJoinMessageList == null)
            {
                delayUserJoinMessageList = new List<object>();
                Invoke("DelayUserJoin", 5f);
            }
            delayUserJoinMessageList.Add(message);
            return;
        }
        // Finds the desk whose ID matches the message and makes it the current desk; List.Find
        // returns null when no desk matches.
        ClientDeskInfo activeDesk = GlobalClass.RoomDeskList.Find((ClientDeskInfo item) =>
        {
            return item.DeskID == ua.deskID;
        });
        GlobalClass.CurrenDeskInfo = activeDesk;

        // Match rooms show rank and gold won in the RoomInfo text: Level 0 shows a placeholder
        // line, otherwise rank is written as Level/MatchCount, so Level 3 with MatchCount 20 gives
        // 3/20 followed by WinMoney. Other rooms refresh the text through the ChangDeskInfo
        // coroutine with no delay.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            if (GlobalClass.Level == 0)
            {
                GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>().text = "目前排名：——  输赢金币：0";
            }
            else
            {
                GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>().text = "目前排名：" + GlobalClass.Level + "/" + GlobalClass.MatchCount + "  输赢金币：" + GlobalClass.WinMoney;
            }
            GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>().fontSize = 30;
        }
        else
        {
            StartCoroutine(ChangDeskInfo(GameResource.ResourceInScenes.resTopTegs["RoomInfo"], 0));
        }
        GameResource.ResourceInScenes.resTopTegs["RoomInfo"].SetActiveRecursively(true);
        GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<MeshRenderer>().material.color = new Color(0.6784314f, 0.57254905f, 0.15294118f);//font color

        // DeskPosition.Init marks a local player not yet seated, so this branch handles the local
        // player's own join and draws the whole desk; later joins only add the newcomer.
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            //初始自己的信息      
            foreach (UserInfo u in activeDesk.UserList)
            {
                if (u == null) continue;
                // The local entry is found by user ID; its desk index sets the local player's
                // index and direction. Right after the loop the global CurrentPlayer object itself
                // replaces that desk slot, so later changes to its ready or role flags are seen by
                // every loop over UserList.
                if (u.UserID == GlobalClass.CurrentPlayer.UserID)
                {
                    Debug.Log("自己的座位索引：" + u.DeskIndex);
                    GlobalClass.CurrentPlayer.DeskIndex = u.DeskIndex;
                    GlobalClass.CurrentPlayer.DeskDirection = YbhsGameConfigData.GetPlayerDirection((int)GlobalClass.CurrentPlayer.DeskIndex);
                    break;
                }
            }
            //拷贝信息
            activeDesk.UserList[(int)GlobalClass.CurrentPlayer.DeskIndex] = GlobalClass.CurrentPlayer;

            //初始自己和旁人的信息
            foreach (UserInfo u in activeDesk.UserList)
            {
                if (u != null)
                {
                    UnityEngine.Debug.Log(u.NickName);
                    AddUserInfo(u);
                }
            }
        }
        else
        {
            //只初始旁人的信息
            UserInfo u = activeDesk.UserList[ua.station];
            // The newcomer is the desk entry at the message's station; a chat line and a sound
            // announce them before their seat is drawn.
            PublicYBHS_Chat.AddSystemMessage(u.NickName + "进入了");
            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["ssg_fx_User_in"] as AudioClip);
            AddUserInfo(u);
        }
    }
    /// <summary>
    /// Invoked five seconds after the first join held back during a collapse; returns quietly when
    /// nothing is pending.
    /// </summary>
    void DelayUserJoin()
    {
        if (delayUserJoinMessageList == null)
        {
            return;
        }
        if (delayUserJoinMessageList.Count == 0)
        {
            return;
        }
        // The stored messages are taken out of the field before they are replayed, because
        // UserJoin may queue them again into a new list while a collapse is still flagged.
        List<object> pendingJoins = delayUserJoinMessageList;
        delayUserJoinMessageList = null;
        for (int i = 0; i < pendingJoins.Count; i++)
        {
            // Each replay goes through UserJoin, so both the pre-game state check and the collapse
            // check apply again, and a join can be held a second time.
            UserJoin(pendingJoins[i]);
        }
        pendingJoins.Clear();
    }
    /// <summary>
    /// Assigns other users to RightPlayer, DmPlayer or LeftPlayer by the direction derived from
    /// their desk index; the local player keeps the direction already stored and is only drawn.
    /// Another user whose direction comes out as 当前 fills no side slot.
    /// </summary>
    void AddUserInfo(UserInfo user)
    {
        int index = (int)user.DeskIndex;//PhysicsIndex
        if (index != (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            user.DeskDirection = YbhsGameConfigData.GetPlayerDirection(index);
            switch (user.DeskDirection)
            {
                case DeskDircetion.当前:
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
        }
        DisPlayerInfo(user);
    }
    /// <summary>
    /// Fills the RolesVO entry at the user's direction: the desk index goes into RoleId and Seat,
    /// level and experience come from GetLevelAndExp, and the state is SelectRole. Level_id and
    /// CurrectExp start at -1 and keep that value if GetLevelAndExp leaves them unchanged.
    /// </summary>
    void DisPlayerInfo(UserInfo user)
    {
        int _dir = (int)user.DeskDirection;
        int _id = (int)user.DeskIndex;

        var Level_id = -1; var CurrectExp = -1;
        var MyExp = user.Experience;
        GameModel.GaneCinfigData.GetLevelAndExp(MyExp, ref Level_id, ref CurrectExp);

        GameView.RolesVO.RolesVO[_dir].RoleId = _id;
        GameView.RolesVO.RolesVO[_dir].Level = Level_id;
        GameView.RolesVO.RolesVO[_dir].CurrectExp = CurrectExp;
        GameView.RolesVO.RolesVO[_dir].Seat = (YbhsRoleSeatIDEnum)_id;
        Debug.Log("DisPlayerInfo nickname:" + user.NickName + "___dir" + (DeskDircetion)_dir);
        GameView.RolesVO.RolesVO[_dir].SeatDirection = (DeskDircetion)_dir;
        GameView.RolesVO.RolesVO[_dir].CurrectState = YbhsRoleStateEnum.SelectRole;
        // Only the local player's own entry triggers the request for the desk's current role
        // choices, so it is sent once per own join rather than once per user.
        if (user.DeskDirection == GlobalClass.CurrentPlayer.DeskDirection)
        {
            //选人间。
            OnRequestGetRole();
        }

    }

    /// <summary>
    /// An empty-bodied 302/133 request; the desk's role list comes back in OnResponseGetRoles.
    /// </summary>
    public void OnRequestGetRole()
    {
        SendData(new NoData(), 302, 133);
    }

    /// <summary>
    /// Draws the roles already chosen at the desk and updates the role selection frame; after a
    /// desk or room change it first rebuilds the selection screen and the state manager.
    /// </summary>
    public void OnResponseGetRoles(object message)
    {
        // Every role-select object not named Role_Selected_0 to Role_Selected_4 is shown again and
        // the five frames are cleared. Only BChangeDesk is cleared here; BChangeRoomIng keeps its
        // value.
        if (BChangeDesk||BChangeRoomIng)
        {
           
                foreach (var roleSelect in GameResource.ResourceInScenes.resRoleSelects.Values)
                {
                    if (!roleSelect.name.Equals("Role_Selected_0") && !roleSelect.name.Equals("Role_Selected_1") && !roleSelect.name.Equals("Role_Selected_2") && !roleSelect.name.Equals("Role_Selected_3") && !roleSelect.name.Equals("Role_Selected_4"))
                    {
                        roleSelect.active = true;
                    }
                }
                //重置角色选择界面
                for (var i = 0; i < 5; i++)
                {
                    GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(i, false);
                }
                // From here on the handlers use the new manager and its GameJudge, started in
                // StateSelectRole.
                this.GameStateManager = new YbhsGameStateManager(this);
                this.GameStateManager.StateCurrect = this.GameStateManager.StateSelectRole;
                this.GameStateManager.Execution();
                
                BChangeDesk = false;
        }
            // The result is index,roleId pairs, each ended by ';'. Example: 0,2;1,-1;2,4; loses
            // its last ';', splits into three items, skips 1,-1 because it contains -1, and seats
            // role 2 at index 0 and role 4 at index 2. LastIndexOf gives -1 when no ';' is
            // present, and Remove then throws.
            StationRoleID stationRoleID = DataParse.AnalysisData<StationRoleID>((byte[])message);
            string stationRoleIDList = new string(stationRoleID.result);
            //第几个位置,角色ID;
            stationRoleIDList = stationRoleIDList.Remove(stationRoleIDList.LastIndexOf(';'), 1).Trim();
            Debug.Log("result = " + stationRoleIDList);
            string[] roleModelLists = stationRoleIDList.Split(new char[] { ';' });
            int devDir = -1;
            int physicsIndex = -1;
            int _id = -1;
            foreach (string item in roleModelLists)
            {
                string[] roles = item.Split(new char[] { ',' });
                if (roles[1].Contains("-1")) continue;

                physicsIndex = int.Parse(roles[0]);
                _id = int.Parse(roles[1]);
                // A listed role is ignored when the desk has no user at that index.
                if (GlobalClass.CurrenDeskInfo.UserList[physicsIndex] == null) continue;
                devDir = (int)YbhsGameConfigData.GetPlayerDirection(physicsIndex);//通过物理index获取方向
                GameView.RolesVO.RolesVO[devDir].RoleId = _id;
                GameView.RolesVO.RolesVO[devDir].Seat = (YbhsRoleSeatIDEnum)physicsIndex;
                GameView.RolesVO.RolesVO[devDir].CurrectState = YbhsRoleStateEnum.SitDown;
                GameView.RolesVO.RolesVO[devDir].UpdateBody();
                // Taken roles are marked in the selection frame only while the local player still
                // has to choose.
                if (!GlobalClass.CurrentPlayer.HasSelectedRole)
                {
                    GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(_id, true);
                }
                if (devDir == (int)GlobalClass.CurrentPlayer.DeskDirection && GlobalClass.CurrentPlayer.IsReady)
                {
                    GameView.RolesVO.RolesVO[devDir].DisPlayBubbleTipReady();
                }
                foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
                {
                    if (user == null) continue;
                    if ((int)user.DeskDirection == devDir)
                    {
                        if (user.IsReady)
                        {
                            GameView.RolesVO.RolesVO[devDir].DisPlayBubbleTipReady();
                        }
                        break;
                    }
                }
            }
        // The frame is shown after the loop even when no role was listed.
        GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
    }
    #endregion

    public override void UserCut(object message)
    {
    }

    /// <summary>
    /// Handles a reconnect notice: makes the message's desk current, seats the local player at the
    /// message's station when not yet seated, then recomputes each user's direction and refills the
    /// three side slots. Unlike AddUserInfo, nothing is drawn here.
    /// </summary>
    public override void UserReCome(object message)
    {
        UserAction userAction = DataParse.AnalysisData<UserAction>((byte[])message);
        GlobalClass.CurrenDeskInfo = GlobalClass.RoomDeskList.Find((ClientDeskInfo item) =>
        {
            return item.DeskID == userAction.deskID;
        });
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)userAction.station;
            GlobalClass.CurrentPlayer.DeskDirection = YbhsGameConfigData.GetPlayerDirection(userAction.station);
        }
        foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
        {
            if (user == null) continue;
            user.DeskDirection = YbhsGameConfigData.GetPlayerDirection((int)user.DeskIndex);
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
    /// After the base handling, copies the new data into whichever side slot holds that user ID;
    /// each slot is checked on its own.
    /// </summary>
    public override void UpdateSingleInfo(object message)
    {
        base.UpdateSingleInfo(message);
        PlayerList player = DataParse.AnalysisData<PlayerList>((byte[])message);
        if (RightPlayer != null && RightPlayer.UserID == player.userId)
        {
            UpdateDeskOtherUserInfo(player, RightPlayer);
        }
        if (DmPlayer != null && DmPlayer.UserID == player.userId)
        {
            UpdateDeskOtherUserInfo(player, DmPlayer);
        }
        if (LeftPlayer != null && LeftPlayer.UserID == player.userId)
        {
            UpdateDeskOtherUserInfo(player, LeftPlayer);
        }
    }

    public void OnResponseGetConfigData(object message)
    {
    }

    #region 发送准备201
    /// <summary>
    /// Sent as 301/54 with ready set to 1; the server's notice comes back through UserReady.
    /// </summary>
    protected override void SendReady()
    {
        RequestReady requsetReady = new RequestReady();
        requsetReady.ready = 1;
        Debug.Log("发送准备消息----------------------");
        SendData(requsetReady, 301, 54);
    }
    #endregion

    #region 用户准备
    /// <summary>
    /// Ready notices are ignored unless GameJudge.GameOver is true. Accepted notices queue in
    /// UserReadyDataList and are drained at once only in ready-for-next-round or waiting-to-start;
    /// in other states they stay queued until ReadyHelp runs.
    /// </summary>
    public override void UserReady(object message)
    {
        if (!GameStateManager.GameJudge.GameOver) return;
        UserAction ua = DataParse.AnalysisData<UserAction>((byte[])message);
        UserReadyDataList.Add(ua);
        Debug.Log("当前阶段：" + GameStateManager.StateCurrect + "_____位置：" + ua.station);
        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateReadyNextRound || (object)GameStateManager.StateCurrect == (object)GameStateManager.StateWaitStart)
        {
            ReadyHelp();
        }
    }
    /// <summary>
    /// Processes queued ready notices oldest first: the playing station becomes the sender's
    /// direction, every seated user's direction is refreshed, the matching other user is marked
    /// ready and agreed, and for the local player the countdown stops, ready is set and the role
    /// frame hides. Execution runs once per notice, so three queued notices drive the state manager
    /// three times.
    /// </summary>
    public void ReadyHelp()
    {
        while (UserReadyDataList.Count > 0)
        {
            this.GameStateManager.CurrectPlayingStation = (int)YbhsGameConfigData.GetPlayerDirection(UserReadyDataList[0].station);
            foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (user == null) continue;
                if (user.DeskIndex == GlobalClass.CurrentPlayer.DeskIndex)
                {
                    GlobalClass.CurrentPlayer.DeskDirection = YbhsGameConfigData.GetPlayerDirection((int)GlobalClass.CurrentPlayer.DeskIndex);
                }
                else
                {
                    user.DeskDirection = YbhsGameConfigData.GetPlayerDirection((int)user.DeskIndex);
                }
            }
            foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (user == null) continue;
                // The local player is skipped here because their own notice is handled by the
                // station check below.
                if (user.DeskDirection == GlobalClass.CurrentPlayer.DeskDirection) continue;
                if (((int)user.DeskDirection) == this.GameStateManager.CurrectPlayingStation)
                {
                    if (!user.IsReady)
                    {
                        user.IsReady = true;
                        user.UserState = PlayerState.USER_ARGEE;
                    }
                }
            }
            if (UserReadyDataList[0].station == (int)GlobalClass.CurrentPlayer.DeskIndex)
            {
                if (!GlobalClass.CurrentPlayer.IsReady)
                {
                    if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                    {
                        GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
                    }
                    GlobalClass.CurrentPlayer.IsReady = true;
                    GlobalClass.CurrentPlayer.UserState = PlayerState.USER_ARGEE;
                    GameView.ScenesVO.ScenesRolesSelectFrame.HideFrame();
                }
            }
            this.GameStateManager.Execution();
            // The head is removed only after Execution, so the state manager still sees the notice
            // in the list while it runs.
            UserReadyDataList.Remove(UserReadyDataList[0]);
        }
        UserReadyDataList.Clear();
    }
    #endregion

    #region 进入空位202
    public override void UserEnterRoom(object message)
    {
        base.UserEnterRoom(message);
    }
    #endregion

    #region 发送用户离开 203
    protected override void SendUserLeave()
    {
        base.SendUserLeave();
    }
    #endregion

    #region 旁人离开204
    /// <summary>
    /// Applies another user's or one's own leave to the desk, the chat and the seat views, or
    /// queues it while a round is being settled.
    /// </summary>
    public override void UserLeave(object message)
    {
        UserAction ua = DataParse.AnalysisData<UserAction>((byte[])message);
        // Leave notices are dropped entirely while the local player is in a game.
        if (GlobalClass.CurrentPlayer.IsGaming)
        {
            return;
        }

        // Station 0 leaving a guiBin desk posts an information box and, outside match rooms,
        // refreshes the desk text after a two-second delay.
        if (ua.station == 0 && GlobalClass.CurrenDeskInfo.guiBin)
        {
            MessageBufferStruct box = new MessageBufferStruct();
            box.MsgType = MsgDialogType.Infomation;
            box.Msg = "房主已离开本桌，本房间已不在是贵宾房";
            GlobalClass.MsgBox.AddToBuffer(box);
            if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                StartCoroutine(ChangDeskInfo(GameResource.ResourceInScenes.resTopTegs["RoomInfo"], 2f));
            }
        }
        // The local player's own leave only clears their role choice; another user's leave posts a
        // chat line and a sound and clears that user's role choice.
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == ua.station)
        {
            GlobalClass.CurrentPlayer.HasSelectedRole = false;
        }
        else
        {
            foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (user == null) continue;
                if (GlobalClass.CurrentPlayer.DeskIndex == user.DeskIndex) continue;
                if ((int)user.DeskIndex == ua.station)
                {
                    PublicYBHS_Chat.AddSystemMessage(user.NickName + "离开了");
                    GameStateManager.main.GameView.ScenesVO.OtherSound.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["ssg_fx_User_out"] as AudioClip);
                    user.HasSelectedRole = false;
                }
            }
        }
        // In pre-game states the seat view is reset to empty: RoleId -1, level 1, experience 0, no
        // seat and no state. _id keeps the role from before the reset so the selection frame can
        // release it while the local player has not chosen. Other states queue the notice in
        // UserLeaveList.
        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateReadyNextRound || (object)GameStateManager.StateCurrect == (object)GameStateManager.StateSelectRole || (object)GameStateManager.StateCurrect == (object)GameStateManager.StateWaitStart)
        {
            var _dir = (int)YbhsGameConfigData.GetPlayerDirection(ua.station);
            Debug.Log("准备，选人，等待别人准备时离开游戏：" + YbhsGameConfigData.GetPlayerDirection(ua.station));
            var _id = GameView.RolesVO.RolesVO[_dir].RoleId;
            GameView.RolesVO.RolesVO[_dir].RoleId = -1;
            GameView.RolesVO.RolesVO[_dir].Level = 1;
            GameView.RolesVO.RolesVO[_dir].CurrectExp = 0;
            GameView.RolesVO.RolesVO[_dir].Seat = YbhsRoleSeatIDEnum.NoSeat;
            GameView.RolesVO.RolesVO[_dir].CurrectState = YbhsRoleStateEnum.NoState;
            GameView.RolesVO.RolesVO[_dir].SeatDirection = (DeskDircetion)_dir;
            UserLeaveDataClear(ua.station, 3);
            if (!GlobalClass.CurrentPlayer.HasSelectedRole)
            {
                GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(_id, false);
                GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
            }
        }
        else
        {
            Debug.Log("用户在结算阶段离开：" + ua);
            UserLeaveList.Add(ua);
        }
    }
    #endregion

    #region 离开结果 205
    /// <summary>
    /// Status 2 quits the room with the change-other-desk flag set; without a pending desk change
    /// it quits normally. With BChangeDesk set, each occupied seat view is emptied, its role
    /// released in the frame if the local player has not chosen, the local player is unready, and a
    /// quick-join request 300/30 with quickJoin 1 asks for another desk.
    /// </summary>
    public override void LeaveDeskResult(object message)
    {
        UserLeftAction lu = DataParse.AnalysisData<UserLeftAction>((byte[])message);
        bool BChangeOtherDesk = false;
        if (lu.status == 2)
        {
            BChangeOtherDesk = true;
            ProcessQuit(ref ShowExitDiag, "YanBianHongShiRoom", BChangeOtherDesk);
        }
        else if (!BChangeDesk)
        {
            ProcessQuit(ref ShowExitDiag, "YanBianHongShiRoom", BChangeOtherDesk);
        }
        else if (BChangeDesk)
        {
            for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
            {
                if (GlobalClass.CurrenDeskInfo.UserList[i] == null) continue;
                var _dir = (int)YbhsGameConfigData.GetPlayerDirection((int)GlobalClass.CurrenDeskInfo.UserList[i].DeskIndex);
                var _id = GameView.RolesVO.RolesVO[_dir].RoleId;
                GameView.RolesVO.RolesVO[_dir].RoleId = -1;
                GameView.RolesVO.RolesVO[_dir].Level = 1;
                GameView.RolesVO.RolesVO[_dir].CurrectExp = 0;
                GameView.RolesVO.RolesVO[_dir].Seat = YbhsRoleSeatIDEnum.NoSeat;
                GameView.RolesVO.RolesVO[_dir].CurrectState = YbhsRoleStateEnum.NoState;
                GameView.RolesVO.RolesVO[_dir].SeatDirection = (DeskDircetion)_dir;
                if (!GlobalClass.CurrentPlayer.HasSelectedRole)
                {

                    GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(_id, false);
                    GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
                }
            }
            GlobalClass.CurrentPlayer.IsReady = false;
            JoinDesk joinDesk = new JoinDesk();
            joinDesk.quickJoin = 1;
            SendData(joinDesk, 300, 30);
        }
    }
    #endregion

    #region 玩家点击角色
    /// <summary>
    /// Sends the clicked role as 302/130; the answer is handled by OnResponseGetChooseRoleResult.
    /// </summary>
    public void OnRequestChooseRole(int roleId)
    {
        ChooseRole request;
        request = new ChooseRole();
        request.roleID = roleId;
        SendData(request, 302, 130);
    }
    #endregion

    #region 回复玩家点击角色响应结果

    /// <summary>
    /// In the three pre-game states the result is applied now; elsewhere it is queued in
    /// UserChooseRoleDataList. During role selection the frame is first replaced with a new
    /// YbhsRolesSelectFrame and shown.
    /// </summary>
    public void OnResponseGetChooseRoleResult(object message)
    {
        ChooseRoleResult chooseRole = DataParse.AnalysisData<ChooseRoleResult>((byte[])message);
        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateReadyNextRound || (object)GameStateManager.StateCurrect == (object)GameStateManager.StateSelectRole || (object)GameStateManager.StateCurrect == (object)GameStateManager.StateWaitStart)
        {
            Debug.Log("收到选择准备消息：" + chooseRole + "    玩家位置:  " + chooseRole.station + "    " + Time.time);
            if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateSelectRole)
            {
                GameView.ScenesVO.ScenesRolesSelectFrame = new YbhsRolesSelectFrame(GameStateManager, GameStateManager.main.GameResource);
                GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
            }

            if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init) return;//在第一个选人界面时，此时自己位置的Index还没有设定
            ChooseRoleHelp(chooseRole);
        }
        else
        {
            Debug.Log("将选择角色消息缓存起来");
            UserChooseRoleDataList.Add(chooseRole);
        }
    }
    /// <summary>
    /// Seats the chosen role at the chooser's direction, marks the role as taken, and marks the
    /// chooser ready before running the state manager.
    /// </summary>
    public void ChooseRoleHelp(YbhsDataClass.ChooseRoleResult chooseRole)
    {
        //4个位置都要绘制
        int _dir = (int)YbhsGameConfigData.GetPlayerDirection(chooseRole.station);
        GameView.RolesVO.RolesVO[_dir].RoleId = (int)chooseRole.roleID;
        GameView.RolesVO.RolesVO[_dir].Seat = (YbhsRoleSeatIDEnum)chooseRole.station;
        GameView.RolesVO.RolesVO[_dir].SeatDirection = (DeskDircetion)_dir;
        GameView.RolesVO.RolesVO[_dir].CurrectState = YbhsRoleStateEnum.SitDown;
        GameView.RolesVO.RolesVO[_dir].UpdateBody();
        if (!GlobalClass.CurrentPlayer.HasSelectedRole)
        {
            GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(chooseRole.roleID, true);
        }
        // When the chooser is the local player the choice also counts as ready: the countdown is
        // stopped, hidden and its event removed.
        if (_dir == (int)GlobalClass.CurrentPlayer.DeskDirection)
        {
            GlobalClass.CurrentPlayer.HasSelectedRole = true;
            if (!GlobalClass.CurrentPlayer.IsReady)
            {
                GlobalClass.CurrentPlayer.IsReady = true;
                GlobalClass.CurrentPlayer.UserState = PlayerState.USER_ARGEE;
            }
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            GameView.ScenesVO.ScenesTimer.HideTimer();
            GameView.ScenesVO.ScenesTimer.TimerComponent.RemoveEvent();
        }

        // The chooser's desk entry is marked ready and agreed as well; this also reaches the local
        // player, since UserJoninHelp put CurrentPlayer into the desk list.
        foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
        {
            if (user == null) continue;
            if ((int)user.DeskIndex == chooseRole.station)
            {
                if (!user.IsReady)
                {
                    user.IsReady = true;
                    user.UserState = PlayerState.USER_ARGEE;
                }
                break;
            }
        }
        if (_dir == (int)GlobalClass.CurrentPlayer.DeskDirection && GlobalClass.CurrentPlayer.IsReady)
        {
            GameView.RolesVO.RolesVO[_dir].DisPlayBubbleTipReady();
        }
        foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
        {
            if (user == null) continue;
            if ((int)user.DeskIndex == chooseRole.station)
            {
                if (user.IsReady)
                {
                    GameView.RolesVO.RolesVO[_dir].DisPlayBubbleTipReady();
                }
                break;
            }
        }

        // Execution comes after the view and flag changes so the state manager sees the updated
        // ready state.
        GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
        GameStateManager.Execution();

    }
    #endregion

    #region 玩家发牌

    /// <summary>
    /// Starts the hand: records the forehander, sets the status to Gameing, builds the local hand
    /// from the card string without its last ';' (so x;y; becomes x;y), ends the
    /// ready-for-next-round state and runs shuffling.
    /// </summary>
    public void OnResponseDeal(object message)
    {
        SendCard sendCard = DataParse.AnalysisData<SendCard>((byte[])message);
        GameStateManager.GameJudge.Forehander = sendCard.forehander;

        gameStatus = GameStatus.Gameing;
        string cardID = new string(sendCard.cardID);
        Debug.Log(" ==========发牌消息=============玩家手牌：" + cardID);
        cardID = cardID.Remove(cardID.LastIndexOf(';'), 1);
        GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ConstructCardListVO(cardID);
        GameStateManager.StateReadyNextRound.OnEnd();
        GameStateManager.StateCurrect = GameStateManager.StateShuffling;
        GameStateManager.Execution();
    }
    #endregion

    #region 以下是游戏状态的切换。游戏整个流程是服务器控制的。

    /// <summary>
    /// phaseID 1 moves to bidding, 2 to ding-or-surrender, 3 to the playing round; earlier phase
    /// states get OnEnd so none stays active when jumping ahead, e.g. phase 3 ends both bidding and
    /// ding-or-surrender. Any other ID ends the current state but keeps it current before
    /// Execution. While shuffling, the ID is only stored in CurrentPhaseGotoCache.
    /// </summary>
    public void OnResponseTurnNextPhase(object message)
    {
        PhaseGoto phaseGoto = DataParse.AnalysisData<PhaseGoto>((byte[])message);
        Debug.Log("[1]亮牌，揪牌  [2]顶牌，投降 [3]出牌：" + phaseGoto.phaseID + "_____当前阶段：" + GameStateManager.StateCurrect);
        if ((object)GameStateManager.StateCurrect != (object)GameStateManager.StateShuffling)
        {
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            // GameStateFromServer is what OnResponseGetCancelResult later reads to tell phases
            // apart.
            GameStateManager.GameStateFromServer = phaseGoto.phaseID;//重连
            GameStateManager.StateCurrect.OnEnd();
            if (GameStateManager.GameStateFromServer == 1)
            {
                GameStateManager.StateCurrect = GameStateManager.StateBidCard;
            }
            else if (GameStateManager.GameStateFromServer == 2)
            {
                GameStateManager.StateBidCard.OnEnd();
                GameStateManager.StateCurrect = GameStateManager.StateDingCardOrSurrender;
            }
            else if (GameStateManager.GameStateFromServer == 3)
            {
                GameStateManager.StateBidCard.OnEnd();
                GameStateManager.StateDingCardOrSurrender.OnEnd();
                GameStateManager.StateCurrect = GameStateManager.StateStartRound;
            }
            GameStateManager.Execution();
        }
        else
        {
            this.CurrentPhaseGotoCache = (short)phaseGoto.phaseID;
        }
    }
    #endregion

    #region 服务器通知客户端喊牌200 通知喊牌用户，客户端主动回应喊牌。
    /// <summary>
    /// Only in the bid state: stop the countdown, set WaitForBidCard, record the bid turn and point
    /// CurrectPlayingStation at the bidder's direction before Execution. In any other state the
    /// bidder's station goes to CurrentJiaoPlayerCache.
    /// </summary>
    public void OnResponseStartJiaoCard(object message)
    {
        BidCardResponseData bidCardResponse = DataParse.AnalysisData<BidCardResponseData>((byte[])message);
        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateBidCard)
        {
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            GameStateManager.GameJudge.PlayingState = YbhsPlayingState.WaitForBidCard;
            GameStateManager.GameJudge.RecordJiaoPaiTime();
            GameStateManager.CurrectPlayingStation = (int)YbhsGameConfigData.GetPlayerDirection(bidCardResponse.station);
            GameStateManager.Execution();
        }
        else
        {
            this.CurrentJiaoPlayerCache = bidCardResponse.station;
        }
    }
    #endregion

    #region 亮牌请求207
    /// <summary>
    /// Empty-bodied request sent as 302/106.
    /// </summary>
    public void OnRequestLiangCard()
    {
        SendData(new NoData(), 302, 106);
    }
    #endregion

    #region 亮牌响应507
    /// <summary>
    /// In the bid state, stores the show result, ends bidding, makes bid cards visible and switches
    /// to the show state; elsewhere the whole result is cached.
    /// </summary>
    public void OnResponseGetLiangCardResult(object message)
    {
        LiangCardResult liangCardResult = DataParse.AnalysisData<LiangCardResult>((byte[])message);
        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateBidCard)
        {
            GameStateManager.GameJudge.RecordLiangCardResult(liangCardResult.liangCardResult);
            GameStateManager.GameJudge.PlayingState = YbhsPlayingState.LiangPai;
            GameStateManager.StateBidCard.OnEnd();
            GameStateManager.GameJudge.IsVisable = true;
            GameStateManager.StateCurrect = GameStateManager.StateLiangCard;
            GameStateManager.Execution();
        }
        else
        {
            this.LiangCardResultCache = liangCardResult;
        }
    }
    #endregion

    #region 揪牌请求208
    /// <summary>
    /// The card IDs are trimmed and passed to InitCharArray with length 16 and ' ' as filler before
    /// being sent as 302/108.
    /// </summary>
    public void OnRequestQiuCard(string qiuCardIDs)
    {
        QiuCard request;
        request = new QiuCard();
        request.cardIDs = DataParse.InitCharArray(qiuCardIDs.Trim().ToCharArray(), 16, ' ');
        SendData(request, 302, 108);
    }
    #endregion

    #region 揪牌响应508
    /// <summary>
    /// In the bid state, records both the show and the jiu results, ends bidding, makes bid cards
    /// visible and switches to the jiu state; elsewhere the result is cached.
    /// </summary>
    public void OnResponseGetQiuCardResult(object message)
    {
        QiuCardResult qiuCardResult = DataParse.AnalysisData<QiuCardResult>((byte[])message);

        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateBidCard)
        {
            GameStateManager.GameJudge.PlayingState = YbhsPlayingState.JiuPai;
            GameStateManager.GameJudge.RecordLiangCardResult(qiuCardResult.liangCardResult);
            GameStateManager.GameJudge.RecordJiuCardResult(qiuCardResult.jiuCardResult);
            GameStateManager.StateBidCard.OnEnd();
            GameStateManager.GameJudge.IsVisable = true;
            GameStateManager.StateCurrect = GameStateManager.StateJiuCard;//切换到揪牌状态
            GameStateManager.Execution();
        }
        else
        {
            this.QiuCardResultCache = qiuCardResult;
        }


    }
    #endregion

    #region 发送放弃202  || 金币少于单注
    /// <summary>
    /// Before sending 302/125, a CountCancel above 3 is reset to 0, so a count of 4 left from
    /// earlier starts over; OnResponseGetCancelResult then increments it.
    /// </summary>
    public void OnRequestCancel()
    {
        NoData cancel;
        cancel = new NoData();
        if (GameStateManager.CountCancel > 3)
        {
            GameStateManager.CountCancel = 0;
        }

        SendData(cancel, 302, 125);
    }
    #endregion

    #region 响应放弃502
    /// <summary>
    /// Not state-gated; the branches read GameStateFromServer. In phase 2 a cancel from direction 0
    /// shows the wait-for-ding tip on the local role; the give-up sound plays outside phases 2 and
    /// 3; the countdown stops except in phase 2; Execution runs only outside phases 1 and 2.
    /// Example: in phase 3 the countdown stops and Execution runs, with no sound.
    /// </summary>
    public void OnResponseGetCancelResult(object message)
    {
        Cancel cancel = DataParse.AnalysisData<Cancel>((byte[])message);
        GameStateManager.CountCancel++;  //计算选择放弃的玩家数量   
        int posInWorld = (int)YbhsGameConfigData.GetPlayerDirection(cancel.station);
        if (GameStateManager.GameStateFromServer == 2 && posInWorld == 0)
        {
            GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForDingCard(true);
        }

        if (GameStateManager.GameStateFromServer != 3 && GameStateManager.GameStateFromServer != 2)
        {
            GameView.RolesVO.RolesVO[posInWorld].HumanSound.PlayGiveUpSound();
        }
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart && GameStateManager.GameStateFromServer != 2)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        if (GameStateManager.GameStateFromServer != 1 && GameStateManager.GameStateFromServer != 2)
        {
            GameStateManager.Execution();
        }
    }
    #endregion

    #region 响应顶牌招投降结果

    /// <summary>
    /// Only decodes the payload; no state or view changes here.
    /// </summary>
    public void OnResponseNoticeDingCardOrSurrender(object message)
    {
        NoData tData = DataParse.AnalysisData<NoData>((byte[])message);
    }

    #endregion

    #region 请求顶牌210
    /// <summary>
    /// Empty-bodied request sent as 302/114.
    /// </summary>
    public void OnRequestDingCard()
    {
        SendData(new NoData(), 302, 114);
    }
    #endregion

    #region 响应顶牌510
    /// <summary>
    /// In ding-or-surrender, the dinging seat becomes the playing station, can no longer ding and
    /// is marked as having dinged; in other states the station goes to DinPaiPlayerCache.
    /// </summary>
    public void OnResponseGetDingCardResult(object message)
    {
        CallCard callCard = DataParse.AnalysisData<CallCard>((byte[])message);
        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateDingCardOrSurrender)
        {
            int pos_physics = (int)callCard.station;
            int pos_dir = (int)YbhsGameConfigData.GetPlayerDirection(pos_physics);
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            GameStateManager.CurrectPlayingStation = pos_dir;
            GameView.RolesVO.RolesVO[pos_dir].CanDingPai = false;
            GameView.RolesVO.RolesVO[pos_dir].HasDingPai = true;
            GameStateManager.Execution();
        }
        else
        {
            this.DinPaiPlayerCache = callCard.station;
        }

    }
    #endregion

    #region 请求投降212

    /// <summary>
    /// Empty-bodied request sent as 302/112.
    /// </summary>
    public void OnRequestSurrender()
    {
        SendData(new NoData(), 302, 112);
    }
    #endregion

    #region 响应投降512
    /// <summary>
    /// Surrender ends the game on the client: GameOver is set and SurrenderSeat records the
    /// direction, after the countdown is hidden and its event removed. Outside ding-or-surrender
    /// the station goes to TouXiangPlayerCache.
    /// </summary>
    public void OnResponseGetSurrenderResult(object message)
    {
        CallCard callCard = DataParse.AnalysisData<CallCard>((byte[])message);
        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateDingCardOrSurrender)
        {
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            GameView.ScenesVO.ScenesTimer.HideTimer();
            GameView.ScenesVO.ScenesTimer.TimerComponent.RemoveEvent();

            int pos_physics = (int)callCard.station;
            int pos_dir = (int)YbhsGameConfigData.GetPlayerDirection(pos_physics);
            GameView.RolesVO.RolesVO[pos_dir].CanSurrender = false;
            GameView.RolesVO.RolesVO[pos_dir].HasSurrender = true;
            GameStateManager.GameJudge.SurrenderSeat = pos_dir;
            GameStateManager.GameJudge.GameOver = true;
            GameStateManager.Execution();
        }
        else
        {
            this.TouXiangPlayerCache = callCard.station;
        }

    }
    #endregion
    
    
    #region 服务器通知出牌用户信息213
    /// <summary>
    /// Only in the playing-round state. When the next player is the local one, BRequestOutCard is
    /// reset to false before Execution; other states cache the station in CurrentChuPaiPlayerCache.
    /// </summary>
    public void OnResponseNextTurnPlayer(object message)
    {
        CallCard nextTurnPlayer = DataParse.AnalysisData<CallCard>((byte[])message);

        if ((object)GameStateManager.StateCurrect == (object)GameStateManager.StateStartRound)
        {
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            GameStateManager.CurrectPlayingStation = (int)YbhsGameConfigData.GetPlayerDirection(nextTurnPlayer.station);
            Debug.Log("服务器通知下个出牌玩家：" + nextTurnPlayer.station);
            if (GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection)
            {
                GameStateManager.BRequestOutCard = false;
            }
            GameStateManager.GameJudge.PlayingState = YbhsPlayingState.WaitForChuPai;
            GameStateManager.Execution();

        }
        else
        {
            this.CurrentChuPaiPlayerCache = nextTurnPlayer.station;
        }
    }
    #endregion

    #region 发送下个阶段（上次出最大牌继续出牌）请求
    /// <summary>
    /// Marks a fresh trick by setting IsNewTurn and IsTheFirst; no Execution runs here, so the
    /// flags take effect on the next state run.
    /// </summary>
    public void OnResponseGetNewRound(object message)
    {
        NoData newTurn = DataParse.AnalysisData<NoData>((byte[])message);
        GameStateManager.IsNewTurn = true;
        GameStateManager.IsTheFirst = true; //重置
    }

    #endregion

    #region 请求出牌214
    /// <summary>
    /// The card IDs are trimmed and passed to InitCharArray with length 64 and ' ' as filler, then
    /// sent as 302/117.
    /// </summary>
    public void OnRequestOutCard(string outCardWills)
    {
        OutCard request; //出牌的请求
        request = new OutCard();
        Debug.Log(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "   客户端请求出牌---" + outCardWills);
        request.cardID = DataParse.InitCharArray(outCardWills.Trim().ToCharArray(), 64, ' ');
        SendData(request, 302, 117);
    }
    #endregion

    #region 服务器出牌结果514
    /// <summary>
    /// Not state-gated: stops the countdown, records the play type and cards, sets ChuPai and
    /// updates the remaining-card count of the seat that played, whose direction comes from the
    /// parsed play.
    /// </summary>
    public void OnResponseGetChuCardsResult(object message)
    {
        OutCardResult chuCardResult = DataParse.AnalysisData<OutCardResult>((byte[])message);
        Debug.Log("服务端发来的出牌结果：" + new string(chuCardResult.OutCardResultData).Trim('\0'));
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.GameJudge.OutCardType = Convert.ToInt32(chuCardResult.OutCardType);
        GameStateManager.GameJudge.CurrectChuPaiData.InitChuPaiDataList(new string(chuCardResult.OutCardResultData));
        GameStateManager.GameJudge.PlayingState = YbhsPlayingState.ChuPai;
        GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].SetLastCardCount(chuCardResult.leftCardNum);
        //0 继续玩游戏，1剩余手牌为0， 2剩余手牌为0，但有后续名次，3剩余手牌为0，但有后续名次, 4最后一个玩家进入下一轮游戏
        if (chuCardResult.place > 0)
        {
            // Only places 1 to 4 reach DisplayRank; any larger place is logged instead of drawn.
            if (chuCardResult.place < 1 || chuCardResult.place > 4)
            {
                Debug.Log("名次面片ID号 OutCardResult.place：" + chuCardResult.place);
            }
            else
            {
                GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].DisplayRank((int)chuCardResult.place);//1是最先出完的，2紧随其后的，3是倒二，4是倒三，索引1——4
            }
        }
        GameStateManager.Execution();


    }
    #endregion
    #region 服务器要找人插牌516
    /// <summary>
    /// Stops the countdown, switches to waiting for a cha play and lets the state manager react.
    /// </summary>
    public void OnResponseWaitForChaCard(object message)
    {
        NoData tnoData = DataParse.AnalysisData<NoData>((byte[])message);
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.GameJudge.PlayingState = YbhsPlayingState.WaitForChaPai;
        GameStateManager.Execution();
    }
    #endregion

    #region 服务器需要狗牌518
    /// <summary>
    /// Same pattern as the cha wait, with the gou waiting state.
    /// </summary>
    public void OnResponseWaitForGouCard(object message)
    {
        NoData tnoData = DataParse.AnalysisData<NoData>((byte[])message);
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.GameJudge.PlayingState = YbhsPlayingState.WaitForGouPai;
        GameStateManager.Execution();//开启狗牌计时器
    }
    #endregion

    #region 请求过217
    /// <summary>
    /// Empty-bodied request sent as 302/135.
    /// </summary>
    public void OnRequestPass()
    {
        SendData(new NoData(), 302, 135);
    }
    #endregion

    #region 响应过牌517
    /// <summary>
    /// The passing seat becomes the playing station and the Pass state is set before Execution.
    /// </summary>
    public void OnResponseGetPassResult(object message)
    {
        Cancel pass = DataParse.AnalysisData<Cancel>((byte[])message);
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.CurrectPlayingStation = (int)YbhsGameConfigData.GetPlayerDirection(pass.station);
        GameStateManager.GameJudge.PlayingState = YbhsPlayingState.Pass;
        GameStateManager.Execution();

    }
    #endregion
    #region 服务器通知本轮游戏结束发送战报301-55

    /// <summary>
    /// Ends the round on the client and hands the settlement data to the end-round state.
    /// </summary>
    public void OnResponseGetSquare(object message)
    {
        GameSquare square = DataParse.AnalysisData<GameSquare>((byte[])message);
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.GameJudge.GameOver = true;
        GameStateManager.GameJudge.PlayingState = YbhsPlayingState.NOState;
        // The first Execution runs the round state with NOState and GameOver set before that state
        // is ended; the second runs the end-round state after the checkout is recorded.
        GameStateManager.Execution();
        GameStateManager.StateStartRound.OnEnd();
        // Liang and Ding values of 1 mean true and any other value false; the result text loses
        // its trailing '\0' characters.
        GameStateManager.GameJudge.RecordCheckOutResult(square.Liang == 1 ? true : false, square.Ding == 1 ? true : false, new string(square.result).Trim('\0'), GameModel.GaneCinfigData);
        GameStateManager.StateCurrect = GameStateManager.StateEndRound;
        Common.FlashWindow();
        GameStateManager.Execution();
    }
    #endregion
    #region 断线重连57

    /// <summary>
    /// Rebuilds a hand after reconnecting, in this order: seat roles (skipped when bGameReConnect
    /// is set), cancel count and jiu result, the local hand, other seats' card counts, finishing
    /// ranks, the phase state, the current operator and one Execution. IsReconnect is cleared first
    /// and bGameReConnect last.
    /// </summary>
    public void OnResponseRestoreData(object message)
    {
        GlobalClass.IsReconnect = false;
        ReloadData restoreData = DataParse.AnalysisData<ReloadData>((byte[])message);
        GameStateManager.StateSelectRole.OnEnd();
        gameStatus = GameStatus.Gameing;

        #region 角色头像设置 以及原角色消失
        if (!bGameReConnect)
        {
            // Items here are index|roleId separated by ';', unlike the ',' pairs in
            // OnResponseGetRoles; items containing -1 are skipped.
            string stationRoleIDList = new string(restoreData.stationRoleID).Trim();
            stationRoleIDList = stationRoleIDList.Remove(stationRoleIDList.LastIndexOf(';'), 1);
            string[] roleModelLists = stationRoleIDList.Split(new char[] { ';' });

            if (GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                if (GlobalClass.Level == 0)
                {
                    GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>().text = "目前排名：——  输赢金币：0";
                }
                else
                {
                    GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>().text = "目前排名：" + GlobalClass.Level + "/" + GlobalClass.MatchCount + "  输赢金币：" + GlobalClass.WinMoney;
                }
                GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>().fontSize = 22;
            }
            else
            {
                StartCoroutine(ChangDeskInfo(GameResource.ResourceInScenes.resTopTegs["RoomInfo"], 0));
            }
            GameResource.ResourceInScenes.resTopTegs["RoomInfo"].SetActiveRecursively(true);
            GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<MeshRenderer>().material.color = new Color(0.6784314f, 0.57254905f, 0.15294118f);

            foreach (string item in roleModelLists)
            {
                string[] roles = item.Split(new char[] { '|' });
                if (roles[1].Contains("-1")) continue;

                int physicsIndex = int.Parse(roles[0]);//物理方向
                int _roleID = int.Parse(roles[1]);
                int _dir = (int)JlhsGameConfigData.GetPlayerDirection(physicsIndex);

                int Level_id = -1; int CurrectExp = -1;
                int MyExp = 0;
                // Experience comes from the desk user with the same direction; for the local
                // player's seat their own value overrides it.
                foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
                {
                    if (user == null) continue;
                    if ((int)user.DeskDirection == _dir)
                    {
                        MyExp = user.Experience;
                    }
                }
                if (_dir == (int)GlobalClass.CurrentPlayer.DeskDirection)
                {
                    MyExp = GlobalClass.CurrentPlayer.Experience;
                }

                GameModel.GaneCinfigData.GetLevelAndExp(MyExp, ref Level_id, ref CurrectExp);

                GameView.RolesVO.RolesVO[_dir].RoleId = _roleID;
                GameView.RolesVO.RolesVO[_dir].Level = Level_id;
                GameView.RolesVO.RolesVO[_dir].CurrectExp = CurrectExp;
                GameView.RolesVO.RolesVO[_dir].Seat = (YbhsRoleSeatIDEnum)physicsIndex;
                GameView.RolesVO.RolesVO[_dir].SeatDirection = (DeskDircetion)_dir;
                GameView.RolesVO.RolesVO[_dir].CurrectState = YbhsRoleStateEnum.SitDown;
                GameView.RolesVO.RolesVO[_dir].UpdateBody();
                GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].UpdateRoleInfo();
                if (!GlobalClass.CurrentPlayer.HasSelectedRole)
                {
                    GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(_roleID, true);
                }
                // The local player's seat marks them ready, playing and with a role chosen.
                if (_dir == (int)GlobalClass.CurrentPlayer.DeskDirection)
                {
                    GlobalClass.CurrentPlayer.IsReady = true;
                    GlobalClass.CurrentPlayer.UserState = PlayerState.USER_PLAY_GAME;
                    GlobalClass.CurrentPlayer.HasSelectedRole = true;
                }
                foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
                {
                    if (user == null) continue;
                    if ((int)user.DeskIndex == physicsIndex)//PhysicsIndex
                    {
                        user.IsReady = true;
                        user.UserState = PlayerState.USER_PLAY_GAME;
                        break;
                    }
                }
                if (!GlobalClass.CurrentPlayer.HasSelectedRole)
                {
                    GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(_roleID, true);
                }
            }
            // The show status is recorded only when the seats were rebuilt above.
            GameStateManager.GameJudge.RecordLiangCardResult(restoreData.liangCardStatus);
        }
        #endregion
        GameStateManager.CountCancel = restoreData.cancelCount;
        GameStateManager.GameJudge.RecordJiuCardResult(restoreData.qiuCardStatus);

        #region 初始化我的牌

        // The local hand is ',' separated and ends with one ','; a blank string leaves the hand
        // untouched. Example: x,y, becomes x,y before the card views are built and laid out.
        string myCards = new string(restoreData.myCards).Trim('\0');
        if (myCards.Trim().Length > 0)
        {
            myCards = myCards.Remove(myCards.LastIndexOf(','), 1);
            GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ConstructCardListVO(myCards);
            showMyCard();
        }
        #endregion
        // Each station|count item sets that seat's remaining cards, e.g. 9|15 gives the seat of
        // station 9 fifteen cards; a count above zero marks the seat Waitting and zero marks it
        // SitDown.
        string otherCardNum = new string(restoreData.otherCardNum).Trim();
        otherCardNum = otherCardNum.Remove(otherCardNum.LastIndexOf(';'), 1);//8|21;9|15;10|20;11|20;

        string[] otherCardNums = otherCardNum.Trim().Split(new char[] { ';' });


        foreach (string item in otherCardNums)
        {
            string[] itemRestore = item.Trim().Split(new char[] { '|' });
            int tempStation = int.Parse(itemRestore[0]);
            int _dir = (int)YbhsGameConfigData.GetPlayerDirection(tempStation);
            int leftCard = int.Parse(itemRestore[1]);
            GameView.RolesVO.RolesVO[_dir].SetLastCardCount(leftCard);

            if (leftCard > 0)
            {
                GameView.RolesVO.RolesVO[_dir].CurrectState = YbhsRoleStateEnum.Waitting;
            }
            else if (leftCard == 0)
            {
                GameView.RolesVO.RolesVO[_dir].CurrectState = YbhsRoleStateEnum.SitDown;
            }
        }

        GameView.AddMouseDoubleClickEvent();

        GameStateManager.GameStateFromServer = restoreData.gamePhase;
        GameView.ScenesVO.ScenesRolesSelectFrame.HideFrame();
        // Ready bubbles are hidden on all four seats once play resumes.
        for (int i = 0; i < 4; i++)
        {
            GameView.RolesVO.RolesVO[i].HideBubbleTipReady();
        }

        // Stations listed in finishing order, each ended by ';'. Example: 2;0; gives rank 1 to
        // station 2 and rank 2 to station 0.
        string strPlace = new string(restoreData.place).Trim('\0');
        if (strPlace.Length > 0)
        {
            strPlace = strPlace.Remove(strPlace.LastIndexOf(';'), 1);
            string[] ranks = strPlace.Split(new char[] { ';' });

            int rank_physics = -1;
            int rank_dir = -1;
            for (var j = 0; j < ranks.Length; j++)
            {
                rank_physics = int.Parse(ranks[j]);
                rank_dir = (int)JlhsGameConfigData.GetPlayerDirection(rank_physics);
                GameView.RolesVO.RolesVO[rank_dir].DisplayRank(j + 1);
            }
        }
        Debug.Log("restoreData.gamePhase:" + restoreData.gamePhase);
        switch (restoreData.gamePhase)
        {
            case 1:
                // Phase 1 resumes from what was already bid: no cancel, show or jiu restarts
                // bidding; cancels alone resume bidding with JiaoPaiTime equal to the cancel
                // count, so two cancels give 2; a show without jiu resumes the show state; any jiu
                // resumes the jiu state.
                if (GameStateManager.CountCancel == 0 && GameStateManager.GameJudge.JiuPaiData == null && GameStateManager.GameJudge.LiangPaiDataList.Count == 0)
                {
                    GameStateManager.GameJudge.IsVisable = false;
                    GameStateManager.StateCurrect = GameStateManager.StateBidCard;
                }
                else if (GameStateManager.CountCancel > 0 && GameStateManager.GameJudge.JiuPaiData == null && GameStateManager.GameJudge.LiangPaiDataList.Count == 0)
                {
                    GameStateManager.GameJudge.IsVisable = false;
                    GameStateManager.GameJudge.JiaoPaiTime = GameStateManager.CountCancel;
                    GameStateManager.StateCurrect = GameStateManager.StateBidCard;
                }
                else if (GameStateManager.GameJudge.JiuPaiData == null && GameStateManager.GameJudge.LiangPaiDataList.Count > 0)
                {
                    GameStateManager.GameJudge.IsVisable = true;
                    GameStateManager.GameJudge.PlayingState = YbhsPlayingState.LiangPai;
                    GameStateManager.StateCurrect = GameStateManager.StateLiangCard;

                }
                else if (GameStateManager.GameJudge.JiuPaiData != null)
                {
                    GameStateManager.GameJudge.IsVisable = true;
                    GameStateManager.GameJudge.PlayingState = YbhsPlayingState.JiuPai;
                    GameStateManager.StateCurrect = GameStateManager.StateJiuCard;
                }
                break;
            case 2:
                // Phases 2 and 3 redraw the earlier jiu and show prefabs before the state is set.
                RestoreJiuCard();
                RestoreLiangCard();
                GameStateManager.StateCurrect = GameStateManager.StateDingCardOrSurrender;
                break;
            case 3:
                RestoreJiuCard();
                RestoreLiangCard();
                RestoreChuHongShi(restoreData.outHongShiData);
                // peakCardStation of -1 means nobody dinged; otherwise the ding prefab plays on
                // that seat and its ding flags are cleared.
                if (restoreData.peakCardStation > -1)
                {
                    int pos_physics = restoreData.peakCardStation;
                    int pos_dir = (int)YbhsGameConfigData.GetPlayerDirection(pos_physics);
                    GameView.RolesVO.RolesVO[pos_dir].CanDingPai = false;
                    GameView.RolesVO.RolesVO[pos_dir].HasDingPai = false;
                    GameView.RolesVO.RolesVO[pos_dir].PlayDingPaiPrefab();
                }
                //绘制出牌牌型
                string chuHongshi = new string(restoreData.maxCards);
                // maxCards holds the largest play on the table; when it has content it is parsed,
                // drawn, sorted, typed and shown on the seat that played it, with IsNewTurn set to
                // false.
                if (!string.IsNullOrEmpty(chuHongshi.Trim('\0')))
                {
                    this.GameStateManager.IsNewTurn = false;
                    GameStateManager.GameJudge.CurrectChuPaiData.InitChuPaiDataList(chuHongshi);
                    GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].DrawOutCards(GameStateManager.GameJudge.CurrectChuPaiData);
                    GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CurrectOutCardList.Sort();
                    GameStateManager.GameJudge.RecordOutCardType(GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CurrectOutCardList);
                    GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].ShowOutCards(GameStateManager.GameJudge.OutCardPositionList[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection]);
                }

                GameStateManager.StateCurrect = GameStateManager.StateStartRound;
                break;
        }

        // opStation of -1 means no current operator. Otherwise that seat becomes the playing
        // station; if it is the local player during the playing round, IsTuoGuan is set and the
        // state waits for a play.
        if (restoreData.opStation > -1)
        {
            int pos_physics = restoreData.opStation;
            int pos_dir = (int)YbhsGameConfigData.GetPlayerDirection(pos_physics);
            GameStateManager.CurrectPlayingStation = pos_dir;
            GameView.RolesVO.RolesVO[pos_dir].CurrectState = YbhsRoleStateEnum.Playing;
            if (GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection && (object)GameStateManager.StateCurrect == (object)GameStateManager.StateStartRound)
            {
                //出牌玩家位置索引 = 我的位置索引  服务端请求出牌，客户端响应出牌
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan = true;
                GameStateManager.GameJudge.PlayingState = YbhsPlayingState.WaitForChuPai;
            }
        }

        GameStateManager.Execution();

        // Stopping the countdown after Execution cancels any countdown the restored state started.
        if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        bGameReConnect = false;
    }

    /// <summary>
    /// Redraws a recorded jiu: three cards use the cannon prefab, four the boom prefab, and other
    /// counts only play whatever prefab the seat has. When the jiu belongs to the local player, the
    /// cards are bound and the hand is moved and re-sorted.
    /// </summary>
    void RestoreJiuCard()
    {
        if (GameStateManager.GameJudge.JiuPaiData != null)
        {
            GameStateManager.GameJudge.IsVisable = true;
            if (GameStateManager.GameJudge.JiuPaiData.CardCount == 3)
            {
                GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].InitJiuCardPrefab(EnumYbhsBidCardType.JiuCardCannon, GameStateManager.GameJudge.JiuPaiData.Cards);
            }
            else if (GameStateManager.GameJudge.JiuPaiData.CardCount == 4)
            {
                GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].InitJiuCardPrefab(EnumYbhsBidCardType.JiuCardBoom, GameStateManager.GameJudge.JiuPaiData.Cards);
            }
            if (GameStateManager.GameJudge.JiuPaiData.SeatDirection == (int)GlobalClass.CurrentPlayer.DeskDirection)
            {
                GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].BindJiuCards(GameStateManager.GameJudge.JiuPaiData.Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].SortCards();
            }
            GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].PlayJiuCardPrefab();
        }
    }
    /// <summary>
    /// One show entry means one player showed the double, drawn as DoubleRedTen; two entries are
    /// two single shows. With a jiu recorded, the showers get ding rights and a sole shower also
    /// gets surrender; without one, ding rights go to the other seats and, with two showers, the
    /// first shows a bubble.
    /// </summary>
    void RestoreLiangCard()
    {
        if (GameStateManager.GameJudge.LiangPaiDataList.Count > 0) { 
                GameStateManager.GameJudge.IsVisable = true;
                if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1)
                {
                    GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.DoubleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
                    if (GameStateManager.GameJudge.JiuPaiData != null)
                    {
                        GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanDingPai = true;
                        GameStateManager.GameJudge.CountDingPai = 1;
                        GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanSurrender = true;
                    }
                    else
                    {
                        int countDing = 0;
                        for (int i = 0; i < 4; i++)
                        {
                            countDing++;
                            if ((int)GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection) continue;
                            GameView.RolesVO.RolesVO[i].CanDingPai = true;
                        }
                        GameStateManager.GameJudge.CountDingPai = countDing;
                    }
                }
                else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2)
                {
                    GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                    GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[1].Cards);
                    GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
                    GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].PlayLiangCardPrefab();
                    if (GameStateManager.GameJudge.JiuPaiData != null)
                    {
                        GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanDingPai = true;
                        GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].CanDingPai = true;
                        GameStateManager.GameJudge.CountDingPai = 2;
                    }
                    else
                    {
                        GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipLiangCard(true, YbhsRoleBubbleRectEnum.LiangPai);
                        int countDing = 0;
                        for (int i = 0; i < 4; i++)
                        {
                            countDing++;
                            if (((int)GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection) || ((int)GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection)) continue;
                            GameView.RolesVO.RolesVO[i].CanDingPai = true;
                        }
                        GameStateManager.GameJudge.CountDingPai = countDing;
                    }
                }
            }
    }
    /// <summary>
    /// Entries are station|cards separated by ';'. One entry draws a single show when its cards
    /// contain no ',' and a double otherwise. Two entries from the same station draw one double
    /// with a fixed card string; from different stations, one single each. Other entry counts draw
    /// nothing.
    /// </summary>
    void RestoreChuHongShi(char[] hongshidata)
    {
        string chuHongshi= new string (hongshidata).Trim('\0');
        Debug.Log("==========================chuHongshi:"+ chuHongshi);
            if (string.IsNullOrEmpty(chuHongshi))
            {
                return;
            }
            else
            {
                string[] hongShiDatas = chuHongshi.Split(new char[] {';'});
                if (hongShiDatas.Length == 1)//可亮一张单10，也可以亮双十
                {
                    string[] hongShiData = hongShiDatas[0].Split(new char[] {'|'} );
                    int pos = (int)YbhsGameConfigData.GetPlayerDirection(int.Parse(hongShiData[0].Trim()));
                    if(hongShiData[1].IndexOf(',')==-1)//单十
                    {
                     GameView.RolesVO.RolesVO[pos].InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen,hongShiData[1]);
                  
                        GameView.RolesVO.RolesVO[pos].PlayLiangCardPrefab();
                       
                    }
                    else//双十
                    {
                        GameView.RolesVO.RolesVO[pos].InitLiangCardPrefab(EnumYbhsBidCardType.DoubleRedTen, hongShiData[1]);
                        GameStateManager.main.GameView.RolesVO.RolesVO[pos].PlayLiangCardPrefab();
                    }

                }
                else if (hongShiDatas.Length == 2)//可亮双张单10，也可亮双张双10
                {
                    string pos1 = hongShiDatas[0].Split(new char[] { '|' })[0];
                    string pos2 = hongShiDatas[1].Split(new char[] { '|' })[0];
                    if (pos1 == pos2)
                    {
                        int pos=(int)YbhsGameConfigData.GetPlayerDirection(int.Parse(pos1));
                        GameView.RolesVO.RolesVO[pos].InitLiangCardPrefab(EnumYbhsBidCardType.DoubleRedTen,"110,310" );
                        GameStateManager.main.GameView.RolesVO.RolesVO[pos].PlayLiangCardPrefab();
                    }
                    else
                    {
                        foreach (string item in hongShiDatas)
                        {
                            string[] hongShiData = item.Split(new char[] { '|' });
                            int pos = (int)YbhsGameConfigData.GetPlayerDirection(int.Parse(hongShiData[0].Trim()));
                            GameView.RolesVO.RolesVO[pos].InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen, hongShiData[1]);
                            GameView.RolesVO.RolesVO[pos].PlayLiangCardPrefab();
                        }
                    }
                }
            }
    }
    /// <summary>
    /// Sorts the local hand, moves it to the middle and then the side, and attaches the card input
    /// events last.
    /// </summary>
    void showMyCard()
    {
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].SortCards();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
        GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].AddCardsEvent();
    }


    #endregion


    #region 踢人结果 515

    /// <summary>
    /// Result 2 starts a collapse sequence: the message is buffered, IsReceiveCollapseMessage holds
    /// back joins, the kicked side is flagged as the local player or others, and the prefabs play
    /// one second later. Every other result goes straight to the base handler.
    /// </summary>
    public override void KickUserResult(object message)
    {
        KickPlayerResult result = DataParse.AnalysisData<KickPlayerResult>((byte[])message);
        if (result.bResult == 2)
        {
            if (CollapseMessages == null)
            {
                CollapseMessages = new List<object>();
            }
            CollapseMessages.Add(message);
            GameStateManager.GameJudge.IsReceiveCollapseMessage = true;
            int kickedStation = (int)YbhsGameConfigData.GetPlayerDirection(result.station2);
            if (kickedStation == (int)GlobalClass.CurrentPlayer.DeskDirection)
            {
                GameStateManager.GameJudge.IsMeKicked = true;
            }
            else
            {
                GameStateManager.GameJudge.IsOthersKicked = true;
            }
            // Several result-2 messages within that second schedule several calls;
            // HasPlayedCollapsePrefabs keeps all but the first from spawning.
            Invoke("PlayFlyingAllInPrefabs", 1f);
            return;
        }
        base.KickUserResult(message);
    }
    /// <summary>
    /// Spawns one FlyingAllIn prefab per buffered message beside the kicked seat, then schedules
    /// their removal two seconds later. Example: a kick at direction 2 places the prefab at (-3.8,
    /// 3.4, -0.68).
    /// </summary>
    void PlayFlyingAllInPrefabs()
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
        GameObject PrefabTemp;
        Vector3 position = Vector3.zero;
        int tempDIR = -1;
        for (int i = 0; i < CollapseMessages.Count; i++)
        {
            KickPlayerResult kickResult = DataParse.AnalysisData<KickPlayerResult>((byte[])CollapseMessages[i]);
            tempDIR = (int)YbhsGameConfigData.GetPlayerDirection(kickResult.station2);
            position.z = -0.68f;
            // A direction outside 0 to 3 keeps the x and y of the previous item, or zero for the
            // first.
            switch (tempDIR)
            {
                case 0:
                    position.x = 3.8f;
                    position.y = 1.5f;
                    break;
                case 1:
                    position.x = 3.8f;
                    position.y = 3.4f;
                    break;
                case 2:
                    position.x = -3.8f;
                    position.y = 3.4f;
                    break;
                case 3:
                    position.x = -3.8f;
                    position.y = 1.5f;
                    break;
            }
            GameObject originate = YbhsResourceInAssetsBundle.Prefabs["FlyingAllIn"] as GameObject;
            PrefabTemp = (GameObject)Instantiate(originate, position, originate.transform.rotation);
            PrefabTemp.SetActiveRecursively(true);
            PrefabTemp.name = "FlyingAllInPrefab_" + i;
            flyingAllInPrefabs.Add(PrefabTemp);
        }
        Invoke("HideFlyingAllInPrefab", 2f);
    }
    /// <summary>
    /// Destroys the prefabs, passes each buffered kick message to the base handler in arrival
    /// order, and clears the collapse flags so joins are applied again; joins held meanwhile are
    /// replayed by DelayUserJoin.
    /// </summary>
    void HideFlyingAllInPrefab()
    {
        foreach (GameObject obj_Prefab in flyingAllInPrefabs)
        {
            GameObject objTemp = obj_Prefab;
            Destroy(objTemp);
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
    #endregion

    /// <summary>
    /// After the base update, each seated user's direction is recomputed from their desk index.
    /// </summary>
    public override void UpdateDeskData(object message)
    {
        base.UpdateDeskData(message);

        foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
        {
            if (user == null) continue;
            user.DeskDirection = YbhsGameConfigData.GetPlayerDirection((int)user.DeskIndex);
        }
    }
    /// <summary>
    /// Public wrappers around the protected ready and leave senders.
    /// </summary>
    public void SendReadyGame()
    {
        SendReady();
    }
    public void SendLeave()
    {
        SendUserLeave();
    }
    /// <summary>
    /// Leaves the desk and quits the room without showing a dialog, with the role choice cleared
    /// first.
    /// </summary>
    public void AutoKickUser()
    {
        bool showDialog = false;
        GlobalClass.CurrentPlayer.HasSelectedRole = false;
        SendUserLeave();
        ProcessQuit(ref showDialog, "YanBianHongShiRoom", false);
    }
    #region get send chatContent
    /// <summary>
    /// With the chat setting at 2 the handler returns before parsing, so no sender reaches the
    /// friend lookup below.
    /// </summary>
    public override void ReceiveChatMessage(object message)
    {
        int msgType = UserPrefs.getInstance().IsAllowChatInSecret;
        if (msgType == 2) //如果只能接受好友
            return;
        ChatMessageResult result = DataParse.AnalysisData<ChatMessageResult>((byte[])message);
        string post = new string(result.loginname).Trim('\0');
        string chatContent = new string(result.msg).Trim('\0');
        string nickName = string.Empty;
        // The login name admin is shown under a fixed system label rather than looked up.
        if (post.Equals("admin"))
        {
            nickName = "系统管理员";
        }
        else
        {
            // The sender's login name is matched against the friend list to show their nickname.
            // If there is no match, the sender's login name is shown.
            nickName = post;
            for (int i = 0; i < GlobalClass.MyFriendList.Count; i++)
            {
                string friendLogin = new string(GlobalClass.MyFriendList[i].loginName).Trim('\0');
                if (friendLogin.Equals(post))
                {
                    nickName = new string(GlobalClass.MyFriendList[i].userNick).Trim('\0');
                    break;
                }
            }
        }
        PublicYBHS_Chat.AddPrivateChatMessage(nickName, chatContent, 1);
    }

    /// <summary>
    /// The sender's name loses '\0' and surrounding whitespace, the message only its '\0'
    /// characters, before going to the public chat.
    /// </summary>
    public override void RoomGeneralMsg(object message)
    {
        ChatMessageResult result = DataParse.AnalysisData<ChatMessageResult>((byte[])message);
        string formatContent = new string(result.loginname).Trim('\0').ToString().Trim() + ":" + new string(result.msg).Trim('\0');
        PublicYBHS_Chat.AddPublicChatMessage(new string(result.loginname).Trim('\0').ToString().Trim(), new string(result.msg).Trim('\0'));
    }
    
    /// <summary>
    /// Copies the message and url characters up to the first '\0'; a field without '\0' is copied
    /// whole. The announcement goes both to the announcement frame and to the chat as a system
    /// line.
    /// </summary>
    public override void ReceiveSystemAffiche(object message)
    {
        MessageStruct.Announcement m_adInfo = DataParse.AnalysisData<MessageStruct.Announcement>((byte[])message);
        Announcement m_Announcement = new Announcement();
        m_Announcement.Id = m_adInfo.id;
        foreach (char curAdInfo in m_adInfo.message)
        {
            if (curAdInfo == '\0') break;
            m_Announcement.Message = m_Announcement.Message + curAdInfo.ToString();
        }
        foreach (char curAdInfo in m_adInfo.url)
        {
            if (curAdInfo == '\0') break;
            m_Announcement.Url = m_Announcement.Url + curAdInfo.ToString();
        }
        AnnouncementFrameView.AddNewAnnouncement(m_Announcement);
        PublicYBHS_Chat.AddSystemMessage(m_Announcement.Message);
    }

    /// <summary>
    /// Speaker messages and big speaker messages take the same path into the chat's speaker list.
    /// </summary>
    public override void RoomSpeakerMsg(object message)
    {
        MessageStruct.ChatMessage result = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);
        string formatContent = new string(result.loginname).Trim('\0').ToString().Trim() + ":" + new string(result.msg).Trim('\0');
        PublicYBHS_Chat.AddLabaMessage(new string(result.loginname).Trim('\0').ToString().Trim(), new string(result.msg).Trim('\0'));
    }

    public override void BigLabaMessage(object message)
    {
        MessageStruct.ChatMessage result = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);
        string formatContent = new string(result.loginname).Trim('\0').ToString().Trim() + ":" + new string(result.msg).Trim('\0');
        PublicYBHS_Chat.AddLabaMessage(new string(result.loginname).Trim('\0').ToString().Trim(), new string(result.msg).Trim('\0'));
    }
    #endregion
    /// <summary>
    /// Builds a desktop path with a PNG name taken from the current time to the second, so two
    /// screenshots within one second share a name.
    /// </summary>
    string DesktopFile
    {
        get
        {
            string FileName = "";
            //文件名
            FileName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png"; //保存为PNG格式
            string ss = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

            //文件路径
            return ss + System.IO.Path.DirectorySeparatorChar + FileName;
        }
    }
    
    /// <summary>
    /// Clears every table leftover on all four seats: shown, jiu and ding prefabs, played and held
    /// cards, tips, counters and flags, and the action buttons when a button set exists; JiuPaiData
    /// is dropped last so a restore starts without a jiu.
    /// </summary>
    protected override void LostConnectDeal()
    {
        for (int i = 0; i < 4; i++)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideLiangCardPrefab();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearLiangCardPrefab();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideJiuCardPrefab();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearJiuCardPrefab();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideDingPaiPrefab();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearOutCardList();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideOutCard();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideRemainCard();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearCurrectCardList();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideCurrectCardList();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayBubbleTipChaCard(false, YbhsRoleBubbleCircleEnum.ChaPai);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayBubbleTipLiangCard(false, YbhsRoleBubbleRectEnum.LiangPai);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipHosting(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipIllegalCardRule(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipNoCardBig(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipPass(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipWaitForDingCard(false);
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
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonChaPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonChuPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonDingPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonDingPaiGray();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonFangQi();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonFangQiGray();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonGouPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonJiuPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonJiuPaiGray();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonLiangPai();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonLiangPaiGray();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonTishi();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonTouXiang();
                GameStateManager.main.GameView.RolesVO.RolesVO[i].RoleButtonVO.HideButtonTouXiangGray();
            }
        }
        GameStateManager.GameJudge.JiuPaiData = null;
    }
    #region 服务器发来平局翻倍85
    /// <summary>
    /// Pjfb 1 plays the doubling animation and its sound once; GameObject.Find on Unity's (Clone)
    /// instance name keeps a second copy from being made while one exists, and DestroyPingJu_Ani
    /// removes it.
    /// </summary>
    public void OnResponseGetPingJu(object message)
    {
        PingJuFanBei result = DataParse.AnalysisData<PingJuFanBei>((byte[])message);
        int fanbei = result.Pjfb; //获取服务器发来的翻倍结果
        Debug.Log("服务端发来的平局翻倍" + fanbei);
        GameObject inObj = GameObject.Find("Hs_jiabei_ani(Clone)");
        if (fanbei == 1 && inObj == null)
        {
            inObj = (GameObject)Instantiate(YbhsResourceInAssetsBundle.Spare1["Hs_jiabei_ani"] as GameObject);
            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Spare1["Hs_jiabei_1"] as AudioClip;
            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
        }
    }

    public void DestroyPingJu_Ani()
    {
        GameObject inObj = GameObject.Find("Hs_jiabei_ani(Clone)");
        if (inObj != null)
        {
            Destroy(inObj);
        }
    }
    #endregion
    /// <summary>
    /// Stores the new rank, gold won and match count globally and rewrites the RoomInfo text as
    /// Level/MatchCount followed by WinMoney.
    /// </summary>
    public override void UserRank(object message)
    {
        MessageStruct.UserRank result = DataParse.AnalysisData<MessageStruct.UserRank>((byte[])message);
        GlobalClass.Level = result.level;
        GlobalClass.WinMoney = result.winMoney;
        GlobalClass.MatchCount = result.matchCount;
        GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>().text = "目前排名：" + GlobalClass.Level + "/" + GlobalClass.MatchCount + "  输赢金币：" + GlobalClass.WinMoney;
        GameResource.ResourceInScenes.resTopTegs["RoomInfo"].GetComponent<TextMesh>().fontSize = 30;
    }

    #region Screen DeskInfo

    private Rect RectRoomInfo;

    #endregion
    /// <summary>
    /// Exposes the inherited isGamingTip flag.
    /// </summary>
    public bool BisGamingTip()
    {
        return isGamingTip;
    }
    /// <summary>
    /// Draws every GUI element each frame: announcements, chat, match rank, exit window, top
    /// buttons, settings, player menu, invite and speaker windows, then the message box.
    /// </summary>
    void OnGUI()
    {
        // Chat is drawn with ChatSkin, then GameSkin is set for every control after it.
        YBHS_announcementView.ShowBroadcast();
        GUI.skin = ChatSkin;
        PublicYBHS_Chat.Draw();
        GUI.skin = GameSkin;

        if (gameRank != null)
        {
            gameRank.ShowRank();
        }

        if (ShowExitDiag)
        {
            // Window ID 2 keeps the exit window apart from the settings window, which uses ID 1.
            ExitRect_Hs = GUI.Window(2, ExitRect_Hs, ExitWindow, string.Empty, "NormalExit");
        }
        // Saves a screenshot to the desktop path and plays a shutter sound, adding an AudioSource
        // to the object named Main Camera first if the main camera has none.
        if (GUI.Button(positionTopCamera, string.Empty, "btnTopCamera"))
        {
            Application.CaptureScreenshot(DesktopFile);
            if (Camera.mainCamera.GetComponent<AudioSource>() == null)
            {
                GameObject.Find("Main Camera").AddComponent<AudioSource>();
            }
            Camera.mainCamera.audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["Photo"] as AudioClip);
        }
        // Opening settings closes the quick volume panel and the reverse, so only one of the two
        // is shown.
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
        ChangeDesk();
        // The live volumes are copied into the temp sliders only while temp is negative, which
        // happens on the first frame after opening.
        if (isShowSetterFrame)
        {
            if (tempEffectVolume < 0)
            {
                tempEffectVolume = Effectvolume;
                tempBgvolume = Bgvolume;
                tempHumanvolume = Humanvolume;
            }
            ShowSetterFrame();
        }
        if (isShowMusicSetterFrame)
        {
            ShowMusicSetterFrame();
            // Any mouse event outside the panel's rect closes the quick volume panel.
            if (Event.current.isMouse && (!positionMusicSetterFrame.Contains(Event.current.mousePosition)))
            {
                isShowMusicSetterFrame = false;
            }
        }

        // A right click while the mouse is over a player info object opens the menu; the skin is
        // loaded once and reused.
        if (YbhsCardConstant.isShowPlayerInfo)//RightClickItem
        {
            RightItems.IsEnter = true;
            if (RightItems.IsEnter && Input.GetKeyDown(KeyCode.Mouse1))
            {
                if (PublicSkin == null)
                {
                    PublicSkin = AssetsLoader.LoadingRes.GUIskin["HallSkin"] as GUISkin;
                    PublicSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
                }
                // The entered object's name PlayerInfo_n is compared with each side slot's
                // direction, left first; the first match opens the menu for that player.
                if (YbhsCardConstant.MouserEnterObjName.Equals(string.Format("PlayerInfo_{0}", (int)LeftPlayer.DeskDirection)))
                {
                    RightItems.RightClickItemSetup(LeftPositionPlayerInfoFrame, LeftPlayer, PublicSkin);
                }
                else if (YbhsCardConstant.MouserEnterObjName.Equals(string.Format("PlayerInfo_{0}", (int)RightPlayer.DeskDirection)))
                {
                    RightItems.RightClickItemSetup(RightPositionPlayerInfoFrame, RightPlayer, PublicSkin);
                }
                else if (YbhsCardConstant.MouserEnterObjName.Equals(string.Format("PlayerInfo_{0}", (int)DmPlayer.DeskDirection)))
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

        // In match rooms the invite and speaker controls are drawn as plain labels and cannot be
        // clicked.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            GUI.Label(new Rect(Screen.width - 112, Screen.height - 58, 68, 25), string.Empty, "Btn_Invate");
            GUI.Label(new Rect(Screen.width - 218, Screen.height - 58, 68, 25), string.Empty, "Btn_Laba");
        }
        else
        {
            if (GUI.Button(RectInvateBtn, string.Empty, "Btn_Invate"))
            {
                LaBaInvateShow.ShowLaBa = false;
                GameInvateShow.Invate();
            }
            GameInvateShow.ShowInvateWindow();

            if (GUI.Button(SuonaBtn, string.Empty, "Btn_Laba"))
            {//"喇叭"
                GameInvateShow.ShowAskWindow = false;
                LaBaInvateShow.LaBaAction();
                LaBaInvateShow.ShowLaBaWindow();
            }
            LaBaInvateShow.ShowLaBaWindow();
        }
        GlobalClass.MsgBox.Show();


    }

    #region 设置
    /// <summary>
    /// Draws the settings window with ID 1; GUI.Window returns the dragged rect back into the
    /// field.
    /// </summary>
    private void ShowSetterFrame()
    {
        positionSetterFrame = GUI.Window(1, positionSetterFrame, CreateSetterFrame, string.Empty, GameSkin.GetStyle("BG_SetterFrame"));
    }
    /// <summary>
    /// Save applies the temp values, stores them and pushes the volumes to the audio sources;
    /// Cancel discards them by writing the -1 sentinel.
    /// </summary>
    private void CreateSetterFrame(int windowID)
    {
        tempEffectVolume = GUI.HorizontalSlider(positionEffectVolumeSlider, tempEffectVolume, 0, 1);
        tempBgvolume = GUI.HorizontalSlider(positionBackGroundVolumeSlider, tempBgvolume, 0, 1);
        tempHumanvolume = GUI.HorizontalSlider(positionHumanVolumeSlider, tempHumanvolume, 0, 1);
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
            tempEffectVolume = -1f;
            tempBgvolume = -1f;
            tempHumanvolume = -1f;
        }
    }
    /// <summary>
    /// The vertical slider drives all three volumes together as 1 minus its value, so 0.3 gives 0.7
    /// each. Saving and applying run on every frame the panel is shown, writing PlayerPrefs each
    /// time.
    /// </summary>
    private void ShowMusicSetterFrame()
    {
        GUI.Label(positionMusicSetterFrame, string.Empty, "volume");
        AllSoundvolume = GUI.VerticalSlider(new Rect(834, 30, 26, 95), AllSoundvolume, 0, 1);
        Bgvolume = 1 - AllSoundvolume;
        Effectvolume = 1 - AllSoundvolume;
        Humanvolume = 1 - AllSoundvolume;
        SaveGameSettingValue();
        SetGameSettingValue();
    }
    /// <summary>
    /// Temp values of -1 leave the live volumes alone. AllSoundvolume becomes 1 minus the average
    /// of the three volumes: 0.6, 0.1 and 0.6 give 1 - 0.4333 = 0.5667.
    /// </summary>
    private void SaveGameSettingValue()
    {
        if (tempEffectVolume >= 0)
        {
            Effectvolume = tempEffectVolume;
        }
        if (tempBgvolume >= 0)
        {
            Bgvolume = tempBgvolume;
        }
        if (tempHumanvolume >= 0)
        {
            Humanvolume = tempHumanvolume;
        }

        string symbol = "|";//分隔符
        StringBuilder sbvalue = new StringBuilder();
        AllSoundvolume = 1 - (Effectvolume + Bgvolume + Humanvolume) / 3;
        sbvalue.Append(Effectvolume);
        sbvalue.Append(symbol + Bgvolume);
        sbvalue.Append(symbol + (ConstString.HumanSound ? "1" : "0"));
        // The stored value is effect|background|voice flag, e.g. 0.6|0.1|1 when
        // ConstString.HumanSound is on.
        PlayerPrefs.SetString("PlayerYbhsGameSetting", sbvalue.ToString());
        tempEffectVolume = -1f;
        tempBgvolume = -1f;
        tempHumanvolume = -1f;
    }
    /// <summary>
    /// Pushes the static volumes to the scene's audio sources: background music, the deal, show,
    /// shuffle and other effect sounds, and the voices.
    /// </summary>
    private void SetGameSettingValue()
    {
        //BackGround_Music
        GameResource.ResourceInScenes.resSounds["BackGround"].audio.volume = Bgvolume;

        //发牌声音
        GameResource.ResourceInScenes.resSounds["Deal"].audio.volume = Effectvolume;

        //亮牌声音
        GameResource.ResourceInScenes.resSounds["ShowCard"].audio.volume = Effectvolume;

        //洗牌声音
        GameResource.ResourceInScenes.resSounds["Shuffling"].audio.volume = Effectvolume;

        GameResource.ResourceInScenes.resSounds["OtherSound"].audio.volume = Effectvolume;
        // Five voice sources, HumanSound_0 to HumanSound_4, all take the same voice volume.
        for (int i = 0; i < 5; i++)
        {
            GameResource.ResourceInScenes.resSounds[string.Format("HumanSound_{0}", i)].audio.volume = Humanvolume;
        }
    }
    #endregion

    #region 退出窗口

    /// <summary>
    /// Only the top 428x35 strip drags the window. Confirming leaves, restores full screen if
    /// needed, stops the countdown before disposing the view, model and state manager, clears the
    /// local seat's data and returns to the hall; cancelling also resets the temp volumes.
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
            #region About leave
            if (GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            GameView.Dispose();
            GameModel.Dispose();
            GameStateManager.Dispose();
            UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
            LostConnectType = 2;
            BackToHall();
            #endregion
            ShowExitDiag = false;
        }
        if (GUI.Button(positionBtnCancelExitGame, string.Empty, "SetCancel"))
        {
            ShowExitDiag = false;
            tempEffectVolume = -1f;
            tempBgvolume = -1f;
            tempHumanvolume = -1f;
        }
    }
    #endregion

    #region 初始化
    /// <summary>
    /// Builds the table in dependency order: skins and chat first, then placeholder side users,
    /// resources, model, server, view and state manager, then GUI rects, the announcement view and
    /// the saved volumes.
    /// </summary>
    private void Init()
    {
        ChatSkin = YbhsResourceInAssetsBundle.Guiskins["YBHSCHATSkin"] as GUISkin;
        ChatSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;
        GameSkin = AssetsLoader.CoomonRes.GUISkin["YBHSGUISkin"] as GUISkin;
        GameSkin.font = AssetsLoader.LoadingRes.Fonts["msyh"] as Font;

        //聊天框
        PublicYBHS_Chat = new YBHS_Chat(0, 572, 258, 166, this);
        PublicYBHS_Chat.TalkContentRect = new Rect(43, 140, 188, 25);
        PublicYBHS_Chat.SentButtonRect = new Rect(231, 141, 20, 20);

        // Empty placeholders keep the side slots non-null, since OnGUI reads their DeskDirection
        // before any join fills them.
        RightPlayer = new UserInfo();
        LeftPlayer = new UserInfo();
        DmPlayer = new UserInfo();

        GameResource = new YbhsResource();
        GameModel = new YbhsGameModel();
        ybhsServer = new YbhsServer(this);
        GameView = new YbhsView(this);
        GameView.Init();
        // The state manager starts in StateSelectRole; Start runs that state with Execution.
        GameStateManager = new YbhsGameStateManager(this);
        GameStateManager.StateCurrect = GameStateManager.StateSelectRole;

        // The help URL is the configured index URL followed by this game's rule path.
        urlToHelp = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/GameRule_YBHS");

        //顶部按钮与设置窗口
        positionTopCamera = new Rect(Screen.width - 327, 4, 54, 21);
        // Top buttons are 54x21 and placed from the right edge at 327, 269, 217 and 165 pixels in.
        positionTopSetter = new Rect(Screen.width - 269, 4, 54, 21);
        positionTopVolume = new Rect(Screen.width - 217, 4, 54, 21);
        positionTopHelp = new Rect(Screen.width - 165, 4, 54, 21);
        positionSetterFrame = new Rect(Screen.width / 2 - 258, Screen.height / 2 - 106, 316, 212);
        positionMusicSetterFrame = new Rect(827, 30, 26, 95);
        positionEffectVolumeSlider = new Rect(125, 60, 124, 25);//音效
        positionBackGroundVolumeSlider = new Rect(125, 93, 124, 25);//背景音乐
        positionHumanVolumeSlider = new Rect(125, 126, 124, 25);//角色语音
        positionBtnSaveSetter = new Rect(56, 175, 67, 24);
        positionBtnCancelSetter = new Rect(166, 175, 67, 24);
        isShowSetterFrame = false;
        isShowMusicSetterFrame = false;
        AllSoundvolume = 0.3f;

        //退出窗口
        positionExitGameMessageBox = new Rect(0, 0, 428, 35);
        positionBtnSureExitGame = new Rect(61, 126, 67, 24);
        positionBtnCancelExitGame = new Rect(196, 126, 67, 24);

        RightItems = new ShowRightItems(this);
        isShowPlayerInfoFrame = false;

        //邀请窗口
        GameInvateShow = new GameInvate(this, ChatSkin);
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

        //喇叭窗口
        SuonaBtn = new Rect(Screen.width - 218, Screen.height - 58, 66, 25);
        LaBaInvateShow = new LaBaInvate(this, ChatSkin);
        LaBaInvateShow.LaBaRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 255, 244);
        LaBaInvateShow.LabaBtnRect = new Rect(100, 210, 54, 23);
        LaBaInvateShow.MessageRect = new Rect(20, 86, 220, 58);
        LaBaInvateShow.NumRect = new Rect(98, 37, 40, 20);
        LaBaInvateShow.MesRect = new Rect(91, 57, 40, 20);
        LaBaInvateShow.LabaCloseRect = new Rect(229, 13, 12, 11);
        LaBaInvateShow.NullTipRect = new Rect(30, 185, 200, 35);

        // The rank display exists only in match rooms; OnGUI checks it for null.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            gameRank = new GameRank(this, ChatSkin);
        }

        //右键菜单
        LeftPositionPlayerInfoFrame = new Rect(100, 400, 118, 123);
        RightPositionPlayerInfoFrame = new Rect(810, 100, 118, 123);
        DmPositionPlayerInfoFrame = new Rect(100, 100, 118, 123);
        RectInvateBtn = new Rect(Screen.width - 112, Screen.height - 58, 68, 25);
        RightItems.RectBtnCopyNickName = new Rect(30, 4, 84, 23);
        RightItems.RectBtnDetailInfo = new Rect(30, 26, 84, 23);
        RightItems.RectBtnAddFriends = new Rect(30, 48, 84, 23);
        RightItems.RectBtnBlackList = new Rect(30, 71, 84, 23);
        RightItems.RectBtnKickOut = new Rect(30, 96, 84, 23);

        RectRoomInfo = new Rect(Screen.width - 850, 3, 300, 25);
        YBHS_announcementView = new AnnouncementView(AssetsLoader.LoadingRes.GUIskin["HallSkin"] as GUISkin);
        // Hides the renderer of the object named System_action; GameObject.Find returns null if it
        // is absent.
        GameObject.Find("System_action").renderer.enabled = false;

        // Saved volumes are applied before the background clip starts, so the music begins at the
        // chosen level.
        GetGameSetting();
        SetGameSettingValue();
        GameResource.ResourceInScenes.resSounds["BackGround"].audio.clip = YbhsResourceInAssetsBundle.Sounds["BackGround"] as AudioClip;
        GameResource.ResourceInScenes.resSounds["BackGround"].audio.Play();
        RoomTaskInstance = new GameTask(this);
    }

    private void GetGameSetting()
    {
    }
    #endregion

    #region 定时回调
    /// <summary>
    /// Raises OnTimerInvokeEvent after time seconds through Unity's Invoke; the handler subscribed
    /// when Delay runs is the one that fires.
    /// </summary>
    public void TimerInvoke(float time)
    {
        Invoke("Delay", time);
    }
    private void Delay()
    {
        if (OnTimerInvokeEvent != null)
        {
            OnTimerInvokeEvent(gameObject);
        }
    }
    /// <summary>
    /// Drops every subscriber; a pending Delay then finds no handler and does nothing.
    /// </summary>
    public void RemoveOnTimerInvokeEvent()
    {
        OnTimerInvokeEvent = null;
    }
    /// <summary>
    /// True when at least one handler is subscribed.
    /// </summary>
    public bool HasOnTimerInvokeEvent()
    {
        bool hasEvent = false;
        if (OnTimerInvokeEvent != null)
        {
            hasEvent = true;
        }
        return hasEvent;
    }
    /// <summary>
    /// Fires the handlers at once and unsubscribes them, so a Delay still pending afterwards runs
    /// only handlers added later.
    /// </summary>
    public void EnforceOnTimerInvokeEvent()
    {
        if (OnTimerInvokeEvent != null)
        {
            OnTimerInvokeEvent(gameObject);
            OnTimerInvokeEvent = null;
        }
    }
    #endregion
}
