using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayerRun;

// Issue 5 jobs 3-5 (hall-services B): friends, chat, announcements - each run from the player's start on its
// script - and the rules those jobs rest on: how the hall's handlers file friends, status changes, deletions and
// private lines, and how announcements and scroll messages are kept.
[Collection("Engine")]
public class HallSocialJobTests
{
    #region jobs
    [Fact]
    public void FriendsShowOnlineCountsDetailsAndTheServersAnswersAndAVipIsNotBlacklisted()
    {
        var run = PlayerRun.Script("hall-friends.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("main=200 assistant=402", run.Output);
        Assert.Contains("main=200 assistant=403", run.Output);
    }

    [Fact]
    public void PrivateChatWithAFriendRefusesAnEmptyLineAndSendsAndReceivesLinesAndTheRoomShowsWhatItReceives()
    {
        var run = PlayerRun.Script("hall-chat.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("接收返回的道具数量，数量为：3", run.Output);
        Assert.Contains("main=300 assistant=42", run.Output);
        Assert.Contains("main=200 assistant=410", run.Output);
        // a room chat line received reached the room's chat window, filtered
        Assert.Contains("[log] 你是**", run.Output);
    }

    [Fact]
    public void AnnouncementsAreListedOnceScrollMessagesTakeTurnsTheAdvertShowsAndAnInvitationIsAcceptedAndSent()
    {
        var run = PlayerRun.Script("hall-invite-announce.txt");
        Assert.True(run.Code == 0, run.Output);
        // The repeated announcement 501 is kept once.
        var kept = (Dictionary<int, Announcement>)typeof(AnnouncementFrameView).GetField("contentList", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        Assert.Equal(new[] { 501, 502 }, kept.Values.Select(a => a.Id));
        Assert.Equal(new[] { "欢迎来到游戏大厅", "新玩家首充送VIP" }, AnnouncementView.ScrollMsgList.Select(m => m.Msg));
        // The advert banner was clicked with no activity page set: nothing opened.
        Assert.DoesNotContain("Application.OpenURL", run.Output);
        // The accepted invitation asks for desk 0's free seat; the game's invite window lists only the player who sits
        // nowhere, and the invitation goes out as 200/418.
        Assert.Contains("请求入桌：桌子0 座位0", run.Output);
        var game = GameObject.Find("Main").GetComponent<DDZ_Main>();
        Assert.Equal(new[] { "passer" }, game.GameInvateShow.RoomPlayersInfo.Select(u => u.Account));
        Assert.Contains("发送游戏邀请，账号为:passer  桌子号为0", run.Output);
    }
    #endregion

    #region rules
    static CommonParent NewHallScript()
    {
        EngineHost.Reset();
        foreach (var list in new[] { GlobalClass.MyFriendList, GlobalClass.MyBlackList, GlobalClass.OnlineFriends })
            list.Clear();
        GlobalClass.ChatMessageResultList.Clear();
        GlobalClass.CurrentPlayer.NotReadmsgCount = 0;
        return new GameObject("hall").AddComponent<CommonParent>();
    }

    static char[] Chars(string s, int n) => s.PadRight(n, '\0').ToCharArray();

    static MessageStruct.FriendInfo Friend(int id, string login, int status, int group, int vip = 0) => new MessageStruct.FriendInfo
    {
        userId = id, loginName = Chars(login, 32), userNick = Chars(login.ToUpper(), 32), status = status, groupid = group, isVip = vip
    };

    [Fact]
    public void FriendListFilesGroupOneAsFriendsTheRestAsBlacklistAndReplacesARepeatedEntry()
    {
        var hall = NewHallScript();
        hall.ReceiveFriendList(Pack(Friend(1, "a", 0, 1), Friend(2, "b", 1, 1), Friend(3, "c", 1, 2)));
        // Sorted online first; the offline friend is not in the online list.
        Assert.Equal(new[] { 2, 1 }, GlobalClass.MyFriendList.Select(f => f.userId));
        Assert.Equal(new[] { 3 }, GlobalClass.MyBlackList.Select(f => f.userId));
        Assert.Equal(new[] { 2 }, GlobalClass.OnlineFriends.Select(f => f.userId));

        // The same friend again with new data replaces the old entry (and now sorts first, being online).
        hall.ReceiveFriendList(Pack(Friend(1, "a", 1, 1)));
        Assert.Equal(2, GlobalClass.MyFriendList.Count);
        Assert.Equal(1, GlobalClass.MyFriendList.Single(f => f.userId == 1).status);
        Assert.Contains(GlobalClass.OnlineFriends, f => f.userId == 1);
    }

    [Fact]
    public void StatusUpdateTakesAFriendOfflineAndBackOnline()
    {
        var hall = NewHallScript();
        hall.ReceiveFriendList(Pack(Friend(1, "a", 1, 1)));
        hall.FriendStateUpdate(Pack(new MessageStruct.FriendStatusUpdate { userid = 1, onOrOffline = 0, GameID = 0 }));
        Assert.Equal(0, GlobalClass.MyFriendList[0].status);
        Assert.DoesNotContain(GlobalClass.OnlineFriends, f => f.userId == 1);

        hall.FriendStateUpdate(Pack(new MessageStruct.FriendStatusUpdate { userid = 1, onOrOffline = 1, GameID = 20000400, deskID = 3 }));
        var back = GlobalClass.OnlineFriends.Single(f => f.userId == 1);
        Assert.Equal(20000400, back.GameID);
        Assert.Equal(3, GlobalClass.MyFriendList[0].deskid);
    }

    [Fact]
    public void DeletionsTakeFromFriendsFirstThenFromTheBlacklist()
    {
        var hall = NewHallScript();
        hall.ReceiveFriendList(Pack(Friend(1, "a", 1, 1), Friend(3, "c", 1, 2)));
        // Our own delete confirmed (402): a blacklisted user is taken off the blacklist.
        hall.ReceiveDelFriend(Pack(new MessageStruct.DelFriendResult { result = 1, destUserID = 3 }));
        Assert.Empty(GlobalClass.MyBlackList);
        // A failed delete (result other than 1) changes nothing.
        hall.ReceiveDelFriend(Pack(new MessageStruct.DelFriendResult { result = 0, destUserID = 1 }));
        Assert.Single(GlobalClass.MyFriendList);
        // The other side deleted us (405 opFlag 2): the friend goes, from the online list too.
        hall.ReceiveAskForYou(Pack(new MessageStruct.FriendUpdateYou { friendID = 1, opFlag = 2, nickName = Chars("A", 32) }));
        Assert.Empty(GlobalClass.MyFriendList);
        Assert.Empty(GlobalClass.OnlineFriends);
    }

    [Fact]
    public void BlacklistConfirmationMovesAFriendAcrossAndAFailedOneDoesNot()
    {
        var hall = NewHallScript();
        hall.ReceiveFriendList(Pack(Friend(1, "a", 1, 1), Friend(2, "b", 1, 1)));
        hall.ReceiveFriendToBlackList(Pack(new MessageStruct.AddToBlackListResult { result = 0, destUserID = 1 }));
        Assert.Equal(2, GlobalClass.MyFriendList.Count);
        hall.ReceiveFriendToBlackList(Pack(new MessageStruct.AddToBlackListResult { result = 1, destUserID = 1 }));
        Assert.Equal(new[] { 2 }, GlobalClass.MyFriendList.Select(f => f.userId));
        Assert.Equal(new[] { 1 }, GlobalClass.MyBlackList.Select(f => f.userId));
    }

    [Fact]
    public void AddFriendRequestAnswersOneToFourEachGiveANoticeAndOthersNone()
    {
        var hall = NewHallScript();
        var counts = new List<int>();
        for (int result = 0; result <= 5; result++)
        {
            GlobalClass.MsgBox = new MessageDialog(100);
            hall.ReceiveAddFriendOK(Pack(new MessageStruct.AddFriendRequestSuccess { result = result, nickName = Chars("X", 32) }));
            counts.Add(GlobalClass.MsgBox.MessageCount);
        }
        Assert.Equal(new[] { 0, 1, 1, 1, 1, 0 }, counts);
    }

    [Fact]
    public void PrivateLinesFromStrangersAreDroppedAndEachSenderCountsAsOneUnread()
    {
        var hall = NewHallScript();
        hall.ReceiveFriendList(Pack(Friend(1, "lisi", 1, 1), Friend(2, "wangwu", 1, 1)));
        MessageStruct.ChatMessageResult Line(string from, string msg) =>
            new MessageStruct.ChatMessageResult { loginname = Chars(from, 32), msg = Chars(msg, 256) };

        hall.ReceiveChatMessage(Pack(Line("stranger", "hi")));
        Assert.Empty(GlobalClass.ChatMessageResultList);
        hall.ReceiveChatMessage(Pack(Line("lisi", "1")));
        hall.ReceiveChatMessage(Pack(Line("lisi", "2")));
        hall.ReceiveChatMessage(Pack(Line("wangwu", "3")));
        Assert.Equal(3, GlobalClass.ChatMessageResultList.Count);
        Assert.Equal(2, GlobalClass.CurrentPlayer.NotReadmsgCount);
    }

    [Fact]
    public void ScrollMessagesAreCutAtTheFirstNulAndQueuedWithTheirType()
    {
        var hall = NewHallScript();
        AnnouncementView.ScrollMsgList.Clear();
        AnnouncementView.announList.Clear();
        hall.GetAnnouncement(Pack(
            new MessageStruct.ScrollMessage { id = 1, type = 1, message = Chars("大奖", 256) },
            new MessageStruct.ScrollMessage { id = 2, type = 3, message = Chars("维护", 256) }));
        Assert.Equal(new[] { "大奖", "维护" }, AnnouncementView.ScrollMsgList.Select(m => m.Msg));
        Assert.Equal(new[] { 1, 3 }, AnnouncementView.ScrollMsgList.Select(m => (int)m.Type));
        Assert.Equal(2, AnnouncementView.announList.GetCount());
    }

    [Fact]
    public void AnnouncementListClampsAnIndexOutsideIt()
    {
        var list = new AnnouncementLis();
        Assert.Null(list.GetAnnounce(0));
        list.AddAtBack(new Announcement(1, "first", string.Empty));
        list.AddAtBack(new Announcement(2, "second", " http://127.0.0.1/ "));
        Assert.Equal("first", list.GetAnnounce(-5).Message);
        Assert.Equal("second", list.GetAnnounce(9).Message);
        Assert.Equal("http://127.0.0.1/", list.GetAnnounce(1).Url);
        Assert.Equal(1, list.GetIndex(2));
        Assert.Equal(-1, list.GetIndex(7));
    }

    /// <summary>A room scene without its Awake (no connection, no panels): the invitation handler only.</summary>
    public class InvitedRoom : RoomParent
    {
        public override void Awake() { }
        public bool Joining => IsJoinDeskIng;
        public bool AsksPassword => BPaswindow;
    }

    [Fact]
    public void AnInvitationAsksOnlyForADeskWithAFreeSeatAndItsOkTakesTheDeskAsItIsThen()
    {
        EngineHost.Reset();
        GlobalClass.RoomUsersList.Clear();
        GlobalClass.RoomDeskList.Clear();
        GlobalClass.CurrentPlayer = new UserInfo { UserID = 7 };
        GlobalClass.CurrentRoomInfo = new RoomInfo { GameID = (int)GameID.DDZ, RoomName = "斗地主新手房" };
        GlobalClass.CurrentHallState = CurrentState.DeskSelect;
        GlobalClass.MsgBox = new MessageDialog(100);
        var room = new GameObject("room").AddComponent<InvitedRoom>();
        MessageStruct.PlayerList User(int id, string login) => new MessageStruct.PlayerList { userId = id, username = Chars(login, 32), userNick = Chars(login.ToUpper(), 32) };
        MessageStruct.DeskInfo Desk(int id, string players, byte pwd = 0) => new MessageStruct.DeskInfo { deskId = id, deskPwd = pwd, deskPlayersInfo = Chars(players, 128) };
        MessageStruct.InvitePlayerGameWithMe Invite(string from, int desk) => new MessageStruct.InvitePlayerGameWithMe { loginName = Chars(from, 32), deskIndex = desk };
        room.RoomUserList(Pack(User(7, "me"), User(8, "a"), User(9, "b"), User(10, "c")));
        // desk 0: a Doudizhu desk's three seats taken (its fourth slot is no seat); desk 1: one player; desk 2: a password desk
        room.RoomDeskInfo(Pack(Desk(0, "0,8,3;1,9,3;2,10,3;"), Desk(1, "0,8,3;"), Desk(2, "", pwd: 1)));

        room.ReceiveInvate(Pack(Invite("a", 0)));
        room.ReceiveInvate(Pack(Invite("a", 5)));
        Assert.Equal(0, GlobalClass.MsgBox.MessageCount);

        // Asked by the inviter's nickname; the desk fills up before the OK: nothing is asked for.
        room.ReceiveInvate(Pack(Invite("a", 1)));
        Assert.Equal("【A】邀请您到2号桌游戏，是否接受？", Boxes().Single().Msg);
        GlobalClass.RoomDeskList[1].UserList[1] = GlobalClass.RoomUsersList[2];
        GlobalClass.RoomDeskList[1].UserList[2] = GlobalClass.RoomUsersList[3];
        Boxes().Single().MsgOKCallback();
        Assert.False(room.Joining);

        // A password desk's invitation opens its password window instead of joining.
        room.ReceiveInvate(Pack(Invite("b", 2)));
        Boxes().Single().MsgOKCallback();
        Assert.True(room.AsksPassword);
        Assert.False(room.Joining);

        // Once a join is under way, a further invitation asks nothing.
        GlobalClass.RoomDeskList[1].UserList[2] = null;
        room.ReceiveInvate(Pack(Invite("b", 1)));
        Boxes().Single().MsgOKCallback();
        Assert.True(room.Joining);
        GlobalClass.MsgBox = new MessageDialog(100);
        room.ReceiveInvate(Pack(Invite("c", 1)));
        Assert.Equal(0, GlobalClass.MsgBox.MessageCount);
    }

    [Fact]
    public void AWindowOffScreenMovesTenPixelsBackEachFrame()
    {
        var left = new Rect(-25, 10, 100, 100);
        UICommon.WindowAbs(ref left);
        Assert.Equal(-15f, left.x);
        var low = new Rect(10, Screen.height, 100, 100);
        UICommon.WindowAbs(ref low);
        Assert.Equal(Screen.height - 10f, low.y);
        var inside = new Rect(10, 10, 100, 100);
        UICommon.WindowAbs(ref inside);
        Assert.Equal(new Rect(10, 10, 100, 100), inside);
    }
    #endregion
}
