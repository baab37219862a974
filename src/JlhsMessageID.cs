/// <summary>
/// 協議ID代碼類
/// </summary>
public class JlhsMessageID
{
    /// <summary>
    /// 此項是 DataID_server part 之中用來決定
    /// 服務器端主動推送數據類型的內容；
    /// 
    /// 即 代碼段OnStatus收到的name內容應恒等於以下內容  
    /// </summary>
    public enum ResponseID
    {
        /// <summary>
        /// As the summary above states, the name received in OnStatus must equal one of these
        /// values. A value can only change together with the server.
        /// </summary>
        UserJoin                  =  1,  // 進入遊戲
        UserCut                   =  2,  // 斷線
        UserLeave                 =  3,  // 離線
        UserReady                 =  4,  // 已準備
        UserReCome                =  5,  // 重連
        UserProp				  =  9,  // 屬性
        RoomDeskInfo = 11, // 房間桌子訊息(於用戶列表時同步送)
        RoomUserList = 12, // 房間玩家列表
        JoinDeskResult = 13, // 加入桌子的結果
        UserEnterRoom = 14, // 進入房間(尚未加入遊戲)
        UserLeaveRoom = 15, // 離開房間
        UpdateDeskData = 16, // 桌子訊息更新
        UpdateSingleInfo = 17, // 單個訊息更新

		
        /// <summary>
        /// 用於接收服務器端獲取遊戲配置數據的響應
        /// </summary>
        OnResponseGetConfigData	          = 100,

        /// <summary>
        /// 遊戲開始廣播
        /// </summary>
        OnResponseStartGame			      = 101,
        
        /// <summary>
        /// 用於接收服務器端洗牌的響應
        /// </summary>
        OnResponseShuffling               = 102,

		/// <summary>
        /// 用於接收服務器端發牌的響應
		/// </summary>
        OnResponseDeal			          = 103,

        /// <summary>
        /// 用於接收服務器端過渡階段的響應
        /// UOO_GAMEPHASE              SUnifiedOperator_Response_PhaseGoto
        /// </summary>
        OnResponseTurnNextPhase                  = 104,

		/// <summary>
        /// 用于先接收服務器端邀請人叫牌的響應
        /// UOO_CALLCARD               SUnifiedOperator_Response_CallCard
		/// </summary>
        OnResponseStartJiaoCard                    = 105,

        /// <summary>
        /// From 100 up, response and request codes share one numbering with no overlaps: 106 and
        /// 108 are requests, while 107 and 109 are responses. A new code must not reuse a number
        /// from either enum.
        /// </summary>
        OnResponseGetLiangCardResult               = 107,

        /// <summary>
        /// 用于接收服务器端邀请人求牌返回结果的响应
        /// UOO_QIUCARD_RESULT         SUnifiedOperator_Response_QiuCardResult
		/// </summary>
        OnResponseGetQiuCardResult               = 109,
		/// <summary>
        /// UOO_DINGORSURRENDER        SUnifiedOperator_Response_GameSquare
		/// </summary>
        OnResponseNoticeDingCardOrSurrender             = 110,

		/// <summary>
        /// 当前出牌人的响应
		/// UOO_OUT_NEXT               SUnifiedOperator_Response_NextOutCard
		/// </summary>
        OnResponseNextTurnPlayer                  = 116,

		/// <summary>
        /// 用於接收服务器端的出牌响应
		/// UOO_OUT_RESULT             SUnifiedOperator_Response_OutCard
		/// </summary>
        OnResponseGetChuCardsResult                  = 118,

		/// <summary>
		/// UOO_CANCEL_INFO            SMsg_Req_ForCancel
		/// </summary>
        OnResponseGetCancelResult                  = 126,

        /// <summary>
        /// 重载游戏数据的响应 ==OnResponseRestoreData， SReloadBegin
        /// </summary>
        OnResponseRestoreData             = 129,

        /// <summary>
        ///  === OnResponseGetChooseRoleResult， SUnifiedOperator_Response_StationRoleID
        /// </summary>
        OnResponseGetChooseRoleResult     = 131,

        /// <summary>
        /// === OnResponseGetSquare, SUnifiedOperator_Response_GameSquare
        /// </summary>
        OnResponseGetSquare               = 132,

        OnResponseGetRoles                = 134,
        OnResponseGetPassResult           = 136,

        OnResponseGetNewRound           = 137
    };

    /// <summary>
    /// 此項是 ClientMsgSend(string strMsg)代碼段 
    /// 用來決定參數strMsg中每個ID所代表的具體內容；
    /// 
    /// 當客戶端調用 ClientMsgSend(string strMsg)時，
    /// 須用以下確定ID以傳遞strMsg的內容  
    /// </summary>
    public enum RequestID
    {
		/// <summary>
		/// 50 to 55 form the desk and connection block; game requests start at 106.
		/// </summary>
		ASS_GM_FORCE_EXIT					=  50,  // 強制退出桌子 
		ASS_REQUEST_ENTER					=  51,  // 用戶請求進入遊戲
		ASS_REQUEST_RECOME					=  52,  // 用戶請求重連
		ASS_REQUEST_LEFT				    =  53,  // 玩家離線
        ASS_REQUEST_READY					=  54,  // 玩家準備
        ASS_REQUEST_TRUSTEE					=  55, // 玩家設置離開狀態
		
        // SMsg_Req_JiaoCard
        OnRequestLiangCard                 = 106,

        // SMsg_Req_QiuCard
        OnRequestQiuCard                  = 108,
        OnRequestSurrender                = 112,
        OnRequestDingCard                 = 114,
		OnRequestOutCard                  = 117,
		OnRequestCancel                   = 125,

		OnRequestChooseRole               = 130,
        OnRequestGetRoles                 = 133,
        OnRequestPass                     = 135
    };
}
