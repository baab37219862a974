/*
 * Defines, as fixed-size sequential structs, the binary bodies exchanged with the hall and room
 * servers, and the character counts that size their text arrays. A packet is a NetMessageHead
 * whose main and assistant IDs select the body type, followed by one of these structs or a run of
 * them. Hall's handlers decode bodies into these types through DataParse. Every layout is
 * byte-exact, so reordering, retyping or resizing a field changes the wire format in both
 * directions and has to match the server. FriendInfo is the one struct with behaviour of its own:
 * identity by userId and a display ordering.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// 网络消息结构体：大厅与房间服务器往来的二进制包体。
/// Every struct is sequential with Pack=1 and is packed/unpacked by DataParse through Marshal.
/// Text fields are fixed char arrays (ByValArray, SizeConst = length in chars) padded with '\0'
/// (or with the pad char DataParse.InitCharArray was given); CharSet.Unicode makes each char two
/// bytes on the wire so Chinese names and chat survive the round trip unchanged.
/// Files that name these structs bare import them with <c>using static MessageStruct;</c>.
/// </summary>
public static class MessageStruct
{
    /// <summary>账号（登录名）长度，单位字符。</summary>
    public const int MAX_Accouont_LEN = 32;
    /// <summary>聊天内容长度，单位字符。</summary>
    public const int MAX_CHAT_LEN = 256;

    /// <summary>
    /// Text lengths below count chars, not bytes: with CharSet.Unicode each char is two bytes, so
    /// NAME_LEN 32 takes 64 bytes of a body and TASK_TIP_LEN 512 takes 1024. These lengths are
    /// private, while the account and chat lengths are public for callers that build outgoing text.
    /// </summary>
    private const int NAME_LEN = 32;       // 昵称
    private const int LOGO_LEN = 64;       // 头像文件名
    private const int CITY_LEN = 32;
    private const int EMAIL_LEN = 64;
    private const int DESK_USERS_LEN = 128; // "seat,userId,state;" × 座位数
    private const int TIME_LEN = 32;       // "yyyy-MM-dd HH:mm:ss.f"
    private const int URL_LEN = 128;
    private const int PROP_NAME_LEN = 32;
    private const int PROP_INTRO_LEN = 128;
    private const int TASK_TIP_LEN = 512;
    /// <summary>
    /// Gift recipients are sent in at most 20 chars, fewer than the 32 of MAX_Accouont_LEN used by
    /// account fields elsewhere.
    /// </summary>
    private const int PRESENT_ACCOUNT_LEN = 20;
    /// <summary>
    /// Desk passwords are 5 chars, 10 bytes, in JoinDesk.
    /// </summary>
    private const int DESK_PWD_LEN = 5;

    #region 包头

    /// <summary>
    /// 20-byte head in front of every packet: size (head + body), main ID, assistant ID, and two
    /// further ints (a handle code and a reserved word) that the client leaves at 0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct NetMessageHead
    {
        /// <summary>
        /// Counts head plus body in bytes. The head alone is five ints, 20 bytes, so a one-int body
        /// such as GetUserInfo gives 24.
        /// </summary>
        public int uMessageSize;
        /// <summary>
        /// A MessageMainID value; together with bAssistantID it selects the handler and the body
        /// struct.
        /// </summary>
        public int bMainID;
        public int bAssistantID;
        public int bHandleCode;
        public int bReserve;
    }

    #endregion

    #region 大厅登录 / 用户

    /// <summary>大厅登录后的钱币信息（金币、神奇币×10、奖券）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct LobbyLoginResult
    {
        /// <summary>
        /// Read for GetUserMoneyInfo (assistant 8). Because shenqi arrives scaled by ten, a shown
        /// 2.5 arrives as 25.
        /// </summary>
        public int coin;
        public int shenqi;
        public int jiangquan;
    }

    /// <summary>房间内的一个玩家。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct PlayerList
    {
        /// <summary>
        /// Laid out in 297 bytes: 4 for userId, 64 and 64 for the two 32-char names, 1 for bBoy, 20
        /// for five ints, 128 for logoID and 16 for the four counts. Hall.LobbyLoginSuccess decodes
        /// a body only when it is at least Marshal.SizeOf of this struct long.
        /// </summary>
        public int userId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_Accouont_LEN)]
        public char[] username;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] userNick;
        /// <summary>
        /// One byte. With Pack=1 the next int starts right after it; default packing would insert
        /// three pad bytes here and shift every later field.
        /// </summary>
        public byte bBoy;
        public int experience;
        public int money;
        public int virtualMoney;
        public int Lottery;
        public int vipPoint;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = LOGO_LEN)]
        public char[] logoID;
        public int uWinCount;
        public int uLostCount;
        public int uMidCount;
        public int uCutCount;
    }

    /// <summary>请求某个玩家的详细信息。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GetUserInfo
    {
        public int userid;
    }

    /// <summary>玩家详细信息。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GetUserInfoResult
    {
        /// <summary>
        /// Answer to a GetUserInfo request, dispatched as ReceiveFriendDetailInfo (412).
        /// </summary>
        public int dwUserID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_Accouont_LEN)]
        public char[] szName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] nickName;
        public byte bBoy;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = LOGO_LEN)]
        public char[] Logo;
        public int age;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = CITY_LEN)]
        public char[] city;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = EMAIL_LEN)]
        public char[] email;
        public int dwMoney;
        public int experience;
        public int uWinCount;
        public int uLostCount;
        public int uMidCount;
        public int uCutCount;
    }

    /// <summary>玩家的其他资料（头像、年龄、城市、邮箱）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct UserOtherInfo
    {
        /// <summary>
        /// Dispatched as UserOtherInfo (420). It carries the avatar, age, city and email fields of
        /// GetUserInfoResult without the names, money or counts.
        /// </summary>
        public int dwUserID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = LOGO_LEN)]
        public char[] myHeadLogo;
        public int age;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = CITY_LEN)]
        public char[] city;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = EMAIL_LEN)]
        public char[] email;
    }

    /// <summary>大厅在线总人数。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct onlinePlayerCount
    {
        /// <summary>
        /// Dispatched as AllPlayerCountsUpdate (203). The per-room counts come as an array of
        /// roomPlayerCount for RoomPlayerCountsUpdate (204).
        /// </summary>
        public int playerCount;
    }

    /// <summary>一个房间的在线人数。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct roomPlayerCount
    {
        public int roomID;
        public int playerCount;
    }

    /// <summary>GM 发给玩家的消息。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GMToPlayer
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHAT_LEN)]
        public char[] msgContent;
    }

    /// <summary>系统赠送金币的通知。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct PresentMoney
    {
        public int lessMoney;
        public int money;
        public int currentCount;
        public int totalCount;
    }

    #endregion

    #region 房间 / 桌子

    /// <summary>大厅返回的游戏房间。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GameRoomInfo
    {
        /// <summary>
        /// Answer to a GameList request (GameRoomList, 206). szServiceIP shares the 32-char name
        /// length, so the address text is limited to 32 chars.
        /// </summary>
        public int uRoomID;
        public int uGameID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] szGameRoomName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] szServiceIP;
        public int uServicePort;
        public int coin;
        public int maxRoomPlayers;
        public int uPeopleCount;
        public byte isOneRound;
        public int limitMoney;
        public int applyMoney;
        public int serversMoney;
        public byte bMatchRoom;
        /// <summary>
        /// beginTime and endTime are TIME_LEN-char text, not numeric times, so a reader has to
        /// parse them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = TIME_LEN)]
        public char[] beginTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = TIME_LEN)]
        public char[] endTime;
    }

    /// <summary>请求一个游戏的房间列表。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GameList
    {
        /// <summary>
        /// Asks the hall for the rooms of one game; the reply is a run of GameRoomInfo entries.
        /// </summary>
        public int uGameID;
    }

    /// <summary>登录房间服务器的结果；resultID 0 为成功，deskId -1 表示没有未完成的游戏。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct RoomLoginInfo
    {
        public int resultID;
        public int uNameID;
        public int deskId;
        public int labaCount;
    }

    /// <summary>一张桌子的信息；deskPlayersInfo 为 "seat,userId,state;" 的序列。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct DeskInfo
    {
        /// <summary>
        /// The fixed fields take 4+1+1+4+1+1 = 12 bytes, followed by 256 bytes for the 128-char
        /// player text, 268 bytes in all.
        /// </summary>
        public int deskId;
        public byte deskStatus;
        public byte deskPwd;
        public int moenylimi;
        public byte isGuiBin;
        public byte bJiaBei;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DESK_USERS_LEN)]
        public char[] deskPlayersInfo;
    }

    /// <summary>花图房间的桌子信息（与 DeskInfo 同样的字段）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct YNHTDeskInfo
    {
        /// <summary>
        /// Matches DeskInfo field for field, so either struct decodes the other's bytes.
        /// </summary>
        public int deskId;
        public byte deskStatus;
        public byte deskPwd;
        public int moenylimi;
        public byte isGuiBin;
        public byte bJiaBei;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DESK_USERS_LEN)]
        public char[] deskPlayersInfo;
    }

    /// <summary>单个玩家在一张桌子上的座位变化；station -1 表示只更新桌子字段。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct OnePersonDeskInfo
    {
        public int deskId;
        public byte deskStatus;
        public byte deskPwd;
        public int moenylimi;
        public byte guiBin;
        public byte bJiabei;
        public int userId;
        /// <summary>
        /// A short, so -1 fits. The desk fields before it are laid out exactly as in DeskInfo up to
        /// bJiabei.
        /// </summary>
        public short station;
        public byte userState;
    }

    /// <summary>入桌请求；lookMode 0 坐下，1 旁观，2 匹配。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct JoinDesk
    {
        /// <summary>
        /// 21 bytes: 4 for deskId, three single bytes, 10 for the 5-char password and 4 for
        /// moenylimi.
        /// </summary>
        public int deskId;
        public byte station;
        public byte lookMode;
        public byte quickJoin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DESK_PWD_LEN)]
        public char[] password;
        public int moenylimi;
    }

    /// <summary>入桌结果；result 取 RoomDeskID.JoinDeskError 的值。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct JoinGameDeskResult
    {
        public int result;
        public int deskId;
    }

    /// <summary>玩家离开房间。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct RoomUserLeft
    {
        public int userID;
    }

    /// <summary>桌上的玩家动作（进入、离开、准备……）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct UserAction
    {
        /// <summary>
        /// 6 bytes with Pack=1: an int, then a short, with no padding after the short.
        /// </summary>
        public int deskID;
        public short station;
    }

    /// <summary>离桌；status 0 正常离开，2 强退。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct UserLeftAction
    {
        public byte status;
    }

    /// <summary>托管 / 取消托管（trustee 1 / 0）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TrusteeAction
    {
        /// <summary>
        /// 3 bytes: the seat as a short, then the flag byte.
        /// </summary>
        public short station;
        public byte trustee;
    }

    /// <summary>准备 / 取消准备（ready 1 / 0）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct RequestReady
    {
        public byte ready;
    }

    /// <summary>踢人请求。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct KickPlayer
    {
        public short station;
    }

    /// <summary>踢人结果：station 被踢的座位，station2 发起的座位。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct KickPlayerResult
    {
        /// <summary>
        /// Three single bytes, so seats here range 0-255, while KickPlayer sends its seat as a
        /// short.
        /// </summary>
        public byte bResult;
        public byte station;
        public byte station2;
    }

    /// <summary>游戏配置（底注）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct MaJiangSettingData
    {
        public int diZhu;
    }

    #endregion

    #region 聊天 / 公告

    /// <summary>发出的聊天（私聊、房间聊天、喇叭）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ChatMessage
    {
        /// <summary>
        /// Same layout as ChatMessageResult: 64 bytes of login name, then 512 bytes of text, 576
        /// bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_Accouont_LEN)]
        public char[] loginname;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHAT_LEN)]
        public char[] msg;
    }

    /// <summary>收到的聊天。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ChatMessageResult
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_Accouont_LEN)]
        public char[] loginname;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHAT_LEN)]
        public char[] msg;
    }

    /// <summary>系统公告。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct Announcement
    {
        /// <summary>
        /// 4 + 512 + 256 = 772 bytes. url is a separate 128-char field after the text.
        /// </summary>
        public int id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHAT_LEN)]
        public char[] message;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = URL_LEN)]
        public char[] url;
    }

    /// <summary>滚动消息；type 1 顶部大号滚动，2 小号信息滚动。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ScrollMessage
    {
        public int id;
        /// <summary>
        /// One byte between the id and the text, so the text starts at byte 5.
        /// </summary>
        public byte type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHAT_LEN)]
        public char[] message;
    }

    /// <summary>游戏邀请。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct InvitePlayerGameWithMe
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_Accouont_LEN)]
        public char[] loginName;
        /// <summary>
        /// Follows the 64-byte login name, so it sits at offset 64.
        /// </summary>
        public int deskIndex;
    }

    #endregion

    #region 好友

    /// <summary>
    /// 好友 / 房间内玩家列表的一项。Two entries are the same friend when their userId is equal,
    /// so the lists can find, remove and re-add an entry after its status changed; lists sort
    /// online first, then VIP, then by userId.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct FriendInfo : IEquatable<FriendInfo>, IComparable<FriendInfo>
    {
        /// <summary>
        /// Identity of the entry. Equals and GetHashCode use only this field, so entries with the
        /// same userId but a different status, VIP or desk are equal. List.Remove or IndexOf
        /// therefore finds the stored entry after an update.
        /// </summary>
        public int userId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_Accouont_LEN)]
        public char[] loginName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] userNick;
        public byte bBoy;
        public int isVip;
        public int status;      // 1 在线
        public int GameID;
        public int roomid;
        public int deskid;
        public int groupid;

        /// <summary>从房间内的玩家生成（加入黑名单时该玩家不在好友列表里）。</summary>
        public FriendInfo(UserInfo user)
        {
            // Fills every field, as a struct constructor must. The entry counts as online (status
            // 1), has no game or room (0), keeps the player's desk number and gets groupid -1.
            userId = user.UserID;
            // A null account or nickname becomes an empty array rather than null.
            loginName = (user.Account ?? string.Empty).ToCharArray();
            userNick = (user.NickName ?? string.Empty).ToCharArray();
            // Sex true maps to bBoy 1; false maps to 0.
            bBoy = (byte)(user.Sex ? 1 : 0);
            isVip = user.IsVIP;
            status = 1;
            GameID = 0;
            roomid = 0;
            deskid = user.DeskNumber;
            groupid = -1;
        }

        public bool Equals(FriendInfo other)
        {
            return userId == other.userId;
        }

        public override bool Equals(object obj)
        {
            // null and boxed objects of other types are unequal; a boxed FriendInfo is compared by
            // userId.
            return obj is FriendInfo && Equals((FriendInfo)obj);
        }

        public override int GetHashCode()
        {
            // Agrees with Equals: equal userIds give equal hashes, so hashed collections keep one
            // entry per user.
            return userId;
        }

        public int CompareTo(FriendInfo other)
        {
            // The arguments are swapped so online entries sort before offline ones. For example,
            // this online and other offline gives 0.CompareTo(1) = -1. Any status other than 1
            // counts as offline.
            int online = (other.status == 1 ? 1 : 0).CompareTo(status == 1 ? 1 : 0);
            if (online != 0) return online;
            // Also swapped, so a larger isVip sorts first. Of two online entries with isVip 1 and
            // 0, the VIP entry comes first whatever their ids.
            int vip = other.isVip.CompareTo(isVip);
            if (vip != 0) return vip;
            // Last tie-break is ascending userId, so two different users never compare equal. For
            // example, online non-VIP ids 9 and 4 order as 4, 9.
            return userId.CompareTo(other.userId);
        }
    }

    /// <summary>
    /// Body for adding, deleting and blacklisting a friend (200/401-403). Each of these three
    /// requests is a single int naming the other user.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct AddFriend
    {
        public int friendid;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct DelFriend
    {
        public int friendid;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct AddToBlackList
    {
        public int friendid;
    }

    /// <summary>好友申请已发出；result 1 成功，2-4 失败原因。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct AddFriendRequestSuccess
    {
        public int result;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] nickName;
    }

    /// <summary>对方对好友申请的回应；result 1/5 同意，4 拒绝。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct AddFriendResult
    {
        /// <summary>
        /// Carries the new friend's list fields in FriendInfo's order, but starts with result and
        /// has no GameID, so its bytes cannot be decoded as a FriendInfo.
        /// </summary>
        public int result;
        public int userId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_Accouont_LEN)]
        public char[] loginName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] userNick;
        public byte bBoy;
        public int isVip;
        public int status;
        public int roomid;
        public int deskid;
        public int groupid;
    }

    /// <summary>
    /// Answers the blacklist (403) and delete (402) requests; destUserID names the user the result
    /// is for.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct AddToBlackListResult
    {
        public int result;
        public int destUserID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct DelFriendResult
    {
        public int result;
        public int destUserID;
    }

    /// <summary>别人对你的好友操作；opFlag 1 申请加你，2 删除你，3 移出黑名单。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct FriendUpdateYou
    {
        public int friendID;
        public byte opFlag;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] nickName;
    }

    /// <summary>回应好友申请；opFlag 1 同意，2 拒绝。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct AgreeOrRefuseFriendRequest
    {
        public int friendID;
        public byte opFlag;
    }

    /// <summary>好友上下线 / 所在游戏、桌子变化；onOrOffline 1 在线。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct FriendStatusUpdate
    {
        public int userid;
        /// <summary>
        /// Uses the same convention as FriendInfo.status, where 1 also means online.
        /// </summary>
        public int onOrOffline;
        public int GameID;
        public int deskID;
    }

    #endregion

    #region 排行 / 比赛 / 任务

    /// <summary>请求金币排行前 topnum 名。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TopList
    {
        /// <summary>
        /// Answered by TopListResult entries (MoneyRank, 202).
        /// </summary>
        public int topnum;
    }

    /// <summary>金币排行的一项。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TopListResult
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] userNick;
        public byte bBoy;
        public int isVip;
        public int money;
    }

    /// <summary>比赛排行的一项。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct MatchRank
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] nickName;
        public int WinMoney;
    }

    /// <summary>自己的比赛排名。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct UserRank
    {
        public int level;
        public int matchCount;
        public int winMoney;
    }

    /// <summary>比赛开始通知。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct MatchBeginNotcie
    {
        public int roomid;
        public int gameid;
    }

    /// <summary>比赛剩余时间（秒）。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct LeftTime
    {
        public int lefttime;
    }

    /// <summary>三档对局任务各自需要的局数。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TaskCount
    {
        public int taskOneCount;
        public int taskTwoCount;
        public int taskThreeCount;
    }

    /// <summary>房间的对局任务配置：已玩局数、VIP 加成百分比、三档奖励。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GameCountRoomConfig
    {
        public int gameCount;
        public int vipProPor;
        public int money_20;
        public int jiangquan_20;
        public int money_40;
        public int jiangquan_40;
        public int money_80;
        public int jiangquan_80;
    }

    /// <summary>已玩局数更新。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct PlayCount
    {
        public int playCount;
    }

    /// <summary>任务完成的系统提示。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct taskSystemTip
    {
        /// <summary>
        /// 1024 bytes. Hall.CompleatMisssionMessage cuts the text at its first NUL, trims it, and
        /// shows nothing when that leaves it empty.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = TASK_TIP_LEN)]
        public char[] Content;
    }

    #endregion

    #region 商城 / 道具

    /// <summary>购买 / 赠送的结果：1 成功，2 余额不足，3 不支持该货币，4 账号不存在，5 性别不符，6 游戏中。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ShopResult
    {
        /// <summary>
        /// A single byte, which is why Hall.ShopResult reads body[0] directly instead of decoding
        /// the struct. An empty or missing body is read as 0.
        /// </summary>
        public byte result;
    }

    /// <summary>商城里的一种道具。价格单位：金币；sq* 为神奇币×10。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct EShopPropList
    {
        /// <summary>
        /// 376 bytes per prop: 12 for three ints, 64 for the name, 40 for ten ints, 256 for Intro
        /// and 4 for sex.
        /// </summary>
        public int propID;
        /// <summary>
        /// Hall sorts shown props by this field: categories 1, 8 and 7 go to their pages, and any
        /// other category stays only in the full list.
        /// </summary>
        public int categoryID;
        public int propType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = PROP_NAME_LEN)]
        public char[] propName;
        public int price;
        public int vipPrice;
        public int sqPrice;
        public int vipSqPrice;
        public int giftMoney;
        /// <summary>
        /// Hall.UseItemResult adds these seconds to the current time to fill a new
        /// MyUsingItemList.endTime.
        /// </summary>
        public int period;          // 有效期，秒
        public int minPropCount;
        /// <summary>
        /// With 0, the prop stays off every page but remains in GlobalClass.EShopPropList for
        /// look-ups by propID.
        /// </summary>
        public int isShow;
        public int isMoneyProp;
        public int isHot;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = PROP_INTRO_LEN)]
        public char[] Intro;
        public int sex;             // 1 男，0 女，3 通用
    }

    /// <summary>我的道具（背包）：商城字段加上使用状态和到期时间。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct MyPropList
    {
        /// <summary>
        /// Starts with the same 376 bytes as EShopPropList, then adds the use state and the end
        /// time.
        /// </summary>
        public int propID;
        public int categoryID;
        public int propType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = PROP_NAME_LEN)]
        public char[] propName;
        public int price;
        public int vipPrice;
        public int sqPrice;
        public int vipSqPrice;
        public int giftMoney;
        public int period;
        public int minPropCount;
        public int isShow;
        public int isMoneyProp;
        public int isHot;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = PROP_INTRO_LEN)]
        public char[] Intro;
        public int sex;
        /// <summary>
        /// bool fields marshal by default as 4-byte Win32 BOOLs, so these two take 8 bytes, not 2.
        /// The struct totals 376 + 8 + 64 = 448 bytes.
        /// </summary>
        public bool IsUsing;
        public bool IsWearing;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = TIME_LEN)]
        public char[] endTime;
    }

    /// <summary>正在使用的道具；isEquip 1 为已装备。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct MyUsingItemList
    {
        /// <summary>
        /// 72 bytes. Hall.MarkWorn changes isEquip by copying the struct out of the list, setting
        /// the field and storing the struct back, because a struct read from a List is a copy.
        /// </summary>
        public int propID;
        public int isEquip;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = TIME_LEN)]
        public char[] endTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct BuyItem
    {
        /// <summary>
        /// Answered by BuyItemResult (509) with a one-byte ShopResult.
        /// </summary>
        public int propID;
        public int num;
        public int moneyType;
    }

    /// <summary>赠送道具；friendID 为 0 时按 sendAccount 的账号赠送。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct PresentItem
    {
        /// <summary>
        /// 56 bytes: four ints, then 40 bytes for the 20-char account.
        /// </summary>
        public int propID;
        public int num;
        public int moneyType;
        public int friendID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = PRESENT_ACCOUNT_LEN)]
        public char[] sendAccount;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct UseItem
    {
        /// <summary>
        /// Also the body of the UseItemResult reply. Hall reads propID from it to mark the prop
        /// worn, or to move it into the in-use list.
        /// </summary>
        public int propID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct CancelItem
    {
        /// <summary>
        /// Hall reads this from CancelItemResult and sets isEquip to 0 on the matching in-use
        /// entry. When no entry matches, nothing changes.
        /// </summary>
        public int propID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GetPropNum
    {
        /// <summary>
        /// Sent as 200/515. The answer, GetPropNumResult, carries a propID beside the count.
        /// </summary>
        public int propID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GetPropNumResult
    {
        public int propID;
        public int num;
    }

    /// <summary>收到别人赠送的道具。</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ReceivedPresent
    {
        /// <summary>
        /// Dispatched as ReceivePresent (512): the giver's nickname and the prop's name, as text
        /// only, with no propID or count.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public char[] nickName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = PROP_NAME_LEN)]
        public char[] propName;
    }

    #endregion
}
