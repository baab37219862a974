/// <summary>
/// 游戏框架 (MainID.MDM_GM_GAME_FRAME) 的子消息号：踢人 7（结果回 RoomDeskID.DeskID.KickUserResult = 7）。
/// </summary>
public enum ASS_GM_GAME_FRAME
{
    ASS_GM_KICK_PLAYER = 7,
}
