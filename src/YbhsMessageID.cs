/// <summary>
/// 游戏消息ID
/// </summary>
public class YbhsMessageID
{
    /// <summary>
    /// 请求ID
    /// </summary>
    public enum RequestID : int
    {
        /// <summary>
        /// 由于玩家掉线或退出游戏时间过长,将该玩家进入游戏场地后的游戏币全部归零并退回到游戏大厅
        /// </summary>
        ASS_GM_FORCE_EXIT = 50,
        /// <summary>
        /// 用户请求加入(0x33)
        /// </summary>
        ASS_REQUEST_ENTER = 51,
        /// <summary>
        /// 用户请求肯定加入(0x34)
        /// </summary>
        ASS_REQUEST_RECOME = 52,
        /// <summary>
        /// 用户请求否定加入(0x35)
        /// </summary>
        ASS_REQUEST_LEFT = 53,
        /// <summary>
        /// 用户请求开始游戏，准备(0x36)
        /// </summary>
        ASS_REQUEST_READY = 54,
        /// <summary>
        /// 托管(0x37)
        /// </summary>
        ASS_REQUEST_TRUSTEE = 55,
        /// <summary>
        /// 请求亮牌
        /// </summary>
        OnRequestLiangCard = 106,
        /// <summary>
        /// 请求纠牌
        /// </summary>
        OnRequestQiuCard = 108,
        /// <summary>
        /// 请求投降
        /// </summary>
        OnRequestSurrender = 112,
        /// <summary>
        /// 请求钉牌
        /// </summary>
        OnRequestDingCard = 114,
        /// <summary>
        /// 请求出牌
        /// </summary>
        OnRequestOutCard = 117,
        /// <summary>
        /// 请求取消
        /// </summary>
        OnRequestCancel = 125,
        /// <summary>
        /// 推荐英豪
        /// </summary>
        OnRequestChooseRole = 130,
        /// <summary>
        /// 获取英豪
        /// </summary>
        OnRequestGetRoles = 133,
        /// <summary>
        /// 亮牌抓牌或者偷牌后过
        /// </summary>
        OnRequestPass = 135,

        
    };
    /// <summary>
    /// 响应ID
    /// </summary>
    public enum ResponseID : int
    {
        /// <summary>
        /// 用户来到用户加入本桌
        /// 告诉所有的人是谁加入，此时client只能显示用户信息，需要等用户同步完成，再加载用户
        /// </summary>
        UserJoin = 1,
        /// <summary>
        /// 用户掉线
        /// </summary>
        UserCut = 2,
        /// <summary>
        /// 用户离开本桌
        /// </summary>
        UserLeave = 3,
        /// <summary>
        /// 用户开始游戏
        /// </summary>
        UserReady = 4,
        /// <summary>
        /// 用户重新加入
        /// </summary>
        UserReCome = 5,
        /// <summary>
        /// 用户VIP属性变化
        /// </summary>
        UserProp = 9,
        /// <summary>
        /// 用户请求桌面数据桌子内桌子信息
        /// 请求桌子数据
        /// </summary>
        RoomDeskInfo = 0x000b,
        /// <summary>
        /// 桌上的全体用户信息
        /// 添加玩家
        /// </summary>
        RoomUserList = 0x000c,
        /// <summary>
        /// 返回游戏大厅用户加入游戏桌结果
        /// </summary>
        JoinDeskResult = 0x000d,
        /// <summary>
        /// 用户进入房间(0x000e)
        /// </summary>
        UserEnterRoom = 0x000e,
        /// <summary>
        /// 用户离开房间(0x000f)
        /// </summary>
        UserLeaveRoom = 0x000f,
        /// <summary>
        /// 更新台桌状态(0x0010)
        /// </summary>
        UpdateDeskData = 0x0010,
        /// <summary>
        /// 更新房间中单个玩家信息(0x0011)
        /// </summary>
        UpdateSingleInfo = 0x0011,

        /// <summary>
        /// 通知开牌(客户端主动请求) 获取游戏配置数据
        /// </summary>
        OnResponseGetConfigData = 100,
        /// <summary>
        /// 响应开始游戏
        /// </summary>
        OnResponseStartGame = 101,
        /// <summary>
        /// 洗牌
        /// </summary>
        OnResponseShuffling = 102,
        /// <summary>
        /// 发牌
        /// </summary>
        OnResponseDeal = 103,
        /// <summary>
        /// 进入下一个游戏阶段
        /// </summary>
        OnResponseTurnNextPhase = 104,
        /// <summary>
        /// 准备叫牌
        /// </summary>
        OnResponseStartJiaoCard = 105,
        /// <summary>
        /// 返回亮牌结果
        /// </summary>
        OnResponseGetLiangCardResult = 107,
        /// <summary>
        /// 返回刮牌结果
        /// </summary>
        OnResponseGetQiuCardResult = 109,
        /// <summary>
        /// 响应定牌或投降 通知定牌或者投降
        /// </summary>
        OnResponseNoticeDingCardOrSurrender = 110,
        /// <summary>
        /// 响应投降结果
        /// </summary>
        OnResponseGetSurrenderResult = 113,
        /// <summary>
        /// 响应定牌结果
        /// </summary>
        OnResponseGetDingCardResult = 115,
        /// <summary>
        /// 响应甩下一轮 下一个玩家
        /// </summary>
        OnResponseNextTurnPlayer = 116,
        /// <summary>
        /// 响应甩下这轮牌
        /// </summary>
        OnResponseGetChuCardsResult = 118,
        /// <summary>
        /// 抓牌或者偷牌
        /// </summary>
        OnResponseWaitForChaCard = 119,
        /// <summary>
        /// 亮牌
        /// </summary>
        OnResponseWaitForGouCard = 122,
        /// <summary>
        /// 过
        /// </summary>
        OnResponseGetCancelResult = 126,

        /// <summary>
        /// 断线恢复
        /// </summary>
        OnResponseRestoreData = 129,

        /// <summary>
        /// 英豪选择
        /// </summary>
        OnResponseGetChooseRoleResult = 131,
        /// <summary>
        /// 结算
        /// </summary>
        OnResponseGetSquare = 132,
        /// <summary>
        /// 获取英豪结果
        /// </summary>
        OnResponseGetRoles = 134,
        /// <summary>
        /// 胡下一轮
        /// </summary>
        OnResponseGetPassResult = 136,
        /// <summary>
        /// 通知下一轮新局开始
        /// </summary>
        OnResponseGetNewRound = 137,
        /// <summary>
        /// 平局翻倍!
        /// </summary>
        OnResponseGetPingJu = 138
    };


}
