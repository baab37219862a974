/*
 * Groups numeric message IDs into enums: IDs returned at the game desk, join-desk error codes,
 * request IDs and room-level response IDs. The numbers must match what the server sends and
 * expects.
 */
using UnityEngine;

public class RoomDeskID  {
	
	#region 消息回调_以下是游戏桌上返回的ID
	
	public enum DeskID
	{
		//=================================
		// Client Have
		UserJoin			= 1,
		UserCut			 	= 2,
		UserLeave			= 3,
		UserReady			= 4,
		UserReCome			= 5,
		TuoGuanAction		= 6,
		KickUserResult		= 7,
		UserForceExit		= 8,
		UserProp			= 9,
		//==========================
		RecomeInfo      	= 21,
		/// <summary>
		/// The values are explicit, so their order in the source does not matter; 21 is listed
		/// before 20, and 32 to 35 follow the 40s.
		/// </summary>
		RecomeFail      	= 20,
		
		LeaveDeskResult		= 23,
		
		GetGameConfigData	= 30, //拿配置 
		LeftTime			= 31, //倒计时 

		RoomSystemMsg		= 40, //系统信息
		RoomGeneralMsg		= 41, //游戏房间内文字聊天消息
		RoomSpeakerMsg		= 42, //游戏房间内喇叭消息
		
        // service framework message id
        SystemMision		= 32, // 任务
        SystemMisionType	= 33,
        SystemMisionCount	= 34,
        SystemMisionGameCountLimit = 35,
		
	}
	
	public enum JoinDeskError
	{
		/// <summary>
		/// Value 0 is the default for this enum, so an unset JoinDeskError reads as this entry.
		/// </summary>
		未知错误			= 0,
		成功坐下			= 50,
		该桌游戏玩家已满	= 51,
		已经有人存在		= 52,
		IP相同				= 53,
		密码错误			= 54,
		断线率太高			= 55,
		分数太低			= 56,
		分数太高			= 57,
		不受欢迎			= 58,
		分数不够			= 59,
		不能离开			= 60,
		比赛结束			= 61,
		您的金币不足		= 62,
		不允许旁观			= 63,
		没有查找到可用的桌子 = 64,
		黑名单				= 65,
        /// <summary>
        /// This is a distinct code from 51, even though both names describe a full table.
        /// </summary>
        此桌游戏玩家已满   = 66,
        本次比赛已结束     = 67,
        您的金币不足房主设置的金币限制 = 68,
		//End Client Have
		
		
	}
	
	#endregion 消息回调_以上是游戏桌上返回的ID
	
	#region 请求消息id
	
	public enum RequestID
	{
		RoomSystemMsg			= 40, //系统信息
		RoomGeneralMsg			= 41, //游戏房间内文字聊天消息
		RoomSpeakerMsg			= 42, //游戏房间内喇叭消息

        // service framework
        ASS_GM_FORCE_EXIT		= 50,
        ASS_REQUEST_ENTER		= 51,
        ASS_REQUEST_RECOME		= 52,
        ASS_REQUEST_LEFT		= 53,
        ASS_REQUEST_READY		= 54,
        ASS_REQUEST_TRUSTEE		= 55,

        /// <summary>
        /// These two names repeat values 41 and 42 from above. C# allows the aliases, but
        /// Enum.ToString on 41 or 42 may return either name.
        /// </summary>
        ASS_ROOM_GENERAL_MSG		= 41,
        ASS_ROOM_SPEAKER			= 42,

        ASS_REQUEST_KICK_PLAYER      = 56,	// 踢人

        // 游戏公用的请求
        ASS_REQUEST_DESK_PWD			= 33,
	}
	
	#endregion 
	
	
	#region 房间公共请求返回ID
    public enum RoomID
    {
        RoomDeskInfo		= 11, // 房间的房间信息
        RoomUserList		= 12, // 房间内的玩家信息
        JoinDeskResult		= 13, // 加入桌子返回信息
        UserEnterRoom		= 14, // 玩家进入房间
        UserLeaveRoom		= 15, // 玩家离开房间
        UpdateDeskData		= 16, // 单个桌子人数变化后组包广播
        UpdateSingleInfo	= 17, // 单个玩家金钱变化或者输赢后组包广播
        GetGameLevelInfo	= 18, // 获取房间级别数据
        SystemSendMoney		= 19, // 系统送金币后的广播

        RoomSystemMsg		= 40, // 系统信息
        RoomGeneralMsg		= 41, // 游戏房间内文字聊天消息
        RoomSpeakerMsg		= 42, // 游戏房间内喇叭消息
        GetMantchRank		= 43, //获取比赛排名
        UserRank			= 44, // 单个玩家排名发生变化
		
        /// <summary>
        /// The value 20 sits between RoomDeskInfo's range and the chat IDs. RoomID shares 40 to 42
        /// with the other enums here.
        /// </summary>
        UpdateSigleDesk		= 20,   // 单个桌子信息变化后组包广播
        //返回房间密码
        ASS_RESPONSE_DESK_PWD = 45,
    }
	
	#endregion
	
}
