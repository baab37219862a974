/*
 * Numbers the game messages: ReceiveID holds values from 100 to 134, and RequestID holds 1 to 21
 * and 50 to 55. Every member has an explicit value, so declaration order has no effect, such as
 * SpecialAnGang at 122 sitting between 110 and 111.
 */
using UnityEngine;

public class YbmjMessageID 
{
    /// <summary>
    /// Gaps such as 120, 121 and 123 to 129 have no member. Casting one of them gives a value that
    /// Enum.IsDefined rejects and that no case over the named members matches.
    /// </summary>
    public enum ReceiveID
    {
        GameStart = 100, 
        SendCard = 101, 
        LiuJu = 102, 
        HuPaiEnd = 103, 
        ZiMoEnd = 104, 
        MySendPai = 105,
        OtherSendPai = 106, 
        ChiPai = 107, 
        PengPai = 108, 
        MingGang = 109, 
        JianGang = 110,
        SpecialAnGang = 122,
        GeneralMyAnGang = 111,
        GeneralOtherAnGang = 112,
        SpecialKouTingAnGang = 113,
        GeneralMyKTAnGang = 114,
        GeneralOtherKTAnGang = 115, 
        CircleEnd = 116, 
        NetCutCome = 117, 
        KouTing = 118, 
        ChuPai = 119,
        RestoreShouPai = 130,
        PiaoTing=132,
        LiuJuJiaBei=133,    //liuju后的加倍麻将
        RequestSp=134       //烂牌和特殊牌
        
    }

    /// <summary>
    /// Values 15 to 18 likewise have no name.
    /// </summary>
    public enum RequestID
    {
        ASS_GM_FORCE_EXIT = 50,
        ASS_REQUEST_ENTER = 51,//请求进入
        ASS_REQUEST_RECOME = 52,//请求从新进入
        ASS_REQUEST_LEFT = 53,//请求离开
        ASS_REQUEST_READY = 54,//请求准备
        ASS_REQUEST_TRUSTEE = 55,//请求托管
        ASS_REQUEST_CHUPAI = 1, //请求出牌
        ASS_REQUEST_CHIPAI = 2,//请求吃牌
        ASS_REQUEST_PENGPAI = 3,//请求碰牌
        ASS_REQUEST_MINGGANG = 4,//请求明杠
        ASS_REQUEST_JIANGANG = 5,//请求贱杠
        ASS_REQUEST_ANGANG = 6, //请求暗杠
        ASS_REQUEST_ZIMO = 7,   //请求自摸
        ASS_REQUEST_QUIT = 8,    //放弃请求
        ASS_REQUEST_TING = 9,   //请求听牌
        ASS_REQUEST_PEIDANPAI = 10,  //请求配单牌
        ASS_REQUEST_PEISHOUPAI = 11,   //请求配手牌
        ASS_REQUEST_KTANGANG = 12,   //请求扣听暗杠
        ASS_REQUEST_HUPAI = 13,     //请求胡牌
        ASS_REQUEST_TINGPAI = 14,     //请求烂牌
        ASS_REQUEST_SENDLASTCARD = 19,  //请求摸底牌
        ASS_GAME_PEIPAI = 20,       //请求配牌
        ASS_REQUEST_OTHERSP = 21    //请求烂牌和特殊牌

    }

 
}
