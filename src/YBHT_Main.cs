/*
 * Runs the card-table scene for this game: Awake checks the server link, asks the server for
 * either fresh game data or reconnect data, runs Init and starts the YBHT_announcementView
 * coroutine on zoumadeng. Server events arrive through the GameParent overrides. Join messages
 * fill the own and opponent panels through UserEnterHelp and AddUserInfo. Leave messages either
 * clear a seat at once or are queued while a game is under way, and ready and chat messages set
 * flags or append to the chat list. Seat numbers from messages become table directions through
 * GetYBHTDirection, and only the own seat and 一号位置 get any display. The many GameObject fields are
 * widget handles shared with the rest of this partial class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class YBHT_Main : GameParent
{
    /// <summary>
    /// Seat-one player: AddUserInfo sets it for 一号位置 and UserLeaveHelp sets it back to null when
    /// that seat leaves.
    /// </summary>
    public UserInfo OnePlayer;
    #region 界面上的显示
    GameObject SelfTimerObject;                         //放自己的倒计时时间显示
    GameObject OneTimerObject;                          //放1号位置的的倒计时时间显示
    GameObject TwoTimerObject;                          //放2号位置的的倒计时时间显示
    GameObject ThreeTimerObject;                        //放3号位置的的倒计时时间显示
    GameObject FourTimerObject;                         //放4号位置的的倒计时时间显示
    GameObject FiveTimerObject;                         //放5号位置的的倒计时时间显示
    GameObject SixTimerObject;                          //放6号位置的的倒计时时间显示
    GameObject SevenTimerObject;                        //放7号位置的的倒计时时间显示
    GameObject Tx;                                      //发送聊天表情的控件
    GameObject TList;                                   //发送聊天文字的控件
    #endregion
    #region 控制按钮，使用一个字典统一管理，用来控件按钮能否按下
    public Dictionary<string, GameObject> Buttons;      //控制按钮
    /// <summary>
    /// Passed by ref to ProcessQuit in LeaveDeskResult, so that call can change it.
    /// </summary>
    bool ShowExitDiag = false;							//是否显示退出游戏的对话框
    #endregion
    #region 扑克牌对象的管理
    public Dictionary<YBHTDeskDircetion, GameObject> ShouPaiObject;       //玩家的手牌
    public Dictionary<YBHTDeskDircetion, GameObject> GonggiongPaiObject;  //玩家的公共牌
    public Dictionary<YBHTDeskDircetion, GameObject> PiPaiObject;         //玩家的牌位置
    #endregion
    #region 筹码对象的管理
    Dictionary<string, GameObject> ChouMaPrefab;       // 用来装载筹码对象的字典
    public int SendMoney;
    public GameObject MoneySelectPanel;
    #endregion
    Dictionary<string, GameObject> ZhuangBigSmall;      //装载庄，大盲，小盲 的对象用
    public List<GameObject> CenterCardObject;           //中间的牌对象，用来动画
    GameObject BetLabel;                                //下注标记压山豆角那四个
    GameObject ControlButtonObject;                     //控制自己动作的按钮拖放管理，跟踢出游戏的时间绑定
    bool bCanQuitBet;                                    //是否将压的钱退回去
    public int Turns;                                    //轮次
    int LessBetMoney;                                    //最小下注金额
    private Dictionary<YBHTDeskDircetion, GameObject> PlayerInfoUI;    //玩家数据信息的对象
    bool bXiaZhuAni;                                    //下注动画
    List<byte> QiPaiStation;
    public YBHT_Chat DzpkChat;                          //聊天室
    public GUISkin DzpkSkin;
    public UnityEngine.Object[] ChipParentPrefab;
    //写一个连续劵提示
    AnnouncementView YBHT_announcementView = null;
    //判断是否正在游戏状态进入游戏     主要是用于定时器的场景状态判断    正在游戏状态不执行设置场景状态的方法
    bool bGameIngEnter = false;
    public int CenterMoney = 0, FlyMoney = 0;
    public GameObject Cmoney;
    public GameObject Fmoney;
    public Dictionary<YBHTDeskDircetion, List<YBHTCard>> BestCardType;
    #region YBHT专用

    GameObject Btn_Ready;//准备按钮

    GameObject my_nickname;//自己的昵称
    GameObject my_coin;//自己的钱
    GameObject DM_nickname;//对家的昵称
    GameObject DM_coin;//对家的钱

    GameObject CommonCard;//公共牌

    GameObject CommonCard0;//发牌宠物
    GameObject CommonCard1;
    GameObject CommonCard2;
    GameObject CommonCard3;

    GameObject MyShouPai;//我的手牌
    GameObject DMShouPai;//对家的手牌

    GameObject CommonCard_position;//公共牌的位置
    GameObject fapai;//发公共牌的那个牌
    GameObject fapai1;//发公共牌的那个牌
    GameObject fapai2;//发公共牌的那个牌
    GameObject huatu_closeBtn;//花调的关闭

    GameObject MyShouPai_position;//我手牌的位置
    GameObject DMShouPai_position;//对家手牌的位置
    GameObject CommonCard_back;//公共牌的背景

    GameObject xianshouani;//先手动画

    GameObject yuefen_position;
    byte FirstFanpaistation = 0;//翻首牌的station
    byte FirstFanpaicardindex = 0;//翻首牌的cardindex

    byte ZhuangIndex = 0;//该局哪家是庄
    byte CurrentOutCardPlayerIndex = 0;//出牌家station

    byte discardStatusd = 0;//我是否丢牌
    byte discardDMStatusd = 0;//对家是否丢牌
    GameObject fanpaizhishi1, fanpaizhishi2;//翻牌指示

    GameObject Myspui_san;//顺牌上的散牌标志
    GameObject Dmspui_san;

    Dictionary<int, GameObject> DMShouPaiList;//对家的手牌列表

    Dictionary<int, List<GameObject>> GonggongList1;//我的公共牌
    Dictionary<int, List<GameObject>> GonggongList2;//对家的公共牌
    Dictionary<int, List<GameObject>> GonggongList3;
    Dictionary<int, List<GameObject>> GonggongList4;

    GameObject MyChiCard_pi;//我的吃牌
    GameObject MyChiCard_gen;
    GameObject MyChiCard_di;
    GameObject MyChiCard_guang;

    GameObject DMChiCard_pi;//对家的吃牌
    GameObject DMChiCard_gen;
    GameObject DMChiCard_di;
    GameObject DMChiCard_guang;

    GameObject CenterPaiDui;//中间牌堆 用来显示

    Dictionary<int, List<YBHTCard>> Ggsortlist;//我的公共牌分组
    Dictionary<int, YBHTCard> GongGongPaiList;//公共牌 字典 <int,Card > int为GonggongPaiObject 的index
    /// <summary>
    /// Twelve texture names in order, so index i holds "GgTexture" + (i + 1); for example, index 0
    /// is GgTexture1 and index 11 is GgTexture12.
    /// </summary>
    string[] GgpList = new string[12] { "GgTexture1", "GgTexture2", "GgTexture3", "GgTexture4", "GgTexture5", "GgTexture6", "GgTexture7", "GgTexture8", "GgTexture9", "GgTexture10", "GgTexture11", "GgTexture12" };
    string[] outhts;

    GameObject MyShouPaiTip;//我的手牌提示
    GameObject GGP;//公共牌

    public List<byte> PiList;//皮牌集
    public List<byte> GenList;//根牌集
    public List<byte> DiList;//地牌集
    public List<byte> GuangList;//光牌集
    public List<byte> BoomList;//特殊牌

    GameObject selectchicard;//放置牌的根节点
    GameObject selectchicard1;//放置牌的根节点
    GameObject JuHuaGen;//选择根类型牌组时的指示

    GameObject selectob1;//我选择的对牌1
    GameObject selectob2;//我选择的对牌2
    GameObject selectob11;//我选择的对牌1
    GameObject selectob22;//我选择的对牌2

    Dictionary<int, List<GameObject>> GGOBlist;//我的公共OB 对象列表

    GameObject MY_pi_count;//我的牌统计
    GameObject MY_gen_count;
    GameObject MY_di_count;
    GameObject MY_guang_count;
    GameObject DM_pi_count;//对家的牌统计
    GameObject DM_gen_count;
    GameObject DM_di_count;
    GameObject DM_guang_count;

    GameObject selectGo;//被选择的公共牌对象

    GameObject OtherShowGOStop;//翻完牌后得到的牌
    GameObject Huang;
    GameObject OtherShowHuang;//翻出来的牌是黄色的
    bool isHuang_MY = false;//我是否要应当
    bool isHuang_DM = false;//对家是否要应当
    int isHuang_MY_Suits;
    int isHuang_DM_Suits;
    GameObject WinItem;
    GameObject LostItem;
    GameObject LiuJu;
    GameObject ZhuangQiang;//庄枪特效
    GameObject ZongTong;//总通特效
    GameObject ZongT;//总通数字
    List<int> zongtonglist;//总通列表
    byte GameCount;//总局数

    GameObject TuoGUan;//托管按钮
    GameObject Myspui_tuoguan;//托管时的牌堆
    GameObject tuoguantext;//取消托管

    bool IsTuoGuan = false;//是否托管
    bool IsDMTuoguan = false;//是否托管

    List<byte> fpggp;//发牌后公共牌的数值List

    GameObject xianshou_my;//先手
    GameObject xianshou_DM;
    GameObject huiyuan_icon_my;//会员图标
    GameObject huiyuan_icon_DM;
    GameObject zhanji_label_my;//战绩显示
    GameObject zhanji_label_DM;
    GameObject shake_my;
    GameObject shake_DM;
    int yaohuangcount_my = 0;
    int yaohuangcount_DM = 0;
    int goPoint_my = 0;//剩余的积分
    int goPoint_DM = 0;//剩余的积分
    GameObject GoPoint_lable_my;
    GameObject GoPoint_lable_DM;
    Dictionary<int, string> ExpLevel_Textures;
    GameObject Level_my;
    GameObject Level_DM;
    GameObject win_Label;
    GameObject lost_Label;
    int wincount = 0, lostcount = 0;

    GameObject sendBtn;
    GameObject kuaiSu_Btn;
    GameObject kuaisuliaotian;
    bool bkuaisuchat = false;
    GameObject LaBa_btn;//喇叭按钮
    GameObject LaBa;//喇叭
    bool blaba;
    GameObject laba_sendbtn;//喇叭发送按钮
    GameObject laba_InPut;//喇叭输入
    GameObject laba_closebtn;//喇叭关闭按钮

    GameObject yaoqing;//邀请好友
    GameObject yaoqing_back;//邀请背景音
    GameObject yaoqingitem;//邀请Item物体
    GameObject Grid;//在邀请好友的静态面板下
    bool byaoqing = false;//是邀请还是设置 设置条件 bshezhi
    bool bshezhi = false;
    GameObject yaoqingbtn;
    bool isyaoqing = false;//是否邀请 是的话打开UI 里面显示出来
    Dictionary<int, GameObject> oblist;
    UIGrid yaoqing_Grid;//UIGrid组建
    GameObject yaoqingcancelbtn;//关闭邀请面板

    GameObject zoumadeng;//走马灯

    GameObject missioncard;//任务牌
    GameObject missioncard1;
    GameObject missioncard2;
    GameObject missioncard3;
    GameObject missioncard4;

    GameObject mission_bg1;//任务牌底纹
    GameObject mission_bg2;
    GameObject mission_bg3;
    GameObject mission_bg4;

    GameObject missionNUM_Label;//皮任务个数
    GameObject missionNUM_Label1;//根任务个数
    GameObject missionNUM_Label2;//地任务个数
    GameObject missionNUM_Label3;//光任务个数
    GameObject missionNUM_Label4;//串任务个数
    GameObject missionNUM_Label5;//天地任务
    GameObject missionNUM_Label6;//根光任务

    GameObject touxiang_Dm;

    GameObject Sound;
    GameObject Sound_Texiao;
    GameObject Sound_shoupai;

    GameObject SettingBtn;//设置
    GameObject SettingWin;//设置窗口
    GameObject setting_confirmbtn;//确定
    GameObject setting_cancelbtn;//取消

    /// <summary>
    /// In AddUserInfo and UserLeaveHelp, 0 loads the enter or leave effect clip and 1 sets the clip
    /// to null before Play, so the effect is heard only when this is 0.
    /// </summary>
    int isOpenSound = 1;//0,1关闭音效
    /// <summary>
    /// Picks the voice clip in AddUserInfo and UserLeaveHelp: 0 uses the plain key, 1 appends the
    /// "labi" suffix to the key and 2 clears the clip, so nothing plays; any other value leaves the
    /// previous clip in place.
    /// </summary>
    int setHuaTusound = 0;//0,1,2 音效范围控制

    GameObject zhuangtaiqu_my;//状态区
    GameObject zhuangtaiqu_DM;

    int zhuangqiangmycount;
    int zhuangqiangdmcount;

    GameObject missiondouble;//任务加倍
    GameObject JieSuan;//结算面板

    GameObject Point_lable_my;
    GameObject Point_lable_DM;
    GameObject miscompleticon1;//任务完成图标
    GameObject miscompleticon2;
    GameObject miscompleticon3;
    GameObject miscompleticon4;
    List<byte> misCardlsit;//发牌后得到的任务列表
    GameObject Mission;
    int chaoshicount;//记录出牌的速度 用来判断是否超时
    int chaoshicountDM;
    int gendiguangpoint_my;
    int genpoint_my;
    int genpoint_DM;
    int gendiguangpoint_DM;

    GameObject OtherShowchipai;
    GameObject oneGo;//临时的牌
    GameObject onegopersion;//临时的牌的载体
    GameObject TimeCount;//倒计时物体
    bool ishuangchaoshi = false;
    bool isRobRenWuCard = false;

    GameObject FPS;
    float f_lastinterval;
    int i_frams = 0;
    float f_fps;
    /// <summary>
    /// Length in seconds of each frame-rate sample window that Update uses for f_fps.
    /// </summary>
    float f_Updateinterval = 0.5f;

    //是否吃过牌
    bool isfirstchi = false;
    System.Collections.IEnumerator nextplayTimer;          // the pending delaytimecountnextplay, so it can be stopped

    public GameObject Sound_daojishi;

    #endregion
    /// <summary>
    /// Raw leave messages held back while gameStatus is not Init; a leave that cancels a queued
    /// enter for the same station is never added.
    /// </summary>
    List<object> UserLeaveList = new List<object>();
    /// <summary>
    /// Raw enter messages; UserLeave removes the first entry whose station matches an incoming
    /// leave, and then the two cancel out.
    /// </summary>
    List<object> UserEnterList = new List<object>();
    List<object> UserKickList = new List<object>();
    /// <summary>
    /// Centred 327x160 box computed once, when the component is created, from the screen size at
    /// that moment; on a 1280x720 screen it starts at x = 640 - 163 = 477 and y = 360 - 80 = 280.
    /// </summary>
    Rect ExitRect_DZPK = new Rect(Screen.width / 2 - 163, Screen.height / 2 - 80, 327, 160);

    void Awake()
    {
        // Caps rendering at 60 frames per second; the frame-rate sample in Update is measured
        // against this.
        Application.targetFrameRate = 60;

        // Keeps the scene updating while the window is unfocused, so server messages are still
        // handled in the background.
        Application.runInBackground = true;
        // Outside the editor a dead link ends setup here: the scene disconnects and Init and the
        // announcement coroutine never run. In the editor setup goes on without a connection.
        if (!SmartClient.IsConnected() && !Application.isEditor)
        {
            Common.Log("进入游戏丢失链接.......");
            Common.DisConnectServer();
            return;
        }
        // The two checks on IsReconnect are exclusive, so exactly one request is sent: 301/51 for
        // a normal entry, 301/52 for a reconnect.
        if (!GlobalClass.IsReconnect) //不是断线重连才请求
        {
            Common.Log("请求游戏数据");
            SendData(301, 51);
        }

        if (GlobalClass.IsReconnect)
        {
            Common.Log("请求断线重连数据");
            SendData(301, 52);
        }


        // Init has to run before the coroutine below, because YBHT_announcementView starts out as
        // null and the coroutine call depends on it and on zoumadeng.
        Init();//初始化
        GlobalClass.IsStartHeartSend = false;
        //连续礼卷的提示动画
        StartCoroutine(YBHT_announcementView.HTReBroadcast(zoumadeng));

        Debug.Log("=====welcome to YBHTMain============");
    }

    private void Start()
    {
        // Starts the first sample window from real time, so time scaling does not distort the
        // frame rate.
        f_lastinterval = Time.realtimeSinceStartup;
        i_frams = 0;
    }

    private void Update()
    {
        i_frams++;

        // Once more than f_Updateinterval seconds have passed, the frame count is turned into a
        // rate and both counters restart. For example, 31 frames over 0.52 s gives f_fps ≈ 59.6.
        if (Time.realtimeSinceStartup > f_lastinterval + f_Updateinterval)
        {
            f_fps = i_frams / (Time.realtimeSinceStartup - f_lastinterval);

            i_frams = 0;

            f_lastinterval = Time.realtimeSinceStartup;
        }

        // Runs every frame, so neither point counter stays below zero for longer than one frame,
        // whatever lowered it.
        if (gendiguangpoint_my < 0)
        {
            gendiguangpoint_my = 0;
        }
        if (gendiguangpoint_DM < 0)
        {
            gendiguangpoint_DM = 0;
        }
    }

    /// <summary>
    /// Immediate-mode GUI runs once or more per frame, so the chat drawing and the invite panel are
    /// redrawn on each GUI event; the invite panel shows only while byaoqing is set.
    /// </summary>
    void OnGUI()
    {
        if (PublicChat != null) PublicChat.huatuchat();

        if (byaoqing)
            yaoqingongui();
    }


    /// <summary>
    /// Leaving the application goes through the same path as the close button, after the base
    /// handler has run.
    /// </summary>
    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        CloseHelp();
        Debug.Log("OnApplicationQuit");
    }

    /// <summary>
    /// The base clean-up runs first. While the link is still up, the quit is cancelled so the room
    /// can be left and the leave message sent; after a lost connection nothing beyond the base
    /// clean-up happens.
    /// </summary>
    public override void CloseHelp()
    {
        base.CloseHelp();
        if (!IsLostConnect)
        {
            Application.CancelQuit();
            //退出房间，将本机筹码放入钱包
            NoMoneyQuitRoom("HuaTuRoom");
            SendUserLeave();
            Debug.Log("CloseHelp");
        }
    }

    /// <summary>
    /// Close-button handler with the single-GameObject signature used for UI events; it does the
    /// same as quitting.
    /// </summary>
    void huatu_closeBtn_Event(GameObject go)
    {
        CloseHelp();
    }

    public override void OnConnectionLost()
    {
        base.OnConnectionLost();
    }
    /// <summary>
    /// A join is handled at once, with no check on gameStatus; only leaves are deferred.
    /// </summary>
    public override void UserJoin(object message)
    {
        Debug.Log("玩家进入游戏场景后");
        UserEnterHelp(message);

    }


    private void UserEnterHelp(object message)
    {
        Debug.Log("玩家加入桌子的帮助方法");
        // The message bytes are parsed into a UserAction that carries the desk ID and the seat
        // (station) of the player who joined.
        MessageStruct.UserAction userAction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);

        //获取桌子信息
        GlobalClass.CurrenDeskInfo = GlobalClass.RoomDeskList.Find(item => item.DeskID == userAction.deskID);
        // Find returns null when no desk in RoomDeskList has that DeskID, and the code below reads
        // UserList from this value without a check.
        ClientDeskInfo deskInfo = GlobalClass.CurrenDeskInfo;
        // Scans the desk's user list, skipping empty seats, for the entry with our UserID and
        // copies its seat. The scan stops at the first match.
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)  // 如果自己未设置,就表明还不是断线重连,拿到自己的位置
        {
            foreach (UserInfo player in deskInfo.UserList)
            {
                if (player == null) continue;
                if (player.UserID == GlobalClass.CurrentPlayer.UserID) // 用户自己分配的座位
                {
                    GlobalClass.CurrentPlayer.DeskIndex = player.DeskIndex;
                    GlobalClass.CurrentPlayer.YBHTDeskDirection = YBHTDeskDircetion.当前位置;
                    break;
                }
            }
        }
        //表示断线重连,得到自己的数据
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == userAction.station)
        {
            deskInfo.UserList[(int)GlobalClass.CurrentPlayer.DeskIndex] = GlobalClass.CurrentPlayer;  //自己赋值 自己进入房间的时候没有加载经验等级的数据
            // When the join is our own, every occupied seat is drawn again, so a reconnecting
            // client rebuilds the whole table rather than one seat.
            foreach (UserInfo player in deskInfo.UserList)
            {
                if (player != null)
                {
                    Debug.Log("++++++++》》》》NickName = " + player.NickName);
                    AddUserInfo(player);

                }
            }
        }
        else//添加进入玩家的数据
        {
            // Someone else joined: only that station's entry is drawn. The entry is passed on
            // without a null check.
            UserInfo player = deskInfo.UserList[userAction.station];
            AddUserInfo(player);
        }
    }


    private void AddUserInfo(UserInfo user)
    {
        Debug.Log("在桌子上新增给一个玩家信息");
        // The seat number is mapped to a table direction; that direction, not the raw seat,
        // decides which panel is filled.
        int stationvalue = (int)user.DeskIndex;
        user.Head = LogoLoad.GetLogo(user.LogoName, user.UserID, user.Sex);
        user.YBHTDeskDirection = GetYBHTDirection(stationvalue);
        int player2BL = 0;
        int player2Text = 0;
        // Only the own seat and 一号位置 have cases. A player at any other direction just gets Head
        // and YBHTDeskDirection set and nothing is drawn.
        switch (user.YBHTDeskDirection)
        {
            case YBHTDeskDircetion.当前位置:
                GlobalClass.CurrentPlayer = user;

                my_nickname.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.NickName;
                my_coin.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString("N0");
                zhanji_label_my.GetComponent<UILabel>().text = GlobalClass.CurrentPlayer.WinCount + "胜" + GlobalClass.CurrentPlayer.LoseCount + "负";
                // VIP values of 0 or below hide the badge and use a white name. Any positive value
                // gives a red name, and values 1 to 3 each choose a badge sprite; a higher value
                // keeps whatever sprite was there.
                if (GlobalClass.CurrentPlayer.IsVIP <= 0)
                {
                    huiyuan_icon_my.GetComponent<UISprite>().enabled = false;
                    my_nickname.GetComponent<UILabel>().color = Color.white;
                }
                else
                    my_nickname.GetComponent<UILabel>().color = Color.red;

                if (GlobalClass.CurrentPlayer.IsVIP == 1)
                {
                    huiyuan_icon_my.GetComponent<UISprite>().spriteName = "lanzhuan";
                }
                if (GlobalClass.CurrentPlayer.IsVIP == 2)
                {
                    huiyuan_icon_my.GetComponent<UISprite>().spriteName = "hongzhuan";
                }
                if (GlobalClass.CurrentPlayer.IsVIP == 3)
                {
                    huiyuan_icon_my.GetComponent<UISprite>().spriteName = "huangguan";
                }

                // The helper returns the level through player2BL by ref, and it becomes the sprite
                // name; for example, a result of 5 gives "level5".
                Common.GetExperienceLevelHelp(20038400, user.Experience, ref player2BL, ref player2Text);
                Level_my.GetComponent<UISprite>().spriteName = "level" + player2BL;

                break;
            case YBHTDeskDircetion.一号位置:
                OnePlayer = user;

                DM_nickname.GetComponent<UILabel>().text = user.NickName;
                DM_coin.GetComponent<UILabel>().text = user.WalletMoney.ToString("N0");
                zhanji_label_DM.GetComponent<UILabel>().text = user.WinCount + "胜" + user.LoseCount + "负";
                // The opponent widgets are shown again here because UserLeave and UserLeaveHelp
                // hide them when a player leaves.
                NGUITools.SetActive(huiyuan_icon_DM, true);
                NGUITools.SetActive(Level_DM, true);
                NGUITools.SetActive(zhanji_label_DM, true);
                NGUITools.SetActive(touxiang_Dm, true);
                NGUITools.SetActive(DM_coin, true);
                NGUITools.SetActive(DM_nickname, true);

                if (user.IsVIP <= 0)
                {
                    huiyuan_icon_DM.GetComponent<UISprite>().enabled = false;
                    DM_nickname.GetComponent<UILabel>().color = Color.white;
                }
                else
                    DM_nickname.GetComponent<UILabel>().color = Color.red;

                if (user.IsVIP == 1)
                {
                    huiyuan_icon_DM.GetComponent<UISprite>().spriteName = "lanzhuan";
                }
                if (user.IsVIP == 2)
                {
                    huiyuan_icon_DM.GetComponent<UISprite>().spriteName = "hongzhuan";
                }
                if (user.IsVIP == 3)
                {
                    huiyuan_icon_DM.GetComponent<UISprite>().spriteName = "huangguan";
                }

                Common.GetExperienceLevelHelp(20038400, user.Experience, ref player2BL, ref player2Text);
                Level_DM.GetComponent<UISprite>().spriteName = "level" + player2BL;


                NGUITools.SetActive(Sound, true);
                // The greeting clip depends on the VIP tier and on setHuaTusound. The key is the
                // prefix, then a random float in [0, 2] truncated to an integer, then the optional
                // suffix. A VIP value outside -1 to 3 leaves the old clip.
                if (user.IsVIP == 0 || user.IsVIP == -1)
                {
                    if (setHuaTusound == 0)
                    {
                        Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["SAYHI" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString()] as AudioClip;
                    }
                    if (setHuaTusound == 1)
                    {
                        Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["SAYHI" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString() + "labi"] as AudioClip;
                    }
                    if (setHuaTusound == 2)
                    {
                        Sound.GetComponent<AudioSource>().clip = null;
                    }
                }
                if (user.IsVIP == 1)
                {
                    if (setHuaTusound == 0)
                    {
                        Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["ENTER_VIP" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString()] as AudioClip;
                    }
                    if (setHuaTusound == 1)
                    {
                        Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["ENTER_VIP" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString() + "labi"] as AudioClip;
                    }
                    if (setHuaTusound == 2)
                    {
                        Sound.GetComponent<AudioSource>().clip = null;
                    }

                }
                if (user.IsVIP == 2)
                {
                    if (setHuaTusound == 0)
                    {
                        Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["ENTER_POWER" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString()] as AudioClip;
                    }
                    if (setHuaTusound == 1)
                    {
                        Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["ENTER_POWER" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString() + "_labi"] as AudioClip;
                    }
                    if (setHuaTusound == 2)
                    {
                        Sound.GetComponent<AudioSource>().clip = null;
                    }
                }
                if (user.IsVIP == 3)
                {
                    if (setHuaTusound == 0)
                    {
                        Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["ENTER_SUPER" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString()] as AudioClip;
                    }
                    if (setHuaTusound == 1)
                    {
                        Sound.GetComponent<AudioSource>().clip = AssetsLoader.HTRes.sound["ENTER_SUPER" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString() + "_labi"] as AudioClip;
                    }
                    if (setHuaTusound == 2)
                    {
                        Sound.GetComponent<AudioSource>().clip = null;
                    }
                }

                // A clip that is still playing is not restarted; in that case the clip is cleared
                // instead.
                if (!Sound.GetComponent<AudioSource>().isPlaying)
                {
                    Sound.GetComponent<AudioSource>().Play();
                }
                else
                    Sound.GetComponent<AudioSource>().clip = null;
                // The enter effect is played even when isOpenSound is 1; in that case its clip is
                // null.
                if (isOpenSound == 0)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["enterroom"] as AudioClip;
                }
                if (isOpenSound == 1)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                }
                Sound_Texiao.GetComponent<UIPlaySound>().Play();

                break;
        }
    }

    //-----------------------------准备 留念--------------------------------------
    public override void UserReady(object message)
    {
        MessageStruct.UserAction userAction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        // Only our own ready message changes state; ready messages for other seats are parsed and
        // then ignored.
        if (userAction.station == (short)GlobalClass.CurrentPlayer.DeskIndex)
        {
            GlobalClass.CurrentPlayer.IsReady = true;
            // bGameIngEnter is set only when we become ready outside a running game; a ready
            // message during play leaves it unchanged.
            if (gameStatus != GameStatus.Gameing)
            {
                bGameIngEnter = true;
            }
        }
    }

    public override void RoomSpeakerMsg(object message)
    {
        MessageStruct.ChatMessage chat = DataParse.AnalysisData<MessageStruct.ChatMessage>((byte[])message);
        // The fixed-size char arrays are padded with NUL characters, so they are trimmed before
        // display.
        string loginname1 = new string(chat.loginname).Trim('\0');
        string msg1 = new string(chat.msg).Trim('\0');

        string message1 = "   ";
        // Builds an HH:MM:SS stamp from the local clock at the moment the message arrives, padding
        // single digits with a zero; 9:05:07 becomes "   09:05:07".
        message1 += (DateTime.Now.Hour > 9) ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
        message1 += ":";
        message1 += (DateTime.Now.Minute > 9) ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
        message1 += ":";
        message1 += (DateTime.Now.Second > 9) ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString();
        Debug.Log("接收到游戏中的喇叭:==" + loginname1 + "======" + msg1);
        // Each broadcast adds three lines: a coloured header, the message and a separator. The
        // [FF6333]…[-] markup colours the text in the list.
        ChatArea.GetComponent<UITextList>().Add("[FF6333]" + loginname1 + "   " + message1 + "[-]");
        ChatArea.GetComponent<UITextList>().Add("[FF6333]" + msg1.Trim('\0').Trim() + "[-]");
        ChatArea.GetComponent<UITextList>().Add("------------------------");
    }

    /// <summary>
    /// Same layout as RoomSpeakerMsg, but without the colour markup, so ordinary chat looks
    /// different from broadcasts.
    /// </summary>
    public override void RoomGeneralMsg(object message)
    {
        MessageStruct.ChatMessageResult chatMessageResult = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);
        string loginname = new string(chatMessageResult.loginname).Trim('\0');
        string msg = new string(chatMessageResult.msg).Trim('\0');

        string message1 = "   ";
        message1 += (DateTime.Now.Hour > 9) ? DateTime.Now.Hour.ToString() : "0" + DateTime.Now.Hour.ToString();
        message1 += ":";
        message1 += (DateTime.Now.Minute > 9) ? DateTime.Now.Minute.ToString() : "0" + DateTime.Now.Minute.ToString();
        message1 += ":";
        message1 += (DateTime.Now.Second > 9) ? DateTime.Now.Second.ToString() : "0" + DateTime.Now.Second.ToString();
        Debug.Log("接收到游戏中的公聊:==" + loginname + "======" + msg);
        ChatArea.GetComponent<UITextList>().Add(loginname + "   " + message1);
        ChatArea.GetComponent<UITextList>().Add(msg.Trim('\0').Trim());
        ChatArea.GetComponent<UITextList>().Add("------------------------");
    }

    public override void UserLeave(object message)
    {
        Debug.Log("收到离开桌子");
        MessageStruct.UserAction userAction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        if (gameStatus != GameStatus.Init)  // 游戏中的话,就不要删除用户的数据了,等待游戏结束之后,玩家的游戏状态就不对了
        {
            bool isExist = false;
            // A leave that matches a queued enter for the same station cancels it, so a player who
            // comes and goes during a game leaves no trace. The loop breaks right after Remove,
            // because changing the list during foreach would throw on the next step.
            foreach (object userEnterMsg in UserEnterList)
            {
                //同一个玩家游戏中的进出删除掉
                if (DataParse.AnalysisData<MessageStruct.UserAction>((byte[])userEnterMsg).station == userAction.station)
                {
                    isExist = true;
                    UserEnterList.Remove(userEnterMsg);
                    break;
                }
            }
            if (!isExist)
            {
                UserLeaveList.Add(message);
            }
        }
        else
        {
            Debug.Log("退出2");
            UserLeaveHelp(message);
        }
        // Runs in every case, even when the leave is only queued and even for our own station, so
        // the opponent panel is hidden at once.
        NGUITools.SetActive(huiyuan_icon_DM, false);
        NGUITools.SetActive(Level_DM, false);
        NGUITools.SetActive(zhanji_label_DM, false);
        NGUITools.SetActive(touxiang_Dm, false);
        NGUITools.SetActive(DM_coin, false);
        NGUITools.SetActive(DM_nickname, false);

    }

    private void UserLeaveHelp(object message)
    {
        Debug.Log("玩家离开的帮助方法");
        MessageStruct.UserAction userAction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        // Each direction is handled, but only 一号位置 changes the display and plays the leave voice
        // and effect; every station still reaches UserLeaveDataClear below.
        YBHTDeskDircetion positonConvert = GetYBHTDirection(userAction.station);
        switch (positonConvert)
        {
            case YBHTDeskDircetion.当前位置://如果是退出 肯定是自己退的 不需要

                break;
            case YBHTDeskDircetion.一号位置:
                OnePlayer = null;
                DM_nickname.GetComponent<UILabel>().text = string.Empty;
                DM_coin.GetComponent<UILabel>().text = string.Empty;
                NGUITools.SetActive(huiyuan_icon_DM, false);
                NGUITools.SetActive(Level_DM, false);
                NGUITools.SetActive(zhanji_label_DM, false);
                NGUITools.SetActive(touxiang_Dm, false);

                if (setHuaTusound == 0)
                {
                    Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["SAYOUT" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString()] as AudioClip;
                }

                if (setHuaTusound == 1)
                {
                    Sound.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["SAYOUT" + ((int)UnityEngine.Random.Range(0f, 2f)).ToString() + "_labi"] as AudioClip;
                }

                if (setHuaTusound == 2)
                {
                    Sound.GetComponent<UIPlaySound>().audioClip = null;
                }
                // The leave voice goes through the UIPlaySound component on Sound, while the enter
                // greeting in AddUserInfo uses its AudioSource. setHuaTusound 2 plays a null clip.
                Sound.GetComponent<UIPlaySound>().Play();
                if (isOpenSound == 0)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = AssetsLoader.HTRes.sound["outroom"] as AudioClip;
                }
                if (isOpenSound == 1)
                {
                    Sound_Texiao.GetComponent<UIPlaySound>().audioClip = null;
                }
                Sound_Texiao.GetComponent<UIPlaySound>().Play();
                break;
        }

        UserLeaveDataClear(userAction.station, 2);//处理数据的清理,并确定下局游戏谁可以准备
    }
    /// <summary>
    /// Three outcomes. Status 2 quits with the flag set. Any other status quits normally unless
    /// BChangeDesk is set, and in that case every seated user's data is cleared and a quick-join
    /// request is sent instead of quitting.
    /// </summary>
    public override void LeaveDeskResult(object message)
    {
        Debug.Log("收到离开桌子");
        MessageStruct.UserLeftAction UserLeftActionmsg = DataParse.AnalysisData<MessageStruct.UserLeftAction>((byte[])message);
        bool m = false;
        if (UserLeftActionmsg.status == 2)
        {
            m = true;
            ProcessQuit(ref ShowExitDiag, "HuaTuRoom", m);
        }
        else if (!BChangeDesk)
        {
            ProcessQuit(ref ShowExitDiag, "HuaTuRoom", m);
        }
        else
        {
            //自己起来重新找桌子
            for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
            {
                if (GlobalClass.CurrenDeskInfo.UserList[i] == null) continue;
                UserLeaveDataClear((int)GlobalClass.CurrenDeskInfo.UserList[i].DeskIndex, 4);
            }
            // quickJoin = 1 is sent as message 300/30, so a new desk is requested right after the
            // old seats are cleared.
            MessageStruct.JoinDesk joinDesk = new MessageStruct.JoinDesk();
            joinDesk.quickJoin = 1;
            this.SendData<MessageStruct.JoinDesk>(joinDesk, 300, 30);
        }

    }
}
