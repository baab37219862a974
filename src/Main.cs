/*
 * Holds the mahjong table's scene state for one client and runs the dice throw and the
 * wall-pushing animations. The state covers hand models, per-seat tile lists and dictionaries,
 * textures, audio clips and many flags. ZhiSaiZi finds the dealer's seat, plays a throw clip on
 * that seat's hand model and starts LightEast, which one second later turns that seat's wind
 * marker red. MaPai places the right, opposite and left hands and starts their push routines 0.1 s
 * apart, in an order set by the dealer's seat. Each push routine calls QiPaiDiGui, which restarts
 * itself until its seat's counter passes 4. Only the chain for type 0 ends by sorting the local
 * hand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;

public partial class Main : GameParent
{

    #region unity设置的变量
    /// <summary>
    /// Hand models animated by ZhiSaiZi, MaPai and QiPaiDiGui. Each seat's positions are hard-coded
    /// world coordinates about 49 units out on the x or z axis: self at negative z, right at
    /// positive x, opposite at positive z and left at negative x.
    /// </summary>
    public GameObject SelfHand;
    public GameObject RightHand;
    public GameObject DmHand;
    public GameObject LeftHand;
    public GameObject LeftHandMan;
    public GameObject LeftHandWoman;
    /// <summary>
    /// Per-seat counts of the pushes QiPaiDiGui has finished. They are fields rather than locals
    /// because each recursive QiPaiDiGui call reads the running total to choose its next step. The
    /// shown code only ever increments them.
    /// </summary>
    private int QiPaiSelfNum = 0;
    private int QiPaiRightNum = 0;
    private int QiPaiLeftNum = 0;
    private int QiPaiDmNum = 0;

    //其他玩家移动手牌的列表
    private List<GameObject> RightMoveListSP = new List<GameObject>();
    private List<GameObject> DmMoveListSP = new List<GameObject>();
    private List<GameObject> LeftMoveListSP = new List<GameObject>();
    private Vector3 RightParentEndPos = Vector3.zero;
    private Vector3 DmParentEndPos = Vector3.zero;
    private Vector3 LeftParentEndPos = Vector3.zero;
    private GameObject RightMoveParent = null;
    private GameObject DmMoveParent = null;
    private GameObject LeftMoveParent = null;
    private GameObject RightJustMj = null;
    private GameObject DmJustMj = null;
    private GameObject LeftJustMj = null;
    public bool IsMoveRightShouPai = false;
    public bool IsMoveLeftShouPai = false;
    public bool IsMoveDmShouPai = false;
    private Vector3 RightInsertPos = Vector3.zero;
    private Vector3 DmInsertPos = Vector3.zero;
    private Vector3 LeftInsertPos = Vector3.zero;
    private Vector3 RightHandEndPos = Vector3.zero;//其他玩家出牌时手移动的位置
    private Vector3 DmHandEndPos = Vector3.zero;
    private Vector3 LeftHandEndPos = Vector3.zero;
    private bool MoveRightHand = false;
    private bool MoveDmHand = false;
    private bool MoveLeftHand = false;

    //出牌的随机数
    private int OutRand = -1;

    //向下出牌
    private GameObject OutMjObject = null;
    private DeskDircetion OutMjDirection = DeskDircetion.当前;
    private DeskDircetion JianGangDirection = DeskDircetion.当前;
    private Vector3 OutMjPos = Vector3.zero;
    private int MusicType = 0;
    private bool IsNeedChaPai = false;
    private Vector3 OutPaiPos = Vector3.zero;
    private string OutPaiName = string.Empty;
    private bool IsXieZaiMj_self = false;
    private bool IsXieZaiMj_right = false;
    private bool IsXieZaiMj_dm = false;
    private bool IsXieZaiMj_left = false;

    //麻将牌摩擦力
    private PhysicMaterial Frictionforce;
    #endregion

    #region 界面自摸相关
    public bool CanTing = false;
    private GameObject ZiMoObject = null;
    private DeskDircetion ZimoDirection = DeskDircetion.当前;
    #endregion

    #region 侧牌
    private DeskDircetion LanPaiDirection = DeskDircetion.当前;
    private List<GameObject> LanPaiMjList = new List<GameObject>();
    //摆放的坐标
    private List<Vector3> LanPaiMjVet3 = new List<Vector3>();
    private int LanPaiPos = 0;
    //那种类型的侧牌
    private int LanPaiType = 0;
    //是否下载手牌
    private bool IsXieZaiLanPai = false;
    //是否是胡牌需要翻转
    private bool HuType = false;
    //如何过来的翻开的麻将
    private DeskDircetion KTHuPaiDirection = DeskDircetion.当前;
    //是否是抠听，判断播放投光特效js 
    private bool JingTouTeXiao = false;
    //我的牌长度L
    private float MyLanPaiLength = 0;
    //右面牌的长度
    private float RightLanPaiLength = 0;
    //对面牌的长度
    private float DmLanPaiLength = 0;
    //左边牌的长度
    private float LeftLanPaiLength = 0;
    #endregion

    #region 玩家变量
    //发牌的父物体
    private GameObject FaPaiParent = null;
    #region 房间数据
    public UserInfo LeftPlayer;
    public UserInfo RightPlayer;
    public UserInfo DmPlayer;

    public List<MaJiang> MyListMajiang = new List<MaJiang>();//我自己的手牌
    #endregion
    #region 玩家操作   
    private bool started = false;

    /// <summary>
    /// 上一张出牌在出牌列表中的序号
    /// </summary>
    public int OutCardIndex = -1;


    List<object> UserLeaveList = new List<object>();
    List<object> UserEnterList = new List<object>();
    #endregion

    #region 玩家牌

    public Dictionary<string, GameObject> MyOutMJs = new Dictionary<string, GameObject> { };
    public Dictionary<string, GameObject> LeftPlayerOutMJs = new Dictionary<string, GameObject> { };
    public Dictionary<string, GameObject> RightPlayerOutMJs = new Dictionary<string, GameObject> { };
    public Dictionary<string, GameObject> OppositePlayerOutMJs = new Dictionary<string, GameObject> { };

    public Dictionary<string, GameObject> MyLanPaiMJs = new Dictionary<string, GameObject> { };
    public Dictionary<string, GameObject> LeftLanPaiMJs = new Dictionary<string, GameObject> { };
    public Dictionary<string, GameObject> RightLanPaiMJs = new Dictionary<string, GameObject> { };
    public Dictionary<string, GameObject> DmLanPaiMJs = new Dictionary<string, GameObject> { };
    public List<MaJiang> MyListLanPaiMJs = new List<MaJiang>();


    #region 侧牌相关

    private GameObject TuoGuangButton = null;
    private GameObject MyLanPaiParent = null;
    private GameObject LeftLanPaiParent = null;
    private GameObject RightLanPaiParent = null;
    private GameObject DmLanPaiParent = null;
    #endregion

    private bool[] KouTingHelp2 = new bool[9];
    private byte[] KouTingHelp = null;
    /// <summary>
    /// 上张出牌
    /// </summary>
    private MaJiang LastPlayerOutMj = new MaJiang(0);

    /// <summary>
    /// 上一张出的牌的名字
    /// </summary>
    public string LastPlayerOutMjName = null;
    #endregion

    #region 牌墙
    private GameObject GeWei = null;
    private GameObject ShiWei = null;
    private Texture[] jishuqi = null;
    private int Direction = 0;
    private DeskDircetion PaiQiangReduceDirection = DeskDircetion.当前;
    #endregion

    #region 花牌
    private List<GameObject> MyHuaPaiList = new List<GameObject>();
    private List<GameObject> LeftHuaPaiList = new List<GameObject>();
    private List<GameObject> RightHuaPaiList = new List<GameObject>();
    private List<GameObject> DmHuaPaiList = new List<GameObject>();
    #endregion


    #region 结算
    public Dictionary<string, GameObject> JieSuanKuang = new Dictionary<string, GameObject>();
    #endregion
    #region 出牌区牌
    public GameObject MyOutPaiParent = null;
    private GameObject RightOutPaiParent = null;
    private GameObject DmOutPaiParent = null;
    private GameObject LeftOutPaiParent = null;
    #endregion

    #endregion

    #region 界面设置参数变量
    //设置界面
    #region 玩家列表
    public Dictionary<string, GameObject> PlayerInfo = null;
    #endregion

    #endregion

    #region 游戏逻辑及信息
    #endregion

    #region 召唤时自摸
    /// <summary>
    /// 自摸过程中的摄像机和特效
    /// </summary>
    public Dictionary<string, GameObject> ZiMoTeXiaoCamera = null;
    private GameObject ZimoTeXiaoBG = null;
    #endregion
    private Dictionary<string, GameObject> PengGangList = null;
    #region TD对象
    #region 背景音乐TD
    /// <summary>
    /// 背景音乐TD
    /// </summary>
    private GameObject BGMusicObject = null;
    private Dictionary<string, AudioClip> BGClip = new Dictionary<string, AudioClip>();
    #endregion
    #region 手牌音乐TD
    private GameObject HandOutMJMusicObject = null;
    private Dictionary<string, AudioClip> HandOutMjClip = new Dictionary<string, AudioClip>();
    #endregion
    #region 动画音乐TD
    private Dictionary<string, AudioClip> AnimationMusicClip = new Dictionary<string, AudioClip>();
    private Dictionary<string, AudioClip> LongFengMusicClip = new Dictionary<string, AudioClip>();
    #endregion
    #region 提示动画的音效
    private GameObject FireObject = null;
    private GameObject ZaPaiSnd = null;
    private Dictionary<string, AudioClip> TishiMusicClip = new Dictionary<string, AudioClip>();
    #endregion
    #region 玩家文字音效TD
    private GameObject HumanSoundObject = null;
    private Dictionary<string, AudioClip> HumanSoundClip = new Dictionary<string, AudioClip>();
    #endregion
    #endregion

    #region 将名牌相关
    private Dictionary<string, Color> NickNameColor = new Dictionary<string, Color>();
    #endregion
    #region 自己摸到的牌
    public GameObject MyWillOutMj = null;
    #endregion

    #region 判断其他玩家是否听牌的标志位
    /// <summary>
    /// 右边玩家是否听牌的标志位
    /// </summary>
    private bool RightPlayerTingPai = false;
    private bool DmPlayerTingPai = false;
    private bool LeftPlayerTingPai = false;
    #endregion



    #region 相同麻将列表

    private MaJiang KtAnGang = new MaJiang(0);
    #region 听牌列表
    public List<GameObject> TheSameMjs = new List<GameObject>();

    #endregion

    #region 周围相同麻将列表
    public List<GameObject> NearMjs = new List<GameObject>();
    #endregion
    #endregion
    #region 记录玩家胡牌细节
    private List<int> fanXings = new List<int>();
    private List<int> fanShus = new List<int>();
    private List<byte> minggang = new List<byte>();
    private List<byte> angang = new List<byte>();

    private List<int> endpointList = new List<int>();
    private List<int> endwalletList = new List<int>();
    #endregion

    #region 布尔类型
    private bool IsCanHuPai = false;
    /// <summary>
    /// 补牌是否减牌墙
    /// </summary>
    private bool IsBuPaiReducePaiQiang = false;
    private bool IsCircleEnd = false;
    #endregion

    #region 摸到的庄家的麻将牌
    #endregion

    #region 动画部分
    private AnimationClip DestoryClip = null;
    #endregion

    #region 投骰子数量控制
    private List<int> FirstPlayer = new List<int>();
    private List<int> SecondPlayer = new List<int>();
    private List<int> ThirdPlayer = new List<int>();
    private List<int> ForthPlayer = new List<int>();
    #endregion

    #region 拍墙
    private bool IsPlayPaiQaingstep1=false;
    private bool IsPlayPaiQaingstep2 = false;

    private GameObject PaiDian = null;

    private Vector3 PaiDianEndPos = Vector3.zero;

    private GameObject MyPQParent = null;
    private GameObject DmPQParent = null;
    private GameObject LeftPQParent = null;
    private GameObject RightPQParent = null;

    #endregion

    #region 商牌

    public GameObject MySPParent = null;
    private GameObject DmSPParent = null;
    private GameObject LeftSPParent = null;
    private GameObject RightSPParent = null;

    private bool IsPlayShopPai = false;
    #endregion

    #region 各种牌的存储列表
    public List<GameObject> MyShouPai = new List<GameObject>();
    public List<GameObject> LeftShouPai = new List<GameObject>();
    private List<GameObject> RightShouPai = new List<GameObject>();
    private List<GameObject> DmShouPai = new List<GameObject>();

    private List<GameObject> MyPaiQiang = new List<GameObject>();
    private List<GameObject> LeftPaiQiang = new List<GameObject>();
    private List<GameObject> RightPaiQiang = new List<GameObject>();
    private List<GameObject> DmPaiQiang = new List<GameObject>();

    private Dictionary<int, List<GameObject>> DicPaiQaing = new Dictionary<int, List<GameObject>>();

    #endregion

    #region 播放多宣的视频添加控件
    public Dictionary<string, GameObject> DuoXuan = null;
    public Dictionary<string, GameObject> Tempfanxings = null;
    #endregion

    #region 发牌脚本
    private bool SpDhStep1 = false;
    private bool SpDhStep2 = false;
    private bool SpDhStep3 = false;
    private bool SpDhStep4 = false;

    private int pos = 0;
    private int PaiQiangIndex = -1;
    private GameObject Mj = null;
    private float speedPaiQaing = 0;
    private float speedShouPaiRotation = 0;
    /// <summary>
    /// All four components are zero. This is not Quaternion.identity, which has w = 1.
    /// </summary>
    private Quaternion MyRotation = new Quaternion(0, 0, 0, 0);
    private Quaternion LeftRotation = new Quaternion(0, 0, 0, 0);
    private Quaternion RightRotation = new Quaternion(0, 0, 0, 0);
    private Quaternion DmRotation = new Quaternion(0, 0, 0, 0);
    #endregion

    #region 设置界面变量
    private Dictionary<string, GameObject> UserMoney = null;
    private Dictionary<string, GameObject> NickName = null;
    #region 按钮
    public Dictionary<string, GameObject> Button_LanPai = null;
    #endregion
    #endregion
    #region 倒计时
    private GameObject TimeCount = null;
    #endregion
    #region 玩家指示灯列表
    private Dictionary<string, GameObject> PlayerLights = new Dictionary<string, GameObject>();
    #endregion

    #region 玩家出牌指针
    //是否进入出牌的站在判断
    private DeskDircetion OutPaiDirection = DeskDircetion.当前;
    #endregion

    #region 侧牌提示
    private Dictionary<string, GameObject> LanPaiTiShi = new Dictionary<string, GameObject>();
    #endregion

    #region 闪烁相关
    private int LastOutPlayerDeskIndex = -1;
    private Dictionary<int, AnimationClip> ShanShuoClips = new Dictionary<int, AnimationClip>();
    #endregion

    #region 洗牌功能
    private Dictionary<string, GameObject> XiPaiBox = null;
    private bool IsStartXiPai = false;
    private List<GameObject> AllMjInDesk = new List<GameObject>();
    private AnimationClip XiPaiClip = null;
    private Dictionary<string, GameObject> HuPaiList = null;
    #endregion

    #region 投骰子风向
    private bool IsEndTouzi = false;
    /// <summary>
    /// LightEast sets the main texture of one of these four objects to the dealer's red wind
    /// texture. 0141 goes with the local seat, 0143 with the right seat, 0145 with the opposite
    /// seat and 0147 with the left seat.
    /// </summary>
    private GameObject Btn_Feng_0141 = null;
    private GameObject Btn_Feng_0143 = null;
    private GameObject Btn_Feng_0145 = null;
    private GameObject Btn_Feng_0147 = null;
    /// <summary>
    /// LightEast looks up keys made of a wind string plus "_red". If that key is absent, the
    /// indexer throws KeyNotFoundException inside the coroutine.
    /// </summary>
    private Dictionary<string, Texture> Texture_Feng = new Dictionary<string, Texture>();
    private Dictionary<string, UnityEngine.Object> Texture_UserLogo = new Dictionary<string, UnityEngine.Object>();
    private Dictionary<string, GameObject> Prefab_Feng = new Dictionary<string, GameObject>();
    #endregion

    #region 结算界面
    //奖杯
    private Texture jiesuanjinbi_match = null;
    //牌型
    private Dictionary<string, GameObject> FanxingPrefab = new Dictionary<string, GameObject> { };
    #endregion

    #region 一拳赛特效
    private Dictionary<string, GameObject> dicYiQuanSai = new Dictionary<string, GameObject> { };
    private GameObject YiquanParticleSystem = null;
    #endregion

    #region 自摸动画
    /// <summary>
    /// 玩家自摸的门开启动画
    /// </summary>
    private AnimationClip OpenDoor = null;
    private GameObject EndCollider = null;
    private GameObject ZimoCamera02 = null;
    private GameObject ZimoCamera13 = null;
    #endregion

    #region 游戏界面变量
    #region TD对象
    #region 麻将牌材质纹理
    private Dictionary<string, Texture> Mj_Textures = new Dictionary<string, Texture>();
    private Dictionary<string, GameObject> SelfHandParent = null;
    private Dictionary<string, GameObject> RightHandParent = null;
    private Dictionary<string, GameObject> DmHandParent = null;
    private Dictionary<string, GameObject> LeftHandParent = null;
    #endregion
    #region 桌面纹理
    /// <summary>
    /// 桌面纹理
    /// </summary>
    private Dictionary<string, Texture> Desk_Textures = new Dictionary<string, Texture>();
    /// <summary>
    /// 桌边纹理
    /// </summary>
    private Dictionary<string, Texture> Desk_Bians = new Dictionary<string, Texture>();
    #endregion
    #region 大胡动画
    private Dictionary<string, Texture> DaHu_Textures = new Dictionary<string, Texture>();
    #endregion
    private AnimationClip anclip = null;
    #endregion
    #region 界面组件对象
    #region 麻将牌纹理材质选择按钮
    #endregion
    #region 桌面風格按钮
    #endregion
    #region 背景音乐选择按钮
    #endregion
    #region 玩家方位选择按钮
    #endregion
    #region 玩家文字颜色纹理材质
    private Dictionary<string, Texture> PlayColor = new Dictionary<string, Texture>();
    private Texture CurrentPlayHeadphoto = null;
    #endregion
    #endregion
    #region 麻将牌纹理和桌面的转换变量


    public Dictionary<string, Texture> Texture_MaJiang = new Dictionary<string, Texture>();
    /// <summary>
    /// 遮罩
    /// </summary>
    public Dictionary<string, Texture> ZhezhaoTexture = new Dictionary<string, Texture>();
    /// <summary>
    /// 桌体对象
    /// </summary>
    public GameObject MJ_Table = null;
    #endregion
    #endregion
    #region 自摸变亮变量
    //自摸变黑变量
    public bool Zimobright = false;
    //自摸的变量
    public int ZimoInt = -1;
    #endregion
    //胡牌的变量
    private bool DropHuPai = false;
    //碰牌杠牌的位置
    private Vector3 PengGangPos = Vector3.zero;
    #region 界面设置变量
    /// <summary>
    /// Anchored to the bottom-right corner from the screen size read when the object is created. On
    /// a 1920×1080 screen it is x 1634, y 642, with a size of 233×279.
    /// </summary>
    private Rect windowRect = new Rect(Screen.width - 286, Screen.height - 438, 233, 279);
    private Rect windowRect1;
    private Rect windowRect2;
    //相应按钮相同的切换路径来控制声音开关
    private Rect anniu;
    private Rect anniu1;
    private Rect box;
    private Rect box1;

    /// <summary>
    /// Placed 30 pixels in from the right screen edge. For example, it is 1890 on a 1920-wide
    /// screen.
    /// </summary>
    private float posA = Screen.width - 30;

    private GUISkin Myskin = null;
    private string sstr = string.Empty;
    private string substr = string.Empty;
    private string sanjiao = "sanjiao2";
    #region 麻将纹理
    private Texture Mj_Texture = null;
    private int Mj_State = 1;
    #endregion
    #region 桌面样式
    private Dictionary<string, GameObject> DeskObject = new Dictionary<string, GameObject>();
    private int Desk_State = 1;
    private int DeskBian_State = 1;
    private Texture Desk_Texture = null;
    private Texture DeskBian_Texture = null;
    #endregion
    #region 托管
    private bool IsTuoGuanIng = false;
    #endregion
    #region 听牌
    private bool IsTingPaiIng = false;
    #endregion
    #region 设置
    private bool Setup = false;
    /// <summary>
    /// Screen.width / 2 is integer division, so odd sizes round down. On 1920×1080 the rectangle is
    /// x 802, y 385, with a size of 318×282.
    /// </summary>
    private Rect SetupRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 318, 282);

    private bool ShowSoundslider = false;
    private float AllSoundvolume = 0.7f;
    #endregion
    #region 退出
    private bool ShowExitDiag = false;
    #endregion
    #endregion

    #region 托管
    private UnityEngine.Object _TuoGuanPrefab = null;
    private GameObject TuoGuanGO = null;
    #endregion
    #region 杠牌次数的变量
    #endregion
    #region 摄像机角度和位置
    private Dictionary<string, Vector3> CameraPos = new Dictionary<string, Vector3> { };
    private Dictionary<string, Quaternion> CameraRotate = new Dictionary<string, Quaternion> { };
    #endregion
    #region 换牌
    #endregion
    //胡牌的麻将
    private List<GameObject> HuPaiTipOjbect = new List<GameObject>();
    private GameObject MainCam = null;
    //提示牌
    private List<MaJiang> HuListTip = new List<MaJiang>();
    /// <summary>
    /// 添加四个玩家昵称和头像的对象
    /// </summary>
    private Dictionary<string, GameObject> PlayerInfoObject = null;
    /// <summary>
    /// 第一次游戏开始
    /// </summary>
    private bool IsFirstMatch = true;

    private int WinDeskindex = -1;

    private Mesh RightMesh = null;
    private Mesh LeftMesh = null;
    private Mesh RightMesh_Woman = null;
    private Mesh LeftMesh_Woman = null;

    #region 前兩期

    private CameraEffect cameraEffect;
    public Material RenderMaterial02 = null;

    public Material RenderMaterial13 = null;
    #endregion

    #region 一拳赛
    private GameObject YiquanInfoObject = null;
    public GameObject ZheZhao = null;
    #endregion

    #region 声音
    public GameObject DaHu = null;
    #endregion
    public GameObject FaPaiZheZhao = null;

    public Dictionary<string, AudioClip> CardAudio = new Dictionary<string, AudioClip>();

    public UnityEngine.Object Timeline1 = null;

    public GameObject TimeSound = null;

    public Dictionary<string, AudioClip> Timer = new Dictionary<string, AudioClip>();

    #region 喇叭


    private string requestother = string.Empty;
    private GameObject hupai = null;
    #endregion

    public string MouserEnterObjName = string.Empty;

    private GameObject Shaizigai = null;

    private System.Random Rand = new System.Random();

    private bool flag = false;
    private bool flg = false;
    private bool flag1 = false;
    #region 语音聊天相关
    private HuMenSoundEnum[] YuYinShound;
    #endregion

    List<GameObject> PropObjList = new List<GameObject>();


    #region 横版显示方向
    //显示房间号，圈数，和剩余牌数
    private GameObject TopRoomInfo;
    //公告
    AnnouncementView YBMJ_announcementView = null;
    #endregion
    #region  聊天

    //我方聊天对象
    private List<GameObject> WomanFigures = new List<GameObject>();

    private GameObject[] ChatQiPao = new GameObject[4];
    public UnityEngine.Object ChatPrefab = null;

    #endregion

    public MaJiang JustOutMaJiang = new MaJiang(0);

    #region 听牌高光光效
    List<GameObject> YeSeObject = new List<GameObject>();
    #endregion

    #region 播放特效

    #region 放炮切面
    public GameObject dianpao01;

    public GameObject dianpao02;

    public GameObject dianpao03;
    private GameObject dianpao04;
    private GameObject dianpao05;
    #endregion

    #region 进出自摸
    public GameObject Zimo01;
    #endregion

    #region 杠牌动画UI
    public GameObject gangpaiani;
    #endregion

    #region 胡牌动画文字UI
    public GameObject HuPaihint;
    #endregion

    #region 碰牌动画
    public GameObject Peng;
    #endregion
    #endregion
    private int AllFanShu = 1;

    #region 听牌相关

    public bool CanPiaoTing;
    private bool leftPlayerPiaoTing = false;
    private bool DmPlayerPiaoTing = false;
    private bool rightPlayerPiaoTing = false;
    #endregion

    #region 新特效
    private GameObject Firewall = null;

    private int hongdian = 0;
    private bool[] haidigang = new bool[]{
        false,false,false,false
    };
    #endregion

    #region 新桌子
    private GameObject NewTable;
    #endregion

    #region 特效头像
    private GameObject vip = null;
    private GameObject vipDM = null;
    private GameObject vipleft = null;
    private GameObject vipright = null;

    #endregion

    #region 房间数据
    private GameObject RoomText;
    #endregion

    #region 计时器
    private MyTimer TingPaiTimer;
    #endregion
    public Main()
    {
    }

    /// <summary>
    /// Plays the dice-throw clip on the dealer's hand model and starts the wind-marker highlight.
    /// Only the hand at the dealer's seat moves. The other three stay where they are.
    /// </summary>
    private void ZhiSaiZi(int zhuangjiaIndex)
    {
        AnimationState anstate = null;
        // Every branch below depends on the seat that getPlayerDirection returns for the dealer
        // index.
        DeskDircetion RandomDir = getPlayerDirection(zhuangjiaIndex);
        switch (RandomDir)
        {
            case DeskDircetion.当前:
                // The Sex flag picks the clip and its start point. When it is true, the hand plays
                // "button02" from a lower point (height 12.78, 48.73 out). Otherwise it plays
                // "button01" from height 14, 49 out. Each branch reads the AnimationState for the
                // clip it has just played, so the speed change below applies to the running clip.
                if (GlobalClass.CurrentPlayer.Sex)
                {
                    SelfHand.transform.position = new Vector3(0, 12.78f, -48.73f);
                    SelfHand.animation.Play("button02");
                    anstate = SelfHand.animation["button02"];
                }
                else
                {
                    SelfHand.transform.position = new Vector3(1, 14, -49);
                    SelfHand.animation.Play("button01");
                    anstate = SelfHand.animation["button01"];
                }
                break;
            case DeskDircetion.右边:
                if (RightPlayer.Sex)
                {
                    RightHand.transform.position = new Vector3(48.73f, 12.78f, 0);
                    RightHand.animation.Play("button02");
                    anstate = RightHand.animation["button02"];
                }
                else
                {
                    RightHand.transform.position = new Vector3(49, 14, 0);
                    RightHand.animation.Play("button01");
                    anstate = RightHand.animation["button01"];
                }
                break;
            case DeskDircetion.对面:
                if (DmPlayer.Sex)
                {
                    DmHand.transform.position = new Vector3(0, 12.78f, 48.73f);
                    DmHand.animation.Play("button02");
                    anstate = DmHand.animation["button02"];
                }
                else
                {
                    DmHand.transform.position = new Vector3(-1, 14, 49);
                    DmHand.animation.Play("button01");
                    anstate = DmHand.animation["button01"];
                }
                break;
            case DeskDircetion.左边:

                if (LeftPlayer.Sex)
                {
                    LeftHand.transform.position = new Vector3(-48.73f, 12.78f, 0);
                    LeftHand.animation.Play("button02");
                    anstate = LeftHand.animation["button02"];
                }
                else
                {
                    LeftHand.transform.position = new Vector3(-49, 14, -1);
                    LeftHand.animation.Play("button01");
                    anstate = LeftHand.animation["button01"];
                }
                break;
        }
        // anstate stays null only when the seat matches none of the four cases. The speed change
        // is then skipped instead of throwing, and LightEast still starts.
        if (anstate != null)
        {
            // Speed 1.6 shortens the clip by the same factor. For example, a 2-second clip
            // finishes in 1.25 s.
            anstate.speed = 1.6f;
        }
        // LightEast runs in parallel with the throw, so the marker changes one second after the
        // clip starts. The clip may still be playing at that point.
        StartCoroutine(LightEast(RandomDir));
    }
    /// <summary>
    /// Waits one second and then swaps the dealer seat's wind marker to its red texture. The
    /// texture key is the same for every seat; only the target object differs. A seat outside the
    /// four cases changes nothing.
    /// </summary>
    private IEnumerator LightEast(DeskDircetion dir)
    {
        yield return new WaitForSeconds(1f);
        switch (dir)
        {
            case DeskDircetion.当前:
                // The key is ZhuangjiaUser.Eswn followed by "_red". It is read after the wait, so
                // it uses the dealer data current at that moment, not at the time of the call.
                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.右边:
                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.对面:
                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
            case DeskDircetion.左边:
                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn + "_red"];
                break;
        }
    }

    /// <summary>
    /// Sets up the other three seats' wall-pushing animations. The local seat's routine,
    /// SelftQiPai, is not started here.
    /// </summary>
    private void MaPai()
    {
        // These are the starting points of the first push. Each sits 3.9 units along its seat's
        // edge from the centre line and 49.95 out. From here QiPaiDiGui shifts each hand 7.6 per
        // push.
        RightHand.transform.position = new Vector3(49.95f, 12.81f, -3.9f);
        DmHand.transform.position = new Vector3(3.9f, 12.81f, 49.95f);
        LeftHand.transform.position = new Vector3(-49.95f, 12.81f, 3.9f);

        // The dealer's seat chooses which hand starts at once and which follow after 0.1 s and 0.2
        // s. If the dealer is opposite, the order is opposite, left, right. If the dealer is on
        // the left, it is left, right, opposite.
        switch (getPlayerDirection(ZhuangJiaIndex))
        {
            // The local-seat and right-seat cases use the same order: right, opposite, left.
            case DeskDircetion.当前:
                StartCoroutine(RightQiPai(0));
                StartCoroutine(DmQiPai(.1f));
                StartCoroutine(LeftQiPai(.2f));
                break;
            case DeskDircetion.右边:
                StartCoroutine(RightQiPai(0));
                StartCoroutine(DmQiPai(.1f));
                StartCoroutine(LeftQiPai(.2f));
                break;
            case DeskDircetion.对面:
                StartCoroutine(DmQiPai(0));
                StartCoroutine(LeftQiPai(.1f));
                StartCoroutine(RightQiPai(.2f));
                break;
            case DeskDircetion.左边:
                StartCoroutine(LeftQiPai(0));
                StartCoroutine(RightQiPai(.1f));
                StartCoroutine(DmQiPai(.2f));
                break;
        }
    }

    /// <summary>
    /// Starts the local seat's push chain after the given delay. The x, y and z passed to
    /// QiPaiDiGui are not a starting point: they are where the hand jumps for its final step-4
    /// push. The same holds for the three routines below.
    /// </summary>
    private IEnumerator SelftQiPai(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StartCoroutine(QiPaiDiGui(SelfHand, QiPaiSelfNum, 7.95f, 12.81f, -50f, 0));
    }
    /// <summary>
    /// Right seat's chain. Its step-4 point is (50, 12.81, 9.15) and the current QiPaiRightNum is
    /// its first step.
    /// </summary>
    private IEnumerator RightQiPai(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StartCoroutine(QiPaiDiGui(RightHand, QiPaiRightNum, 50f, 12.81f, 9.15f, 1));
    }
    /// <summary>
    /// Opposite seat's chain. Its step-4 point is (-9.15, 12.81, 50).
    /// </summary>
    private IEnumerator DmQiPai(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StartCoroutine(QiPaiDiGui(DmHand, QiPaiDmNum, -9.15f, 12.81f, 50f, 2));
    }
    /// <summary>
    /// Left seat's chain. Its step-4 point is (-50, 12.81, -9.15).
    /// </summary>
    private IEnumerator LeftQiPai(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StartCoroutine(QiPaiDiGui(LeftHand, QiPaiLeftNum, -50f, 12.81f, -9.15f, 3));
    }

    /// <summary>
    /// Plays one push for a seat, waits a second, moves the hand along its edge and restarts itself
    /// until the seat's counter passes 4. type selects the seat (0 self, 1 right, 2 opposite, 3
    /// left) and the clip suffix type+1, giving names "PushMJ01" to "PushMJ04". Each call starts a
    /// new coroutine instead of looping. As a result, the caller's StartCoroutine returns after the
    /// first push, not at the end of the chain.
    /// </summary>
    private IEnumerator QiPaiDiGui(GameObject hand, int step, float x, float y, float z, int type)
    {
        // Step 4 teleports the hand to the fixed point passed in and plays the "pushmjone" clip.
        // Every other step plays "PushMJ" wherever the previous step left the hand.
        if (step == 4)
        {
            hand.transform.position = new Vector3(x, y, z);
            hand.animation.Play("pushmjone0" + (type + 1));
        }
        else
        {
            hand.animation.Play("PushMJ0" + (type + 1));
        }

        AnimationState anstate;
        if (step == 4)
        {
            anstate = hand.animation["pushmjone0" + (type + 1)];
        }
        else
        {
            anstate = hand.animation["PushMJ0" + (type + 1)];
        }
        // The clip plays at 2.2× speed, but the wait below is a fixed second. Pacing is therefore
        // one push per second whatever the clip's length.
        anstate.speed = 2.2f;
        yield return new WaitForSeconds(1);
        // Each seat's hand moves 7.6 along its own edge: self toward +x, right toward +z, opposite
        // toward −x and left toward −z. The other horizontal coordinate is reset to the edge at
        // ±49.95. The right seat's height is 12.81434, not 12.81.
        switch (type)
        {
            case 0:
                QiPaiSelfNum++;
                // step is reloaded from the shared counter instead of being incremented locally,
                // so the field alone decides where the chain is. The same applies in each case.
                step = QiPaiSelfNum;
                hand.transform.position = new Vector3(hand.transform.position.x + 7.6f, 12.81f, -49.95f);
                break;
            case 1:
                QiPaiRightNum++;
                step = QiPaiRightNum;
                hand.transform.position = new Vector3(49.95f, 12.81434f, hand.transform.position.z + 7.6f);
                break;
            case 2:
                QiPaiDmNum++;
                step = QiPaiDmNum;
                hand.transform.position = new Vector3(hand.transform.position.x - 7.6f, 12.81f, 49.95f);
                break;
            case 3:
                QiPaiLeftNum++;
                step = QiPaiLeftNum;
                hand.transform.position = new Vector3(-49.95f, 12.81f, hand.transform.position.z - 7.6f);
                break;
        }
        // Trace from a counter of 0 for the right seat, starting at z −3.9. Pushes at steps 0 to 3
        // run at z −3.9, 3.7, 11.3 and 18.9. Step 4 jumps to z 9.15 and plays the single-tile
        // clip, leaving z at 16.75. The counter is then 5 and the chain stops: five pushes in
        // about five seconds. A counter already above 4 at the start plays one "PushMJ" push and
        // then stops.
        if (step <= 4)
        {
            StartCoroutine(QiPaiDiGui(hand, step, x, y, z, type));
        }
        else
        {
            // Only the local seat's chain goes on to sort the hand. The other three simply end.
            if (type == 0)
            {
                StartCoroutine(MyShouPaiPaiXu());
            }
        }
    }

    /// <summary>
    /// Waits 0.2 s after the local seat's last push and then calls ShouPaiPaiXu(false) to sort the
    /// local hand.
    /// </summary>
    private IEnumerator MyShouPaiPaiXu()
    {
        yield return new WaitForSeconds(.2f);
        ShouPaiPaiXu(false);
    }

}
