/*
 * Base MonoBehaviour for the client's scenes: it sends messages to and receives messages from a
 * SmartFox server, and keeps the shared lobby, room, desk and friend state in GlobalClass up to
 * date. The constructor binds SmartFox's static event delegates to virtual hooks, and FixedUpdate
 * pumps the event queue, so those callbacks run on Unity's main thread. Outgoing messages go
 * through SendData, which frames a 20-byte NetMessageHead plus an optional struct body,
 * Base64-encodes it and sends it as an extension message. Incoming extension messages reach
 * OnExtensionResponse, which turns the main and assistant IDs into an enum name and calls, by
 * reflection, the public method of that exact name. Two background threads, the heartbeat loop and
 * the match countdown, share counters in GlobalClass with the handlers.
 */
using UnityEngine;
using System.Collections;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;
using System;
using System.Threading;
using System.Net.Sockets;
using System.Linq;
using System.Collections.Generic;
using System.Text;

public class CommonParent : MonoBehaviour
{
	private const string UV_SET_USER_ID = "usui";
	private const string UV_USER_ID = "uid";
	private const string BROAD_BOT_INFO = "bbi";
	private const string UV_BOT_INFO = "ubi";
	private const string UV_UPDATE_USER_STATE = "uuus";
	private const string UV_USER_STATE = "uus";

	#region publicValue
	public GameStatus gameStatus = GameStatus.Init;	//游戏状态
	public PublicGameChat PublicChat;		//聊天风格的主给自自定义窗口的方法
	public YBHS_Chat PublicYBHS_Chat;       //越南聊天公共方法
	public GUISkin ChatSkin;						// 公共聊天皮肤
    /// <summary>
    /// 魔将聊天公共设置
    /// </summary>
    public MJokerGameChat PublicMJoker_Chat = null;

	public int TheTime;						// 记录游戏倒计时
	
	public int index;						//客户端ID
	public SmartFoxClient SmartClient;			//连接类
	
	public float changeInterval = 0.33f;	//间隔时间
	
	//断开连接返回类型
	protected byte LostConnectType; 
	
	//PrivateDialogBox不为空说明好友聊天窗口正在打开的状态中
	public TalkBoxToFriend PrivateDialogBox;    //私聊窗口
	
	/// <summary>
	/// Set to true while ReConnectServer probes a server. It is cleared when the probe fails, when
	/// OnConnection takes its failure branch, and in LobbyLoginSuccess.
	/// </summary>
	protected bool IsConnectIngAnotherServer = false;  //是否正在重连
    /// <summary>
    /// When either change-room flag is set, RoomDeskInfo follows the desk list it just rebuilt with
    /// a quick-join request.
    /// </summary>
    protected bool BChangeRoom = false;
    protected bool BChangeRoomIng = false;
	
	/// <summary>
	/// ConnectServer and ReConnectServer record the reconnect target. ReconectServer acts only when
	/// the port is non-zero and the IP is non-empty. ReLoginServer sends "ip:port" as the zone
	/// name.
	/// </summary>
	protected int  ReConnectPort = 0;      //重连端口
	protected string ReConnectIP = string.Empty; //重连IP
	
	protected GUISkin PublicSkin;          //聊天按钮样式
	
	#endregion
	#region 显示道具商场和兑换商场
	public ShowRightItems RightItems;    //商城
	#endregion
	/// <summary>
	/// Set by AnotherLogin and Get_ServerReset when the server forces this client offline.
	/// </summary>
	protected bool bAnotherLogin = false;    //顶人下线
	#region 聊天
    //聊天输入框
	public GameObject ChatInput_ht;          //聊天输入框
    public GameObject ChatArea;              //聊天区域
	/// <summary>
	/// Chat input state. IsShowTips is true for two seconds after ShowTips is called. TipsCount is
	/// reset to 0 two seconds after CountTips is called.
	/// </summary>
	public bool isOnSubmit = false;          //输入框状态
    public bool IsShowTips = false;          //是否显示再次发送消息
    public int TipsCount = 0;                //再次发送消息计数比
    #endregion

	/// <summary>
	/// A Unity component's constructor runs when Unity creates the instance. Each line here
	/// assigns, rather than adds, an SFSEvent delegate, so SmartFox callbacks go to whichever
	/// CommonParent was constructed most recently. The constructor also replaces GlobalClass.MsgBox
	/// with a fresh dialog queue each time.
	/// </summary>
	public CommonParent()
	{
		// Every instance shares the one SmartFox.Connection; disconnecting here disconnects it for
		// all scenes.
		SmartClient = SmartFox.Connection;
		
		SFSEvent.onConnection = new SFSEvent.OnConnectionDelegate(OnConnection);//连接服务器回调
		SFSEvent.onExtensionResponse = new SFSEvent.OnExtensionResponseDelegate(OnExtensionResponse);
		SFSEvent.onRoomListUpdate = new SFSEvent.OnRoomListUpdateDelegate(OnRoomList);
		SFSEvent.onDebugMessage = new SFSEvent.OnDebugMessageDelegate(OnDebugMessage);
		SFSEvent.onJoinRoom = new SFSEvent.OnJoinRoomDelegate(OnJoinRoom);
		SFSEvent.onUserCountChange = new SFSEvent.OnUserCountChangeDelegate(OnUserCountChange);
		SFSEvent.onConnectionLost = new SFSEvent.OnConnectionLostDelegate(OnConnectionLost);
		SFSEvent.onUserLeaveRoom = new SFSEvent.OnUserLeaveRoomDelegate(OnUserExitRoom);
		SFSEvent.onLogin = new SFSEvent.OnLoginDelegate(OnLogin);
        SFSEvent.onLogout = new SFSEvent.OnLogoutDelegate(OnLogout);
		
		GlobalClass.MsgBox = new MessageDialog(100);  //初始化消息盒子
	}
	/// <summary>
	/// The unresolved serverIP is stored for later reconnects. Only the copy passed to Connect is
	/// resolved through Common.GetHostByUrl.
	/// </summary>
	public void ConnectServer(string serverIP,int serverPort)
	{
        Common.Log("连接服务器......"+serverIP+"___"+serverPort);
		ReConnectIP = serverIP;
		ReConnectPort = serverPort;
        string realIp = Common.GetHostByUrl(serverIP);
        SmartClient.Connect(realIp, serverPort);
	}
    public void LoginIn(string zoneName,string userName,string userPwd)
    {
        // The password is passed through DataParse.Encrypt before the login request.
        SmartClient.Login(zoneName, userName, DataParse.Encrypt(userPwd));
    }
    //发送数据结构体（无）
    public void SendData(int mainId,int assistantID)
    {
        // Header-only message: uMessageSize is 20, the header's own length, so the server reads an
        // empty body.
        MessageStruct.NetMessageHead structData = new MessageStruct.NetMessageHead();
        structData.uMessageSize = 20;
        structData.bMainID = mainId;
        structData.bAssistantID = assistantID;
        // The header is serialized, Base64-encoded and sent with the "str" format to the extension
        // named by Config/Hall/ExtentionName. Every SendData overload ends the same way.
        byte[] data = DataParse.DataPackage<MessageStruct.NetMessageHead>(structData);
        string message = Convert.ToBase64String(data); 
        SmartClient.SendXtMessage(Config.GetInstance().GetNodeValue("Config/Hall/ExtentionName"), message, null, "str");
    }
    //发送数据
    public void SendData<T>(T t, int mainId, int assistantID)where T:struct
    {
        //第二个参数作用是其他接口产用
        byte[] messageBody = DataParse.DataPackage<T>(t);
        // The frame is the header followed by the body. For example, a 36-byte body gives a
        // 56-byte frame, and 56 is also written into uMessageSize.
        int  messageLength = 20 + messageBody.Length;
        byte[] Wholemessage = new byte[messageLength];

        // uMessageSize counts the 20 header bytes as well as the body.
        byte[] headerMessage = DataParse.DataPackage<MessageStruct.NetMessageHead>(new MessageStruct.NetMessageHead()
        {uMessageSize = (20 + messageBody.Length), bMainID = mainId, bAssistantID = assistantID});
        // Bytes 0–19 come from the header and byte i of the rest comes from messageBody[i-20].
        // This reads only the first 20 bytes of the serialized header.
        for (int i = 0; i < messageLength; i++)
        {
            if(i < 20)
            {
                  Wholemessage[i]= headerMessage[i];
                  continue;
            }
            Wholemessage[i] = messageBody[i-20];
        }
        string message = Convert.ToBase64String(Wholemessage);
        SmartClient.SendXtMessage(Config.GetInstance().GetNodeValue("Config/Hall/ExtentionName"), message, null, "str");
    }

    /// <summary>
    /// Same framing as the overload above, but the body is serialized with the extra len argument
    /// that DataParse.DataPackage accepts.
    /// </summary>
    public void SendData<T>(T t, int mainId, int assistantID, int len) where T : struct
    {
        //第二个参数作用是其他接口产用
        byte[] messageBody = DataParse.DataPackage<T>(t, len);
        int messageLength = 20 + messageBody.Length;
        byte[] Wholemessage = new byte[messageLength];

        byte[] headerMessage = DataParse.DataPackage<MessageStruct.NetMessageHead>(new MessageStruct.NetMessageHead()
        { uMessageSize = (20 + messageBody.Length), bMainID = mainId, bAssistantID = assistantID });
        for (int i = 0; i < messageLength; i++)
        {
            if (i < 20)
            {
                Wholemessage[i] = headerMessage[i];
                continue;
            }
            Wholemessage[i] = messageBody[i - 20];
        }
        string message = Convert.ToBase64String(Wholemessage);
        SmartClient.SendXtMessage(Config.GetInstance().GetNodeValue("Config/Hall/ExtentionName"), message, null, "str");
    }

    /// <summary>
    /// 桌子信息
    /// </summary>
    /// <param name="message"></param>
    public virtual void RoomDeskInfo(object message)
    {
        // The desk list is rebuilt from scratch from the packed array of DeskInfo records in the
        // message.
        GlobalClass.RoomDeskList.Clear();
        List<MessageStruct.DeskInfo> deskList = DataParse.ByteListToStructList<MessageStruct.DeskInfo>((byte[])message);
        foreach (MessageStruct.DeskInfo info in deskList)
        {
            // Each desk has four seat slots. The seat number parsed from deskPlayersInfo indexes
            // UserList.
            ClientDeskInfo o = new ClientDeskInfo(4);
            o.DeskID = info.deskId;
            o.deskPwd = info.deskPwd;
            o.moneylimi = info.moenylimi;
            o.deskStatus = info.deskStatus;
            if (info.isGuiBin == 1)
            {
                o.guiBin = true;
            }
            else o.guiBin = false;

            if (info.bJiaBei == 1)
            {
                o.bJiabei = true;
            }
            else o.bJiabei = false;

            // The player string is "seat,userId,state;" repeated, and each entry ends with ';'.
            // The final ';' is cut off before splitting. For example, "0,1001,3;2,1002,1;" fills
            // seat 0 with user 1001, marked ready because the state is "3", and seat 2 with user
            // 1002, not ready.
            string deskPlayers = new string(info.deskPlayersInfo).Trim('\0');
            if (deskPlayers.Length > 0)
            {
                string[] deskPlayersInfo = deskPlayers.Substring(0, deskPlayers.Length - 1).Split(';');
                for (int i = 0; i < deskPlayersInfo.Length; i++)
                {
                    String[] strSingleUser = deskPlayersInfo[i].Split(',');
                    // Users not yet in RoomUsersList are skipped. A non-numeric field makes
                    // int.Parse throw and abandons the rest of the message.
                    UserInfo user = GlobalClass.RoomUsersList.Find(item => item.UserID == int.Parse(strSingleUser[1]));
                    if (user == null)
                    {
                        continue;
                    }
                    user.DeskNumber = info.deskId;
                    user.IsReady = strSingleUser[2] == "3" ? true : false;
                    user.DeskIndex = (DeskPosition)(int.Parse(strSingleUser[0]));
                    // The seat holds the same UserInfo object that is in RoomUsersList, so later
                    // edits to that user show in the seat too.
                    o.UserList[int.Parse(strSingleUser[0])] = user;
                }
            }
            // Uses ClientDeskInfo's equality. An equal desk already added from this same message
            // is replaced instead of duplicated.
            if (GlobalClass.RoomDeskList.Contains(o))
            {
                GlobalClass.RoomDeskList.Remove(o);
            }
            GlobalClass.RoomDeskList.Add(o);
        }
        // After a room change, the quick-join request (300/30) is sent only once the new room's
        // desks are known. IsStartHeartSend is set to false so that the heartbeat loop counts
        // unanswered beats again.
        if (BChangeRoom || BChangeRoomIng)
        {
            MessageStruct.JoinDesk pro;
            pro = new MessageStruct.JoinDesk();
            pro.quickJoin = 1;
            SendData(pro, 300, 30);

            GlobalClass.IsStartHeartSend = false;
            GlobalClass.IsRequestDeskData = true;
        }
    }

    /// <summary>A room of a room list (200/206, GameRoomInfo) as RoomInfo: GameParent's and the hall's GameRoomList.</summary>
    protected static RoomInfo NewRoomInfo(MessageStruct.GameRoomInfo roomInfo)
    {
        RoomInfo room = new RoomInfo();
        room.Coin = roomInfo.coin;
        room.GameID = roomInfo.uGameID;
        room.Maxuser = roomInfo.maxRoomPlayers;
        room.RoomID = roomInfo.uRoomID;
        room.Yiquan = Convert.ToBoolean(roomInfo.isOneRound);
        // Fixed-size char arrays from the server are padded with NULs, so each one is trimmed. A
        // non-zero isOneRound maps to true.
        room.RoomName = new string(roomInfo.szGameRoomName).Trim('\0');
        room.ServiceIP = new string(roomInfo.szServiceIP).Trim('\0');
        room.ServicePort = roomInfo.uServicePort;
        room.OnlineUser = roomInfo.uPeopleCount;
        room.ApplyMoney = roomInfo.applyMoney;
        room.LimitMoney = roomInfo.limitMoney;
        room.Tax = roomInfo.serversMoney;
        room.bMatchRoom = roomInfo.bMatchRoom == 1 ? true : false;
        room.BeginTime = new string(roomInfo.beginTime).Trim('\0');
        room.EndTime = new string(roomInfo.endTime).Trim('\0');
        return room;
    }

    /// <summary>
    /// 更新桌子信息
    /// </summary>
    /// <param name="message"></param>
    public virtual void UpdateDeskData(object message)
    {
        // Desk updates are ignored while a reconnect is in progress, and updates for desks not in
        // RoomDeskList are dropped.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        MessageStruct.DeskInfo deskinfo = DataParse.AnalysisData<MessageStruct.DeskInfo>((byte[])message);
        if (!GlobalClass.RoomDeskList.Exists(item => item.DeskID == deskinfo.deskId))
        {
            return;
        }
        // The desk is the list's own entry, so the assignments below change it in place.
        ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == deskinfo.deskId);
        desk.deskStatus = deskinfo.deskStatus;
        string playersInfo = new string(deskinfo.deskPlayersInfo).Trim('\0');
        if (deskinfo.isGuiBin == 1)
        {
            desk.guiBin = true;
        }
        else
        {
            desk.guiBin = false;
        }
        if (deskinfo.bJiaBei == 1)
        {
            desk.bJiabei = true;
        }
        else
        {
            desk.bJiabei = false;
        }
        desk.deskPwd = deskinfo.deskPwd;
        desk.moneylimi = deskinfo.moenylimi;
        // Logs only updates for the desk the current player sits at.
        if (GlobalClass.CurrenDeskInfo.DeskID == deskinfo.deskId)
        {
            Common.Log("==============desk message" + playersInfo + "____deskNO:" + deskinfo.deskId);
        }
        if (playersInfo.Length > 0)
        {
            // Same "seat,userId,state;" format as in RoomDeskInfo, but here the state is read as a
            // PlayerState. A state other than look, watch or 0 seats the user. Any other state
            // clears that seat and marks the user as not at a desk (-1).
            string[] seats = playersInfo.Substring(0, playersInfo.Length - 1).Split(';');
            foreach (string seat in seats)
            {
                string[] seatInfo = seat.Split(',');
                int userid = int.Parse(seatInfo[1]);
                UserInfo user = GlobalClass.RoomUsersList.Find(item => item.UserID == userid);
                // The matching OtherUsersInRoom entry gets the same desk ID as the user, or -1
                // when the user leaves the seat.
                MessageStruct.FriendInfo otheruser = GlobalClass.OtherUsersInRoom.Find(item => item.userId == userid);
                if (user == null)
                {
                    continue;
                }
                int station = int.Parse(seatInfo[0]);
                user.UserState = (PlayerState)int.Parse(seatInfo[2]);
                if (user.UserState != PlayerState.USER_LOOK_STATE && user.UserState != PlayerState.USER_WATCH_GAME && (int)user.UserState != 0)
                {
                    user.DeskNumber = deskinfo.deskId;
                    user.IsReady = user.UserState == PlayerState.USER_ARGEE ? true : false;
                    user.DeskIndex = (DeskPosition)station;
                    // Unlike RoomDeskInfo, the seat gets a clone, so later changes to the
                    // RoomUsersList entry do not show in the desk's seat.
                    UserInfo seatUser = (UserInfo)user.Clone();
                    desk.UserList[station] = seatUser;
                    otheruser.deskid = deskinfo.deskId;
                }
                else
                {
                    user.DeskNumber = -1;
                    otheruser.deskid = -1;
                    user.DeskIndex = DeskPosition.Init;
                    int emptyStation = int.Parse(seatInfo[0]);
                    desk.UserList[emptyStation] = null;
                }
                // The entry is removed and re-added, which moves every updated user to the end of
                // OtherUsersInRoom.
                GlobalClass.OtherUsersInRoom.Remove(GlobalClass.OtherUsersInRoom.Find(item => item.userId == otheruser.userId));
                GlobalClass.OtherUsersInRoom.Add(otheruser);
            }
        }
        // Indexes RoomDeskList by DeskID. This lands on the same desk only when desks are stored
        // in ID order from 0.
        GlobalClass.RoomDeskList[desk.DeskID] = desk;
    }

    /// <summary>
    /// 更新单个玩家的桌子信息
    /// </summary>
    /// <param name="message"></param>
    public void UpdateSigleDesk(object message)
    {
        // Single-seat version of UpdateDeskData, with the same reconnect and unknown-desk guards.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        MessageStruct.OnePersonDeskInfo deskinfo = DataParse.AnalysisData<MessageStruct.OnePersonDeskInfo>((byte[])message);
        if (!GlobalClass.RoomDeskList.Exists(item => item.DeskID == deskinfo.deskId))
        {
            return;
        }
        ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == deskinfo.deskId);
        desk.deskStatus = deskinfo.deskStatus;
        if (deskinfo.guiBin == 1)
        {
            desk.guiBin = true;
        }
        else
        {
            desk.guiBin = false;
        }
        if (deskinfo.bJiabei == 1)
        {
            desk.bJiabei = true;
        }
        else
        {
            desk.bJiabei = false;
        }
        desk.deskPwd = deskinfo.deskPwd;
        desk.moneylimi = deskinfo.moenylimi;
        if (GlobalClass.CurrenDeskInfo.DeskID == deskinfo.deskId)
        {
            Debug.Log("UpdateSigleDesk:" + deskinfo.deskStatus + "____deskIndex:" + deskinfo.station + "___state:" + deskinfo.userState + "____deskNo:" + deskinfo.deskId);
        }
        // A station of -1 carries only desk-level data. The flags above are applied and no seat
        // changes.
        if (deskinfo.station.ToString() == "-1")
        {
            return;
        }
        UserInfo user = GlobalClass.RoomUsersList.Find(item => item.UserID == deskinfo.userId);
        if (user == null)
        {
            return;
        }
        MessageStruct.FriendInfo otheruser = GlobalClass.OtherUsersInRoom.Find(item => item.userId == user.UserID);
        user.UserState = (PlayerState)deskinfo.userState;
        if (user.UserState != PlayerState.USER_LOOK_STATE && user.UserState != PlayerState.USER_WATCH_GAME && (int)user.UserState != 0)
        {
            user.DeskNumber = deskinfo.deskId;
            user.IsReady = user.UserState == PlayerState.USER_ARGEE ? true : false;
            user.DeskIndex = (DeskPosition)deskinfo.station;
            // The seat holds a clone of the user, as in UpdateDeskData.
            UserInfo seatUser = (UserInfo)user.Clone();
            desk.UserList[(int)deskinfo.station] = seatUser;
            otheruser.deskid = deskinfo.deskId;
        }
        else
        {
            user.DeskNumber = -1;
            otheruser.deskid = -1;
            user.DeskIndex = DeskPosition.Init;
            desk.UserList[(int)deskinfo.station] = null;
        }
        GlobalClass.OtherUsersInRoom.Remove(GlobalClass.OtherUsersInRoom.Find(item => item.userId == otheruser.userId));
        // The current player's entry is kept at index 0 of OtherUsersInRoom. Everyone else is
        // placed by SortSingle with VIP positioning.
        if (otheruser.userId == GlobalClass.CurrentPlayer.UserID)
        {
            GlobalClass.OtherUsersInRoom.Insert(0, otheruser);
        }
        else
        {
            SortSingle(otheruser, true);
        }
        GlobalClass.RoomDeskList[desk.DeskID] = desk;
    }

    //调试信息
    public void OnDebugMessage(string message)
    {
    }
    	//当接收到服务端发送过来的消息时回调该方法
	public virtual void OnExtensionResponse(object data, string type)
	{
        byte[] Messages;
        // DataParse.ReceiveData splits the payload into the header bytes it returns and the body
        // bytes written to Messages. Only the body is passed on to the handler.
        byte[] headData = DataParse.ReceiveData(data, out Messages);
        MessageStruct.NetMessageHead nmh1 = DataParse.AnalysisData<MessageStruct.NetMessageHead>(headData);

        //根据主协议和子协议找到相应的方法
        string methodName = ((MessageID.AssistantID)nmh1.bAssistantID).ToString();
        // The assistant ID is looked up in a different enum depending on the main ID: System and
        // Login use MessageID.AssistantID, Room uses RoomDeskID.RoomID, and anything else uses
        // RoomDeskID.DeskID. A value with no enum name becomes a number string, which matches no
        // method.
        if (nmh1.bMainID == (int)MessageMainID.System || nmh1.bMainID == (int)MessageMainID.Login)
            methodName = ((MessageID.AssistantID)nmh1.bAssistantID).ToString();
        else if (nmh1.bMainID == (int)MessageMainID.Room)
            methodName = ((RoomDeskID.RoomID)nmh1.bAssistantID).ToString();
        else
            methodName = ((RoomDeskID.DeskID)nmh1.bAssistantID).ToString();
        // GetMethod searches the runtime type, so a subclass's public methods and overrides also
        // receive messages. A handler's name must equal the enum member's name exactly, and it
        // must take one object parameter. A name with several public overloads would make
        // GetMethod throw.
        Type t = this.GetType();
        var method = t.GetMethod(methodName);

        // Messages with no matching method are dropped silently. An exception thrown inside a
        // handler reaches this caller wrapped in a TargetInvocationException.
        if(method != null)
            method.Invoke(this, new object[] { Messages});

	}
	
	#region 机器人信息
	/// <summary>
	/// Updates or inserts an entry in MagicJoker.GlobalEngin.botsInfo from a comma-separated
	/// record. Fields 0–13 are always read; field 14, the playing flag, is read only when roomId is
	/// not -1. A record with fewer fields makes the indexing throw.
	/// </summary>
	private void setSingleBotInfo(string str)
	{	
		string[] userInfos = str.Split(',');
		
		int uid = Convert.ToInt32(userInfos[0]);
        //房间内的用户信息储存类
		MagicJoker.BotInfoClass user = MagicJoker.GlobalEngin.botsInfo.Find(item => item.gameUserId == uid);
		if(user == null)
		{
			user = new MagicJoker.BotInfoClass();
			MagicJoker.GlobalEngin.botsInfo.Add(user);
		}
        user.gameUserId = uid;
        user.dbUserId = Convert.ToInt32(userInfos[1]);
        user.name = userInfos[2];
        user.nickName = userInfos[3];
        user.sex = Convert.ToBoolean(userInfos[4]);
        user.money = Convert.ToInt32(userInfos[5]);
        user.vip = Convert.ToInt32(userInfos[6]);
        user.exp = Convert.ToInt32(userInfos[7]);
        user.winCount = Convert.ToInt32(userInfos[8]);
        user.lostCount = Convert.ToInt32(userInfos[9]);
        user.midCount = Convert.ToInt32(userInfos[10]);
        user.cutCount = Convert.ToInt32(userInfos[11]);
        user.roomId = Convert.ToInt32(userInfos[12]);
        user.siteNum = Convert.ToInt32(userInfos[13]);
        if (user.roomId != -1)
        {
            user.isPlaying = Convert.ToBoolean(userInfos[14]);
        }
        else
        {
            user.isPlaying = false;
        }
	}
	#endregion
	
	#region 玩家信息
	/// <summary>
    /// 设置单个玩家信息
	/// </summary>
	/// <param name="str">String.</param>
	private void setSingleUserInfo(string str)
	{	
		// Updates or inserts a RoomUsersList entry from a comma-separated record keyed by field 1.
		// Fields 0 and 2 are not read. Field 14 is read only when the desk number in field 12 is
		// not -1; otherwise the user is not gaming.
		string[] userInfos = str.Split(',');
		
		int uid = Convert.ToInt32(userInfos[1]);
        //房间内的用户信息储存类
		UserInfo user = GlobalClass.RoomUsersList.Find(item => item.UserID == uid);
		if(user == null)
		{
			user = new UserInfo();
			GlobalClass.RoomUsersList.Add(user);
		}
		user.UserID =  uid;
		user.NickName = userInfos[3];
		user.Sex = Convert.ToBoolean(userInfos[4]);
		user.WalletMoney = Convert.ToInt32(userInfos[5]);
		user.IsVIP = Convert.ToInt32(userInfos[6]);
		user.Experience = Convert.ToInt32(userInfos[7]);
		user.WinCount = Convert.ToInt32(userInfos[8]);
		user.LoseCount = Convert.ToInt32(userInfos[9]);
		user.MidCount = Convert.ToInt32(userInfos[10]);
		user.EscapeCount = Convert.ToInt32(userInfos[11]);
		user.DeskNumber = Convert.ToInt32(userInfos[12]);
		user.DeskIndex = (DeskPosition)Convert.ToInt32(userInfos[13]);
        if (user.DeskNumber != -1)
        {
            user.IsGaming = Convert.ToBoolean(userInfos[14]);
        }
        else
        {
            user.IsGaming = false;
        }

	}
	#endregion
	
    /// <summary>
    /// 重新连接服务器
    /// </summary>
    /// <param name="port"></param>
    public IEnumerator ReConnectServer(string ip, int port, string username, string pwd, byte lostServerType)
    {
        
        // Runs as a coroutine. TcpClient.Connect blocks the calling frame until the probe connects
        // or fails.
        IsConnectIngAnotherServer = true;

        TcpClient tester = null;
        try
        {
            tester = new TcpClient();
            tester.Connect(ip, port);
        }
        catch
        {
            // When the probe fails, the reconnect flag is cleared, a failure dialog is queued, and
            // nothing is stored.
            IsConnectIngAnotherServer = false;
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.MsgType = MsgDialogType.Infomation;
            msg.Msg = "连接服务器失败.........";
            GlobalClass.MsgBox.AddToBuffer(msg);
            yield break;
        }
        finally
        {
            // The probe socket is only a reachability test, so it is shut down and closed whether
            // or not the try succeeded.
            if (tester != null)
            {
                if (tester.Connected)
                {
                    tester.Client.Shutdown(SocketShutdown.Both);
                    tester.Client.Close();
                    tester = null;
                }
            }
        }
        // Records the target and the lost-connection type that OnConnection, LobbyLoginSuccess and
        // BackToHall act on later. Then it sends 200/221 over the current connection.
        ReConnectIP = ip; ReConnectPort = port;LostConnectType = lostServerType;
        SendData(200, 221);
    }

    private void ReconectServer()
	{
		// Reconnects only when disconnected and a target was recorded earlier.
		if(!SmartClient.IsConnected() && ReConnectIP != string.Empty && ReConnectPort != 0)
		{
			Common.Log("重新连接服务器.......");
			ConnectServer(ReConnectIP, ReConnectPort);
		}
	}
    /// <summary>
    /// 重新登陆服务器
    /// </summary>
	private void ReLoginServer()
	{
		// Logs in again with the saved account and password, using "ip:port" of the last target as
		// the zone name. LoginIn encrypts the password again.
		if(SmartClient.IsConnected())
		{
			Common.Log("重新登陆服务器.......");
			LoginIn(ReConnectIP + ":" + ReConnectPort,
				GlobalClass.CurrentPlayer.Account,
				GlobalClass.CurrentPlayer.Pwd);
		}
	}

    /// <summary>
    /// 收到好友数据
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveFriendList(System.Object data)
    {
        // A groupid of 1 goes to MyFriendList; any other value goes to MyBlackList. Remove then
        // Add replaces an equal existing entry with the new data. Both lists are sorted only when
        // the message had at least one entry.
        List<MessageStruct.FriendInfo> flist = DataParse.ByteListToStructList<MessageStruct.FriendInfo>((byte[])data);

        if (flist.Count > 0)
        {
            foreach (MessageStruct.FriendInfo fInfo in flist)
            {
                if (fInfo.groupid == 1)
                {
                    if (!GlobalClass.MyFriendList.Contains(fInfo))
                    {
                        GlobalClass.MyFriendList.Add(fInfo);
                    }
                    else
                    {
                        GlobalClass.MyFriendList.Remove(fInfo);
                        GlobalClass.MyFriendList.Add(fInfo);
                    }
                }
                else
                {
                    if (!GlobalClass.MyBlackList.Contains(fInfo))
                    {
                        GlobalClass.MyBlackList.Add(fInfo);
                    }
                    else
                    {
                        GlobalClass.MyBlackList.Remove(fInfo);
                        GlobalClass.MyBlackList.Add(fInfo);
                    }
                }

            }
            GlobalClass.MyFriendList.Sort();
            GlobalClass.MyBlackList.Sort();
        }

        // Friends with status 1 are added to OnlineFriends or refreshed there. Entries already in
        // OnlineFriends are not removed here when a friend is offline.
        foreach (MessageStruct.FriendInfo fInfo in GlobalClass.MyFriendList)
        {
            if (fInfo.status == 1)
            {
                if (GlobalClass.OnlineFriends.Contains(fInfo))
                {
                    GlobalClass.OnlineFriends.Remove(fInfo);
                }
                GlobalClass.OnlineFriends.Add(fInfo);
            }
        }
    }

    /// <summary>
    /// 接收好友详细信息
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveFriendDetailInfo(System.Object data)
    {
        MessageStruct.GetUserInfoResult frdres = DataParse.AnalysisData<MessageStruct.GetUserInfoResult>((byte[])data);
        // The stored result is what UserOtherInfo later compares with and extends. A bBoy of 1
        // picks the male default logo.
        GlobalClass.LastViewFriendDetail = frdres;

        GlobalClass.LastFriendLogo = LogoLoad.GetLogo(new string(frdres.Logo).Trim('\0'), frdres.dwUserID, frdres.bBoy == 1 ? true : false);
    }

    /// <summary>
    /// 收到好友放入黑名单的确认
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveFriendToBlackList(System.Object data)
    {
        MessageStruct.AddToBlackListResult rslt = DataParse.AnalysisData<MessageStruct.AddToBlackListResult>((byte[])data);
        // A result of 1 means the server accepted the request. The target is taken from the friend
        // list if present, or else built from its RoomUsersList entry.
        if (rslt.result == 1)
        {
            MessageStruct.FriendInfo fi = new MessageStruct.FriendInfo();
            try
            {
                if (GlobalClass.MyFriendList.Exists(item => item.userId == rslt.destUserID))
                {
                    fi = GlobalClass.MyFriendList.Single(item => item.userId == rslt.destUserID);
                    GlobalClass.MyFriendList.Remove(fi);
                    GlobalClass.MyFriendList.Sort();
                }
                else
                {
                    // Single throws when there is no match or more than one. The catch logs the
                    // error.
                    UserInfo xUser = GlobalClass.RoomUsersList.Single(item => item.UserID == rslt.destUserID);
                    fi = new MessageStruct.FriendInfo(xUser);
                }
            }
            catch (Exception ex)
            {
                Common.Log("加入黑名单出错" + ex.Message);
            }
            finally
            {
                // The finally block runs even after a failed lookup. fi is then still the empty
                // FriendInfo created above.
                GlobalClass.MyBlackList.Add(fi);
                GlobalClass.MyBlackList.Sort();
            }
        }
    }

    /// <summary>
    /// 删除好友逻辑单元
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveDelFriend(System.Object data)
    {
        MessageStruct.DelFriendResult rslt = DataParse.AnalysisData<MessageStruct.DelFriendResult>((byte[])data);
        if (rslt.result == 1)
        {

            // The ID is searched in the friend list first. If Single finds no match there, the
            // blacklist is searched. If it is in neither, the second InvalidOperationException is
            // thrown to the caller.
            try
            {
                MessageStruct.FriendInfo fi = GlobalClass.MyFriendList.Single(item => item.userId == rslt.destUserID);
                GlobalClass.MyFriendList.Remove(fi);
                GlobalClass.MyFriendList.Sort();
                GlobalClass.OnlineFriends.Remove(GlobalClass.OnlineFriends.Find(item => item.userId == rslt.destUserID));
            }
            catch (System.InvalidOperationException ex)
            {
                try
                {
                    MessageStruct.FriendInfo fi = GlobalClass.MyBlackList.Single(item => item.userId == rslt.destUserID);
                    GlobalClass.MyBlackList.Remove(fi);
                    GlobalClass.MyBlackList.Sort();
                }
                catch (System.InvalidOperationException exo)
                {
                    throw exo;
                }
                Common.Log(ex.Message);
            }
        }
    }

    /// <summary>
    /// 收到加入好友申请的确认
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveAddFriendOK(System.Object data)
    {
        MessageStruct.AddFriendRequestSuccess rslt = DataParse.AnalysisData<MessageStruct.AddFriendRequestSuccess>((byte[])data);
        // Result codes: 1 request sent, 2 friend limit reached, 3 no such player, 4 blocked by
        // that player. Any other value shows nothing.
        if (rslt.result == 1)
        {
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.Msg = "已经给玩家【" + new string(rslt.nickName).Trim('\0') + "】发送好友申请，\r\n请等候回应。";
            msg.MsgType = MsgDialogType.Infomation;
            GlobalClass.MsgBox.AddToBuffer(msg);
        }
        else if (rslt.result == 2)
        {
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.Msg = "您的好友数量已达到上限。";
            msg.MsgType = MsgDialogType.Alert;
            GlobalClass.MsgBox.AddToBuffer(msg);
        }
        else if (rslt.result == 3)
        {
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.Msg = "您要添加的玩家不存在！！";
            msg.MsgType = MsgDialogType.Alert;
            GlobalClass.MsgBox.AddToBuffer(msg);
        }
        else if (rslt.result == 4)
        {
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.Msg = "您已被对方列为黑名单！";
            msg.MsgType = MsgDialogType.Alert;
            GlobalClass.MsgBox.AddToBuffer(msg);
        }
    }

    /// <summary>
    /// 收到静心关于你的消息队列
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveAskForYou(object data)
    {
        MessageStruct.FriendUpdateYou fuy = DataParse.AnalysisData<MessageStruct.FriendUpdateYou>((byte[])data);
        // opFlag 1 is an incoming friend request. The question dialog's OK and cancel callbacks
        // send agree or refuse for fuy.friendID.
        if (fuy.opFlag == 1)
        {
            MessageBufferStruct msg = new MessageBufferStruct();
            Common.FlashWindow();
            msg.Msg = "【" + (new string(fuy.nickName).Trim('\0')) + "】要添加您为好友。\r\n同意请点击“确定”按钮。";
            msg.MsgType = MsgDialogType.Question;
            msg.MsgOKCallback = new MessageDialog.QuestionMsgConfirmDelegate(() =>
            {
                SendAnswerFriendRequest(fuy.friendID, true);
            });
            msg.MsgEscCallBack = new MessageDialog.QuestionMsgCancelDelegate(() =>
            {
                SendAnswerFriendRequest(fuy.friendID, false);
            });
            // Only the reference to the private chat window is cleared here.
            if (PrivateDialogBox != null)
            {
                PrivateDialogBox = null;
            }
            GlobalClass.MsgBox.AddToBuffer(msg);
        }

        // opFlag 2 is the other side removing this user. The friend list is tried first, then the
        // blacklist, and any miss is only logged. opFlag 3 removes the ID from the friend list,
        // and a miss is ignored.
        if (fuy.opFlag == 2)//删除好友
        {
            MessageStruct.FriendInfo fi = new MessageStruct.FriendInfo();
            try
            {
                fi = GlobalClass.MyFriendList.Single(item => item.userId == fuy.friendID);
                GlobalClass.MyFriendList.Remove(fi);
                GlobalClass.MyFriendList.Sort();
                GlobalClass.OnlineFriends.Remove(GlobalClass.OnlineFriends.Find(item => item.userId == fuy.friendID));
            }
            catch (System.InvalidOperationException ex)
            {

                try
                {
                    fi = GlobalClass.MyBlackList.Single(item => item.userId == fuy.friendID);
                    GlobalClass.MyBlackList.Remove(fi);
                    GlobalClass.MyBlackList.Sort();
                }
                catch (System.InvalidOperationException exo)
                {
                    Common.Log(exo.Message);
                    Common.Log(ex.Message);
                }
            }
        }
        else if (fuy.opFlag == 3) //移出黑名单
        {
            MessageStruct.FriendInfo fi = new MessageStruct.FriendInfo();
            try
            {
                fi = GlobalClass.MyFriendList.Single(item => item.userId == fuy.friendID);

                GlobalClass.MyFriendList.Remove(fi);
                GlobalClass.MyFriendList.Sort();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// 发送应答好友请求
    /// </summary>
    /// <param name="friendID"></param>
    /// <param name="isAgree"></param>
    void SendAnswerFriendRequest(int friendID, bool isAgree)
    {
        MessageStruct.AgreeOrRefuseFriendRequest arfr = new MessageStruct.AgreeOrRefuseFriendRequest();
        arfr.friendID = friendID;
        // opFlag 1 means agree and 2 means refuse.
        arfr.opFlag = (byte)(isAgree == true ? 1 : 2);
        SmartFox sFox = new SmartFox();
        // Sent as 200/414 through a new SmartFox wrapper when that reports a connection, otherwise
        // through SmartClient.
        if (sFox.IsConnected)
        {
            sFox.SendData<MessageStruct.AgreeOrRefuseFriendRequest>(arfr, 200, 414);
        }
        else
        {
            SendData<MessageStruct.AgreeOrRefuseFriendRequest>(arfr, 200, 414);
        }
    }
    /// <summary>
    /// 收到请求添加好友的确认，同意or拒绝
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveAddFriendResult(System.Object data)
    {
        
        MessageStruct.AddFriendResult rslt = DataParse.AnalysisData<MessageStruct.AddFriendResult>((byte[])data);
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Infomation;        
        // Results 1 and 5 both add the friend, but only result 1 shows the acceptance dialog.
        // Result 4 is a refusal. Other results only create the unused message.
        if (rslt.result == 1 || rslt.result == 5)
        {
            MessageStruct.FriendInfo fi = new MessageStruct.FriendInfo();
            fi.bBoy = rslt.bBoy;
            fi.deskid = rslt.deskid;
            fi.groupid = rslt.groupid;
            fi.isVip = rslt.isVip;
            fi.loginName = rslt.loginName;
            fi.roomid = rslt.roomid;
            fi.status = rslt.status;
            fi.userId = rslt.userId;
            fi.userNick = rslt.userNick;
            // The game ID comes from the current room, not from the reply; 0 in the hall.
            fi.GameID = GlobalClass.CurrentRoomInfo != null ? GlobalClass.CurrentRoomInfo.GameID : 0;
            // Only added when no equal entry exists, so an existing entry keeps its old fields.
            if (!GlobalClass.MyFriendList.Contains(fi))
            {
                GlobalClass.MyFriendList.Add(fi);
                GlobalClass.MyFriendList.Sort();
            }

            msg.Msg = "玩家【" + (new string(rslt.userNick).Trim('\0')) + "】同意加好友。";
            if (rslt.result == 1)
            {
                GlobalClass.MsgBox.AddToBuffer(msg);
            }
            // A status of 1 adds the friend to OnlineFriends, replacing any equal entry.
            if (rslt.status == 1)
            {
                if (GlobalClass.OnlineFriends.Contains(fi))
                {
                    GlobalClass.OnlineFriends.Remove(fi);
                }
                GlobalClass.OnlineFriends.Add(fi);
            }
        }
        else if (rslt.result == 4)
        {
            msg.Msg = "玩家【" + (new string(rslt.userNick).Trim('\0')) + "】拒绝加好友。";
            GlobalClass.MsgBox.AddToBuffer(msg);
        }
    }

    /// <summary>
    /// 收到好友状态更改的消息队列
    /// </summary>
    /// <param name="data"></param>
    public void FriendStateUpdate(object message)
    {
        MessageStruct.FriendStatusUpdate friendupdate = DataParse.AnalysisData<MessageStruct.FriendStatusUpdate>((byte[])message);
        // The friend's status, game and desk are updated. It is then removed and re-added and the
        // friend list is re-sorted.
        MessageStruct.FriendInfo fixInfo = GlobalClass.MyFriendList.Find(item => item.userId == friendupdate.userid);
        fixInfo.status = friendupdate.onOrOffline;
        fixInfo.GameID = friendupdate.GameID;
        fixInfo.deskid = friendupdate.deskID;

        GlobalClass.MyFriendList.Remove(fixInfo);
        GlobalClass.MyFriendList.Add(fixInfo);
        GlobalClass.MyFriendList.Sort();

        // A friend missing from OnlineFriends is appended without checking onOrOffline. An
        // existing entry is removed and put back only when onOrOffline is 1, so an offline update
        // takes it out.
        if (GlobalClass.OnlineFriends.Exists(item => item.userId == friendupdate.userid) == false)
        {
            if (GlobalClass.OnlineFriends.Contains(fixInfo))
            {
                GlobalClass.OnlineFriends.Remove(fixInfo);
            }
            GlobalClass.OnlineFriends.Add(fixInfo);
        }
        else
        {
            MessageStruct.FriendInfo onlineFInfo = GlobalClass.OnlineFriends.Find(item => item.userId == friendupdate.userid);
            onlineFInfo.status = friendupdate.onOrOffline;
            onlineFInfo.GameID = friendupdate.GameID;
            onlineFInfo.deskid = friendupdate.deskID;
            GlobalClass.OnlineFriends.Remove(onlineFInfo);

            if (friendupdate.onOrOffline == 1)
            {
                if (GlobalClass.OnlineFriends.Contains(onlineFInfo))
                {
                    GlobalClass.OnlineFriends.Remove(onlineFInfo);
                }
                GlobalClass.OnlineFriends.Add(onlineFInfo);
            }
        }

    }

    /// <summary>
    /// 收到大厅总人数
    /// </summary>
    /// <param name="message"></param>
    public void AllPlayerCountsUpdate(object message)
    {
        MessageStruct.onlinePlayerCount pcs = DataParse.AnalysisData<MessageStruct.onlinePlayerCount>((byte[])message);
        // Total player count shown in the hall.
        GlobalClass.HallInfo.onlinePlayers = pcs.playerCount;
    }


    /// <summary>
    /// 收到房间内总人数的消息队列
    /// </summary>
    /// <param name="message"></param>
    public void RoomPlayerCountsUpdate(object message)
    {
        // Each count is copied to the RoomList room with the same RoomID. Counts for rooms not in
        // the list are ignored.
        List<MessageStruct.roomPlayerCount> playerlist = DataParse.ByteListToStructList<MessageStruct.roomPlayerCount>((byte[])message);
        foreach (MessageStruct.roomPlayerCount rp in playerlist)
        {
            foreach (RoomInfo ri in GlobalClass.RoomList)
            {
                if (ri.RoomID == rp.roomID)
                    ri.OnlineUser = rp.playerCount;
            }
        }
    }


    /// <summary>
    /// 玩家钱到达排行榜的前10名
    /// </summary>
    /// <param name="message"></param>
    public void MoneyRank(object message)
    {
        List<MessageStruct.TopListResult> rank = DataParse.ByteListToStructList<MessageStruct.TopListResult>((byte[])message);
        int i = 1;
        // The ranking is rebuilt in the order received. Contains/Remove keeps an entry the server
        // repeats from appearing twice.
        GlobalClass.HallMoneyRank.Clear();
        foreach (MessageStruct.TopListResult rr in rank)
        {
            if (GlobalClass.HallMoneyRank.Contains(rr))
            {
                GlobalClass.HallMoneyRank.Remove(rr);
            }

            GlobalClass.HallMoneyRank.Add(rr);
            i++;
        }
    }

	/// <summary>
	///用户进入房间
	/// </summary>
	/// <param name="message">消息内容</param>
	public virtual void UserEnterRoom(object message)
	{
        // A single arriving player goes through SortSingle with isSingle true, so VIPs are
        // inserted near the top instead of appended.
        MessageStruct.PlayerList pstr = DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);
        SetPlayerInfo(pstr);
        AddPlayerInfoToList(pstr,true);
   
	}

    /// <summary>
    /// 收到房间内玩家列表的消息队列
    /// </summary>
    /// <param name="message"></param>
    public void RoomUserList(object message)
    {

        // A full room list clears both user lists and appends in arrival order. SortRoomUserList
        // then applies the VIP order and puts the current player first.
        List<MessageStruct.PlayerList> pstrs = DataParse.ByteListToStructList<MessageStruct.PlayerList>((byte[])message);
        GlobalClass.RoomUsersList.Clear();
        GlobalClass.OtherUsersInRoom.Clear();
        foreach (MessageStruct.PlayerList play in pstrs)
        {
            SetPlayerInfo(play);
            AddPlayerInfoToList(play, false);
        }
        SortRoomUserList();
    }
    /// <summary>
    /// 服务器对ID 为-1的玩家处理！~~
    /// </summary>
    /// <param name="message">消息内容</param>
	public virtual void UpdateSingleInfo(object message)
    {
        // Updates RoomUsersList and CurrentPlayer only; OtherUsersInRoom is not touched.
        MessageStruct.PlayerList pstr = DataParse.AnalysisData<MessageStruct.PlayerList>((byte[])message);
        SetPlayerInfo(pstr);
        
	}

    /// <summary>
    /// 更新桌子上其它玩家的数据
    /// </summary>
    /// <param name="play"></param>
    /// <param name="otherPlayer"></param>
    protected void UpdateDeskOtherUserInfo(MessageStruct.PlayerList play, UserInfo otherPlayer)
    {
        // Copies a PlayerList record onto an existing UserInfo, except the account. The virtual
        // money goes through Common.SQChu10 as in SetPlayerInfo.
        otherPlayer.UserID = play.userId;
        otherPlayer.NickName = new string(play.userNick).Trim('\0');
        otherPlayer.Sex = Convert.ToBoolean(play.bBoy);
        otherPlayer.WalletMoney = play.money;
        otherPlayer.ShenqiBi = Common.SQChu10(play.virtualMoney);
        otherPlayer.JiangJuan = play.Lottery;
        otherPlayer.IsVIP = play.vipPoint;
        otherPlayer.EscapeCount = play.uCutCount;
        otherPlayer.WinCount = play.uWinCount;
        otherPlayer.LoseCount = play.uLostCount;
        otherPlayer.MidCount = play.uMidCount;
        otherPlayer.Experience = play.experience;
        otherPlayer.LogoName = new string(play.logoID).Trim('\0');
    }

    void AddPlayerInfoToList(MessageStruct.PlayerList play, bool isSignle)
    {
        MessageStruct.FriendInfo fi = new MessageStruct.FriendInfo();
        // Records with an ID of 0 or less, or a blank nickname, are skipped, as in SetPlayerInfo.
        if (play.userId <= 0 || string.IsNullOrEmpty(new string(play.userNick).Trim('\0')))
        {
            return;
        }
        fi.bBoy = play.bBoy;
        // Room members start with no desk (-1), group -1 and status 1. Room and game come from
        // CurrentRoomInfo, which must be set before room messages arrive.
        fi.deskid = -1;
        fi.groupid = -1;
        fi.isVip = play.vipPoint;
        fi.loginName = play.username;
        fi.roomid = GlobalClass.CurrentRoomInfo.RoomID;
        fi.status = 1;
        fi.userId = play.userId;
        fi.userNick = play.userNick;
        fi.GameID = GlobalClass.CurrentRoomInfo.GameID;

        SortSingle(fi, isSignle);
    }

    void SetPlayerInfo(MessageStruct.PlayerList play)
    {
        // Reuses the RoomUsersList entry with the same ID, or starts a new one. A new one is added
        // only after the validity check below passes.
        UserInfo user = GlobalClass.RoomUsersList.Find(item => item.UserID == play.userId);

        if (user == null)
        {
            user = new UserInfo();
        }

        // An ID of 0 or less, or a blank nickname, is logged and ignored, so such a record never
        // enters RoomUsersList.
        if (play.userId <= 0 || string.IsNullOrEmpty(new string(play.userNick).Trim('\0')))
        {
            Debug.Log("UserID:" + play.userId + "UserMoney:" + play.money + "==userNick=" + new string(play.userNick));
            Debug.Log("=bBoy=" + play.bBoy + "=experience=" + play.experience + "=logoID="
    + play.logoID + "=Lottery=" + play.Lottery +
    "=virtualMoney=" + play.virtualMoney + "=userId=" + play.userId);
            if (string.IsNullOrEmpty(new string(play.userNick).Trim('\0')))
            {
                Common.Log("==============================================空昵称玩家");
            }
            return;
        }
        user.Account = new string(play.username).Trim('\0');
        user.UserID = play.userId;
        user.NickName = new string(play.userNick).Trim('\0');
        user.Sex = Convert.ToBoolean(play.bBoy);
        user.WalletMoney = play.money;
        user.ShenqiBi = Common.SQChu10(play.virtualMoney);
        user.JiangJuan = play.Lottery;
        user.IsVIP = play.vipPoint;
        user.EscapeCount = play.uCutCount;
        user.WinCount = play.uWinCount;
        user.LoseCount = play.uLostCount;
        user.MidCount = play.uMidCount;
        user.Experience = play.experience;
        user.LogoName = new string(play.logoID).Trim('\0');


        // When the record is the current player, its fields are copied to
        // GlobalClass.CurrentPlayer as well, keeping the player's own money and stats current.
        if (GlobalClass.CurrentPlayer.UserID == user.UserID)
        {
            GlobalClass.CurrentPlayer.UserID = play.userId;
            GlobalClass.CurrentPlayer.NickName = new string(play.userNick).Trim('\0');
            GlobalClass.CurrentPlayer.Sex = Convert.ToBoolean(play.bBoy);
            GlobalClass.CurrentPlayer.WalletMoney = play.money;
            GlobalClass.CurrentPlayer.ShenqiBi = Common.SQChu10(play.virtualMoney);
            GlobalClass.CurrentPlayer.JiangJuan = play.Lottery;
            GlobalClass.CurrentPlayer.IsVIP = play.vipPoint;
            GlobalClass.CurrentPlayer.EscapeCount = play.uCutCount;
            GlobalClass.CurrentPlayer.WinCount = play.uWinCount;
            GlobalClass.CurrentPlayer.LoseCount = play.uLostCount;
            GlobalClass.CurrentPlayer.MidCount = play.uMidCount;
            GlobalClass.CurrentPlayer.Experience = play.experience;
            GlobalClass.CurrentPlayer.LogoName = new string(play.logoID).Trim('\0');
            GlobalClass.CurrentPlayer.Experience = play.experience;
        }

        // Remove then Add moves an existing user to the end of RoomUsersList.
        if (GlobalClass.RoomUsersList.Contains(user) == false)
        {
            GlobalClass.RoomUsersList.Add(user);
        }
        else
        {
            GlobalClass.RoomUsersList.Remove(user);
            GlobalClass.RoomUsersList.Add(user);
        }
    }

    void SortRoomUserList()
    {
        // OrderByDescending is a stable sort, so VIPs come first and equal users keep their order.
        // The current player is then moved to index 0. For example, [A(0), Me(0), B(1)] becomes
        // [B, A, Me] and then [Me, B, A].
        GlobalClass.OtherUsersInRoom = GlobalClass.OtherUsersInRoom.OrderByDescending(ri => ri.isVip).ToList();
        
        // Single throws if the current player is missing from OtherUsersInRoom or appears more
        // than once.
        MessageStruct.FriendInfo selfItem = GlobalClass.OtherUsersInRoom.Single(item => item.userId == GlobalClass.CurrentPlayer.UserID);

        GlobalClass.OtherUsersInRoom.Remove(selfItem);
        GlobalClass.OtherUsersInRoom.Insert(0, selfItem);
    }

    void SortSingle(MessageStruct.FriendInfo fi, bool isSingle)
    {
        // Full-list loads and non-VIP arrivals replace any equal entry and append at the end.
        if (!isSingle || fi.isVip <= 0)
        {
            if (GlobalClass.OtherUsersInRoom.Contains(fi))
            {
                GlobalClass.OtherUsersInRoom.Remove(fi);
            }
            GlobalClass.OtherUsersInRoom.Add(fi);
        }
        else if (fi.isVip > 0)
        {
            bool IsVipRoomer = false;
            if (GlobalClass.OtherUsersInRoom.Contains(fi))
            {
                GlobalClass.OtherUsersInRoom.Remove(fi);
            }
            // Looks for another VIP with isVip exactly 1, not counting the current player.
            IsVipRoomer = GlobalClass.OtherUsersInRoom.Exists(item => item.isVip == 1 && item.userId != GlobalClass.CurrentPlayer.UserID);
            if (IsVipRoomer)
            {
                // Inserts at the index of the last VIP, which places the new VIP just before it.
                // For example, [Me, V1, V2, N1] with a new VIP X becomes [Me, V1, X, V2, N1].
                GlobalClass.OtherUsersInRoom.Insert(GlobalClass.OtherUsersInRoom.FindLastIndex(item => item.isVip == 1), fi);

            }
            else
            {
                // With no other VIP, the new VIP goes right after the current player at index 0.
                // Insert(1) needs at least one entry in the list.
                GlobalClass.OtherUsersInRoom.Insert(1, fi);
            }
        }
    }
    
    public virtual void LobbyLoginSuccess(object message)
    {
        // On a lobby login after a type-2 loss, the room state is cleared and the Hall scene is
        // loaded. Other types only clear the reconnect flag.
        IsConnectIngAnotherServer = false;
        if (LostConnectType == 2){

            LostConnectType = 0;
            GlobalClass.CurrentHallState = CurrentState.RoomSelect;

            GlobalClass.RoomUsersList.Clear();
            GlobalClass.RoomDeskList.Clear();
            GlobalClass.OtherUsersInRoom.Clear();
            GlobalClass.IsRequestDeskData = false;
            Application.LoadLevel("Hall");
        }
    }


    #region 收到消息,系统通知队列
    /// <summary>
    /// 返回大厅
    /// </summary>
    public void BackToHall()
    {
        // After a forced leave, logout and disconnect wait for a MyTimer timeout. Otherwise they
        // happen at once. The scene handling below runs right away in both cases.
        if (GlobalClass.IsQiangTuing == true)
        {
            Common.Log("强退断开连接1===========");
            new MyTimer(1, false)
            {
                OnTimeOut = () =>
                {
                    SmartClient.Logout();
                    SmartClient.Disconnect();
                    Common.Log("强退断开连接2===========");
                }
            }.StartTimer();
        }
        else
        {
            SmartClient.Logout();
            SmartClient.Disconnect();
        }
        // LostConnectType 2 returns to the Hall scene and also resets the match data when the
        // current room is a match room. Type 3 clears room data without changing scene. Any other
        // value is just reset to 0.
        if (LostConnectType == 2)
        {

            if (GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                GlobalClass.RoomMatchRank.Clear();     //魔将报名前排行
                GlobalClass.Level = 0;
                GlobalClass.MatchCount = 0;
            }

            LostConnectType = 0;
            GlobalClass.CurrentHallState = CurrentState.RoomSelect;

            GlobalClass.RoomUsersList.Clear();
            GlobalClass.RoomDeskList.Clear();
            GlobalClass.OtherUsersInRoom.Clear();
            GlobalClass.IsRequestDeskData = false;
            GlobalClass.IsCircleBaoMing = false;
            GlobalClass.LastViewFriendDetail = null;

            Application.LoadLevel("Hall");
        }
        else if (LostConnectType == 3)
        {
            LostConnectType = 0;
            GlobalClass.RoomUsersList.Clear();
            GlobalClass.RoomDeskList.Clear();
            GlobalClass.OtherUsersInRoom.Clear();
            GlobalClass.IsRequestDeskData = false;
        }
        else
        {
            LostConnectType = 0;
        }
    }

    /// <summary>
    /// 被顶号下线
    /// </summary>
    /// <param name="message"></param>
    public virtual void AnotherLogin(object message)
    {
        // The server reports a login elsewhere. Both connections are dropped, and IsStartHeartSend
        // is set to true so that the heartbeat loop stops counting misses. The dialog's OK closes
        // the client.
        Common.Log("收到顶人消息--------------------");
        bAnotherLogin = true;
        if (SmartClient.IsConnected())
        {
            SmartClient.Disconnect();
        }
        SmartFox sFox = new SmartFox();
        if (sFox.IsConnected)
        {
            sFox.DisConnectServer();
        }
        GlobalClass.IsStartHeartSend = true;
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Infomation;
        msg.Msg = "您的账号在其他地方登陆，被迫下线！";
        msg.MsgOKCallback = new MessageDialog.QuestionMsgConfirmDelegate(() =>
        {
        Common.CloseClient();
        });
        GlobalClass.MsgBox.AddToBuffer(msg);
    }
    #endregion


    #region 私信
    /// <summary>
    /// 私聊消息
    /// </summary>
    /// <param name="message"></param>
    public virtual void ReceiveChatMessage(object message)
    {
        int isAllowSecertChat = UserPrefs.getInstance().IsAllowChatInSecret;
        // A setting value of 2 drops every private message. Messages from senders whose login name
        // is not in MyFriendList are dropped as well.
        if (isAllowSecertChat == 2) return;
        MessageStruct.ChatMessageResult ChatResult = DataParse.AnalysisData<MessageStruct.ChatMessageResult>((byte[])message);
        if (!GlobalClass.MyFriendList.Exists(item => new string(item.loginName).Trim('\0') == new string(ChatResult.loginname).Trim('\0'))) return;
        string SendLoginName = new string(ChatResult.loginname).Trim('\0');
        int i = 0;
        // Counts this sender's messages already queued. NotReadmsgCount goes up only for a
        // sender's first queued message, so it counts senders, not messages.
        foreach (MessageStruct.ChatMessageResult chatmessage in GlobalClass.ChatMessageResultList)
        {
            if (new string(chatmessage.loginname).Trim('\0').Equals(SendLoginName))
            {
                i++;
            }
        }
        if (i == 0) GlobalClass.CurrentPlayer.NotReadmsgCount++;
        GlobalClass.ChatMessageResultList.Add(ChatResult);
        string SelectName = string.Empty;
        if (PrivateDialogBox != null && PrivateDialogBox.SelectedFriendInfo.loginName != null)
        {
            SelectName = new string(PrivateDialogBox.SelectedFriendInfo.loginName).Trim('\0');
        }
        string loginname = string.Empty;
        if (PrivateDialogBox != null && ChatResult.loginname != null)
        {
            loginname = new string(ChatResult.loginname).Trim('\0');
        }
        // If the open private window is for this sender, the message just queued is shown right
        // away, taken off the queue, and the unread count goes back down.
        if (PrivateDialogBox != null && SelectName.Equals(loginname))
        {
            string friendName = string.Empty;
            MessageStruct.FriendInfo fi = new MessageStruct.FriendInfo();
            fi = GlobalClass.MyFriendList.Find(item => new string(item.loginName).Trim('\0').Equals(loginname));
            friendName = new string(fi.userNick).Trim('\0');
            PrivateDialogBox.AddChatMessage(friendName, new string(GlobalClass.ChatMessageResultList[GlobalClass.ChatMessageResultList.Count - 1].msg).Trim('\0'), false);
            GlobalClass.ChatMessageResultList.RemoveAt(GlobalClass.ChatMessageResultList.Count - 1);
            GlobalClass.CurrentPlayer.NotReadmsgCount -= 1;
        }
        else if(PrivateDialogBox != null && loginname.Equals("admin") && SelectName.Equals("admin")){
            string friendName = "系统管理员";
            PrivateDialogBox.AddChatMessage(friendName, new string(GlobalClass.ChatMessageResultList[GlobalClass.ChatMessageResultList.Count - 1].msg).Trim('\0'), false);
            GlobalClass.ChatMessageResultList.RemoveAt(GlobalClass.ChatMessageResultList.Count - 1);
            GlobalClass.CurrentPlayer.NotReadmsgCount -= 1;
        }
    }
    /// <summary>
    ///发送私聊消息
    /// </summary>
    /// <param name="loginName"></param>
    /// <param name="data"></param>
    public virtual void SendChatMessage(string message, char[] account)
    {
        MessageStruct.ChatMessage SendMsg = new MessageStruct.ChatMessage();
        // The account is trimmed of NULs and spaces. DataParse.InitCharArray is given widths 32
        // and 256 with ' ' as the fill character before sending 200/410.
        string LName = new string(account).Trim('\0');
        SendMsg.loginname = DataParse.InitCharArray(LName.Trim().ToCharArray(), 32, ' ');
        SendMsg.msg = DataParse.InitCharArray(message.Trim().ToCharArray(), 256, ' ');
        SendData<MessageStruct.ChatMessage>(SendMsg, 200, 410);
    }
    #endregion

    #region 喇叭

    /// <summary>
    /// 请求一个喇叭
    /// </summary>
    public virtual void GetPropCount(int id)
    {
        MessageStruct.GetPropNum sendstr = new MessageStruct.GetPropNum();
        sendstr.propID = id;

        // Requests the count of prop id over 200/515. ReceivedPropCount stores only prop 14's
        // count, into LabaCount.
        SendData<MessageStruct.GetPropNum>(sendstr, 200, 515);
    }


    /// <summary>
    /// 获取服务器返回的道具消息
    /// </summary>
    /// <param name="message"></param>
    public void ReceivedPropCount(object message)
    {
        MessageStruct.GetPropNumResult getobject = DataParse.AnalysisData<MessageStruct.GetPropNumResult>((byte[])message);
        Common.Log("接收返回的道具数量，数量为：" + getobject.num);
        if (getobject.propID.Equals(14))
        {
            GlobalClass.LabaCount = getobject.num;
        }
    }
    public List<MessageStruct.ReceivedPresent> Present = new List<MessageStruct.ReceivedPresent>();

    /// <summary>
    /// 接受赠送道具
    /// </summary>
    /// <param name="message"></param>
    public void ReceivePresent(object message)
    {
        // Received gifts are queued in Present for the UI. 200/232 is then sent through
        // SmartClient, or through a new SmartFox wrapper when SmartClient is disconnected.
        Present.Add(DataParse.AnalysisData<MessageStruct.ReceivedPresent>((byte[])message));
        Common.FlashWindow();
        if (SmartClient.IsConnected())
        {
            SendData(200, 232);
        }
        else
        {
            SmartFox sFox = new SmartFox();
            sFox.SendData(200, 232);
        }
    }

    /// <summary>
    /// 房间系统广播
    /// </summary>
    /// <param name="message"></param>
    /// 
    public void SendRoomSpeakerMsg(string message, string account)
    {
        MessageStruct.ChatMessage SendMsg = new MessageStruct.ChatMessage();
        // Same padding as SendChatMessage, but sent to the room (300/42) with the account as
        // given.
        SendMsg.loginname = DataParse.InitCharArray(account.Trim().ToCharArray(), 32, ' '); ;
        SendMsg.msg = DataParse.InitCharArray(message.Trim().ToCharArray(), 256, ' ');
        SendData<MessageStruct.ChatMessage>(SendMsg, 300, 42);
    }

	/// <summary>
	///  房间喇叭消息
	/// </summary>
	/// <param name="message">Message.</param>
	public virtual void RoomSpeakerMsg(object message)
    {

    }
    /// <summary>
    /// 大喇叭消息（占用全局）
    /// </summary>
    /// <param name="data"></param>
    public virtual void BigLabaMessage(object message)
    {
    }
    /// <summary>
    /// 大厅的系统  消息队列
    /// </summary>
    /// <param name="message"></param>
    public virtual void RoomGeneralMsg(object message)
    {

    }
#endregion

	/// <summary>
    /// 发送游戏聊天消息
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="account">Account.</param>
	public virtual void SendGameChat(string message, string nickname)
    {

    }
    

    /// <summary>
    /// 收到邀请消息队列
    /// </summary>
    /// <param name="message"></param>
    public virtual void ReceiveInvate(object message)
    {

    }
   
    #region  获取游戏配置信息
    //请求魔将  获取游戏的配置信息  所有游戏共用
	public void GetGameConfigData(object message)
	{
		// Stored globally and then handed to the SetGameConfigData hook, which subclasses override
		// to apply it.
		GlobalClass.ConfigData = DataParse.AnalysisData<MessageStruct.MaJiangSettingData>((byte[])message);
		Common.Log("GetGameConfigData  获取游戏的配置信息 ConfigData.diZhu" + GlobalClass.ConfigData.diZhu);
		SetGameConfigData();	
	}
	//托管牌局
	public virtual void TuoGuanAction(object message)
	{
		
	}
	/// <summary>
	/// 设置游戏的配置信息
	/// </summary>
	public virtual void SetGameConfigData()
	{
		
	}
	#endregion

    #region 其他消息

    /// <summary>
    /// 获取服务器玩家钱币信息
    /// </summary>
    /// <param name="message"></param>
    public virtual void GetUserMoneyInfo(object message)
    {
        // Reads the LobbyLoginResult layout. Only coin, virtual money (passed through SQChu10) and
        // jiangquan are copied to CurrentPlayer.
        MessageStruct.LobbyLoginResult loginResult = DataParse.AnalysisData<MessageStruct.LobbyLoginResult>((byte[])message);
        GlobalClass.CurrentPlayer.WalletMoney = loginResult.coin;
        MonoBehaviour.print("==========================ShenQiBi:" + Common.SQChu10(loginResult.shenqi) + "__金币：" + loginResult.coin);
        GlobalClass.CurrentPlayer.ShenqiBi = Common.SQChu10(loginResult.shenqi);
        GlobalClass.CurrentPlayer.JiangJuan = loginResult.jiangquan;
    }


    /// <summary>
    /// 获取玩家详细信息
    /// </summary>
    /// <param name="?"></param>
    public void GetUserDetailInfo(int userid)
    {
        MessageStruct.GetUserInfo gui = new MessageStruct.GetUserInfo();
        gui.userid = userid;
        // Prefers SmartClient and falls back to a new SmartFox wrapper when disconnected. This is
        // the reverse of the order used by ActionAddToBlackList and SendAnswerFriendRequest.
        if (SmartClient.IsConnected())
        {
            SendData<MessageStruct.GetUserInfo>(gui, 200, 412);
        }
        else
        {
            SmartFox sFox = new SmartFox();
            sFox.SendData<MessageStruct.GetUserInfo>(gui, 200, 412);
        }
    }

    //用户请求将好友添加到黑名单
    public void ActionAddToBlackList(MessageStruct.FriendInfo selectedFriendInfo)
    {
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.Msg = "您确定要将好友【" + new string(selectedFriendInfo.userNick).Trim('\0') + "】放入黑名单吗？";
        msg.MsgType = MsgDialogType.Question;
        // The blacklist request (200/403) is sent only if the user confirms the dialog.
        msg.MsgOKCallback = new MessageDialog.QuestionMsgConfirmDelegate(() =>
        {
            MessageStruct.AddToBlackList str = new MessageStruct.AddToBlackList();
            str.friendid = selectedFriendInfo.userId;
            SmartFox sFox = new SmartFox();
            if (sFox.IsConnected)
            {
                sFox.SendData<MessageStruct.AddToBlackList>(str, 200,403);
            }
            else
            {
                SendData<MessageStruct.AddToBlackList>(str, 200, 403);
            }
        });
        GlobalClass.MsgBox.AddToBuffer(msg);

    }

    /// <summary>
    /// 尊贵的VIP会员放入黑名单的提示消息
    /// </summary>
    /// <param name="selectedFriendInfo"></param>
    public void VipCannotAddToBlackList(MessageStruct.FriendInfo selectedFriendInfo)
    {
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.Msg = "玩家【" + new string(selectedFriendInfo.userNick).Trim('\0') + "】是尊贵的VIP会员，无法将其加入黑名单";
        msg.MsgType = MsgDialogType.Infomation;
        msg.ZheZhao = 2;
        GlobalClass.MsgBox.AddToBuffer(msg);
    }

    /// <summary>
    /// 清除玩家信息
    /// </summary>
    /// <param name="deskIndex"></param>
    /// <param name="userCount"></param>
    public void UserLeaveDataClear(int deskIndex, int userCount)
    {
        // Acts only when the leaving seat is the current player's own. It clears the player's seat
        // and ready state and ends reconnect mode.
        if (deskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            GlobalClass.CurrentPlayer.DeskIndex = DeskPosition.Init;
            GlobalClass.CurrentPlayer.DeskNumber = -1;
            GlobalClass.IsReconnect = false;
            GlobalClass.CurrentPlayer.IsReady = false;
            GlobalClass.CurrentPlayer.UserState = PlayerState.USER_NO_STATE;
            // Seat objects may be the same UserInfo objects held in RoomUsersList, so their
            // direction is reset before the desk is replaced by an empty one with userCount seats.
            foreach (UserInfo ui in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (ui != null)
                {
                    ui.DeskDirection = (DeskDircetion)(-1);
                }
            }

            GlobalClass.CurrenDeskInfo = new ClientDeskInfo(userCount);
        }
	}


    /// <summary>
    /// 请求滚动消息 
    /// </summary>
    /// <param name="data"></param>
    public virtual void GetAnnouncement(object data)
    {
        List<MessageStruct.ScrollMessage> announceMent =
            DataParse.ByteListToStructList<MessageStruct.ScrollMessage>((byte[])data);
        foreach (MessageStruct.ScrollMessage scm in announceMent)
        {
            Announcement am = new Announcement();
            ScrollMsgStruct sms = new ScrollMsgStruct();
            am.Id = scm.id;
            StringBuilder sb = new StringBuilder(string.Empty);


            // Copies characters up to the first NUL. Each announcement goes into both the
            // announcement list and the scroll list, with its type.
            foreach (char cc in scm.message)
            {
                if (cc == '\0')
                {
                    break;
                }
                sb.Append(cc);
            }
            am.Message = sb.ToString();
            sms.Msg = am.Message;
            AnnouncementView.announList.AddAtBack(am);
            sms.Type = scm.type;
            AnnouncementView.ScrollMsgList.Add(sms);
        }

    }

    /// <summary>
    /// 收到系统公告消息队列
    /// </summary>
    /// <param name="message"></param>
    public virtual void ReceiveSystemAffiche(object message)
    {
        MessageStruct.Announcement annmt = DataParse.AnalysisData<MessageStruct.Announcement>((byte[])message);
        Announcement anm = new Announcement();
        anm.Id = annmt.id;
        // Message and URL are each built up to their first NUL before the announcement is added to
        // the frame view.
        foreach (char cc in annmt.message)
        {
            if (cc == '\0')
            {
                break;
            }
            anm.Message += cc;
        }
        foreach (char cc in annmt.url)
        {
            if (cc == '\0')
            {
                break;
            }
            anm.Url += cc;
        }
        AnnouncementFrameView.AddNewAnnouncement(anm);
    }
   
    protected virtual void updateAnnountList()
    {

    }
    /// <summary>
    /// 接受服务器心跳包
    /// </summary>
    /// <param name="message"></param>
    public void PutHeartBeat(object message)
    {
        // Any heartbeat reply resets the miss counter that the heartbeat loop compares with
        // NoResponseCount.
        GlobalClass.HeartReceiveCount = 0;
    }
    #region 心跳发送 线程

    /// <summary>
    /// 发送心跳数据带线程休眠
    /// </summary>
    private void SendHeartData()
    {

        // The interval is HeartSendTimer seconds, or 5 when that value is empty. A non-numeric
        // value makes int.Parse throw and ends the thread.
        int timer = 5;
        if (!string.IsNullOrEmpty(Config.GetInstance().GetNodeValue("Config/Hall/HeartSendTimer")))
        {
            timer = Int32.Parse(Config.GetInstance().GetNodeValue("Config/Hall/HeartSendTimer"));
        }

        while (true)
        {
            // A beat (200/227) is sent on every tick. Misses are counted only while RoomUsersList
            // is non-empty and IsStartHeartSend is false; otherwise the counter stays at 0.
            SendData(200, 227);
            if (GlobalClass.RoomUsersList.Count > 0 && !GlobalClass.IsStartHeartSend)
            {
                SendData(200, 227);
                int nrCount = 3;
                if (!string.IsNullOrEmpty(Config.GetInstance().GetNodeValue("Config/Hall/NoResponseCount")))
                {
                    nrCount = Int32.Parse(Config.GetInstance().GetNodeValue("Config/Hall/NoResponseCount"));
                }
                // With the defaults (5 s, limit 3) and no replies, the counter reaches 3 after
                // three ticks. The fourth tick, about 15 s after the first, disconnects.
                // OnConnectionLost runs on this worker thread, not Unity's main thread.
                if (GlobalClass.HeartReceiveCount >= nrCount)
                {
                    Common.Log("心跳断开连接。。。。。。。。。。");
                    GlobalClass.HeartReceiveCount = 0;
                    SmartClient.Disconnect();
                    OnConnectionLost();
                }
                // Counts the beat just sent as unanswered until PutHeartBeat resets the counter.
                GlobalClass.HeartReceiveCount++;
            }
            else
            {
                GlobalClass.HeartReceiveCount = 0;
            }

            Thread.Sleep(timer * 1000);
        }
    }
    /// <summary>
    /// 开始心跳
    /// </summary>
    public void StartHeart()
	{
        // This loop never ends, so each call starts another thread that sends heartbeats for the
        // program's life: it is started once, after the hall login (LoginClass.JumpHallSence).
        Heartthread = new Thread(SendHeartData);
        Heartthread.Start();
	}
    /// <summary>The heartbeat thread (the host ends it with the program).</summary>
    private static Thread Heartthread;
    /// <summary>
    /// 客户端自动断开连接
    /// </summary>
    private void SendHeart()
    {
        // A loop with the same counting rules that sends nothing. When the limit is reached it
        // calls Common.DisConnectServer, and the counter is not reset there.
        while (true)
        {
            int nrCount = 3;
            if (!string.IsNullOrEmpty(Config.GetInstance().GetNodeValue("Config/Hall/NoResponseCount")))
            {
                nrCount = Int32.Parse(Config.GetInstance().GetNodeValue("Config/Hall/NoResponseCount"));
            }

            if (GlobalClass.HeartReceiveCount >= nrCount)
            {
                Common.Log("客户端心跳断开连接。。。。。。。。。。" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
                Common.DisConnectServer();
            }

            if (GlobalClass.RoomUsersList.Count > 0 && !GlobalClass.IsStartHeartSend)
            {
                GlobalClass.HeartReceiveCount++;
            }
            else
            {
                GlobalClass.HeartReceiveCount = 0;
            }
            int timer = 5;
            if (!string.IsNullOrEmpty(Config.GetInstance().GetNodeValue("Config/Hall/HeartSendTimer")))
            {
                timer = Int32.Parse(Config.GetInstance().GetNodeValue("Config/Hall/HeartSendTimer"));
            }

            Thread.Sleep(timer * 1000);
        }

    }
    #endregion
    #endregion


    /// <summary>
    /// 系统补助玩家
    /// </summary>
    /// <param name="message"></param>
    public void SystemSendMoney(object message)
    {
        MessageStruct.PresentMoney rm = DataParse.AnalysisData<MessageStruct.PresentMoney>((byte[])message);

        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Infomation;
        // Composes the threshold, today's gift number, the amount and the daily limit from the
        // server's record.
        msg.Msg = "您金币少于" + rm.lessMoney + "，系统第" + rm.currentCount + "次赠送" + rm.money + "金币，每天赠送" + rm.totalCount + "次。";
        GlobalClass.MsgBox.AddToBuffer(msg);
    }

    #region 连接信息

    public virtual void OnJoinRoom(Room room)
    {

    }
    /// <summary>
    /// A事件当服务器出现异常或者无服务器抛出C-type
    /// </summary>
    public virtual void OnConnectionLost()
    {
    }
    

    public virtual void OnUserExitRoom(int roomId, int userId, string userName)
    {

    }

    public virtual void OnConnection(bool success, string error)
    {
        // Logs in again only when the connection succeeded and a lost-connection type is pending.
        // Every other case, including a successful connection while LostConnectType is 0, clears
        // the reconnect flag and queues the failure dialog.
        if (success && LostConnectType != 0)
        {
            ReLoginServer();
        }
		else
		{
            IsConnectIngAnotherServer = false;
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.MsgType = MsgDialogType.Infomation;
            msg.Msg = "连接服务器失败.........";
            GlobalClass.MsgBox.AddToBuffer(msg);
		}
    }
    #endregion
    public virtual void OnRoomList(Hashtable roomList)
	{
		    // Base hook that only logs. Subclasses override it to read the room table.
		    Common.Log("房间列表");
	}
    public virtual void OnLogin(bool success, string name, string error)
    {
        
    }
    /// <summary>
    /// 应用程序退出时
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        // Disconnects both connections on quit only when running inside the Unity editor.
        if (Application.isEditor)
        {
            if (SmartClient.IsConnected())
            {
                SmartClient.Disconnect();
            }
            SmartFox sFox = new SmartFox();
            if (sFox.IsConnected)
            {
                sFox.DisConnectServer();
            }
        }
    }
    /// <summary>
    /// 在自单开渲染时需要调用此方法处理接收的消息
    /// </summary>
    public virtual void FixedUpdate()
    {
        // Dispatches queued SmartFox events, so the delegates set in the constructor fire here at
        // the fixed-update rate, on the main thread.
        SmartClient.ProcessEventQueue();
    }

    public virtual void OnLogout()
    { }

    public void OnUserCountChange(Room room)
    {
    }

    #region 需要用到再次发送消息
    IEnumerator ShowTip()
    {
        // With overlapping calls, the first coroutine can clear the flag before a later call's two
        // seconds have passed.
        IsShowTips = true;
        yield return new WaitForSeconds(2.0f);
        IsShowTips = false;
    }
    public void ShowTips()
    {
        StartCoroutine(ShowTip());
    }
    IEnumerator CountTip()
    {
        // Resets the counter two seconds after the last CountTips call that started a coroutine.
        yield return new WaitForSeconds(2.0f);
        TipsCount = 0;
    }
    public void CountTips()
    {
        StartCoroutine(CountTip());
    }
    #endregion
    #region 牌局结束后返回大厅
    public virtual void LeaveDeskResult(object message)
    {

    }
    protected virtual void SendUserLeave()
    {
        // Status 0 is a normal leave. ForceUserLeave sends status 2 on the same 301/53 and sets
        // IsQiangTuing, which makes BackToHall delay the disconnect.
        MessageStruct.UserLeftAction ul = new MessageStruct.UserLeftAction();
        ul.status = 0;
        SendData<MessageStruct.UserLeftAction>(ul, 301, 53);
    }
    /// <summary>
    /// 游戏过程中强退出去
    /// </summary>
    protected virtual void ForceUserLeave()
    {
        MessageStruct.UserLeftAction ul = new MessageStruct.UserLeftAction();
        ul.status = 2;
        GlobalClass.IsQiangTuing = true;
        SendData<MessageStruct.UserLeftAction>(ul, 301, 53);

    }

    public virtual void CloseHelp()
    {
        // Closes the client only when the server connection is already gone.
        if (!SmartClient.IsConnected())
        {
            Common.Log("服务器丢失连接。。。。。。。。。。。。。。。。。。。。。。。。。");
            Common.CloseClient();
            return;
        }
    }


    #endregion


    /// <summary>
    /// 接收魔将的排行榜数据
    /// </summary>
    /// <param name="message"></param>
    public void GetMantchRank(object message)
    {
        List<MessageStruct.MatchRank> rank = DataParse.ByteListToStructList<MessageStruct.MatchRank>((byte[])message);
        // The match ranking is replaced as a whole.
        GlobalClass.RoomMatchRank.Clear();
        GlobalClass.RoomMatchRank.AddRange(rank);
    }

    /// <summary>
    /// 用户数据信息
    /// </summary>
    /// <param name="message"></param>
    public virtual void UserRank(object message)
    {
        MessageStruct.UserRank userRank = DataParse.AnalysisData<MessageStruct.UserRank>((byte[])message);
        // Stores the player's match level, winnings and match count. BackToHall resets level and
        // count when leaving a match room.
        GlobalClass.Level = userRank.level;
        GlobalClass.WinMoney = userRank.winMoney;
        GlobalClass.MatchCount = userRank.matchCount;
    }
    /// <summary>
    /// 用户详细信息
    /// </summary>
    /// <param name="message"></param>
    public void UserOtherInfo(object message)
    {
        MessageStruct.UserOtherInfo userInfo = DataParse.AnalysisData<MessageStruct.UserOtherInfo>((byte[])message);
        MessageStruct.GetUserInfoResult guir = (MessageStruct.GetUserInfoResult)GlobalClass.LastViewFriendDetail;
        // Replies for a player other than the one last opened by ReceiveFriendDetailInfo are
        // logged and ignored.
        if (userInfo.dwUserID != guir.dwUserID)
        {
            Debug.Log("请求的玩家ID和返回的ID不一致！请求的ID:" + guir.dwUserID + "____返回的ID:" + userInfo.dwUserID);
            return;
        }
        // The extra fields and new logo are merged into the stored detail, and the logo image is
        // reloaded.
        guir.age = userInfo.age;
        guir.city = userInfo.city;
        guir.email = userInfo.email;
        guir.Logo = userInfo.myHeadLogo;
        GlobalClass.LastFriendLogo = LogoLoad.GetLogo(new string(userInfo.myHeadLogo).Trim('\0'), userInfo.dwUserID, guir.bBoy == 1 ? true : false);
        GlobalClass.LastViewFriendDetail = guir;
    }

    /// <summary>
    /// 达成任务的消息
    /// </summary>
    /// <param name="message"></param>
    public virtual void CompleatMisssionMessage(object message)
    {
        
    }

    /// <summary>
    /// 比赛即将开始消息
    /// </summary>
    /// <param name="message"></param>
    public virtual void MatchBeginNotice(object message)
    {
        
    }

    /// <summary>
    /// GM向玩家发消息
    /// </summary>
    /// <param name="message"></param>
    public void GetMsgFroGm(object message)
    {
        MessageStruct.GMToPlayer gm = DataParse.AnalysisData<MessageStruct.GMToPlayer>((byte[])message);
        MessageBufferStruct msg = new MessageBufferStruct();
        // Shown as an information dialog, with the server text trimmed of NUL padding.
        msg.Msg = "GM提示您：\r\n" + new string(gm.msgContent).Trim('\0');
        msg.MsgType = MsgDialogType.Infomation;
        GlobalClass.MsgBox.AddToBuffer(msg);
    }

    /// <summary>
    /// 剩余倒计时的时间 
    /// </summary>
    /// <param name="message"></param>
    public void LeftTime(object message)
    {
        MessageStruct.LeftTime lt = DataParse.AnalysisData<MessageStruct.LeftTime>((byte[])message);
        // The remaining time is overwritten on every message. A countdown thread is started only
        // when none is running.
        GlobalClass.MatchLeftTime = lt.lefttime;
        if (GlobalClass.GameTime == null)
        {
            GlobalClass.GameTime = new Thread(GameTimer);
            GlobalClass.GameTime.Start();
        }

    }


    private void GameTimer()
    {
        while (true)
        {
            // Counts down once per second and stops at 0. For example, a start value of 3 reaches
            // 0 after about three sleeps, and the thread then ends itself.
            if (GlobalClass.MatchLeftTime > 0)
            {
                GlobalClass.MatchLeftTime -= 1;
            }
            Thread.Sleep(1000);
            if (GlobalClass.MatchLeftTime == 0)
            {
                try
                {
                    // GameTime is cleared before the abort so that the next LeftTime can start a
                    // new thread. After the catch logs the ThreadAbortException, .NET raises it
                    // again at the end of the catch, so the thread still ends.
                    Thread current = GlobalClass.GameTime;
                    GlobalClass.GameTime = null;
                    current.Abort();
                }
                catch (ThreadAbortException ex)
                {
                    Common.Log("终止定时器异常:" + ex.Message);
                }
            }
        }

    }
    #region 服务器维护通知

    /// <summary>
    /// 接收服务器维护消息
    /// </summary>
    public virtual void Get_ServerReset(object message)
    {
        // Handled like AnotherLogin: both connections are dropped and heartbeat counting stops.
        // The maintenance notice's OK closes the client.
        Common.Log("收到服务器维护消息--------------------");
        bAnotherLogin = true;
        if (SmartClient.IsConnected())
        {
            SmartClient.Disconnect();
        }
        SmartFox sFox = new SmartFox();
        if (sFox.IsConnected)
        {
            sFox.DisConnectServer();
        }
        GlobalClass.IsStartHeartSend = true;
        MessageBufferStruct msg = new MessageBufferStruct();
        msg.MsgType = MsgDialogType.Infomation;
        msg.Msg = "服务器即将例行维护，请及时下线！";
        msg.MsgOKCallback = new MessageDialog.QuestionMsgConfirmDelegate(() =>
        {
            Common.CloseClient();
        });
        GlobalClass.MsgBox.AddToBuffer(msg);
    }
    #endregion
}
