/*
 * Runs one three-seat card table: it answers server messages and drives the table's visuals and
 * sounds. Awake asks the server for either fresh or reconnect data. Each incoming byte array is
 * parsed by DataParse.AnalysisData into a message struct, and the matching handler updates state.
 * A round moves through ReceiveConfig, GameStart, FaPai, JiaoFen/JiaoFenResult, SendDiPaiToZhuan,
 * JiaBei/JiaBeiResult, EndJiaBei and then ChuPai. These handlers share MyListCards,
 * LastPlayerOutPai, DiZhuIndex, TuoGuan and Flag. While gameStatus is Ending, join, leave and some
 * kick messages are held in lists instead of being handled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class DDZ_Main : GameParent
{
    #region 界面变量
    /// <summary>
    /// Static, so its value is shared by every instance. ChuPai reads it as the bound on the hint
    /// retry loops: the Single loop runs only while it is 1 or 2, and the Pair loop only while it
    /// is 1.
    /// </summary>
    public static int iCount=0;
    //游戏设置相关
    bool ShowSetup = false;
    /// <summary>
    /// Screen size is read once when the component is constructed, so the rectangle keeps that
    /// centring after a resolution change.
    /// </summary>
    Rect SetupRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 288, 229);
    public bool ShowSoundslider = false;
    float AllSoundvolume = 0.3f;
    //拍皮材质
    Material PaiPeiMaterial;
    //服务用的变量
    Logic PlayManager = new Logic();
    /// <summary>
    /// Null until a neighbour is assigned. UpdateSingleInfo matches incoming user IDs against
    /// these, and Update passes them to the right-click menu.
    /// </summary>
    public UserInfo RightPlayer, LeftPlayer;
    //退出相关
    bool ShowExitDiag = false;
    Rect ExitRect_DDz = new Rect(Screen.width / 2 - 163, Screen.height / 2 - 80, 327, 160);
    /// <summary>
    /// Keyed by object name. Start and UserEnterHelp index "StartButton" and "btn_start" directly,
    /// and the indexer throws KeyNotFoundException if either is missing.
    /// </summary>
    public Dictionary<string,GameObject> Buttons = new Dictionary<string,GameObject>();
    //NEW结算界面
    Dictionary<string,GameObject> JieSuanObjects=new Dictionary<string, GameObject>();
    public List<GameObject> LeftPaiBeiList = new List<GameObject>();
    public List<GameObject> RightPaiBeiList = new List<GameObject>();
    public List<GameObject> MyPaiBeiList = new List<GameObject>();
    //左右两家出的牌
    GameObject LeftOutCardsParent;
    GameObject RightOutCardsParent;
    GameObject SelfOutCardsParent;
    GameObject LeftCardsParent;
    GameObject RightCardsParent;
    GameObject SelfOutCardsParentBegin;
    GameObject SelfCardsParent;
    //自己出的牌
    public List<Card> MyListCards=new List<Card>();
    /// <summary>
    /// Scene objects for the hand. FaPai destroys every object before clearing the dictionary, so
    /// no card object is left in the scene without an entry.
    /// </summary>
    public Dictionary<string,GameObject> MyCardsDic=new Dictionary<string, GameObject>();
    //最后一个玩家出的牌
    public List<Card> LastPlayerOutPai=new List<Card>();
    public List<Card> SelectCardList=new List<Card>();
    /// <summary>
    /// ChuPai appends LastPlayerOutPai to this on every call and clears it only on flag 1, so it
    /// collects every play seen since the last lead.
    /// </summary>
    List<Card> tempLastPlayerOutPai=new List<Card>();

    //计时器
    GameObject SelfTimerObject;
    GameObject RightTimerObject;
    GameObject LeftTimerObject;
    //准备
    Dictionary<string,GameObject> ReadyObject=new Dictionary<string, GameObject>();

    //发牌机
    public Dictionary<string,GameObject> FaPaiJi;
    
    Dictionary<string,GameObject> DiPaiKuangObjects;
    public List<GameObject> JiShuQi;
    //叫分倍数相关
    List<GameObject> JiaofenObject=new List<GameObject>();
    Dictionary<string,GameObject> JiaBeiInfo;
    GameObject FangjianInfo;
    List<GameObject> JiaBeiOjbect=new List<GameObject>();
   
   
    //设置参数
    DDZDataClass.ST_SettingData GameSettings = new DDZDataClass.ST_SettingData();
   
    //游戏记录对象如果有的话
    public List<GameObject> DipaiList = new List<GameObject>();
    //房间需要显示的有用的信息
    //：用户信息框
    Dictionary<string, GameObject> Userinfo;
    public string MouserEnterObjName = string.Empty;
    /// <summary>
    /// Holds the flag from the most recent ChuPai for this seat; Update replays it into
    /// MyChuPaiAction on a right click.
    /// </summary>
    byte Flag;
    /// <summary>
    /// When true, JiaoFen bids 0, JiaBei answers 0, and ChuPai plays through Tips_Method and
    /// MyChuPaiAction without showing buttons.
    /// </summary>
    bool TuoGuan;//玩家托管
    int BeiShu = 1;//当前倍数
    Dictionary<string, GameObject> RightButtons = new Dictionary<string, GameObject>();
    GameObject TuoGuanObject;
    public List<Vector3> SelfCardsPos = new List<Vector3>();
    public List<Vector3> RightCardsPos = new List<Vector3>();
    public List<Vector3> LeftCardsPos = new List<Vector3>();
    /// <summary>
    /// Counts zero bids since the last FaPai; at 3, JiaoFenResult tears the bidding down.
    /// </summary>
    int CountJiaoFen;
    /// <summary>
    /// Seat index taken from SendDiPaiToZhuan. JiaBei with flag 2 and EndJiaBei read it, so that
    /// message has to arrive first.
    /// </summary>
    int DiZhuIndex;
    bool IsGaming;
    GameObject MainCameraObject;
    /// <summary>
    /// Null until SendDiPaiToZhuan builds it; EndJiaBei passes it on unchecked.
    /// </summary>
    List<Card> DiPai;
    int SelfPlayerIndex, RightPlayerIndex, LeftPlayerIndex;
    int AutoGivingCardCount = 0;//自动出牌数，超出将不再出。

    /// <summary>
    /// Set by ChuPai only on the non-trustee path: true when flag is 1 and false when flag is 0.
    /// </summary>
    public bool IsNewRound = false;

    #region 声音控制
    public Dictionary<string,GameObject> MusicObjects=new Dictionary<string, GameObject>();
    #endregion
	#region  背景
    GameObject Main_Background;
    GameObject GuangYun;
    //光柱动画
    public List<GameObject> Lights=new List<GameObject>();
    //每日1变化
    public int CurrentDay;
    #endregion

    #region 上一轮的牌局
    List<ShangYILun> SYLCards = new List<ShangYILun>();
    public bool bSYLOpen = true;
    #endregion
    #endregion
    //图片更换计时器
    public bool bOpenRightBut = false;
    //新修改的属性，避免客户端做出会丢失过期消息的操作
    bool bCurChupai;
    #region 是否最后一次出牌槽
    public bool bLastPlane=false;
    #endregion
    #region 公告牌
    private AnnouncementView DDZ_announcementView;
    Rect SuonaBtn;
    #endregion

    /// <summary>
    /// Outside the editor, a missing connection disconnects and returns early, which skips Init and
    /// the announcement coroutine. Otherwise exactly one request goes out, because the two
    /// IsReconnect branches are complementary: 301/51 for a fresh entry or 301/52 for a reconnect.
    /// </summary>
    void Awake()
    {
        if (!SmartClient.IsConnected() && !Application.isEditor)
        {
            Common.Log("进入游戏丢失链接.......");
            Common.DisConnectServer();
            return;
        }
        if (!GlobalClass.IsReconnect)
        {
            Common.Log("请求游戏数据");
            SendData(301, 51);
        }
        if (GlobalClass.IsReconnect)
        {
            Common.Log("请求断线重连数据");
            SendData(301, 52);
        }
        Init();
        GlobalClass.IsStartHeartSend = false;
        StartCoroutine(DDZ_announcementView.ReBroadcast());
    }

    void Start()
    {
        Application.targetFrameRate = 60;
        // Assigning OnMouseEntered with = replaces any delegate set earlier, so each button plays
        // only this hover sound.
        foreach (GameObject item in Buttons.Values)
        {
            if (item.GetComponent<ButtonAction>() != null)
            {
                item.GetComponent<ButtonAction>().OnMouseEntered = () =>
                {
                    MusicObjects["Others_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_ButMouseCross"] as AudioClip);
                };
            }
        }
        foreach (GameObject item in RightButtons.Values)
        {
            if (item.GetComponent<ButtonAction>() != null)
            {
                item.GetComponent<ButtonAction>().OnMouseEntered = () =>
                {
                    MusicObjects["Others_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_ButMouseCross"] as AudioClip);
                };
            }
        }
        bOpenRightBut = false;
        // Only a fresh entry arms the start button. Its callback plays a sound, sends ready,
        // rewinds "Startpush" if it is playing and then hides the button. UserEnterHelp repeats
        // the same block after a desk change.
        if (!GlobalClass.IsReconnect)
        {
            StartCoroutine(SetButtonEnable(Buttons["StartButton"], true, 0f));
            Common.SetButtonEnable(Buttons["btn_start"], () =>
            {
                StartCoroutine(DayChange());
                MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
                SendReady();
                if (Buttons["StartButton"].GetComponent<Animation>() != null)
                {
                    if (Buttons["StartButton"].animation.IsPlaying("Startpush"))
                    {
                        Buttons["StartButton"].animation.Rewind("Startpush");
                    }
                }
                StartCoroutine(SetButtonEnable(Buttons["StartButton"], false, 0f));
            }, true);
        }
        // Declared outside this file; rebuilt here from the current screen size.
        ReconnectWindowRect = new Rect(Screen.width / 2 - 214, Screen.height / 2 - 76, 428, 153);
        RightBtn();
    }

    void Update()
    {
        // Cycles 0 to 3 once per changeInterval. For example, an interval of 0.5 and Time.time 3.2
        // give (int)6.4 = 6, and 6 % 4 = 2.
        TheTime = (int)(Time.time / changeInterval) % 4;
        // Any right click replays the play action with the stored Flag. When RightItems.IsEnter,
        // the block below reacts to the same click too.
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            MyChuPaiAction(Flag);
        }
        if (RightItems.IsEnter && Input.GetKeyDown(KeyCode.Mouse1))
        {
            // "Renwu_2" opens the menu for LeftPlayer at x 40; "Renwu_1" opens it for RightPlayer
            // at x 870.
            if (MouserEnterObjName.Equals("Renwu_2"))
            {
                RightItems.RightClickItemSetup(new Rect(40, 200, 116, 127), LeftPlayer, PublicSkin);
            }
            else if (MouserEnterObjName.Equals("Renwu_1"))
            {
                RightItems.RightClickItemSetup(new Rect(870, 200, 116, 127), RightPlayer, PublicSkin);
            }
        }
    }

    #region 响应服务器请求

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        CloseHelp();
    }

    /// <summary>
    /// While still connected, Application.CancelQuit stops the quit, and the room-leave and
    /// user-leave messages are sent instead. After a lost connection only the base handling runs.
    /// </summary>
    public override void CloseHelp()
    {
        base.CloseHelp();
        if (!IsLostConnect)
        {
            Application.CancelQuit();
            NoMoneyQuitRoom("DdzRoom");
            SendUserLeave();
        }
    }

    public override void OnLogout()
    {
        Application.LoadLevel("Hall");
    }
    
    public override void OnConnectionLost()
    {
        base.OnConnectionLost();
    }
    
    public override void TuoGuanAction(object message)
    {
        MessageStruct.TrusteeAction trusteeData = DataParse.AnalysisData<MessageStruct.TrusteeAction>((byte[])message);
        TuaGuan(trusteeData);
    }
    /// <summary>
    /// During Ending the raw message is deferred into UserEnterList rather than parsed now.
    /// </summary>
    public override void UserJoin(object message)
    {
        if (gameStatus == GameStatus.Ending)
        {
            UserEnterList.Add(message);
            return;
        }
        UserEnterHelp(message);
    }
    /// <summary>
    /// Finds the desk by ID and makes it the current desk. If the local seat is still
    /// DeskPosition.Init, it is learned by matching the local user ID in the desk's user list. A
    /// join at the local seat redraws every occupant and, after a desk change, re-arms the start
    /// button. A join at another seat announces that user and draws only them.
    /// </summary>
    void UserEnterHelp(object message)
    {
        MessageStruct.UserAction ua = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);      
        GlobalClass.CurrenDeskInfo = GlobalClass.RoomDeskList.Find(item => item.DeskID == ua.deskID);
        ClientDeskInfo deskInfo = GlobalClass.CurrenDeskInfo;
        PublicChat.SelectFriendName = string.Empty;
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            foreach (UserInfo item in deskInfo.UserList)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.UserID == GlobalClass.CurrentPlayer.UserID)
                {
                    GlobalClass.CurrentPlayer.DeskIndex = item.DeskIndex;
                    GlobalClass.CurrentPlayer.DeskDirection = GetDirection((int)GlobalClass.CurrentPlayer.DeskIndex);
                    break;
                }
            }
        }
        // Equality means this message is the local player's own arrival, not a neighbour's.
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == ua.station)
        {
            deskInfo.UserList[(int)GlobalClass.CurrentPlayer.DeskIndex] = GlobalClass.CurrentPlayer;
            foreach (UserInfo item in deskInfo.UserList)
            {
                if (item == null)
                {
                    continue;
                }
                AddUserInfo(item);
                
            }
            if(BChangeDesk)
            {
                BChangeDesk = false;
                if (!GlobalClass.IsReconnect)
                {
                    StartCoroutine(SetButtonEnable(Buttons["StartButton"],true, 0f));
                    Common.SetButtonEnable(Buttons["btn_start"], () =>
                    {
                        StartCoroutine(DayChange());
                        MusicObjects["Chupai_Music"].audio.PlayOneShot(AssetsLoader.DouDiZhuRes.Sounds["DDZ_Ensure"] as AudioClip);
                        SendReady();
                        if (Buttons["StartButton"].GetComponent<Animation>() != null)
                        {
                            if (Buttons["StartButton"].animation.IsPlaying("Startpush"))
                            {
                                Buttons["StartButton"].animation.Rewind("Startpush");
                            }
                        }
                        StartCoroutine(SetButtonEnable(Buttons["StartButton"],false, 0f));
                    }, true);
                }
            }
        }
        else
        {
            // Reads the newcomer from the desk list, so the list must already hold a user at this
            // station.
            UserInfo user = deskInfo.UserList[ua.station];
            PublicChat.AddSystemMessage(user.NickName + "已进入");
            MusicObjects["Heart_Music"].audio.PlayOneShot(AssetsLoader.LoadingRes.Sounds["ssg_fx_User_in"] as AudioClip);
            
            AddUserInfo(user);
        }
    }

    /// <summary>
    /// These hold raw messages deferred while gameStatus is Ending.
    /// </summary>
    List<object> UserLeaveList = new List<object>();
    List<object> UserEnterList = new List<object>();
    List<object> UserKickList = new List<object>();

    /// <summary>
    /// During Ending, a leave cancels a deferred join at the same station: the join is removed and
    /// the leave is not queued. For example, a join and then a leave at station 1 leave both lists
    /// unchanged. The loop breaks right after Remove, so enumeration does not continue over the
    /// changed list.
    /// </summary>
    public override void UserLeave(object message)
    {
        MessageStruct.UserAction ua = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        if(gameStatus==GameStatus.Ending)
        {
            bool flag = false;
            foreach (object o in UserEnterList)
            {
                if(DataParse.AnalysisData<MessageStruct.UserAction>((byte[])o).station==ua.station)
                {
                    flag = true;
                    UserEnterList.Remove(o);
                    break;
                }
            }
            if (!flag)
            {
                UserLeaveList.Add(message);
            }                  
        }
        else
        {
            UserLeaveHelp(message);
        }
    }

    /// <summary>
    /// Clears the seat's view through the int overload, then wipes its stored data (mode 3) and its
    /// ready marker.
    /// </summary>
    private void UserLeaveHelp(object message)
    {
        MessageStruct.UserAction ua = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);  
        UserLeave((int)ua.station);
        //用户离开后永远删除当前位置的数据
        UserLeaveDataClear(ua.station, 3);
        DestroyReady(ua.station);       
    }


    /// <summary>
    /// Status 2 quits as kicked. Any other status quits normally, unless a desk change is pending.
    /// In that case every occupied seat's data is cleared with mode 4, and a quick join is
    /// requested with code 300/30.
    /// </summary>
    public override void LeaveDeskResult(object message)
    {
        MessageStruct.UserLeftAction leftUser = DataParse.AnalysisData<MessageStruct.UserLeftAction>((byte[])message);
        bool isKicked = false;
        if (leftUser.status == 2)
        {
            isKicked = true;
            ProcessQuit(ref ShowExitDiag, "DdzRoom", isKicked);
        }
        else
        {
            if (!BChangeDesk)
            {
                ProcessQuit(ref ShowExitDiag, "DdzRoom", isKicked);
            }
            else
            {
                for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
                {
                    if (GlobalClass.CurrenDeskInfo.UserList[i] == null)
                    {
                        continue;
                    }
                    // Clears by each user's own DeskIndex, not by the loop index i.
                    UserLeaveDataClear((int)GlobalClass.CurrenDeskInfo.UserList[i].DeskIndex, 4);
                }

                MessageStruct.JoinDesk joinDesk = new MessageStruct.JoinDesk();
                joinDesk.quickJoin = 1;
                SendData(joinDesk, 300, 30);
            }
        }
    }

    public override void UserCut(object message)
    {
        
    }
    
    public override void UserReady(object message)
    {
        MessageStruct.UserAction ua = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        ReadyAfterTip(GetDirection(ua.station));
        GlobalClass.CurrentPlayer.IsReady = true;
    }
    
    /// <summary>
    /// Hides the trustee icon for the returning seat: 当前 maps to tuoguan_0, 右边 to tuoguan_1 and 左边
    /// to tuoguan_2.
    /// </summary>
    public override void UserReCome(object message)
    {
        MessageStruct.UserAction nu = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        DeskDircetion direction = GetDirection(nu.station);
        switch (direction)
        {
            case DeskDircetion.当前:
                Userinfo["tuoguan_0"].renderer.enabled = false;
                break;
            case DeskDircetion.右边:
                Userinfo["tuoguan_1"].renderer.enabled = false;
                break;
            case DeskDircetion.左边:
                Userinfo["tuoguan_2"].renderer.enabled = false;
                break;
        }
    }
    
    public void RecomeFail(object message)
    {
        ProcessQuit(ref ShowExitDiag, "DdzRoom", false);
    }
    
    public override void UserEnterRoom(object message)
    {
        base.UserEnterRoom(message);
    }
    
    public override void UserProp(object message)
    {
        YbmjDataClass.UserPropInfo upi = DataParse.AnalysisData<YbmjDataClass.UserPropInfo>((byte[])message); 
        // propInfo is a char array padded with '\0'; after trimming, an all-padding array gives an
        // empty string and nothing is logged.
        string pro = new string(upi.propInfo).Trim('\0');
        if (pro.Length > 0)
        {
            Common.Log("道具信息：" + pro);
        }
    }

   
    
    public override void UpdateSingleInfo(object message)
    {
        base.UpdateSingleInfo(message);
        MessageStruct.PlayerList pl = DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);
        // The null checks skip empty side seats; a player matching neither neighbour gets only the
        // base update.
        if (RightPlayer != null)
        {
            if (RightPlayer.UserID == pl.userId)
            {
                UpdateDeskOtherUserInfo(pl, RightPlayer);
            }
        }
        if (LeftPlayer != null)
        {
            if (LeftPlayer.UserID == pl.userId)
            {
                UpdateDeskOtherUserInfo(pl, LeftPlayer);
            }
        }
       
    }

    public override void KickUserResult(object message)
    {
        // Only results with bResult 2 are kept; every result still goes to the base handler.
        if (DataParse.AnalysisData<MessageStruct.KickPlayerResult>((byte[])message).bResult == 2)
        {
            UserKickList.Add(message);
        }
        base.KickUserResult(message);
    }
    #endregion

    #region 界面操作
    /// <summary>
    /// Marks the table Waiting before sending ready = 1 on 301/54. SendReady_ani sends the same
    /// message without the status change, and SendCancelReady sends ready = 0.
    /// </summary>
    protected override void SendReady()
    {
        gameStatus = GameStatus.Waiting;
        MessageStruct.RequestReady rr = new MessageStruct.RequestReady();
        rr.ready = 1;
        SendData(rr, 301, 54);
    }
    //准备动画需要
    public void SendReady_ani()
    {
        MessageStruct.RequestReady rr = new MessageStruct.RequestReady();
        rr.ready = 1;
        SendData(rr, 301, 54);
    }
  
    void SendCancelReady()
    {
        MessageStruct.RequestReady rr = new MessageStruct.RequestReady();
        rr.ready = 0;
        SendData(rr, 301, 54);
    }
    protected override void SendUserLeave()
    {
        base.SendUserLeave();
    }
    /// <summary>
    /// The station is always the local seat; isTrustee is passed through as the trustee byte on
    /// 301/55.
    /// </summary>
    void SendTrustee(byte isTrustee)
    {
        MessageStruct.TrusteeAction trusteeData = new MessageStruct.TrusteeAction();
        trusteeData.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
        trusteeData.trustee = isTrustee;
        SendData(trusteeData, 301, 55);
    }
    #endregion

    #region 游戏逻辑方法
   
    //开始游戏服务器发送游戏设置
    public void ReceiveConfig(object message)
    {
        // Shows nDiZhu in the base_num text. Only a fresh entry goes on to WaitToReady; a
        // reconnect relies on its own data.
        GameSettings = DataParse.AnalysisData<DDZDataClass.ST_SettingData>((byte[])message);
        DiPaiKuangObjects["base_num"].GetComponent<SpriteText>().Text=GameSettings.nDiZhu.ToString();
        if (!GlobalClass.IsReconnect)
        {
            StartCoroutine(WaitToReady());
        }
    }
    
    //游戏开始
    public void GameStart(object message)
    {
        DestroyJiaBei();
        IsGaming = true;
    }
    
    //发牌
    public void FaPai(object message)
    {
        // The old visuals and counters are reset before the new deal is parsed, so leftovers from
        // the previous deal never mix with the new hand.
        bOpenRightBut = false;
        ContinueGame();
        DestroyJiaofen();
        gameStatus = GameStatus.Gameing;
        BeiShu = 1;
        CountJiaoFen = 0;
        //自己牌要清除
        MyListCards.Clear();
        foreach (GameObject item in MyCardsDic.Values)
        {
            UnityEngine.Object.Destroy(item);
        }
        MyCardsDic.Clear();

        DDZDataClass.ST_Deal deal = DataParse.AnalysisData<DDZDataClass.ST_Deal>((byte[])message);
        
        foreach (byte item in deal.byCards)
        {
            // Zero bytes are skipped, so zero never becomes a card.
            if (item.Equals((byte)0))
            {
                continue;
            }
            MyListCards.Add(new Card(item));
        }
        // Debug string only. For example, bytes {3, 17} give "3,17,", including zeros and a
        // trailing comma.
        string temp1 = string.Empty;
        for (int i = 0; i < deal.byCards.Length; i++)
        {
           temp1 += deal.byCards[i].ToString()+",";
         }
        Debug.Log("==698==发牌消息" + temp1);

        // Draws 17 cards for each of the three seats.
        DrawCards(false, 17, 17, 17);        
        AddCardAction(MyCardsDic);
        StartCoroutine(FapaiAni());
        StartCoroutine(DestroyZhunBei());
    }
    
    //服务器向客户端询问叫分
    public void JiaoFen(object message)
    {
        DDZDataClass.ST_Common jiaoFen = DataParse.AnalysisData<DDZDataClass.ST_Common>((byte[])message);
        DeskDircetion direction = GetDirection(jiaoFen.station);
        // The timer runs for every seat. Only the local seat gets a response: a bid of 0 at once
        // under trustee, or the bid buttons built from flag.
        JiaoFenTimer(direction);
        switch (direction)
        {
            case DeskDircetion.当前:
                if (TuoGuan)
                {
                    RequestJiaoFen(0);
                }
                else
                {
                    Common.FlashWindow();
                    ShowJiaoFenButton(jiaoFen.flag);                    
                }
                break;
            case DeskDircetion.右边:
                break;
            case DeskDircetion.左边:
                break;
        }      
    }
    
    //叫分结果处理
    public void JiaoFenResult(object message)
    {
        DDZDataClass.ST_Common jiaoFenResult = DataParse.AnalysisData<DDZDataClass.ST_Common>((byte[])message);
        DeskDircetion direction = GetDirection(jiaoFenResult.station);
        JiaoFenTip(direction, jiaoFenResult);
        // A positive flag is shown as the current points. Zero is a pass and leaves the display
        // unchanged.
        if(jiaoFenResult.flag>0)
        {
            DiPaiKuangObjects["points_num"].GetComponent<SpriteText>().Text=jiaoFenResult.flag.ToString();
        }
        TimerStop(direction);
        if (jiaoFenResult.flag == 0)
        {
            // The counter is reset only in FaPai. For example, three passes reach 3, and
            // ContinueGame and DestroyJiaofen reset the table for a new deal.
            CountJiaoFen++;
            if (CountJiaoFen >= 3)
            {
                ContinueGame();
                DestroyJiaofen();
            }
        }      
    }
    //底牌飞到玩家
    public void SendDiPaiToZhuan(object message)
    {
        DDZDataClass.ST_SendBaseCards dipai = DataParse.AnalysisData<DDZDataClass.ST_SendBaseCards>((byte[])message);
        DestroyJiaofen();
        // Rebuilt on every call, with zero bytes skipped as in FaPai.
        DiPai = new List<Card>();
        foreach (byte item in dipai.byCards)
        {
            if (item.Equals((byte)0))
            {
                continue;
            }
            DiPai.Add(new Card(item));
        }
        DiZhuIndex = dipai.station;
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == dipai.station)
        {
            // Only the local seat merges the bottom cards into its data hand. Sort uses Card's
            // default comparison.
            MyListCards.AddRange(DiPai);
            MyListCards.Sort();
        }
    }
    //服务器发送加倍信号
    public void JiaBei(object message)
    {
        DDZDataClass.ST_Common jiabei = DataParse.AnalysisData<DDZDataClass.ST_Common>((byte[])message);
        // Any remaining ready markers are destroyed before the doubling prompt appears.
        GameObject[] order = GameObject.FindGameObjectsWithTag("DDZ_Ready");
        foreach (GameObject item in order)
        {
            UnityEngine.Object.Destroy(item);
        }
        DeskDircetion direction = GetDirection(jiabei.station);
        // Flag 0 does nothing. Flag 1 prompts only the named station. Flag 2 prompts both seats
        // other than DiZhuIndex at once.
        if (jiabei.flag == 0)
        {
            return;
        }
        if (jiabei.flag == 1)
        {
            JiaBeiTimer(direction);
            if (direction == DeskDircetion.当前)
            {
                if (TuoGuan)
                {
                    RequestJiaBei(0);
                }
                else
                {
                    ShowJiaBeiButton();
                    // Calls the timer for the local seat a second time; the first call is above.
                    JiaBeiTimer(DeskDircetion.当前);
                }                
            }
            return;
        }
        if (jiabei.flag == 2)
        {
            DeskDircetion beginDirection = GetDirection(DiZhuIndex);
            // For example, when DiZhuIndex maps to 右边, the local seat is prompted and 左边 gets a
            // timer, while 右边 gets none.
            switch (beginDirection)
            {
                case DeskDircetion.当前:
                    Common.FlashWindow();
                    JiaBeiTimer(DeskDircetion.右边);
                    JiaBeiTimer(DeskDircetion.左边);
                    break;
                case DeskDircetion.右边:
                    if (TuoGuan)
                    {
                        RequestJiaBei(0);
                    }
                    else
                    {
                        Common.FlashWindow();
                        JiaBeiTimer(DeskDircetion.当前);
                        ShowJiaBeiButton();
                    }
                    JiaBeiTimer(DeskDircetion.左边);
                    break;
                case DeskDircetion.左边:
                    if (TuoGuan)
                    {
                        RequestJiaBei(0);
                    }
                    else
                    {
                        Common.FlashWindow();
                        JiaBeiTimer(DeskDircetion.当前);
                        ShowJiaBeiButton();
                    }
                    JiaBeiTimer(DeskDircetion.右边);
                    break;
            }
        }    
    }

    //加倍回应
    public void JiaBeiResult(object message)
    {
        DDZDataClass.ST_Common jiabeiResult = DataParse.AnalysisData<DDZDataClass.ST_Common>((byte[])message);
        DeskDircetion direction = GetDirection(jiabeiResult.station);
        // The tip shows only when the seat doubled (flag 1); the timer stops either way.
        if (jiabeiResult.flag == 1)
        {
            JiaBeiTip(direction, jiabeiResult);
        }
        
        TimerStop(direction);
    }
    //加倍结束后发送底牌，并让三个玩家设置来选牌
    public void EndJiaBei(object message)
    {
        // All three coroutines start in the same frame; the 3f and 2f arguments decide the order
        // in which their effects show.
        StartCoroutine(RotateToShowDiPai(DiPai,(short)DiZhuIndex));
        StartCoroutine(DipaiFly_Ani(DiZhuIndex, 3f));
        StartCoroutine(ShowDiPai(2f));
    }
    //出牌处理
    public void ChuPai(object message)
    {
        DDZDataClass.ST_Common chupai = DataParse.AnalysisData<DDZDataClass.ST_Common>((byte[])message);
        DeskDircetion direction = GetDirection(chupai.station);       
        // Appended before any clearing below, so it keeps the previous play even when this message
        // starts a new lead.
        tempLastPlayerOutPai.AddRange(LastPlayerOutPai);
        // Bid and double buttons are removed by tag on every play turn, whichever seat moves.
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("DDZ_JiaBeiJiaoFen");
        foreach (GameObject item in buttons)
        {
            UnityEngine.Object.Destroy(item);
        }
        if (direction == DeskDircetion.当前)
        {
            bCurChupai = true;
            SelectCardList.Clear();
            
            // The local seat's previous play and "Me_buchu" marker are removed before the new
            // turn.
            UninstallObjects(SelfOutCardsParent);
            if (GameObject.Find("Me_buchu") != null)
            {
                UnityEngine.Object.Destroy(GameObject.Find("Me_buchu"));
            }
            if(TuoGuan)
            {
                UnityEngine.Debug.Log("通知托管出牌"+UnityEngine.Time.time);
                bool bIsNeedTs = false;
                List<Card> ListCards = new List<Card>();
                ListCards.AddRange(LastPlayerOutPai);
                if (chupai.flag == 1)
                {
                    // On a new lead the last play is emptied, and the hint search then has no
                    // pattern to beat. ListCards still holds the prior play for Tips_Method.
                    LastPlayerOutPai.Clear();
                }
                DdzRule.CardPatterns cp = DdzRule.GetPatterns(LastPlayerOutPai);
                Tips_Method(ref cp, ref ListCards, ref bIsNeedTs, LastPlayerOutPai);

                MyChuPaiAction(chupai.flag);
            }
            else
            {
                Common.FlashWindow();
                UnityEngine.Debug.Log("通知非托管出牌"+UnityEngine.Time.time);
                // Flag 1 is a free lead. Flag 0 means the last play must be beaten, so a hint is
                // searched for.
                if (chupai.flag == 1)
                {
                    IsNewRound = true;
                    //一轮开始时清空上一个玩家出牌
                    LastPlayerOutPai.Clear();
                    tempLastPlayerOutPai.Clear();
                }
                else if (chupai.flag == 0)
                {                   
                    IsNewRound = false;
                    List<Card> tempChupaicards = new List<Card>(); 
                    tempChupaicards.AddRange(LastPlayerOutPai);             // 上家的牌
                    DdzRule.CardPatterns t = DdzRule.GetPatterns(LastPlayerOutPai);
                    if (t != DdzRule.CardPatterns.None)
                    {
                        // 从表达式字符串获取方法                    
                        Type magicType = typeof(Logic);
                        // The method name is built from the pattern's enum name; for example, Pair
                        // gives "Tips_Pair". GetMethod with only a name finds public methods only.
                        System.Reflection.MethodInfo mi = magicType.GetMethod("Tips_" + t);
                        CardLevelsList CurPlayerlevels = PlayManager.GetMyCardsLevels(MyListCards);
                        //寻找合适的牌
                        tempChupaicards = (List<Card>)mi.Invoke(PlayManager, new object[] { MyListCards, tempChupaicards, CurPlayerlevels });
                        if (t == DdzRule.CardPatterns.Single)
                        {
                            // Each retry searches again from a fresh copy of the last play and
                            // stops early once a suggestion is found.
                            while (iCount < 3 && iCount > 0)
                            {
                                tempChupaicards.Clear();
                                tempChupaicards.AddRange(LastPlayerOutPai);
                                t = DdzRule.GetPatterns(tempChupaicards);
                                tempChupaicards = (List<Card>)mi.Invoke(PlayManager, new object[] { MyListCards, tempChupaicards, CurPlayerlevels });

                                if (tempChupaicards.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                        else if (t == DdzRule.CardPatterns.Pair)
                        {
                            while (iCount < 2 && iCount > 0)
                            {
                                tempChupaicards.Clear();
                                tempChupaicards.AddRange(LastPlayerOutPai);
                                t = DdzRule.GetPatterns(tempChupaicards);
                                tempChupaicards = (List<Card>)mi.Invoke(PlayManager, new object[] { MyListCards, tempChupaicards, CurPlayerlevels });

                                if (tempChupaicards.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                        // An empty result means nothing in hand beats the last play, so NoBigCard
                        // is shown.
                        if (tempChupaicards.Count <= 0)
                        {
                            Common.Log("打不过出牌提示：");
                            NoBigCard();
                        }
                    }
                }
                ShowChuPaiButton(chupai.flag);
                // Stored so a right click in Update replays this same flag.
                Flag = chupai.flag;
                if (chupai.flag==1)
                {
                    // Only a free lead shows the timer with time; a follow turn shows it without.
                    ChuPaiTimer(direction, chupai);
                }
                else
                {
                    //没有时间显示
                    ChuPaiTimer(direction, false, 0);
                }
            }
            
        }
        else
        {
            // Another seat's turn: the local turn flag is dropped, and only that seat's old play
            // and pass marker are cleared.
            bCurChupai = false;
            ChuPaiTimer(direction, false, 0);
            switch (direction)
            {
                case DeskDircetion.右边:
                    UninstallObjects(RightOutCardsParent);
                    if (GameObject.Find("Right_buchu") != null)
                    {
                        UnityEngine.Object.Destroy(GameObject.Find("Right_buchu"));
                    }
                    break;
                case DeskDircetion.左边:
                    UninstallObjects(LeftOutCardsParent);
                    if (GameObject.Find("Left_buchu") != null)
                    {
                        UnityEngine.Object.Destroy(GameObject.Find("Left_buchu"));
                    }
                    break;
            }            
        }
        // Runs for every seat after the per-seat handling: a new lead empties both play lists and
        // removes all displayed plays.
        if (chupai.flag == 1)
        {
                LastPlayerOutPai.Clear();
                tempLastPlayerOutPai.Clear(); 
                UnistallAllCards();
        }
    }
    #endregion
}
