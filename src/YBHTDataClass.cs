/*
 * Declares fixed binary layouts for game messages, each as a struct nested in YBHTDataClass so
 * callers write YBHTDataClass.BetResult and so on. Every struct except BOMB has Sequential layout
 * with Pack = 1, so fields sit back to back in declaration order with no alignment padding.
 * Strings are inline ByValTStr buffers and arrays are inline ByValArray blocks, both of fixed
 * length, so each struct has a constant marshaled size. Many struct names match members of the
 * RequestID and ReceiveID enums. The class holds no state, and its constructor does nothing.
 */
using System.Runtime.InteropServices;

public class YBHTDataClass
{
    public YBHTDataClass()
    {

    }

    /// <summary>
    /// Pack = 1 puts betMoney at offset 1, right after deskIndex, for a 6-byte struct. With default
    /// packing the int would move to offset 4 and the struct would grow to 12 bytes, which breaks
    /// the packed layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BetResult
    { //下注结果    
        public byte deskIndex;    
        public int betMoney;    
        public byte bAllIn; //是否是全下
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BigSmallCard
    {
        public byte card;//牌面值    
        public byte station;//位置
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CHOOSE_TABLE_CARD
    {
        public byte cardindex;
        public byte drawLocation;
        public byte playerIndex;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct COMPARE_CARD
    {
        public byte cardIndex;
        public byte location;
        public byte station;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct COMPARE_RESULT
    {
        //比牌结果    
        public byte cardIndex1;
        //比牌双方的牌    
        public byte location1;
        public byte cardIndex2;
        public byte location2;
        public byte playerIndex;
        public byte dealer;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DISCARD_ALL_PLAYERS
    {
        public byte cardIndex;
        public byte location;
        public byte dir;
        public byte discardStatusd;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DISCARD_CARD
    { 
        public byte card;
        public byte station;
        public byte matchCardindex;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DRAW_ALL_PLAYERS
    {
        public byte cardIndex;
        public byte location;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DRAW_CARD
    { 
        public byte card;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FlodBet
    { 
        //玩家流牌信息   
        public byte deskIndex;
    };
    /// <summary>
    /// One byte; GEN_CHANGED below starts with the same isChanged byte and then adds the player,
    /// points and list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GEN_CHANGE
    { 
        public byte isChanged;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GEN_CHANGED
    { 
        //跟的情况    
        public byte isChanged;
        public byte playerindex;
        public byte genpoint;
        /// <summary>
        /// ByValTStr embeds a fixed buffer of 27 characters, one byte each under the default Ansi
        /// character set, so the struct's size does not depend on the string. The size matches
        /// gencardString in REFRESH_TAKEN_CARD.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
        public string genstring; //跟列表
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GET_COMPARE_CARD_INFO
    { 
        public byte location;
    };
    /// <summary>
    /// totalMoney sits at offset 1 right after goPoint, making 5 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GO
    { //玩家是否加注    
        public byte goPoint;  //加注多少分
        public int totalMoney; //上局个人底分
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GO_RESULT
    { 
        //玩家加注后反馈      
        public byte playerIndex;
        public byte goNum;
    };
    /// <summary>
    /// Marshals to 128 bytes: winMoney at offsets 0–31, winPoint 32–63, shoupai 64–79, paiXing
    /// 80–87 and bestCardType 88–127. Each array needs exactly its SizeConst length when marshaled
    /// to unmanaged memory, or marshaling fails; unmarshaling creates arrays of that length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameEnd
    { 
        //游戏结束       
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] winMoney; //玩家各自实际输赢金币数 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] winPoint; //玩家各自实际得分数 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] shoupai;//玩家手牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] paiXing;//确定2人牌型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] bestCardType;//最终手牌
    };
    /// <summary>
    /// money sits at offset 1, for 5 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameMoney
    { 
        //下注额度       
        public byte deskIndex;  //玩家位置
        public int money;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStart
    { 
        //游戏开始   
        public byte zhuangjia;
        public byte gamecount;
    };
    /// <summary>
    /// Under Ansi char marshaling the two char arrays take one byte per element. The offsets then
    /// run: zhuang at 2, centerCard 5, gameUserSatate 10, userGameMoney 42, myShouPai 74, betMoney
    /// 76, zhuBianChi 108, myStation 188, leftTime 189, lessMoney 190, for 194 bytes. Resizing any
    /// array shifts everything after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStation
    {  //游戏站点
        [MarshalAs(UnmanagedType.U1)]
        public byte gameState;
        [MarshalAs(UnmanagedType.U1)]
        public byte currentStation;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] zhuang;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] centerCard;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] gameUserSatate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] userGameMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] myShouPai;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] betMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public char[] zhuBianChi;
        public byte myStation;
        public byte leftTime;
        public int lessMoney;
    };
    /// <summary>
    /// A single 21-character buffer, the same size as the two buffers in ROB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct HT_MISSION
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string MissiondString;
    };
    /// <summary>
    /// Five single bytes, 5 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LIUJU
    {
        public byte zhuangqiangplayeronce1;
        public byte zhuangqiangplayertwice1;
        public byte zhuangqiangplayeronce2;
        public byte zhuangqiangplayertwice2;
        public byte zhuangqiangpoint;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LUCKY
    {
        public byte cardIndex;
        public byte robbedCardIndex;
        public byte handCardIndex;
        public byte robPlayerIndex;
        public byte robbedPlayerIndex;
        public byte chaoshispecel;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NEXT
    { 
        public byte playerIndex;
    };
    /// <summary>
    /// Two leading bytes put lessMoney at offset 2, for 6 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NoticeBet
    { //通知某玩家下注 
        public byte deskIndex;
        public byte betOrCall;
        public int lessMoney;
    };
    /// <summary>
    /// Three bytes and two 18-character buffers: 39 bytes, with DrawLocationCardListString starting
    /// at offset 21.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OBTAIN_TABLE_CARD
    {
        public byte playerIndex;
        public byte discardLocation;
        public byte drawLocation;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
        public string discardLocationCardListString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
        public string DrawLocationCardListString;
    };
    /// <summary>
    /// money sits at offset 1 and handCardString at bytes 5–34; its 30-character size matches
    /// REFRESH_HAND_CARD and ReconnectInfo.handCardString.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PRESIDENT
    { //坐庄
        public byte playindex;
        public int money;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string handCardString;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PRESIDENT_CONFIRM
    {
        public byte cardIndex;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct REFRESH_HAND_CARD
    {
        public byte isboom;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string handCardListString;
    };
    /// <summary>
    /// 183 characters, the same size as ReconnectInfo.GGCardString.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct REFRESH_TABLE_CARD
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 183)]
        public string tableCardListString;
    };
    /// <summary>
    /// Five count bytes, then two sets of four buffers with identical sizes 15, 27, 30 and 87, the
    /// second set named with the dm prefix. That gives 5 + 2 × 159 = 323 bytes. Nothing in the
    /// layout ties a count byte to the contents of its string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct REFRESH_TAKEN_CARD
    { 
        public byte playerIndex;
        public byte guangcount;
        public byte gencount;
        public byte dicount;
        public byte picount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string guangcardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
        public string gencardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dicardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 87)]
        public string picardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string dmguangcardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
        public string dmgencardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dmdicardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 87)]
        public string dmpicardString;
    };
    /// <summary>
    /// Strings only: 24 + 120 = 144 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RESET_TABLE_CARD
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string tableCardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 120)]
        public string tableCardListString;
    };
    /// <summary>
    /// Two bytes and two 21-character buffers: 44 bytes, with locationListString at offset 23.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ROB
    { 
        public byte robPlayerIndex;
        public byte robbedPlayerIndex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string cardListString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string locationListString;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReBet
    {  //断线重连玩家下注
        public int BetMoney;// 玩家下注金额
    }
    /// <summary>
    /// GGCardString starts at offset 4 and handCardString at 187. The four trailing bytes are at
    /// offsets 217–220, for 221 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReconnectInfo
    {
        //断线重连信息    
        public byte myDdeskIndex;
        public byte outCardIndex;
        public byte DMshoupaicount;
        public byte gamestatus;
        //游戏进行状态    
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 183)]
        public string GGCardString;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string handCardString;
        //玩家自己的手牌      
        public byte MYPoint;
        public byte DMPoint;
        public byte MYGoCount;
        public byte DMGoCpunt;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SENDPRESIDENT
    {
        public byte isPresident;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SENDSHAKE
    {
        public byte cardIndex1;
        public byte cardIndex2;
        public byte cardIndex3;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SENDSHAKECHAOSHI
    {
        public byte cardIndex;
    };
    /// <summary>
    /// The 31-character buffer is one longer than REFRESH_HAND_CARD's 30, so the two layouts are
    /// not interchangeable.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SEND_HAND_CARD
    {
        //角色手牌信息    
        public byte remainingDealerNum;
        //当前庄剩余的发牌次数    
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string handCardListString;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SEND_REFRESHSP
    {
        public byte refresh;
    };
    /// <summary>
    /// Two bytes and a 25-character buffer: 27 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SEND_TABLE_CARD
    {
        //服务器发送牌桌上的牌   
        public byte showCard;
        public byte dealer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string tableCardListString;
    };
    /// <summary>
    /// The first three bytes line up with SENDSHAKE; playerindex follows at offset 3.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SHAKE
    {
        public byte cardIndex1;
        public byte cardIndex2;
        public byte cardIndex3;
        public byte playerindex;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SHAKE_SHOW
    {
        public byte cardIndex;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SHOW_BOMB
    {
        public byte cardindex1;
        public byte cardindex2;
        public byte cardindex3;
        public byte location;
        public byte boomchaoshi;
    };
    /// <summary>
    /// The 19 single-byte fields fill offsets 0–18, so totalPoint sits at 19 and totalMoney at 23,
    /// for 27 bytes. Adding a field before the ints shifts both.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct STOP
    { 
        //玩家放弃下注
        public byte playerIndex;
        public byte goNum;
        public byte goRate;
        public byte bombNum;
        public byte shakeNum;
        public byte liuJuNum;
        public byte guangNum;
        public byte genNum;
        public byte diNum;
        public byte piNum;
        public byte taskInfo; 
        //加注权    
        public byte bird;
        public byte redDan;
        public byte cyanDan;
        public byte grassDan;
        public byte mengda;
        public byte otherPlayerGoStatus;
        public byte otherPlayerGuangStatus;
        public byte otherPlayerPiStatus;
        public int totalPoint; //上局个人得分
        public int totalMoney; //上局个人底分
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SURPRISE_MUSIC
    { 
        public byte playerIndex;
        public byte zhuangqiangmark;
    };
    /// <summary>
    /// 8 + 2 = 10 bytes; both arrays must hold exactly their declared counts when marshaled out.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SendCard
    { 
        //服务器发牌命令
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] otherplayersstation;
        //对精灵进行显示定位    
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] shoupi; //对对应的机器人显示相应的手牌
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SendCenterCard
    { 
        //桌面上的牌    
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] centerCard;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TABLE_LUCKY_CARD
    {
        public byte cardIndex1;
        public byte cardLocation1;
        public byte cardIndex2;
        public byte cardLocation2;
    };
    /// <summary>
    /// Same four bytes in the same order as TABLE_LUCKY_CARD; only the type, and so the message,
    /// differs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TABLE_LUCKY_DRAW_CARD
    {
        public byte cardIndex1;
        public byte cardLocation1;
        public byte cardIndex2;
        public byte cardLocation2;
    };
    /// <summary>
    /// Nineteen byte fields, one byte each, so the struct is 19 bytes and each field's offset is
    /// its position in the list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TAKEN_MUSIC
    { 
        public byte playindex;
        public byte sanguang;
        public byte siguang;
        public byte wuguang;
        public byte yusanguang;
        public byte getbonus;
        public byte missioncomplete;
        public byte getmissioncard;
        public byte hongdan;
        public byte caodan;
        public byte qingdan;
        public byte qingpan;
        public byte shuangkai;
        public byte bird;
        public byte mingzhong;
        public byte mingzhongtwice;
        public byte mengda;
        public byte takemypuck;
        public byte chizhuangqiang;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct THIRD_SURPRISE
    {
        public byte playindex;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TRUSTEESHIP
    {
        public byte playindex;
    };
    /// <summary>
    /// Identical to TRUSTEESHIP; only the message code tells the two apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TRUSTEESHIP_CANCEL
    {
        public byte playindex;
    };
    /// <summary>
    /// Has no StructLayout attribute, but C# structs default to sequential layout. Three byte
    /// fields need no padding, so it still marshals to 3 bytes; a wider field added here would fall
    /// under default packing.
    /// </summary>
    public struct BOMB
    {
        public byte cardIndex1;
        public byte cardIndex2;
        public byte cardIndex3;
    };
}
