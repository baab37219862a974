using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// 全局状态：登录后的玩家、大厅、房间、桌子、好友与各游戏共用的数据。
/// Static state shared by every scene script; it lives for the whole run (scene loads do not reset it).
/// </summary>
public static class GlobalClass
{
    #region 玩家与大厅
    /// <summary>The logged-in player (account, password, money, seat...).</summary>
    public static UserInfo CurrentPlayer = new UserInfo();

    /// <summary>Hall server address/port and online count; a field so callers can set its members.</summary>
    public static HallServerInfo HallInfo = new HallServerInfo();

    /// <summary>The hall's current page (game, room or desk selection).</summary>
    public static CurrentState CurrentHallState = CurrentState.GameSelect;

    /// <summary>Window handle of the client window (0 where there is none).</summary>
    public static IntPtr Hwnd = IntPtr.Zero;

    /// <summary>The shared message box; CommonParent replaces it with a fresh one per scene script.</summary>
    public static MessageDialog MsgBox = new MessageDialog(100);

    /// <summary>Set once the hall asked the server for its data after logging in.</summary>
    public static bool IsRequestHallData = false;

    /// <summary>Every game of the hall (ID and name).</summary>
    public static List<GameInfo> AllGamesInfo = new List<GameInfo>();

    /// <summary>Words not allowed in chat, separated by '|' (settings: Config/GameFilter).</summary>
    public static string GameFilter = Config.GetInstance().GetNodeValue("Config/GameFilter");

    /// <summary>Which list the hall's right panel shows.</summary>
    public static RightNavState RNavState = RightNavState.ShowPlayerlist;

    /// <summary>Richest players of the hall.</summary>
    public static List<MessageStruct.TopListResult> HallMoneyRank = new List<MessageStruct.TopListResult>();

    /// <summary>Number of speaker (laba) props the player holds.</summary>
    public static int LabaCount = 0;

    /// <summary>First-time tip shown counter.</summary>
    public static int FirstTiShi = 0;
    #endregion

    #region 房间与桌子
    /// <summary>Rooms of the chosen game.</summary>
    public static List<RoomInfo> RoomList = new List<RoomInfo>();

    /// <summary>The room the player is in (null while in the hall).</summary>
    public static RoomInfo CurrentRoomInfo = null;

    /// <summary>The match room the player signed up for.</summary>
    public static RoomInfo JoinMatchRoom = null;

    /// <summary>The desk the player sits at (an empty four-seat desk with ID -1 when none).</summary>
    public static ClientDeskInfo CurrenDeskInfo = new ClientDeskInfo(4);

    /// <summary>Every desk of the current room, indexed by desk ID.</summary>
    public static List<ClientDeskInfo> RoomDeskList = new List<ClientDeskInfo>();

    /// <summary>Every user of the current room.</summary>
    public static List<UserInfo> RoomUsersList = new List<UserInfo>();

    /// <summary>The room's users as friend entries (the player first, then VIPs).</summary>
    public static List<MessageStruct.FriendInfo> OtherUsersInRoom = new List<MessageStruct.FriendInfo>();

    /// <summary>The user the player kicked from the desk.</summary>
    public static UserInfo kickUser = null;

    /// <summary>Why the player was kicked (2, 3, 4...; 0 none).</summary>
    public static int KickUserTip = 0;

    /// <summary>Desk number and seat the player had before a reconnect.</summary>
    public static int Src_DeskNum = 0;
    public static int Src_DeskIndex = 0;

    /// <summary>True while the game is being rebuilt after a reconnect.</summary>
    public static bool IsReconnect = false;

    /// <summary>True once the desk list of the current room was asked for.</summary>
    public static bool IsRequestDeskData = false;

    /// <summary>True when the player left the desk to go back to the room.</summary>
    public static bool IsLeaveDesktop = false;

    /// <summary>True while the player force-quits a running game.</summary>
    public static bool IsQiangTuing = false;

    /// <summary>Heartbeat: true stops counting missed replies; the count of replies missed.</summary>
    public static bool IsStartHeartSend = false;
    public static int HeartReceiveCount = 0;

    /// <summary>The scene MiddleScence loads after the loading screen.</summary>
    public static string LoadLevelName = string.Empty;
    #endregion

    #region 比赛
    /// <summary>True in a one-round (yiquan) match.</summary>
    public static bool IsYiQuanSai = false;

    /// <summary>True once signed up to the circle match.</summary>
    public static bool IsCircleBaoMing = false;

    /// <summary>Chips of each circle (one-round) room.</summary>
    public static List<CircleRoomChip> CircleRoomInfo = new List<CircleRoomChip>();

    /// <summary>Match ranking of the room.</summary>
    public static List<MessageStruct.MatchRank> RoomMatchRank = new List<MessageStruct.MatchRank>();

    /// <summary>The player's match rank, match player count and money won.</summary>
    public static int Level = 0;
    public static int MatchCount = 0;
    public static int WinMoney = 0;

    /// <summary>Seconds left in the match, counted down by GameTime.</summary>
    public static int MatchLeftTime = 0;
    public static Thread GameTime = null;

    /// <summary>Game settings sent by the server (base score...).</summary>
    public static MessageStruct.MaJiangSettingData ConfigData;

    /// <summary>Quick chat phrases per game ID (settings: Config/GameChatConfig.json).</summary>
    public static Dictionary<string, List<GameChatPhrase>> GameChatConfig = Config.ReadJson<Dictionary<string, List<GameChatPhrase>>>(Config.GAME_CHAT_FILE);

    /// <summary>Experience needed per level, per game ID (settings: Config/GameLevelConfig.json; see Common.GetExperienceLevel).</summary>
    public static Dictionary<string, List<ExperienceLevel>> GameLevelConfig = Config.ReadJson<Dictionary<string, List<ExperienceLevel>>>(Config.GAME_LEVEL_FILE);
    #endregion

    #region 好友与聊天
    public static List<MessageStruct.FriendInfo> MyFriendList = new List<MessageStruct.FriendInfo>();
    public static List<MessageStruct.FriendInfo> MyBlackList = new List<MessageStruct.FriendInfo>();
    public static List<MessageStruct.FriendInfo> OnlineFriends = new List<MessageStruct.FriendInfo>();

    /// <summary>Private chat messages not read yet.</summary>
    public static List<MessageStruct.ChatMessageResult> ChatMessageResultList = new List<MessageStruct.ChatMessageResult>();

    /// <summary>The last user whose details were asked for (null when none).</summary>
    public static MessageStruct.GetUserInfoResult? LastViewFriendDetail = null;

    /// <summary>Head picture of that user.</summary>
    public static Texture2D LastFriendLogo = null;
    #endregion

    #region 资源加载标记
    public static bool LoadLoginRes = false;
    public static bool LoadCommonRes = false;
    public static bool LoadDdzRes = false;
    public static bool LoadMaJiangRes = false;
    public static bool LoadMJokerRes = false;
    public static bool LoadYanBianHuaTuRes = false;
    public static bool LoadYanBianHongShiRes = false;
    #endregion

    #region 商城
    /// <summary>True while the shop is open.</summary>
    public static bool IsShop = false;

    /// <summary>The scene the shop goes back to.</summary>
    public static string ShopBackSence = "Hall";

    /// <summary>The shop page shown (image, consumable, mahjong-only or own props).</summary>
    public static HallShop.Shop ShopSelect = HallShop.Shop.xingxiang;

    /// <summary>The hall's adverts.</summary>
    public static AdvertisementList AdvertisList = new AdvertisementList();

    /// <summary>Shop props: all, image (xingxiang), consumable (xiaohao), mahjong-only, and the player's own.</summary>
    public static List<MessageStruct.EShopPropList> EShopPropList = new List<MessageStruct.EShopPropList>();
    public static List<MessageStruct.EShopPropList> XingxiangList = new List<MessageStruct.EShopPropList>();
    public static List<MessageStruct.EShopPropList> XiaohaoList = new List<MessageStruct.EShopPropList>();
    public static List<MessageStruct.EShopPropList> MjzyList = new List<MessageStruct.EShopPropList>();
    public static List<MessageStruct.EShopPropList> MyItemList = new List<MessageStruct.EShopPropList>();

    /// <summary>Props the player uses now.</summary>
    public static List<MessageStruct.MyUsingItemList> MyUsingItemList = new List<MessageStruct.MyUsingItemList>();

    /// <summary>Which hand model the shop shows, and the two models once made.</summary>
    public static bool Boyhand = false;
    public static bool Girlhand = false;
    public static GameObject HandObject_boy = null;
    public static GameObject HandObject_girl = null;
    #endregion
}
