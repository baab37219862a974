/// <summary>
/// 主消息号（请求用的名字）：用户服务走大厅 (200)，自定义房间消息走房间 (300)，游戏框架走桌子 (301)。
/// Same numbers as MessageMainID.
/// </summary>
public enum MainID
{
    MDM_GP_USER_SERVICE = (int)MessageMainID.System,
    MDM_GR_CUSTOM = (int)MessageMainID.Room,
    MDM_GM_GAME_FRAME = (int)MessageMainID.Game,
}
