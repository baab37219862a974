/*
 * Defines fixed-size binary message layouts, nested in one class so they are reached as
 * YbmjDataClass.Name. Most are marked Sequential with Pack = 1, so fields sit back to back with no
 * padding. ByValTStr strings and ByValArray arrays are stored inline at their SizeConst length,
 * and with the default Ansi char set each char takes one byte. The sizes noted below follow from
 * that layout and change if any field, its order or a SizeConst changes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class YbmjDataClass
{
    #region 结构体定义

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReconnectInfo//断线重连信息
    {
        public byte currenPlayIndex;//当前出牌者
        public byte lastmj;//最后一张麻将
        public byte gamestatus;
        public byte shaizi;
        public short leftnum;
        public byte zhuangIndex;
        public byte myDeskIndex;
        public byte circle;
        public byte eastIndex; //东家的DeskIndex
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string spcounts; //特殊牌个数

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string istings; //是否听牌

        public int waittime; //各种倒计时
        public int liancount; //连庄数

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
        public string mymjs; //我的手牌

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 600)]
        public string outmjs; //出牌列表

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
        public string lanpaimjs;//烂牌麻将

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string lanpais;//烂牌列表
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string ispiaoting; //飘听数

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string lanpaiIndex; //烂牌列表
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SettingData//游戏配置
    {
        public byte beginTime;
        public byte chuPaiTime;
        public byte tingPaiTime;
        public byte faPaiTime;
        public byte fenZhangHuTime;
        public byte canPeiPai;
        public byte trusteeTime;
        public byte lanPaiTime;
        public byte cirleReadyTime;
        public byte timeUpCount;
        public int diZhu;
        public int escapeMoney;


    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PaiData	//牌信息
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 45)]
        public char[] mjList;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SendPai	//玩家手里数据
    {
        public byte num;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 38)]
        public string shouPai;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SendOtherPai //别人手里的牌
    {
        public byte num;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PeiDanPaiData
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] maJiangList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public char[] mac;
        public byte deskIndex;
        public byte currentDeskIndex;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStart//游戏开始通知
    {
        public short eastIndex;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]

    public struct SendCard//发牌
    {
        public short shaizi;       //色子
        public short zhuangjia;       //庄家
        public int lianCount;      //连庄
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 38)]
        public char[] mymjs;        // 发的牌
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChuPai//出牌
    {
        public byte mjNum;   //要出的牌
        public byte deskStation; //下一个出牌的玩家
    }
    
    /// <summary>
    /// Has no StructLayout attribute, so it takes C#'s default sequential layout. All three fields
    /// are bytes, so there is still no padding and it stays 3 bytes; the same holds for TingPai (4
    /// bytes) and ZiMoReq (1 byte).
    /// </summary>
    public struct ChuPaiReq
    {
        public byte mjNum;//要出的牌
        public byte mjCount; //牌数
        public byte isTimeUp; //0为手动，1为超时
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LiuJuHongDian //流局
    {
        public byte liuju;
        public byte hongdian; 
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct HuPaiEnd//游戏结束结果
    {

        public byte wDeskStation;       //胡牌的那家，一炮多响为：,间隔
        public byte lDeskStation;       //当前出牌哪家,胡牌的那个人的位置

        public byte laiZi;//赖子是否参与算台
        public byte qiangGangHu; //是否抢杠胡true,false

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string mingGangNum;        //明杠的个数

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string anGangNum;       //暗杠的个数

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 39)]
        public string spList;       //特殊牌链表(七对,独听,将将胡的个数)

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
        public string lpList;       //烂牌的麻将

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 23)]
        public string fanNames;           //台的名字(暗杠的只显示名称，不显示台数，其他的都必要说出台的说明)

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 23)]
        public string fanNums;       //台数目（放冲地方，点炮为总台数，自摸为冲的台数）

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
        public string anGangListStr;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
        public string changPoint;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
        public string changeWallet;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string actionListStr; //可以进行的操作

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 168)]
        public string otherSpList;

    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CircleEnd//每轮结束玩家变化的信息
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] wlwallet;//玩家钱包

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] level;//等级 

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] exper;//经验

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] lottery;//奖券

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] wlchip;//泡泡

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] crank;//财神

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] deskStation;//座位号




    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AnGangAction
    {
        public byte mj1;
        public byte mj2;
        public byte mj3;
        public byte mj4;
        public byte type;//牌的状态，明杠碰，明杠摸，暗杠等
        public byte deskStation;
        public byte piaoTingType; //飘听的类型,0非飘听,1碰飘听，2杠飘听，3摸飘听(飘听的类型)
    }
    public struct TingPai
    {
        public byte deskStation;
        public byte type;
        public byte majiang;     //听的麻将的本身
        public byte piaoTingType; //飘听的类型,0非飘听,1碰飘听，2杠飘听，3摸飘听(飘听的类型)
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct REOtherSP//回应别人是不是有特殊牌
    {
        public byte currenPlayIndex;//当前出牌者
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 168)]
        public string otherSpList;

    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RequsetOtherSP //请求服务器时候别人是否有特殊牌
    {
        public byte currentDeskIndex;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    //赖牌
    public struct LanPaiAction
    {
        public byte mj1;
        public byte mj2;
        public byte deskStation;
        public byte lanPaiPiaoTingType; //飘听的类型,0非飘听,1碰飘听，2杠飘听，3摸飘听(飘听的类型)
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
    //飘听信息
    public struct PiaoTing
    {
        public byte deskStation;
        public byte type;
        public byte majiang;
    }
  

    public struct ZiMoReq
    {
        public byte mjNum; //摸的牌
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LiuJuEnd
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string mingGangNum;        //明杠的个数

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        public string anGangNum;       //暗杠的个数

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
        public string changePoint;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
        public string changeWallet;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
        public string anGangListStr;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 168)]
        public string shouPaiList;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserPropInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] propInfo;
    }


    /// <summary>
    /// Piao-ting kinds as the code reads them from PiaoTing.type and TingPai.piaoTingType (the
    /// numbers HuPaiRule.PiaoTingKind gives and MianPianAnimation draws: 0 qingyise, 1 hunyise,
    /// 2 piao, 3 qingyise+piao, 4 hunyise+piao; 255 none, as in AnGangAction and LanPaiAction).
    /// Byte constants, so they compare with the byte fields directly.
    /// </summary>
    public static class PiaoTingType
    {
        public const byte 飘_清一色 = 0;
        public const byte 飘_混一色 = 1;
        public const byte 飘 = 2;
        public const byte 飘_清一色_飘 = 3;
        public const byte 飘_混一色_飘 = 4;
        /// <summary>
        /// The 扣听 constants reuse the values 0 to 4 of the 飘 ones, so a byte alone cannot show
        /// which set it came from, and 无 at 255 lies outside both.
        /// </summary>
        public const byte 扣听_清一色 = 0;
        public const byte 扣听_混一色 = 1;
        public const byte 扣听_飘 = 2;
        public const byte 扣听_清一色_飘 = 3;
        public const byte 扣听_混一色_飘 = 4;
        public const byte 无 = 255;
    }
    #endregion
}
