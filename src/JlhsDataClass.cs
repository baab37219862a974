/// <summary>
/// Groups the structs used as message bodies for the game server, most declared with sequential
/// layout and Pack = 1 so fields lie back to back with no padding. Fixed-size arrays are char[]
/// fields marshalled ByValArray, where SizeConst counts elements. A two-dimensional array given in
/// a summary is stored flat in row-major order, so [4][4] becomes 16 elements and [6][4] becomes
/// 24. The structs carry only data; the order of their fields is their wire layout, so reordering,
/// retyping or resizing any field shifts every later offset.
/// </summary>
public class JlhsDataClass
{
    /// <summary>
    /// A request or notice that carries no body (start, ready, cancel, new turn...).
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct NoData
    {
    }

    /// <summary>
    /// One short field, so under Pack = 1 the body is two bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct BidCardResponseData
    {
        public short station;
    }

    /// <summary>
    /// 20、來接收服務器端發來的消息
    /// {struct} CallCard
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct CallCard
    {
        /// <summary>
        /// Same single-short body as BidCardResponseData, Cancel and RequestOutCard.
        /// </summary>
        public short station;
    }


    /// <summary>
    /// 37,來接收服務器端發來的消息
    /// {struct} Cancel
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct Cancel
    {
        public short station;
    }


    /// <summary>
    /// 42, ASS_REQUEST_CHOOSE_ROLE
    /// {struct} SReqChooseRole
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct ChooseRole
    {
        /// <summary>
        /// A lone int, so the body is four bytes.
        /// </summary>
        public int roleID;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct ChooseRoleResult
    {
        /// <summary>
        /// Under Pack = 1, roleID follows station at offset 2 with no gap, making the body six
        /// bytes. Default packing would move roleID to offset 4.
        /// </summary>
        public short station;
        public int roleID;
    }


    /// <summary>
    /// This struct has no StructLayout attribute, so C#'s default sequential layout and packing
    /// apply. Because the three ints come first, LevelExp starts at offset 12 either way.
    /// </summary>
    public struct ConfigData
    {
        #region 成员变量（类中真正存储状态的部分）
        /// <summary>
        /// C++表现
        /// int               OutCardsTime;   		//出牌本钟
        /// </summary>
        public int OutCardsTime;

        /// <summary>
        /// C++表现
        /// int				ChaCardTime;		// 插牌钟时间
        /// </summary>
        public int ChaCardTime;

        /// <summary>
        /// C++表现
        /// int				DingCardTime;	// 定牌钟时间
        /// </summary>
        public int DingCardTime;

        /// <summary>
        /// C++表現
        /// char				LevelExp[64];			// 等級經驗對照表
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] LevelExp;
        #endregion
    }

    /// <summary>
    /// {struct} SUnifiedOperator_Response_GameSquare
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct GameSquare
    {
        /// <summary>
        /// Two single bytes come before the array, so under Pack = 1 result starts at offset 2.
        /// </summary>
        public byte Ding;
        public byte Liang;
        /// <summary>
        /// C++表现
        /// BYTE result[1024];
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
        public char[] result;
    }


    /// <summary>
    /// 54, ReponseGetLiangCard
    /// {struct} SUnifiedOperator_Response_LiangCardResult
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct LiangCardResult
    {
        /// <summary>
        /// C++表现
        /// BYTE nLiangCardResult[4][4];
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] liangCardResult;
    }


    /// <summary>
    /// 35,出牌響應                  
    /// UOO_OUT_RESULT             SUnifiedOperator_Response_OutCard
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct OutCard
    {
        /// <summary>
        /// C++TEST版表现为
        /// BYTE 		cardID[64];
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] cardID;
    }


    /// <summary>
    /// 34, OnReponseOutCard
    /// SUnifiedOperator_Response_OutCardResult
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct OutCardResult
    {
        /// <summary>
        /// OutCardType is one byte, so OutCardResultData starts at offset 1. The two ints then
        /// follow the array with no alignment padding.
        /// </summary>
        public byte OutCardType;
        /// <summary>
        /// C++表现
        /// BYTE			OutCardResultData[64];
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] OutCardResultData;

        public int leftCardNum;
        public int place;
    }


    /// <summary>
    /// {struct} SUnifiedOperator_Response_PhaseGoto
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct PhaseGoto
    {
        /// <summary>
        /// The whole body is this one int.
        /// </summary>
        public int phaseID;
    }


    /// <summary>
    /// {struct} SMsg_Req_QiuCard
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct QiuCard
    {
        /// <summary>
        /// C++部分表现为
        /// BYTE cardIDs[4][4];
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] cardIDs;
    }


    /// <summary>
    /// {struct} QiuCardResult
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct QiuCardResult
    {
        /// <summary>
        /// C++部分表现为
        /// BYTE nJiuCardResult[6][4];
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] jiuCardResult;

        /// <summary>
        /// C++部分表现为
        /// BYTE nLiangCardResult[4][4];
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] liangCardResult;
    }


    /// <summary>
    /// SReloadBegin
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct ReloadData
    {
        /// <summary>
        /// Arrays, shorts and ints are packed in declaration order with no padding. qiuCardStatus
        /// (24) and liangCardStatus (16) use the same element counts as the two arrays of
        /// QiuCardResult.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] otherCardNum;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] stationRoleID;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] qiuCardStatus;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] liangCardStatus;
        /// <summary>
        /// Under Pack = 1 this short, sitting between arrays, needs no alignment. Moving it would
        /// change the offset of every later field.
        /// </summary>
        public short peakCardStation;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] maxCards;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] myCards;
        public short opStation;
        public int gamePhase;
        public int cancelCount;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] place;
    }


    /// <summary>
    /// 38,出牌命令
    /// {struct} SMsg_Req_OutCard
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct RequestOutCard
    {
        /// <summary>
        /// Same one-short body as BidCardResponseData, CallCard and Cancel.
        /// </summary>
        public short station;
    }


    /// <summary>
    /// 18,來決定本局牌序  UOO_SEND_CARD            SUnifiedOperator_Response_SendCard
    /// {struct} SUnifiedOperator_Response_SendCard
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct SendCard
    {
        /// <summary>
        /// C++表现
        /// BYTE		cardID[MAX_CARDS];
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] cardID;
        /// <summary>
        /// Follows the 64-element cardID array directly.
        /// </summary>
        public short forehander;
    }

    /// <summary>
    /// 51,UOO_CALL_ROLE            SUnifiedOperator_Response_StationRoleID
    /// {struct} SUnifiedOperator_Response_StationRoleID
    /// </summary>
    public struct StationRoleID
    {
        /// <summary>
        /// Declared without StructLayout, so the default sequential layout applies. With a single
        /// field there is nothing to pad between.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] result;
    }
}
