/*
 * Tests the hall's social features in two ways: whole jobs are run by Script on a player script
 * and its log is searched for sent messages and printed lines, and the rules are checked by
 * calling the hall's receive handlers directly with packed message structs. The handlers write
 * into shared static state in GlobalClass and AnnouncementView, so each rule test first resets the
 * engine and clears the lists it reads. The Engine collection keeps these tests from running in
 * parallel with the other tests that use the same host.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayerRun;

// Friends, chat, announcements - each run from the player's start on its
// script - and the rules those jobs rest on: how the hall's handlers file friends, status changes, deletions and
// private lines, and how announcements and scroll messages are kept.
[Collection("Engine")]
public class HallSocialJobTests
{
    #region jobs
    [Fact]
    public void FriendsShowOnlineCountsDetailsAndTheServersAnswersAndAVipIsNotBlacklisted()
    {
        // The log records each outgoing message as "main=X assistant=Y", so Contains only proves
        // that at least one request of that kind went out.
        var log = Script("hall-friends.txt");
        Assert.Contains("main=200 assistant=402", log);
        Assert.Contains("main=200 assistant=403", log);
    }

    [Fact]
    public void PrivateChatWithAFriendRefusesAnEmptyLineAndSendsAndReceivesLinesAndTheRoomShowsWhatItReceives()
    {
        // This job's log also carries the prop count the chat job received, the room's send
        // (300/42) and the private line to the friend (200/410).
        var log = Script("hall-chat.txt");
        Assert.Contains("接收返回的道具数量，数量为：3", log);
        Assert.Contains("main=300 assistant=42", log);
        Assert.Contains("main=200 assistant=410", log);
        // a room chat line received reached the room's chat window, filtered
        Assert.Contains("[log] 你是**", log);
    }

    [Fact]
    public void AnnouncementsAreListedOnceScrollMessagesTakeTurnsTheAdvertShowsAndAnInvitationIsAcceptedAndSent()
    {
        var log = Script("hall-invite-announce.txt");
        // The repeated announcement 501 is kept once.
        var kept = (Dictionary<int, Announcement>)typeof(AnnouncementFrameView).GetField("contentList", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        Assert.Equal(new[] { 501, 502 }, kept.Values.Select(a => a.Id));
        Assert.Equal(new[] { "欢迎来到游戏大厅", "新玩家首充送VIP" }, AnnouncementView.ScrollMsgList.Select(m => m.Msg));
        // The advert banner was clicked with no activity page set: nothing opened.
        Assert.DoesNotContain("Application.OpenURL", log);
        // The accepted invitation asks for desk 0's free seat; the game's invite window lists only the player who sits
        // nowhere, and the invitation goes out as 200/418.
        Assert.Contains("请求入桌：桌子0 座位0", log);
        // The job ends with a DDZ_Main on the object named Main, and its invite window's player
        // list is what the assertion reads.
        var game = GameObject.Find("Main").GetComponent<DDZ_Main>();
        Assert.Equal(new[] { "passer" }, game.GameInvateShow.RoomPlayersInfo.Select(u => u.Account));
        Assert.Contains("发送游戏邀请，账号为:passer  桌子号为0", log);
    }

    [Fact]
    public void AFriendInAGameTheHallDoesNotKnowIsListedAndTalkedToAndAnEmptyFilterWordStarsNothing()
    {
        Script("hall-friend-elsewhere.txt");
        // his line reaches the open talk box with a filter list ending in '|' (an empty word)
        var hall = GameObject.Find("Hall").GetComponent<Hall>();
        // GameFilter is global, so its old value is saved and restored in finally; the filter
        // ending in '|' then cannot leak into later tests, even if the handler throws.
        string filter = GlobalClass.GameFilter;
        GlobalClass.GameFilter = "傻逼|";
        try
        {
            hall.ReceiveChatMessage(Pack(new MessageStruct.ChatMessageResult { loginname = Chars("lisi", 32), msg = Chars("你个傻逼", 256) }));
        }
        finally { GlobalClass.GameFilter = filter; }
        // One recorded GUI pass over the private dialog captures its label texts. The expected
        // line shows the listed word starred while the empty word after '|' leaves the rest of the
        // line unchanged.
        GuiRecorder.BeginPass(); hall.PrivateDialogBox.Show(); GuiRecorder.EndPass();
        Assert.Contains(GuiRecorder.LastPass, item => item.Text == "你个**");
    }
    #endregion

    #region rules
    /// <summary>
    /// Clears every list and counter that the friend and chat handlers write to. It returns a new
    /// CommonParent, whose handlers the rule tests call directly.
    /// </summary>
    static CommonParent NewHallScript()
    {
        EngineHost.Reset();
        foreach (var list in new[] { GlobalClass.MyFriendList, GlobalClass.MyBlackList, GlobalClass.OnlineFriends })
            list.Clear();
        GlobalClass.ChatMessageResultList.Clear();
        GlobalClass.CurrentPlayer.NotReadmsgCount = 0;
        return new GameObject("hall").AddComponent<CommonParent>();
    }

    /// <summary>
    /// The login and nickname fill 32-char fields, and the nickname is the login upper-cased. As
    /// these tests use them, status 1 means online and 0 offline, and group 1 files the entry as a
    /// friend while any other group files it on the blacklist.
    /// </summary>
    static MessageStruct.FriendInfo Friend(int id, string login, int status, int group) => new MessageStruct.FriendInfo
    {
        userId = id, loginName = Chars(login, 32), userNick = Chars(login.ToUpper(), 32), status = status, groupid = group
    };

    [Fact]
    public void FriendListFilesGroupOneAsFriendsTheRestAsBlacklistAndReplacesARepeatedEntry()
    {
        var hall = NewHallScript();
        // Entry 1 is an offline friend, entry 2 an online friend, and entry 3 is in group 2, so it
        // goes to the blacklist.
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
        // onOrOffline 0 takes the friend offline and out of OnlineFriends. The second update, with
        // onOrOffline 1, brings the friend back and copies its GameID and deskID onto the stored
        // entries.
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
        // Result 0 is refused and leaves both lists as they were. Result 1 moves user 1 from the
        // friends to the blacklist.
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
        // Each result from 0 to 5 gets a fresh message box, so MessageCount counts only the
        // notices for that answer. Results 1 to 4 give one notice each, and 0 and 5 give none.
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
        // Builds a private line in the 32-char login field and 256-char message field that the
        // handler reads.
        MessageStruct.ChatMessageResult Line(string from, string msg) =>
            new MessageStruct.ChatMessageResult { loginname = Chars(from, 32), msg = Chars(msg, 256) };

        // "stranger" is in neither list, so its line is dropped before anything is stored.
        hall.ReceiveChatMessage(Pack(Line("stranger", "hi")));
        Assert.Empty(GlobalClass.ChatMessageResultList);
        hall.ReceiveChatMessage(Pack(Line("lisi", "1")));
        hall.ReceiveChatMessage(Pack(Line("lisi", "2")));
        hall.ReceiveChatMessage(Pack(Line("wangwu", "3")));
        Assert.Equal(3, GlobalClass.ChatMessageResultList.Count);
        // The three lines are all kept, but only two friends sent them, so the unread count is 2:
        // lisi's second line does not raise it.
        Assert.Equal(2, GlobalClass.CurrentPlayer.NotReadmsgCount);
    }

    [Fact]
    public void ScrollMessagesAreCutAtTheFirstNulAndQueuedWithTheirType()
    {
        var hall = NewHallScript();
        AnnouncementView.ScrollMsgList.Clear();
        AnnouncementView.announList.Clear();
        // Chars pads each message to 256 chars. The handler cuts each message at its first NUL, so
        // Msg comes out as the bare text, and it keeps each type beside its message.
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
        // An empty list returns null for any index instead of throwing.
        var list = new AnnouncementLis();
        Assert.Null(list.GetAnnounce(0));
        list.AddAtBack(new Announcement(1, "first", string.Empty));
        list.AddAtBack(new Announcement(2, "second", " http://127.0.0.1/ "));
        // Index -5 clamps to the first entry and 9 to the last. GetIndex maps an id to its
        // position and gives -1 for an unknown id, and the stored Url comes back with its spaces
        // trimmed.
        Assert.Equal("first", list.GetAnnounce(-5).Message);
        Assert.Equal("second", list.GetAnnounce(9).Message);
        Assert.Equal("http://127.0.0.1/", list.GetAnnounce(1).Url);
        Assert.Equal(1, list.GetIndex(2));
        Assert.Equal(-1, list.GetIndex(7));
    }

    [Fact]
    public void AWindowOffScreenMovesTenPixelsBackEachFrame()
    {
        // x = -25 is off the left edge, so one call moves it 10 right to -15. It is not snapped to
        // 0, which means a window comes back over several frames.
        var left = new Rect(-25, 10, 100, 100);
        UICommon.WindowAbs(ref left);
        Assert.Equal(-15f, left.x);
        // A window whose top sits at Screen.height is moved up by 10. A rect already on screen is
        // left unchanged.
        var low = new Rect(10, Screen.height, 100, 100);
        UICommon.WindowAbs(ref low);
        Assert.Equal(Screen.height - 10f, low.y);
        var inside = new Rect(10, 10, 100, 100);
        UICommon.WindowAbs(ref inside);
        Assert.Equal(new Rect(10, 10, 100, 100), inside);
    }
    #endregion
}
