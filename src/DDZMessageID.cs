using UnityEngine;

/// <summary>
/// Message ids for the game itself. 1-17 repeat the desk and room ids, game messages from the
/// server use 100-113, and requests from the client use 150-152.
/// </summary>
public class DDZMessageID {
	
	#region 服务器发送的消息ID 
	
	/// <summary>
	/// EndJiaBei is 113 and listed last, so the ordering of the list does not follow the flow of a
	/// game.
	/// </summary>
	public enum ReceiveID
	{
		//客户端与游戏服务器同桌的服务器下发消息id
		//==========================
		UserJoin			= 1,  //同桌广播玩家进入房间
		UserCut				= 2,  //广播断线
		UserLeave			= 3,  //广播离开
		UserReady			= 4,  //广播玩家已经准备
		UserReCome			= 5,  //广播玩家已经返回
		UserProp			= 9,  //发送玩家使用道具后的信息
		
		
		RoomDeskInfo		= 11, //游戏房间游戏桌消息
		RoomUserList		= 12, //游戏房间玩家消息
		JoinDeskResult		= 13, //申请加入桌子返回
		UserEnterRoom		= 14, //玩家进入房间
		UserLeaveRoom		= 15, //玩家离开房间
		UpdateDeskData		= 16, //更新游戏桌信息
		UpdateSingleInfo	= 17, //更新玩家金币信息
		
		
		
		ReceiveConfig 		= 100, 			//游戏配置数据包
		GameStart			= 101,			//游戏开始包
		FaPai				= 102,			//发牌数据包
		SendDiPaiToZhuan	= 103,			//发送底牌
		JiaoFen				= 104,			//通知玩家叫分（抢地主）
		JiaoFenResult		= 105,			//通知房间所有人叫分（抢）结果
		JiaBei				= 106,			//通知玩家加倍选择
		JiaBeiResult		= 107,			//通知加倍选择
		ChuPai				= 108,			//通知玩家出牌
		ChuPaiResult		= 109,			//通知出牌结果
		ChuPaiError			= 110,			//通知玩家出牌不对
		JieSuan				= 111,			//结算
		ReConnectHuifu		= 112,			//重连时桌面状态的恢复
		
		EndJiaBei			= 113,			//通知房间所有人加倍选择结果后续动作
	}
	
	#endregion 服务器发送的消息ID 
	
	#region 客户端发送的消息ID 
	
	public enum RequestID
	{
		/// <summary>
		/// 50-55 must stay equal to RoomDeskID.RequestID, because both enums send the same
		/// requests.
		/// </summary>
		ASS_GM_FORCE_EXIT		= 50,
		ASS_REQUEST_ENTER		= 51,
		ASS_REQUEST_RECOME		= 52,
		ASS_REQUEST_LEFT		= 53,
		ASS_REQUEST_READY		= 54,
		ASS_REQUEST_TRUSTEE		= 55,

		
		CS_REQUEST_JIAOFEN		= 150,	//请求叫分
		CS_REQUEST_ADDDOUBLE	= 151, 	//请求加倍
		CS_REQUEST_GIVECARD		= 152, 	//请求出牌
		
		
		
	}
	
	#endregion 客户端发送的消息ID 
}
