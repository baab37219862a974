/// <summary>
/// Names the integer message codes: RequestID for messages the client sends and ReceiveID for those
/// it receives. Every member has an explicit value, so reordering or inserting members leaves the
/// codes unchanged, and no value repeats within either enum. Casting an unlisted code to either
/// enum still succeeds and gives an unnamed value, which a switch sends to its default case.
/// </summary>
public class YBHUMessageID
{
    //小游戏定义

    /// <summary>
    /// 向服务器请求的类型
    /// </summary>
    public enum RequestID
    {
        //通用消息
        ASS_GM_FORCE_EXIT = 50,      //游戏强行退出
        ASS_REQUEST_ENTER = 51,      //请求进入场景
        ASS_REQUEST_RECOME = 52,     //请求再来一局
        ASS_REQUEST_LEFT = 53,       //请求离开场景
        ASS_REQUEST_READY = 54,      //请求准备
        ASS_REQUEST_TRUSTEE = 55,    //请求托管

        //下注信息
        ACS_BET = 1,                //玩家下注信息
        ACS_CHECK = 2,              //玩家下注信息
        ACS_ALL_IN = 3,             //玩家下注信息
        ACS_FOLD = 4,               //玩家下注信息
        ACS_GAMEMONEY = 5,          //个人底分

        /// <summary>
        /// Game requests start at 3001; 3008, 3010 to 3015, 3018 and 3019 are not assigned.
        /// </summary>
        COMPARE_CARD = 3001,
        SECONDGAME_RESETTABLECARD = 3002,
        DISCARD_CARD = 3003,
        DRAW_CARD = 3004,
        BOMB = 3005,
        SENDSHAKE = 3006,
        GEN_CHANGE = 3007,
        SENDPRESIDENT = 3009,

        /// <summary>
        /// Listed before 3016 and 3017; member order doesn't matter, only the explicit value.
        /// </summary>
        SEND_REFRESHSP = 3020,
        SENDGO = 3016,
        SENDSTOP = 3017,
        DETACHED = 3021,
        DETACHED_CANCEL = 3022,
        GET_COMPARE_CARD_INFO = 3023,
        SHAKE_NOTICE = 3024,

    }

    /// <summary>
    /// 从服务器返回的类型
    /// </summary>
    public enum ReceiveID
    {
        /// <summary>
        /// Values 1 to 5 repeat RequestID's ACS_BET to ACS_GAMEMONEY codes, so a code's meaning
        /// depends on its direction.
        /// </summary>
        UserJoin = 1,           //用户进入
        UserCut = 2,            //用户掉线        
        UserLeave = 3,          //用户退出        
        UserReady = 4,           //用户不走了
        UserReCome = 5,  //用户再来一次
        UserProp = 9, //道具使用信息
        RoomDeskInfo = 11,//桌子状态信息
        RoomUserList = 12,//房间用户列表
        JoinDeskResult = 13, //加入桌子结果
        UserEnterRoom = 14,// "有玩家进入房间",            
        UserLeaveRoom = 15,// "有玩家离开房间",            
        UpdateDeskData = 16,//"更新桌面数据"，            
        UpdateSingleInfo = 17, //"修改个人信息"，
        /// <summary>
        /// ReceiveID values are not sorted, so look members up by value, not position.
        /// </summary>
        LIUJU = 3129,//服务器刷新牌堆情况
        Bet = 101,      // 玩家下注信息        
        Bet_Result = 102,   // 玩家下注结果        
        Fold = 103,  //玩家流牌信息        
        GameMoney = 104,     // 游戏下注       
        Bet_Quit = 105,      //放弃下注        
        Center_Card = 106,    //游戏结束        
        Game_End = 107,       //下注        
        Game_Station = 108,   //游戏站台
        GameOK = 3131,       //断线重连验证成功
        RESET_TABLE_CARD = 3106,
        DISCARD_ALL_PLAYERS = 3107,
        DRAW_ALL_PLAYERS = 3109,
        REFRESH_HAND_CARD = 3132,
        CHOOSE_TABLE_CARD = 3133,
        OBTAIN_TABLE_CARD = 3135,
        REFRESH_TABLE_CARD = 3137,
        SHOW_BOMB = 3112,
        SHAKE = 3113,
        LUCKY = 3114,
        NEXT = 3136,
        ROB = 3115,
        JUHUAGEN = 3116,
        PRESIDENT_CONFIRM = 3117,
        TABLE_LUCKY_CARD = 3120,
        PRESIDENT = 3121,
        THIRD_SURPRISE = 3122,
        GEN_CHANGED = 3118,
        REFRESH_TAKEN_CARD = 3130,
        GO = 3127,
        GO_RESULT = 3138,
        STOP = 3128,
        COMPARE_CARD_RECIVE = 3102,
        COMPARE_RESULT = 3103,
        SEND_TABLE_CARD = 3104,
        SEND_HAND_CARD = 3105,
        TABLE_LUCKY_DRAW_CARD = 3139,
        HT_MISSION = 3140,
        TRUSTEESHIP = 3141,
        TRUSTEESHIP_CANCEL = 3142,
        TAKEN_MUSIC = 3144,
        SURPRISE_MUSIC = 3145,
        SHAKE_SHOW = 3146,

    }
}
