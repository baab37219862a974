/*
 * Drives a four-seat mahjong table scene: the seats are self, right, opposite (Dm) and left, and
 * most fields come as one copy per seat for hand tiles, wall tiles, discards, flower tiles and
 * their parent objects. Awake checks the server link, may request game data, then marks the scene
 * started and runs Init. Update runs every frame and calls the wall, hand and hand-model animation
 * steps whose flag fields are set. The server callbacks parse each byte[] payload with
 * DataParse.AnalysisData and turn it into seat state, chat bubbles, prop placement or a desk
 * change. Join and leave messages that arrive at certain game states are held as raw payloads in
 * two queues instead of being applied at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;




public partial class Dzmj_Main : GameParent
{
	private float MyLanPaiLength;
	private float RightLanPaiLength;
	private float DmLanPaiLength;
	private float LeftLanPaiLength;
	private GameObject FaPaiParent;
	/// <summary>
	/// Moving hand-tile objects for the three other seats; the self seat has no matching list.
	/// </summary>
	private List<GameObject> RightMoveListSP = new List<GameObject>();
	private List<GameObject> DmMoveListSP = new List<GameObject>();
	private List<GameObject> LeftMoveListSP = new List<GameObject>();
	public GameObject SelfHand;
	public GameObject RightHand;
	public GameObject DmHand;
	public GameObject LeftHand;
	public GameObject LeftHandMan;
	public GameObject LeftHandWoman;
	private int QiPaiSelfNum;
	private int QiPaiRightNum;
	private int QiPaiLeftNum;
	private int QiPaiDmNum;
	
	
	private GameObject RightMoveParent;
	private GameObject DmMoveParent;
	private GameObject LeftMoveParent;

	private GameObject RightJustMj;
	private GameObject DmJustMj;
	private GameObject LeftJustMj;
	
	private Vector3 RightParentEndPos = Vector3.zero;
	private Vector3 DmParentEndPos   = Vector3.zero;
	private Vector3 LeftParentEndPos = Vector3.zero;
	
	private Vector3 RightInsertPos = Vector3.zero;
	private Vector3 DmInsertPos = Vector3.zero;
	private Vector3 LeftInsertPos = Vector3.zero;
	
	private Vector3 RightHandEndPos = Vector3.zero;
	private Vector3 DmHandEndPos = Vector3.zero;
	private Vector3 LeftHandEndPos = Vector3.zero;
	
	/// <summary>
	/// Update reads these three public flags every frame and calls the matching Move*ShouPai step
	/// while each one is true.
	/// </summary>
	public bool IsMoveRightShouPai = false;
	public bool IsMoveLeftShouPai  = false;
	public bool IsMoveDmShouPai     = false;
	private bool MoveRightHand  = false;
	private bool MoveDmHand      = false;
	private bool MoveLeftHand   = false;
	
	private DeskDircetion OutMjDirection;
	private DeskDircetion JianGangDirection;
	private DeskDircetion BuHuaDirection;
	private Vector3 OutMjPos;
	private int MusicType = 0;
	
	
	private bool IsNeedChaPai = false;
	private int OutRand = -1;
	private bool IsXieZaiMj_self      = false;
	private bool IsXieZaiMj_right     = false;
	private bool IsXieZaiMj_dm         = false;
	private bool IsXieZaiMj_left      = false;
	
	public int OutCardIndex = -1;
	private PhysicMaterial Frictionforce = null;
	private GameObject ZiMoObject;
	
	
	private DeskDircetion ZimoDirection;
	
	private DeskDircetion LanPaiDirection;
	private List<GameObject> LanPaiMjList = new List<GameObject>();
	private List<Vector3> LanPaiMjVet3 = new List<Vector3>();
	
	private int LanPaiPos;
	private int LanPaiType = 0;
	private bool IsXieZaiLanPai = false;
	

	/// <summary>
	/// Both start as a MaJiang built from the value 0, so they are never null before the first tile
	/// arrives.
	/// </summary>
	private MaJiang LastPlayerOutMj = new MaJiang(0);
	private MaJiang MustOutPai      = new MaJiang(0);
	
	private List<int> fanXings      = new List<int>();
	private List<int> fanShus       = new List<int>();
	
	private bool HuType = false;
	
	private List<byte> minggang     = new List<byte>();  
	private List<byte> angang       = new List<byte>();

	private DeskDircetion KTHuPaiDirection;
	
	public	bool CanTing;
	
	private List<int> endpointList = new List<int>();
	private List<int> endwalletList = new List<int>();
	
	/// <summary>
	/// Other seats' player records; UpdateSingleInfo and RoomGeneralMsg null-check each one before
	/// use, so an empty seat may hold null.
	/// </summary>
	public UserInfo LeftPlayer;
	public UserInfo RightPlayer;
	public UserInfo DmPlayer;
	public List<MaJiang> MyListMajiang = new List<MaJiang>();
	private Vector3 PaiQiangMaJiangScale;	
	
	
	
	/// <summary>
	/// Set to true in Awake only after the connection check passes; if Awake returns early it stays
	/// false and Init is not run.
	/// </summary>
	private bool started;
	
	
	
	/// <summary>
	/// Raw join and leave payloads held back instead of applied. UserJoin adds to UserEnterList
	/// while gameStatus is Ending, and UserLeave adds to UserLeaveList unless it can cancel a
	/// queued join from the same station.
	/// </summary>
	private List<object> UserLeaveList = new List<object>();
	private List<object> UserEnterList = new List<object>();
	
	private bool IsShowZhuaPaiAtOnce = true;
	
	private int PaiQiangIndex = -1;
	
	private GameObject TuoGuangButton;
	
	private int LastOutPlayerDeskIndex = -1;
	
	public Dictionary<string, GameObject> MyOutMJs                = new Dictionary<string, GameObject>();						//已经打出来的麻将
	public Dictionary<string, GameObject> LeftPlayerOutMJs        = new Dictionary<string, GameObject>();						//左边用户已经打出去的麻将
	public Dictionary<string, GameObject> RightPlayerOutMJs       = new Dictionary<string, GameObject>();						//右边用户已经打出去的麻将
	public Dictionary<string, GameObject> OppositePlayerOutMJs    = new Dictionary<string, GameObject>();						//对面用户已经打出去的麻将
	public Dictionary<string, GameObject> MyLanPaiMJs             = new Dictionary<string, GameObject>();						//已经打出来的麻将
	public Dictionary<string, GameObject> LeftLanPaiMJs           = new Dictionary<string, GameObject>();						//左边用户已经打出去的麻将					
	public Dictionary<string, GameObject> RightLanPaiMJs          = new Dictionary<string, GameObject>();						//右边用户已经打出去的麻将
	public Dictionary<string, GameObject> DmLanPaiMJs             = new Dictionary<string, GameObject>();						//对面用户已经打出去的麻将
	
	private List<MaJiang> MyListLanPaiMJs                                            = new List<MaJiang>();						//我打出去的蓝牌的麻将
	public bool CanOutCard                                                     = false;													//当前漏牌权
	private GameObject MyLanPaiParent;
	private GameObject LeftLanPaiParent;
	private GameObject RightLanPaiParent;
	private GameObject DmLanPaiParent;
	
	/// <summary>
	/// Thirty-two flags, all starting false.
	/// </summary>
	private bool[] KouTingHelp2 = { false, false, false, false, false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false};
	
	/// <summary>
	/// Thirty-four byte codes in ascending order, in four groups.
	/// </summary>
	private byte[] KouTingHelp = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x21, 0x22, 0x23, 0x24, 0x25,
		0x26, 0x27, 0x28, 0x29, 0x31, 0x32, 0x33, 0x41, 0x43, 0x45, 0x47 };
	
	public string LastPlayerOutMjName;
	
	private int PaiQiangNum = 0;
	private GameObject GeWei;
	private GameObject ShiWei;
	
	private Texture[] jishuqi;
	
	private int Direction = -1;

	private DeskDircetion PaiQiangReduceDirection;
	private List<GameObject> MyHuaPaiList = new List<GameObject>();
	private List<GameObject> LeftHuaPaiList = new List<GameObject>();
	private List<GameObject> RightHuaPaiList = new List<GameObject>();
	private List<GameObject> DmHuaPaiList = new List<GameObject>();
	public Dictionary<string, GameObject> JieSuanKuang = new Dictionary<string, GameObject>();
	public GameObject MyOutPaiParent;
	private GameObject RightOutPaiParent;
	private GameObject DmOutPaiParent;
	private GameObject LeftOutPaiParent;
	
	
	public Dictionary<string, GameObject> PlayerInfo = new Dictionary<string, GameObject>();
	public Dictionary<string, GameObject> ZiMoTeXiaoCamera = new Dictionary<string, GameObject>();
	private GameObject ZimoTeXiaoBG;
	
	private int EastDeskIndex;
	private GameObject LianNum;
	
	private Dictionary<string, GameObject> PengGangList = new Dictionary<string, GameObject>();
	private GameObject BGMusicObject;
	private Dictionary<string, AudioClip> BGClip = new Dictionary<string, AudioClip>();
	private GameObject HandOutMJMusicObject;
	private Dictionary<string, AudioClip> HandOutMjClip = new Dictionary<string, AudioClip>();
	private GameObject AnimationMusicObject;
	private Dictionary<string, AudioClip> AnimationMusicClip = new Dictionary<string, AudioClip>();
	private Dictionary<string, AudioClip> LongFengMusicClip = new Dictionary<string, AudioClip>();
	private GameObject TishiMusicObject;
	private Dictionary<string, AudioClip> TishiMusicClip = new Dictionary<string, AudioClip>();
	private GameObject HumanSoundObject;
	private Dictionary<string, AudioClip> HumanSoundClip = new Dictionary<string, AudioClip>();
	
	
	private Dictionary<string, Color> NickNameColor = new Dictionary<string, Color>();
	public GameObject MyWillOutMj;
	
	private bool RightPlayerTingPai;
	private bool DmPlayerTingPai;
	private bool LeftPlayerTingPai;
	private MaJiang KtAnGang;
	public List<GameObject> TheSameMjs = new List<GameObject>();																	
	public List<GameObject> NearMjs = new List<GameObject>();		
	
	private bool IsBuPaiReducePaiQiang = false;
	private bool IsCircleEnd           = false;
	
	private UserInfo ZhuangjiaUser;
	
	private AnimationClip DestoryClip;
	
	private List<int> FirstPlayer = new List<int>();
	private List<int> SecondPlayer = new List<int>();
	private List<int> ThirdPlayer = new List<int>();
	private List<int> ForthPlayer = new List<int>();
	
	private bool IsPlayPaiQaingstep1;
	private bool IsPlayPaiQaingstep2;
	private GameObject PaiDian;
	private Vector3 PaiDianEndPos;
	
	
	private GameObject MyPQParent;
	private GameObject DmPQParent;
	private GameObject LeftPQParent;
	private GameObject RightPQParent;
	
	private GameObject MyBuHuaParent;
	private GameObject DmBuHuaParent;
	private GameObject LeftBuHuaParent;
	private GameObject RightBuHuaParent;
	
	public GameObject MySPParent;
	private GameObject DmSPParent;
	private GameObject LeftSPParent;
	private GameObject RightSPParent;
	
	private bool IsPlayShopPai;
	
	public List<GameObject> MyShouPai = new List<GameObject>();
	public List<GameObject> LeftShouPai = new List<GameObject>();
	private List<GameObject> RightShouPai = new List<GameObject>();
	private List<GameObject> DmShouPai = new List<GameObject>();
	
	private List<GameObject> MyPaiQiang = new List<GameObject>();
	private List<GameObject> LeftPaiQiang = new List<GameObject>();
	private List<GameObject> RightPaiQiang = new List<GameObject>();
	private List<GameObject> DmPaiQiang = new List<GameObject>();
	
	private Dictionary<int, List<GameObject>> DicPaiQaing = new Dictionary<int, List<GameObject>>();
	public Dictionary<string, GameObject> DuoXuan = new Dictionary<string, GameObject>();
	public Dictionary<string, GameObject> Tempfanxings = new Dictionary<string, GameObject>();
	private int ShaiZiNum = 0;
	
	private bool SpDhStep1;
	private bool SpDhStep2;
	private bool SpDhStep3;
	private bool SpDhStep4;
	
	private int pos = 0;
	private GameObject Mj;
	
	private float speedPaiQaing = 180;
	private float speedShouPaiRotation = 180;
	
	/// <summary>
	/// All four seat rotations share the same -120 degree X tilt and differ only in Z by quarter
	/// turns: self 0, left 90, opposite 180, right -90.
	/// </summary>
	private Quaternion MyRotation                      = Quaternion.Euler(-120, 0, 0);
	private Quaternion LeftRotation                    = Quaternion.Euler(-120, 0, 90f);
	private Quaternion RightRotation                   = Quaternion.Euler(-120, 0, -90f);
	private Quaternion DmRotation                      = Quaternion.Euler(-120, 0, 180f);
	
	private int ZhuangJiaIndex = -1;
	
	
	
	private Dictionary<string, GameObject> UserMoney = new Dictionary<string, GameObject>();
	
	
	private Dictionary<string, GameObject> NickName = new Dictionary<string, GameObject>();
	
	
	public Dictionary<string, GameObject> Button_LanPai = new Dictionary<string, GameObject>();
	
	
	
	private GameObject TimeCount;
	
	private Dictionary<string, GameObject> PlayerLights = new Dictionary<string, GameObject>();
	private DeskDircetion OutPaiDirection;

	private Dictionary<string, GameObject> LanPaiTiShi = new Dictionary<string, GameObject>();		
	
	
	private Dictionary<int, AnimationClip> ShanShuoClips = new Dictionary<int, AnimationClip>();
	
	
	private Dictionary<string, GameObject> XiPaiBox = new Dictionary<string, GameObject>();
	
	private bool IsStartXiPai;
	private List<GameObject> AllMjInDesk = new List<GameObject>();
	private AnimationClip XiPaiClip;					
	
	
	private Dictionary<string, GameObject> HuPaiList = new Dictionary<string, GameObject>();
	
	private bool IsEndTouzi;
	
	
	
	
	
	
	
	private GameObject Btn_Feng_0141;
	private GameObject Btn_Feng_0143;
	private GameObject Btn_Feng_0145;
	private GameObject Btn_Feng_0147;
	
	private Dictionary<string, Texture> Texture_Feng = new Dictionary<string, Texture>();
	private Dictionary<string, UnityEngine.Object> Texture_UserLogo = new Dictionary<string, UnityEngine.Object>();
	
	private GameObject yqs_dangqianwanjia;
	private GameObject yqs_jushunum;
	
	
	private Dictionary<string, GameObject> Prefab_Feng = new Dictionary<string, GameObject>();
	
	
	private Texture jiesuanjinbi_match;

	
	private Dictionary<string, GameObject> FanxingPrefab = new Dictionary<string, GameObject>();
	
	private Dictionary<string, GameObject> dicYiQuanSai = new Dictionary<string, GameObject>();
	private GameObject YiquanParticleSystem;
	
	private AnimationClip OpenDoor;
	
	private GameObject EndCollider;
	
	
	private GameObject ZimoCamera02;
	private GameObject ZimoCamera13;
	
	private Dictionary<string, Texture> Mj_Textures	= new Dictionary<string, Texture>();
	
	
	private Dictionary<string, GameObject> SelfHandParent = new Dictionary<string, GameObject>();
	private Dictionary<string, GameObject> RightHandParent = new Dictionary<string, GameObject>();
	private Dictionary<string, GameObject> DmHandParent = new Dictionary<string, GameObject>();
	private Dictionary<string, GameObject> LeftHandParent = new Dictionary<string, GameObject>();
	
	private Dictionary<string, Texture> Desk_Textures	= new Dictionary<string, Texture>();
	private Dictionary<string, Texture> DaHu_Textures	= new Dictionary<string, Texture>();
	
	private AnimationClip anclip;
	private Dictionary<string, Texture> PlayColor	= new Dictionary<string, Texture>();

	private Texture CurrentPlayHeadphoto;
	public Dictionary<string, Texture> Texture_MaJiang = new Dictionary<string, Texture>();
	public Dictionary<string, Texture> ZhezhaoTexture = new Dictionary<string, Texture>();
	public GameObject MJ_Table;
	public bool Zimobright = false;
	private bool DropHuPai = false;
	private bool IsCanHuPai = false;
	private Vector3 PengGangPos;
	
	private GUISkin Myskin;
	private Texture Mj_Texture;
	private Dictionary<string, GameObject> DeskObject = new Dictionary<string, GameObject>();
	private Texture Desk_Texture;
	
	private int Mj_State = 1;
	private int Desk_State = 1;
	
	private bool IsTuoGuanIng = false;
	private bool IsTingPaiIng = false;
	
	
	private bool Setup = false;
	private bool ShowSoundslider = false;
	private bool ShowExitDiag = false;
	/// <summary>
	/// Computed once when the object is created, from the screen size at that moment; at 1024x768
	/// the 318x282 box sits at x 354, y 229, close to centred.
	/// </summary>
	private Rect SetupRect = new Rect(Screen.width/2-158,Screen.height/2-155,318,282);
	/// <summary>
	/// Overall sound level on a 0 to 1 scale, starting at 0.7.
	/// </summary>
	private float AllSoundvolume = 0.7f;
	private bool IsFirstMatch = true;
	private UnityEngine.Object _TuoGuanPrefab;
	private GameObject TuoGuanGO;
	
	private int GangNum;
	
	
	private Dictionary<string, Vector3> CameraPos = new Dictionary<string, Vector3>();
	private Dictionary<string, Quaternion> CameraRotate = new Dictionary<string, Quaternion>();
	private List<GameObject> HuPaiTipOjbect = new List<GameObject>();
	private GameObject MainCam;
	private List<MaJiang> HuListTip = new List<MaJiang>();
	private Dictionary<string, GameObject> PlayerInfoObject;
	private Mesh RightMesh;
	private Mesh LeftMesh;
	private Mesh RightMesh_Woman;
	private Mesh LeftMesh_Woman;
	private CameraEffect cameraEffect;
	public Material RenderMaterial02,RenderMaterial13;
	private GameObject YiquanInfoObject;
	public GameObject ZheZhao;
	public GameObject DaHu;
	
	
	public GameObject FaPaiZheZhao;
	
	public Dictionary<string, AudioClip> CardAudio = new Dictionary<string, AudioClip>();
	
	public UnityEngine.Object Timeline1;
	public GameObject TimeSound;
	public Dictionary<string,AudioClip> Timer = new Dictionary<string,AudioClip>();
	
	private Dictionary<string, Texture> FanXingTexture = new Dictionary<string, Texture>();
	private Dictionary<string, Texture> FanShuTexture  = new Dictionary<string, Texture>();
	
	private System.Random Rand;
	private HuMenSoundEnum[] YuYinShound;
	private List<GameObject> PropObjList = new List<GameObject>();
	private GameObject TopRoomInfo;
	
	private AnnouncementView DZMJ_announcementView;
	
	private List<GameObject> WomanFigures = new List<GameObject> ();
	
	public UnityEngine.Object ChatPrefab;
	public MaJiang JustOutMaJiang;
	public GameObject dianpao01,dianpao02,dianpao03,Zimo01,gangpaiani,HuPaihint,Peng;
	private int WinDeskindex = -1;
	private GameObject hupai;
	private GameObject Shaizigai;
	bool flag;
	#region 重连

	bool flg,flag1;
	private Rect windowRect1 =new Rect(0,0,0,0);
	private Rect windowRect2 =new Rect(0,0,0,0);               //拉伸框
	Rect anniu =new Rect(0,0,0,0);                          //拉伸框内按钮
	Rect anniu1 =new Rect(0,0,0,0);
	private Rect box =new Rect(0,0,0,0);                     //弹出的框
	private Rect box1 =new Rect(0,0,0,0);

	#endregion

	#region 增加玩家头像
	/// <summary>
	/// Update compares this name with player_1, player_2 and player_3 to pick whose right-click
	/// menu to open; the empty default matches none of them.
	/// </summary>
	public string MouserEnterObjName = string.Empty;
	#endregion
	
	#region 聊天界面所需的变量
	/// <summary>
	/// One chat bubble per seat, indexed as RoomGeneralMsg uses them: 0 self, 1 right, 2 opposite,
	/// 3 left.
	/// </summary>
	private GameObject[] ChatQiPao = new GameObject[4];
	/// <summary>
	/// Anchored to the bottom-right corner from the screen size at creation; at 1024x768 the
	/// 233x279 window starts at x 738, y 330.
	/// </summary>
	private Rect windowRect = new Rect(Screen.width-286,Screen.height-438,233,279);
	/// <summary>
	/// Centred 428x175 box for confirming a leave; at 1024x768 it starts at x 298, y 297.
	/// </summary>
	private Rect LeaveRect = new Rect(Screen.width/2-214,Screen.height/2-87,428,175);   //退出确认框
	float posA = Screen.width-30; 
	private string sstr = string.Empty;
	private string substr = string.Empty;
	private string sanjiao = "sanjiao2";
	#endregion
	
	/// <summary>
	/// Fixes the frame rate at 60, keeps running when the window loses focus and sets 2x
	/// anti-aliasing, then checks the link. Outside the editor a lost connection ends the method
	/// after DisConnectServer, before any request is sent or Init runs.
	/// </summary>
	private void Awake(){
		
		Application.targetFrameRate = 60;
		Application.runInBackground = true;
		QualitySettings.antiAliasing = 2;	
		
		if(!SmartClient.IsConnected()&&!Application.isEditor)
		{
			Common.Log("进入游戏丢失链接.......");
			Common.DisConnectServer();
			return;
		}
		
		//发送游戏数据请求
		if(!GlobalClass.IsYiQuanSai&&!GlobalClass.IsReconnect)
		{
			Common.Log("请求游戏数据");
			SendData(301,51);
		}
		
		
		
		// Order matters here: started is set and Init runs before heartbeat sending is switched
		// off and the announcement coroutine starts.
		started = true;
		Init();
		GlobalClass.IsStartHeartSend = false;
		StartCoroutine(DZMJ_announcementView.ReBroadcast());
	}

	/// <summary>
	/// Runs the base quit handling first, then CloseHelp.
	/// </summary>
	public override void OnApplicationQuit ()
	{
		base.OnApplicationQuit ();	
		CloseHelp ();
	}
	

	private Vector3 OutPaiPos = Vector3.zero;
	private string OutPaiName = string.Empty;
	void Update()
	{
		// Cycles TheTime through 0 to 3 as time passes. With a changeInterval of 0.5, a Time.time
		// of 3.2 gives (int)6.4 = 6, and 6 % 4 = 2.
		TheTime = (int)(Time.time / changeInterval) % 4;
		// Escape resets to a 1024x768 window only when the width is not already 1024, so repeated
		// presses at that size do nothing, and the ChangeRightPos coroutine starts once for each
		// reset.
		if (Input.GetKeyDown(KeyCode.Escape)&&Screen.width!=1024) {
			
			Screen.SetResolution (1024, 768,false);
			StartCoroutine(ChangeRightPos());
		}

		// The wall animation step runs on every frame; its own state decides whether anything
		// moves.
		PlayingPaiQiang();

		
		// The hand-tile deal animation advances only after IsEndTouzi has been set.
		if(IsEndTouzi){
			ShouPaiDonghua();
		}
		
		if(IsMoveRightShouPai)
			MoveRightShouPai();
		
		if(IsMoveLeftShouPai)
			MoveLeftShouPai();
		
		if(IsMoveDmShouPai)
			MoveDmShouPai();
			
			// This call runs on every frame. Its indentation does not place it under the
			// IsMoveDmShouPai check, because that if only controls the line before it.
			MoveEndUpDate();
		// A right click while the pointer is over a player avatar opens a 116x127 menu for that
		// seat: player_1 is the right seat at the right edge, player_2 the opposite seat at the
		// top centre and player_3 the left seat at the left edge.
		if(RightItems.IsEnter && Input.GetKeyDown(KeyCode.Mouse1)){
			if(MouserEnterObjName.Equals("player_1")){
				
				RightItems.RightClickItemSetup(new Rect(Screen.width-156,Screen.height-500,116,127),RightPlayer,PublicSkin);
			}else if(MouserEnterObjName.Equals("player_2")){
				
				RightItems.RightClickItemSetup(new Rect(Screen.width/2,40,116,127),DmPlayer,PublicSkin);
			}else if(MouserEnterObjName.Equals("player_3")){
				
				RightItems.RightClickItemSetup(new Rect(40,Screen.height-500,116,127),LeftPlayer,PublicSkin);
			}	
			
		}
			
	}
	
	
	#region 服务器消息

	public int ZimoInt = -1; 
	
	/// <summary>
	/// Adds no handling beyond the base class.
	/// </summary>
	public override void OnConnectionLost ()
	{
		base.OnConnectionLost ();
	}
	
	/// <summary>
	/// The message is ignored; the override body is empty.
	/// </summary>
	public override void UserForceExit (object message)
	{
		
	}
	
	/// <summary>
	/// While the game is in the Ending state the raw join is queued in UserEnterList; in any other
	/// state UserEnterHelp applies it at once.
	/// </summary>
	public override void UserJoin (object message)
	{
		if(gameStatus == GameStatus.Ending)
		{
			UserEnterList.Add(message);
		}else
		{
			UserEnterHelp(message);
		}

	}
	
	/// <summary>
	/// In any state other than the enum default, a leave first cancels a queued join from the same
	/// station. For example, if station 2 joined during Ending and then leaves, the join is removed
	/// and no leave is queued. Only when no match is found is the leave queued; in the default
	/// state UserLeaveHelp applies it at once.
	/// </summary>
	public override void UserLeave (object message)
	{
		MessageStruct.UserAction UserAction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
		if(gameStatus != default(GameStatus))
		{
			// This local flag hides the class field of the same name inside this method.
			bool flag = false;
			for(int i=0;i<UserEnterList.Count;i++)
			{
				// Each pass parses the queued join UserEnterList[i] and compares its station
				// with the leaving station.
				if(DataParse.AnalysisData<MessageStruct.UserAction>((byte[])UserEnterList[i]).station == UserAction.station)
				{
					flag = true;
					// The break right after the removal stops the loop from going on with shifted
					// indexes and removes at most one queued join.
					UserEnterList.Remove(UserEnterList[i]);
					break;
				}
			}
			
			if(!flag)
			{
				UserLeaveList.Add(message);
			}
		}else
		{
			UserLeaveHelp(message);
		}
	}
	
	/// <summary>
	/// A status of 2 counts as a normal exit. A one-round match always goes back to Hall.
	/// Otherwise, without a desk change the player goes to DzmjRoom. With a desk change every other
	/// seat's hand and player are cleared, both left-hand models are destroyed and a quick JoinDesk
	/// request is sent with codes 300 and 30.
	/// </summary>
	public override void LeaveDeskResult (object message)
	{
		MessageStruct.UserLeftAction UserLeftAction = DataParse.AnalysisData<MessageStruct.UserLeftAction>((byte[])message);	
		bool normal = false;
		
		if(UserLeftAction.status == 2)
			normal = true;
		
		if(GlobalClass.IsYiQuanSai)
		{
			ProcessQuit(ref ShowExitDiag,"Hall",normal);
			return;
		}
		//退出成功
		if(BChangeDesk == false)
		{
			ProcessQuit(ref ShowExitDiag,"DzmjRoom",normal);
		}else
		{
			for(int i = 0;i<GlobalClass.CurrenDeskInfo.UserList.Length;i++)
			{
				if(GlobalClass.CurrenDeskInfo.UserList != null)
				{  
					// The player's own desk index is skipped, so only the other seats are torn
					// down before rejoining.
					if((int)GlobalClass.CurrentPlayer.DeskIndex != i)
					{
						DestoryHand(i);
						UserLeave(i);	
					}
				}
			}
			
			if(LeftHandMan != null)
				Destroy(LeftHandMan);
			
			if(LeftHandWoman != null)
				Destroy(LeftHandWoman);
			
			MessageStruct.JoinDesk param;
			param = new MessageStruct.JoinDesk();
			param.quickJoin = 1;
			SendData<MessageStruct.JoinDesk>(param,300,30);
		}
	}
	
	public override void UserCut (object message)
	{
		
	}
	
	/// <summary>
	/// Lights the seat and, except in one-round matches, flashes the ready hint. It then marks the
	/// player ready, using the seat direction from the station: 当前 is self, 左边 left, 对面 opposite
	/// and 右边 right.
	/// </summary>
	public override void UserReady (object message)
	{
		MessageStruct.UserAction uac = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
		
		LightColor(uac.station,true);
		DeskDircetion dir =  getPlayerDirection(uac.station);
		if(!GlobalClass.IsYiQuanSai)
			StartCoroutine(LanPaiTishiFlash("ready",dir));
		
		switch(dir)
		{
		case DeskDircetion.当前:
			GlobalClass.CurrentPlayer.IsReady = true;
			break;
		case DeskDircetion.左边:
			LeftPlayer.IsReady = true;
			break;
		case DeskDircetion.对面:
			DmPlayer.IsReady = true;
			break;
		case DeskDircetion.右边:
			RightPlayer.IsReady = true;
			break;
		}
	}
	
	public override void UserEnterRoom (object message)
	{
		base.UserEnterRoom (message);
	}
	
	/// <summary>
	/// The trailing-NUL-trimmed prop text holds entries split by ';', each shaped
	/// propId:desk|pos,desk|pos. For example, "3:1|2,2|0;" calls InitProp(3,1,2) and then
	/// InitProp(3,2,0). Empty pieces are skipped, and a non-numeric field makes int.Parse throw.
	/// </summary>
	public override void UserProp (object message)
	{
		DzmjDataClass.UserPropInfo UserPropInfo = DataParse.AnalysisData<DzmjDataClass.UserPropInfo>((byte[])message);
		string PropInfoString = new string(UserPropInfo.propInfo).Trim('\0');
		if(PropInfoString.Length > 0)
		{
			Common.Log("道具信息："+PropInfoString);
			string[] str =  PropInfoString.Split(';');
			foreach(string s in str)
			{
				if(s.Length > 0)
				{
					string[] s2 = s.Split(':');	
					if(s2[0].Length > 0 && s2[1].Length > 0)
					{
						int propId = int.Parse(s2[0]);
						string[] s3 = s2[1].Split(',');
						foreach(string ss3 in s3)
						{
							if(ss3.Length > 0)
							{
								string[] s4 = ss3.Split('|');
								if(s4[0].Length > 0 && s4[1].Length > 0)
								{
									int deskIndex = int.Parse(s4[0]);
									int pos = int.Parse(s4[1]);
									InitProp(propId,deskIndex,pos);
								}
							}
						}
						
					}
				}
			}
			
		}
		
		// When the 3D hand option is off, every prop object in PropObjList is hidden again after
		// placement.
		if(ConstString.ThreeDhand == false)
			Common.ShowOrHideHandProp(false,PropObjList);
		
	}

	/// <summary>
	/// Compares the updated user id against the right, opposite and left seats with separate
	/// checks, so each matching seat is refreshed; the self seat is not checked here.
	/// </summary>
	public override void UpdateSingleInfo(object message)
	{
		base.UpdateSingleInfo(message);
		MessageStruct.PlayerList PlayerList = DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);
		if(RightPlayer!= null && RightPlayer.UserID == PlayerList.userId)
		{
			UpdateDeskOtherUserInfo(PlayerList,RightPlayer);
		}
		
		if(DmPlayer!= null && DmPlayer.UserID == PlayerList.userId)
		{
			UpdateDeskOtherUserInfo(PlayerList,DmPlayer);
		}
		
		if(LeftPlayer!= null && LeftPlayer.UserID == PlayerList.userId)
		{
			UpdateDeskOtherUserInfo(PlayerList,LeftPlayer);
		}
	}
	
	/// <summary>
	/// Bubbles are shown only while the public chat window is closed. The sender is matched by
	/// nickname in the order self, right, opposite, left, and only the first match shows a bubble.
	/// </summary>
	public override void RoomGeneralMsg (object message)
	{
		base.RoomGeneralMsg (message);
		if(!PublicChat.ShowChatWindow)
		{
			MessageStruct.ChatMessageResult ChatMessageResult = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);
			string Name = new string(ChatMessageResult.loginname).Trim('\0');
			
			if(Name.Equals(GlobalClass.CurrentPlayer.NickName))
			{
				ChatQiPao[0].SetActiveRecursively(true);
				GameObject chatText = GameObject.Find("chattext_0");
				chatText.GetComponent<TextMesh>().fontSize = 12;
				string ss = new string(ChatMessageResult.msg).Trim('\0');
				// A message whose length without trailing spaces is over 12 is cut to its first 11
				// characters plus "..."; a 15-character message therefore shows as 14 characters.
				if(ss.TrimEnd().Length > 12)
				{
					ss = ss.Substring(0, 11)+"...";
				}
				
				
				chatText.GetComponent<TextMesh>().text = ss;
				// Each bubble shown starts its own timer that hides it 3 seconds later.
				StartCoroutine(SetQiPaoFalse(ChatQiPao[0]));
			}
			else if(RightPlayer != null && Name.Equals(RightPlayer.NickName))
			{
				ChatQiPao[1].SetActiveRecursively(true);
				GameObject chatText = GameObject.Find("chattext_1");
				chatText.GetComponent<TextMesh>().fontSize = 12;
				string ss =  new string(ChatMessageResult.msg).Trim('\0');
				if(ss.TrimEnd().Length > 12)
				{
					ss = ss.Substring(0, 11)+"...";
				}
				chatText.GetComponent<TextMesh>().text = ss;
				StartCoroutine(SetQiPaoFalse(ChatQiPao[1]));
			}
			else if(DmPlayer != null && Name.Equals(DmPlayer.NickName))
			{
				
				ChatQiPao[2].SetActiveRecursively(true);
				GameObject chatText = GameObject.Find("chattext_2");
				chatText.GetComponent<TextMesh>().fontSize = 12;
				string ss =  new string(ChatMessageResult.msg).Trim('\0');
				if(ss.TrimEnd().Length > 12)
				{
					ss = ss.Substring(0, 11)+"...";
				}
				chatText.GetComponent<TextMesh>().text = ss;
				StartCoroutine(SetQiPaoFalse(ChatQiPao[2]));
			}
			else if(LeftPlayer != null && Name.Equals(LeftPlayer.NickName))
			{
				ChatQiPao[3].SetActiveRecursively(true);
				GameObject chatText = GameObject.Find("chattext_3");
				chatText.GetComponent<TextMesh>().fontSize = 12;
				string ss =  new string(ChatMessageResult.msg).Trim('\0');
				if(ss.TrimEnd().Length > 12)
				{
					ss = ss.Substring(0, 11)+"...";
				}
				chatText.GetComponent<TextMesh>().text = ss;
				StartCoroutine(SetQiPaoFalse(ChatQiPao[3]));
			}
		}
	}
	
	/// <summary>
	/// Waits three seconds, then deactivates the given bubble and all of its children.
	/// </summary>
	private IEnumerator SetQiPaoFalse(GameObject qipao)
	{
		yield return new WaitForSeconds(3);
		qipao.SetActiveRecursively(false);
	}
	#endregion
	
	#region 请求服务器部分值
	/// <summary>
	/// Sends a ready request with ready set to 1, using codes 301 and 54 under the same 301 first
	/// code as the game-data request in Awake.
	/// </summary>
	protected override void SendReady ()
	{
		MessageStruct.RequestReady readyInfo;
		readyInfo = new MessageStruct.RequestReady();
		readyInfo.ready = 1;
		SendData<MessageStruct.RequestReady>(readyInfo,301,54);
	}
	
	/// <summary>
	/// Adds nothing before the base leave request is sent.
	/// </summary>
	protected override void SendUserLeave ()
	{
		
		
		base.SendUserLeave();
	}
	#endregion
}
