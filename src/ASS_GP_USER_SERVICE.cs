/// <summary>
/// 用户服务 (MainID.MDM_GP_USER_SERVICE) 的子消息号：加好友 401、加黑名单 403、私聊 410、玩家详细信息 412
/// (the numbers CommonParent sends the same requests with).
/// </summary>
public enum ASS_GP_USER_SERVICE
{
    ASS_GP_YHGX_ADD_FRIEND = 401,
    ASS_GP_USER_ADDTO_BLACK_LIST = 403,
    ASS_GP_USER_CHAT = 410,
    ASS_GP_USER_INFO = 412,
}
