/// <summary>
/// 主协议号 (NetMessageHead.bMainID). The values are the ones the code sends and tests as
/// literals: CommonParent dispatches 100 and 200 through MessageID.AssistantID and 300 through
/// RoomDeskID.RoomID; hall requests go out as 200/xxx, room requests as 300/xxx, desk requests
/// (RoomDeskID.RequestID: enter 51, recome 52, leave 53, ready 54, trustee 55, kick 56) as 301/xxx,
/// and each game's own messages as 302/xxx (dispatched by the game's own ID enum).
/// </summary>
public enum MessageMainID
{
    /// <summary>登录：大厅/房间登录的结果。</summary>
    Login = 100,
    /// <summary>大厅系统服务：好友、聊天、排行、商城、任务、心跳……</summary>
    System = 200,
    /// <summary>房间：桌子列表、进出房间、房间聊天 (RoomDeskID.RoomID)。</summary>
    Room = 300,
    /// <summary>游戏框架：桌上的进入、离开、准备、托管 (RoomDeskID.DeskID)。</summary>
    Game = 301,
}
