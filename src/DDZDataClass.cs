/*
 * Holds fixed-size binary layouts for the card game's table packets: who sits where, the deal, a
 * full table snapshot for restoring a game, played cards, play errors, the three base cards,
 * end-of-game results and timer settings. Each struct is sequential with Pack = 1, so fields sit
 * back to back with no padding, and ByValArray fields are inlined as fixed-length runs of
 * SizeConst elements. Arrays of length 3 hold one entry per seat, and card arrays reserve 20
 * one-byte slots. The byte order of fields must match the peer exactly, because interop
 * marshalling maps bytes to fields by position.
 */
using System;
using System.Runtime.InteropServices;


/// <summary>
/// Only a container for the nested structs; it has no fields or methods of its own.
/// </summary>
public class DDZDataClass
{
    //同桌通用数据结构：ST_STATION_IBEAN
    [StructLayout(LayoutKind.Sequential, Pack = 1)]  
    public struct ST_Common
    {
        /// <summary>
        /// The struct is 3 bytes: a 2-byte Int16 followed by one byte.
        /// </summary>
        public Int16 station;                           //玩家位置
        public byte flag;                               //客户端做判断
    }
    
    //发牌数据包:ST_DEAL_PACK
    [StructLayout(LayoutKind.Sequential, Pack = 1)]  
    public struct ST_Deal
    {
        /// <summary>
        /// ST_Deal is 23 bytes: 3 count bytes followed by 20 card bytes, with no gap between them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]           byCardsCount;           //每个玩家牌的数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byCards;                //扑克牌数组
    }

    //游戏数据包:GameRestoreData
    [StructLayout(LayoutKind.Sequential, Pack = 1)]  
    public struct ST_GameRestoreData
    {
        /// <summary>
        /// The whole restore snapshot is 238 bytes: nine 3-byte arrays (27), nine 20-byte card
        /// arrays (180), byBaseCards (3), byLastGive with its count (21), three Int16 seats (6) and
        /// four trailing single bytes (4), less the overlap already counted, giving 238 in total.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]           byCardsCount;               //手牌数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]           byGiveCardsCount;           //当前轮出牌数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]           byLastCardsCount;               //上轮出牌数
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byCards0;                   //手牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byCards1;                   //手牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byCards2;                   //手牌
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byGiveCards0;               //当前轮玩家出的牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byGiveCards1;               //当前轮玩家出的牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byGiveCards2;               //当前轮玩家出的牌
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byLastGiveCards0;           //上轮玩家出的牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byLastGiveCards1;           //上轮玩家出的牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byLastGiveCards2;           //上轮玩家出的牌
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]              byBaseCards;                 //底牌
        public byte             byLastGiveCount;            //当前轮牌数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byLastGive;             //当前轮牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]               byIsGiveCards;          //是否已经出过牌 0值表示未出过牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]               byLastNoGiveCards;      //上次没有出牌是玩家出牌后的手牌
        /// <summary>
        /// After 219 bytes of arrays and bytes, banker starts at offset 219, firstGiveCard at 221
        /// and whoIsOnturn at 223. Each is 2 bytes.
        /// </summary>
        public Int16            banker;                     //地主
        public Int16             firstGiveCard;               //第一个要出牌的人
        public Int16             whoIsOnturn;                //谁的轮次

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]               byBombCount;                //炸弹数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]           byMultiple;                 //积分倍数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]           byJiaoFen;                  //叫分  false:叫  true:不叫
        public byte             byJiaoFenValue;             //可以叫分的分数
        public byte             nTime;                      //剩余时间
        public byte             gameStatus;                 //游戏进度
        public byte             byIsFirstGiveCard;            //是否是新局第一次出牌
    }
    
    //出牌结果包:ST_GIVE_CARDS_RET
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_GiveCards
    {
        /// <summary>
        /// ST_GiveCards and ST_GiveCardsFail are both 23 bytes, the same as ST_Deal, so the packet
        /// size alone does not tell these three apart.
        /// </summary>
        public Int16        station;                    //玩家位置
        public byte         byCardsCount;					//出牌张数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]           byCards;					//扑克牌数组    
    }

    //出牌错误:ST_GIVECARD_ERROR
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_GiveCardsFail
    {
        public byte                 byTime;                     //剩余时间
        public byte                 byFailID;                   //错误ID
        public byte                 byCardsCount;               //出牌数量
        /// <summary>
        /// When marshalling out, an array shorter than SizeConst cannot be written into the inline
        /// slot, so fill byCards with 20 elements even if fewer cards are played.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=20)]
        public byte[]               byCards;                    //扑克牌
    }

    //底牌:ST_BASECARD
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_SendBaseCards 
    {
        /// <summary>
        /// ST_SendBaseCards is 5 bytes: a 2-byte seat followed by 3 card bytes.
        /// </summary>
        public Int16               station;                   //位置
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]               byCards;                   //扑克牌
    }
    
    //游戏结果:DDZ_ST_GAME_RESULT
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_GameResult
    {
        /// <summary>
        /// Each int is 4 bytes, so nMoney and nExpValue take 12 bytes apiece at offsets 0 and 12.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[]                nMoney;                     //获得金钱
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[]                nExpValue;                  //游戏经验
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] 
        public byte[]               byAddDouble;                //加倍情况 0x00不加 0x01本局加倍 0x10下一局加倍 0x11两局都加倍 0xff未选择
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=3)]
        public byte[]               byCardsCount;               //结束时手中牌数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byCards0;                   //结束时剩余的牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byCards1;                   //结束时剩余的牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[]               byCards2;                   //结束时剩余的牌
        public byte                 bySpring;                   //春天
        public byte                 byGameEndMode;              //游戏结束方式 正常结束 认输 掉线
        /// <summary>
        /// nTax starts at offset 92, which brings ST_GameResult to 96 bytes.
        /// </summary>
        public int                  nTax;                       //玩家服务费
        
    }

    //计时器配置：ST_GAMESETTING
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ST_SettingData    
    {
        /// <summary>
        /// ST_SettingData is 11 bytes: seven one-byte times in seconds, each from 0 to 255, then a
        /// 4-byte int.
        /// </summary>
        public byte                 byAutoReady;                //自动准备时间（秒）
        public byte                 byReadyTime;                //准备时间（秒）
        public byte                 byGiveCardsTime;            //出牌时间（秒）
        public byte                 byJiaoFenTime;              //叫分时间（秒）
        public byte                 byAddDoubleTime;            //加倍时间（秒）
        public byte                 byTrusteeTime;              //托管时间（秒）
        public byte                 byResultDlgTime;            //返回结算界面时间（秒）
        /// <summary>
        /// With Pack = 1, nDiZhu sits at offset 7. Default packing would move it to 8 and make the
        /// struct 12 bytes, which would misread the packet.
        /// </summary>
        public int                  nDiZhu;                     //庄局分数
    }
}
