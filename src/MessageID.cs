/// <summary>
/// 消息号。Messages whose main ID is MessageMainID.Login (100) or MessageMainID.System (200) are
/// dispatched through <see cref="AssistantID"/>: the member's name is the public handler method
/// (taking the body as object) that CommonParent/GameParent.OnExtensionResponse invokes on the
/// running scene script, so every name here must equal a handler's name exactly. Login and System
/// share this one enum, so no two values may be equal.
/// </summary>
public class MessageID
{
    /// <summary>
    /// Login results (main 100) are 1-9. System replies (main 200) use the number of the request
    /// they answer where there is one - 202 money rank, 206 room list, 227 heartbeat, 401-403
    /// friend add/delete/blacklist, 412 user detail, 418 invitation, 420 other info, 515 prop
    /// count, 600 task tip - and free numbers of the same range otherwise.
    /// </summary>
    public enum AssistantID
    {
        // ---- MessageMainID.Login ----
        /// <summary>登录失败</summary>
        LoginFail = 1,
        /// <summary>账号不存在（游戏中）</summary>
        AccountNotExist = 2,
        /// <summary>账号密码错误</summary>
        PasswordWrong = 3,
        /// <summary>账号已登录</summary>
        RepeatLogin = 4,
        /// <summary>登录大厅成功</summary>
        LobbyLoginSuccess = 5,
        /// <summary>被顶号下线</summary>
        AnotherLogin = 6,
        /// <summary>登录房间服务器的结果 (RoomLoginInfo)</summary>
        RoomLoginResult = 7,
        /// <summary>玩家钱币信息 (LobbyLoginResult)</summary>
        GetUserMoneyInfo = 8,

        // ---- MessageMainID.System: 大厅 ----
        /// <summary>金币排行 (TopListResult[])，请求 200/202</summary>
        MoneyRank = 202,
        /// <summary>大厅在线总人数 (onlinePlayerCount)</summary>
        AllPlayerCountsUpdate = 203,
        /// <summary>各房间在线人数 (roomPlayerCount[])</summary>
        RoomPlayerCountsUpdate = 204,
        /// <summary>游戏房间列表 (GameRoomInfo[])，请求 200/206</summary>
        GameRoomList = 206,
        /// <summary>滚动公告 (ScrollMessage[])</summary>
        GetAnnouncement = 210,
        /// <summary>系统公告 (Announcement)</summary>
        ReceiveSystemAffiche = 211,
        /// <summary>大喇叭 (ChatMessage)</summary>
        BigLabaMessage = 212,
        /// <summary>GM 消息 (GMToPlayer)</summary>
        GetMsgFroGm = 213,
        /// <summary>服务器维护</summary>
        Get_ServerReset = 214,
        /// <summary>心跳应答，请求 200/227</summary>
        PutHeartBeat = 227,
        /// <summary>比赛开始通知 (MatchBeginNotcie)</summary>
        MatchBeginNotice = 230,

        // ---- MessageMainID.System: 好友 / 聊天 ----
        /// <summary>好友申请已发出 (AddFriendRequestSuccess)，请求 200/401</summary>
        ReceiveAddFriendOK = 401,
        /// <summary>删除好友结果 (DelFriendResult)，请求 200/402</summary>
        ReceiveDelFriend = 402,
        /// <summary>加入黑名单结果 (AddToBlackListResult)，请求 200/403</summary>
        ReceiveFriendToBlackList = 403,
        /// <summary>好友列表 (FriendInfo[])</summary>
        ReceiveFriendList = 404,
        /// <summary>别人对你的好友操作 (FriendUpdateYou)</summary>
        ReceiveAskForYou = 405,
        /// <summary>好友申请的回应 (AddFriendResult)</summary>
        ReceiveAddFriendResult = 406,
        /// <summary>好友状态变化 (FriendStatusUpdate)</summary>
        FriendStateUpdate = 407,
        /// <summary>私聊消息 (ChatMessageResult)</summary>
        ReceiveChatMessage = 410,
        /// <summary>玩家详细信息 (GetUserInfoResult)，请求 200/412</summary>
        ReceiveFriendDetailInfo = 412,
        /// <summary>游戏邀请，请求 200/418</summary>
        ReceiveInvate = 418,
        /// <summary>玩家其他资料 (UserOtherInfo)，请求 200/420</summary>
        UserOtherInfo = 420,

        // ---- MessageMainID.System: 商城 / 任务 ----
        /// <summary>商城道具列表 (EShopPropList[])，登录后服务器推送</summary>
        ReceiveShopPropList = 501,
        /// <summary>我的未使用道具 (EShopPropList[])，请求 200/503</summary>
        ReceiveMyProps = 503,
        /// <summary>我正在使用的道具 (MyUsingItemList[])</summary>
        ReceiveMyUsingProps = 504,
        /// <summary>使用道具结果 (byte: 1 成功)，请求 200/507</summary>
        UseItemResult = 507,
        /// <summary>购买结果 (ShopResult)，请求 200/509</summary>
        BuyItemResult = 509,
        /// <summary>赠送结果 (ShopResult)，请求 200/511</summary>
        PresentItemResult = 511,
        /// <summary>取消使用结果 (byte: 1 成功)，请求 200/513</summary>
        CancelItemResult = 513,
        /// <summary>收到赠送的道具 (ReceivedPresent)</summary>
        ReceivePresent = 512,
        /// <summary>道具数量 (GetPropNumResult)，请求 200/515</summary>
        ReceivedPropCount = 515,
        /// <summary>任务完成提示 (taskSystemTip)，请求 200/600</summary>
        CompleatMisssionMessage = 600,
    }
}
