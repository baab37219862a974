using System.Runtime.InteropServices;

/// <summary>
/// 游戏数据类
/// </summary>
public class YbhsDataClass
{
    /// <summary>
    /// 文档数据格式
    /// </summary>
    public struct ConfigData
    {
        /// <summary>
        /// 出牌时间
        /// </summary>
        public int OutCardsTime;

        /// <summary>
        /// 扬牌时间
        /// </summary>
        public int ChaCardTime;

        /// <summary>
        /// 钉牌时间
        /// </summary>
        public int DingCardTime;

        /// <summary>
        /// 用户等级经验数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] LevelExp;
    };

    /// <summary>
    /// 无数据的请求与通知（亮牌、顶牌、投降、放弃、过、请求英豪列表；新一轮、等待叉牌/勾牌）
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NoData
    {
    };

    /// <summary>
    /// 英豪选择
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChooseRole
    {
        /// <summary>
        /// 英豪ID
        /// </summary>
        public int roleID;
    };

    /// <summary>
    /// 英豪选择结果
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChooseRoleResult
    {
        /// <summary>
        /// 推荐英豪的位置
        /// </summary>
        public short station;
        /// <summary>
        /// 推荐的英豪的ID
        /// </summary>
        public int roleID;
    };

    /// <summary>
    /// 英豪选择超时结果
    /// </summary>
    public struct StationRoleID
    {
        /// <summary>
        /// 超时后服务器默认给出的结果
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] result;
    };


    /// <summary>
    /// 出牌
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OutCard
    {
        /// <summary>
        /// 出牌的ID
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] cardID;
    };

    /// <summary>
    /// 出牌数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OutCardResult
    {
        /// <summary>
        /// 0xFf时表示不能出  （接近64张牌的一个阈值的时候，比如还剩64,60,59,56…，上家出了K*4，下家能出AA，即剩56，58，60，6X，发牌权在你这…，而下家剩58，轮到他出牌他选择不出。。。出牌数据则是4）
        /// </summary>
        public byte OutCardType;

        /// <summary>
        /// 甩牌数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] OutCardResultData;

        /// <summary>
        /// 剩余牌
        /// </summary>
        public int leftCardNum;

        /// <summary>
        /// 甩牌者座位位置
        /// </summary>
        public int place;
    };

    /// <summary>
    /// 抓牌或者偷牌
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChaCard
    {
        /// <summary>
        /// 1.抓牌 2.偷牌 15.护钉成功 16.护钉失败 17.交钉 18.坤钉成功  19.坤钉失败
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public char[] ChaCardQuestData;
    };

    /// <summary>
    /// 抓牌或者偷牌结果
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChaCardResult
    {
        /// <summary>
        /// 抓牌或偷牌的数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] ChaCardResponseData;
    };

    /// <summary>
    /// 亮牌
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GouCard
    {
        /// <summary>
        /// 出牌的座位位置 由客户端传入
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] cardID;
    };

    /// <summary>
    /// 亮牌结果
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GouCardResult
    {
        /// <summary>
        /// 推荐英豪的座位位置
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public char[] GouCardResultData;
    };

    /// <summary>
    /// 过
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Cancel
    {
        /// <summary>
        /// 过玩家的位置
        /// </summary>
        public short station;
    };

    /// <summary>
    /// 叫牌
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CallCard
    {
        /// <summary>
        /// 叫牌玩家的位置
        /// </summary>
        public short station;
    };

    /// <summary>
    /// 亮牌
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct QiuCard
    {
        /// <summary>
        /// 亮牌的ID
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] cardIDs;
    };

    /// <summary>
    /// 亮牌结果
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct QiuCardResult
    {
        /// <summary>
        /// 纠牌的结果
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] jiuCardResult;

        /// <summary>
        /// 亮牌的结果
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] liangCardResult;
    };

    /// <summary>
    /// 状态跳转
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PhaseGoto
    {
        /// <summary>
        /// 状态id
        /// </summary>
        public int phaseID;
    };

    /// <summary>
    /// 恢复数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReloadData
    {
        /// <summary>
        /// 剩余牌的数量
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] otherCardNum;

        /// <summary>
        /// 每个位置的人物ID
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] stationRoleID;

        /// <summary>
        /// 纠牌的次数
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] qiuCardStatus;

        /// <summary>
        /// 亮牌的次数
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] liangCardStatus;

        /// <summary>
        /// 出庄家的位置 
        /// </summary>
        public short peakCardStation;

        /// <summary>
        /// 当局产生的最大牌
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] maxCards;

        /// <summary>
        /// 我的手牌数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] myCards;

        /// <summary>
        /// 当前出牌的座位位置 每轮出牌后后台修改位置
        /// </summary>
        public short opStation;

        /// <summary>
        /// 当前阶段
        /// </summary>
        public int gamePhase;

        /// <summary>
        /// 当前过牌的个数
        /// </summary>
        public int cancelCount;

        /// <summary>
        /// 玩家名次
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] place;

        /// <summary>
        /// 每个玩家甩下的红十数据 88 99 TT JJ
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] outHongShiData;
    };

    /// <summary>
    /// 请求出牌
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RequestOutCard
    {
        /// <summary>
        /// 当前出牌的位置
        /// </summary>
        public short station;
    };

    /// <summary>
    /// 服务器分牌
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SendCard
    {
        /// <summary>
        /// 牌ID
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] cardID;

        /// <summary>
        /// 首叫玩家
        /// </summary>
        public short forehander;
    };

    /// <summary>
    /// 亮牌
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LiangCardResult
    {
        /// <summary>
        /// 亮牌的数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] liangCardResult;
    };

    /// <summary>
    /// 叫牌结果 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BidCardResponseData
    {
        /// <summary>
        /// 位置
        /// </summary>
        public short station;
    };

    /// <summary>
    /// 平局翻倍 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PingJuFanBei
    {
        /// <summary>
        /// 平局翻倍
        /// </summary>
        public byte Pjfb;
    };

    /// <summary>
    /// 当局结算
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameSquare
    {
        /// <summary>
        /// 钉牌后顶牌翻倍数  剩余一张牌  为4倍 ，剩余两张选4倍，剩余3张选8倍，剩余4张选16倍
        /// </summary>
        public byte Ding;

        /// <summary>
        /// 亮牌的翻倍数  得分翻倍  每一项亮牌翻 一倍 × N 比如能翻4倍，2倍（两组）
        /// </summary>
        public byte Liang;

        /// <summary>
        /// 结算的数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public char[] result;
    };
}
