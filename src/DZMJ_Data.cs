/*
 * Defines the numeric message codes exchanged with the game server, split into outgoing requests
 * and incoming notifications, and the structs that mirror each message body. StructLayout
 * Sequential with Pack = 1 lays out fields in declaration order with no padding. Each ByValArray
 * SizeConst fixes an inline array length, so every field offset and the marshaled size follow from
 * the declarations. The sizes noted below assume that each char element marshals as one byte, as
 * it does under the default Ansi character set.
 */
using UnityEngine;
using System.Runtime.InteropServices;

//服务器发过来的消息ID结构
public class DzmjMessageID
{
    //请求ID结构
    public enum RequestID
    {
        /// <summary>
        /// Outgoing codes use two ranges: 50 to 55 for table-level requests and 1 to 13 for in-hand
        /// actions. Every value is set explicitly, so reordering members keeps the numbers, but
        /// changing a number breaks agreement with the server.
        /// </summary>
        ASS_GM_FORCE_EXIT = 50, //强制退出游戏服务器
        ASS_REQUEST_ENTER = 51,
        ASS_REQUEST_RECOME = 52,
        ASS_REQUEST_LEFT = 53,
        ASS_REQUEST_READY = 54,
        ASS_REQUEST_TRUSTEE = 55,

        ASS_REQUEST_CHUPAI = 1,
        ASS_REQUEST_CHIPAI = 2,
        ASS_REQUEST_PENGPAI = 3,
        ASS_REQUEST_MINGGANG = 4,
        ASS_REQUEST_JIANGANG = 5,
        ASS_REQUEST_ANGANG = 6,
        ASS_REQUEST_ZIMO = 7,
        ASS_REQUEST_QUIT = 8,
        ASS_REQUEST_TING = 9,
        ASS_REQUEST_PEIDANPAI = 10,
        ASS_REQUEST_PEISHOUPAI = 11,

        ASS_REQUEST_KTANGANG = 12,
        ASS_REQUEST_HUPAI = 13, //胡牌
    }
    //接收ID结构
    public enum ReceiveID
    {
        /// <summary>
        /// Incoming codes run 100 to 119 without gaps, then 122, 130 and 132 to 134. SpecialAnGang
        /// is declared among the gang codes but its value is 122, so matching goes by value, not by
        /// position.
        /// </summary>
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
        RestoreShouPai = 130, //恢复手牌

        BuHua = 132,      //玩家补花,后端广播一条补花消息
        BuPai = 133,       //玩家补花成功,后端广播其胡,杠等牌
        SendCardBuHua = 134,//开局不戥哦玩家补花
    }
}

//消息数据结构体
public class DzmjDataClass
{
    //服务器断线重连结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReconnectInfo
    {
        /// <summary>
        /// The scalar header takes 10 bytes, and the short leftnum sits at offset 4 with no
        /// padding. The arrays then bring the total to 1200 bytes (10 + 4 + 4 + 4 + 4 + 16 + 44 +
        /// 600 + 300 + 100 + 64 + 50).
        /// </summary>
        public byte currenPlayIndex;
        public byte lastmj;
        public byte gamestatus;
        public byte shaizi;
        public short leftnum;
        public byte zhuangIndex;

        public byte myDeskIndex;
        public byte circle;
        public byte eastIndex;
        /// <summary>
        /// Each SizeConst fixes how many elements are read inline, so changing any one shifts the
        /// offset of every field declared after it.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]public byte[] spcounts;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]public byte[] istings;
        public int waittime;
        public int liancount;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]public int[] chips;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 44)]public char[] mymjs;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 600)]public char[] outmjs;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 300)]public char[] lanpaimjs;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 100)]public char[] lanpais;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 64)]public char[] huaPaiListstr;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 50)] public char[] lanpaiIndex;
    }

    //发牌结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SendCard
    {
        /// <summary>
        /// Two shorts and an int fill the first 8 bytes, so mymjs starts at offset 8 and the struct
        /// marshals to 58 bytes.
        /// </summary>
        public short shaizi;
        public short zhuangjia;
        public int lianCount;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 50)]public char[] mymjs;
    }

    //游戏开始结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStart
    {
        public short eastIndex;
    }

    //海底牌结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SendPai
    {
        public byte num;
    }

    //听牌结构体
    public struct TingPai
    {
        /// <summary>
        /// This struct has no StructLayout attribute, but C# still gives it sequential layout, and
        /// byte-only fields leave no padding, so it spans 2 bytes.
        /// </summary>
        public byte deskStation;
        public byte type;
    }

    //出牌请求结构体
    public struct ChuPaiReq
    {
        /// <summary>
        /// As with TingPai, the layout is sequential and byte-only, giving 3 bytes in the order
        /// mjNum, mjCount, isTimeUp.
        /// </summary>
        public byte mjNum;
        public byte mjCount; //剩余数量
        public byte isTimeUp;
    }

    //出牌结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChuPai
    {
        public byte mjNum;
        public byte deskStation;
    }

    //暗杠发起结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AnGangAction
    {
        /// <summary>
        /// Four tile bytes come first, then type and deskStation, for 6 bytes in total.
        /// </summary>
        public byte mj1;
        public byte mj2;
        public byte mj3;
        public byte mj4;
        public byte type;
        public byte deskStation;
    }

    //亮牌结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LanPaiAction
    {
        public byte mj1;
        public byte mj2;
        public byte deskStation;
    }

    //抢杠胡牌结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct HuPaiEnd
    {
        /// <summary>
        /// Four single bytes, two 4-byte arrays, character blocks of 45, 49, 75, 75 and 48, two int
        /// arrays of 16 bytes each, then blocks of 11 and 130 give 477 bytes.
        /// </summary>
        public byte wDeskStation;
        public byte lDeskStation;
        public byte laiZi;
        public byte qiangGangHu;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]public byte[] mingGangNum;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]public byte[] anGangNum;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 45)]public char[] spList;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 49)]public char[] lpList;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 75)]public char[] fanNames;   //番型名称
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 75)]public char[] fanNums;    //番型个数
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 48)]public char[] anGangListStr;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]public int[] changPoint;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]public int[] changeWallet;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 11)]public char[] actionListStr;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 130)]public char[] shouPaiListStr;
    }

    //自摸请求结构体
    public struct ZiMoReq
    {
        public byte mjNum;
    }

    //流局结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LiuJuEnd
    {
        /// <summary>
        /// tax fills offsets 0 to 3 and the hand text fills the next 170, giving 174 bytes.
        /// </summary>
        public int tax;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 170)]public char[] shouPaiListStr;
    }

    //一圈结算结构体
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CircleEnd
    {
        /// <summary>
        /// Seven four-element int arrays of 16 bytes each lie end to end for 112 bytes, so
        /// deskStation starts at offset 96.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] wlwallet;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] level;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] exper;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] lottery;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] wlchip;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] crank;
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] deskStation;
    }

    //恢复剩余手牌
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PaiData
    {
        /// <summary>
        /// The 60-element list comes first, so deskStation sits at offset 60 and the struct is 61
        /// bytes.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 60)]public char[] mjList;
        public byte deskStation;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LanPaiReq
    {
        public byte mjNum1;
        public byte mjNum2;
        public byte mjNum3;
        public byte mjNum4;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserPropInfo
    {
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 128)]
        public char[] propInfo;
    }
}
