using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static PlayerRun;

// From the hall into a game. One test a job (each runs a player script from the start: log in, choose a game
// and a room, take a desk; the script's `expect` lines check what the GUI shows, the test the log), then the rules those jobs rest on: the desk data parsed into GlobalClass.RoomDeskList and
// kept up to date by UpdateSigleDesk, the refusals of RoomDeskID.JoinDeskError, an invitation to a desk, and the hall's room list.
[Collection("Engine")]
public class RoomsJobTests
{
    static void Ok(string log, params string[] lines)
    {
        foreach (string line in lines)
            Assert.Contains(line, log);
    }

    [Fact]
    public void DoudizhuRoomIsReachedThroughTheHallAndADeskLeadsToDdzMain()
    {
        Ok(Script("rooms-ddz.txt"), "connect 127.0.0.1:9411", "进入房间场景：DdzRoom", "桌子列表：3 张", "跳转游戏场景");
    }

    [Fact]
    public void AMahjongRoomListsItsDesksAndAFreeDeskLeadsToYbmjMain()
    {
        Ok(Script("rooms-ybmj.txt"), "进入房间场景：YbmjRoom", "请求入桌：桌子1 座位0", "加入桌子结果：50__桌子ID:1", "=======majiang ===跳转游戏场景====");
    }

    [Fact]
    public void TheHuaTuRoomReadsItsTwoSeatDesksAndLeadsToHuaTuMain()
    {
        Ok(Script("rooms-huatu.txt"), "进入房间场景：HuaTuRoom", "画图入桌结果：成功坐下", "=======huatu ===跳转游戏场景====");
    }

    [Fact]
    public void QuickJoinLetsTheServerChooseTheDesk()
    {
        Ok(Script("rooms-quickjoin.txt"), "请求入桌：桌子0 座位0 (快速加入)", "跳转游戏场景");
    }

    [Fact]
    public void APasswordDeskAsksForThePasswordAndAWrongOneIsRefused()
    {
        Ok(Script("rooms-password.txt"), "加入桌子结果：54__桌子ID:0", "加入桌子结果：50__桌子ID:0", "=======majiang ===跳转游戏场景====");
    }

    [Fact]
    public void ARefusedSeatShowsTheServersReason()
    {
        Ok(Script("rooms-refused.txt"), "请求入桌：桌子0 座位0");
    }

    [Fact]
    public void BackToTheHallClosesTheRoomConnectionAndShowsTheRoomsAgain()
    {
        Ok(Script("rooms-back.txt"), "[sent] logout", "[sent] disconnect", "房间列表：1 个房间");
    }

    [Fact]
    public void TheHallAndRoomPagesShowTheLinksAndTheToolBar()
    {
        var log = Script("hall-header-toolbar.txt");
        Assert.Contains("Application.OpenURL http://127.0.0.1/User/Login.aspx?uid=52&", log);
        Assert.DoesNotContain("connect 127.0.0.1:9545", log);
    }

    [Fact]
    public void HeartbeatsGoOutAndASilentRoomServerIsDropped()
    {
        var log = Script("hall-heartbeat.txt");
        Assert.True(Count(log, "main=200 assistant=227 ") >= 3, log);
        Assert.Contains("[sent] disconnect", log);
    }

    // ---- the rules ----

    /// <summary>A room scene without its Awake (no connection, no panels): the handlers under test only.</summary>
    public class BareRoom : RoomParent
    {
        public override void Awake() { }
        public bool Joining => IsJoinDeskIng;
        public bool AsksPassword => BPaswindow;
    }

    static MessageStruct.PlayerList Player(int id, string login) =>
        new MessageStruct.PlayerList { userId = id, userNick = Chars(login.ToUpper(), 32), username = Chars(login, 32) };

    static MessageStruct.DeskInfo Desk(int id, string players = "", byte pwd = 0, byte status = 0) =>
        new MessageStruct.DeskInfo { deskId = id, deskPwd = pwd, deskStatus = status, deskPlayersInfo = Chars(players, 128) };

    /// <summary>The message box's queued messages (GlobalClass.MsgBox's MessageBuffer).</summary>
    static List<MessageBufferStruct> Boxes() =>
        (List<MessageBufferStruct>)typeof(MessageDialog).GetField("MessageBuffer", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(GlobalClass.MsgBox);

    static T Fresh<T>() where T : Component
    {
        EngineHost.Reset();
        GlobalClass.RoomDeskList.Clear();
        GlobalClass.RoomUsersList.Clear();
        GlobalClass.OtherUsersInRoom.Clear();
        GlobalClass.IsReconnect = false;
        GlobalClass.CurrentPlayer = new UserInfo { UserID = 7 };
        GlobalClass.CurrenDeskInfo = new ClientDeskInfo(4);
        GlobalClass.MsgBox = new MessageDialog(100);
        return new GameObject("room").AddComponent<T>();
    }

    [Fact]
    public void DeskDataSeatsTheRoomsUsersByTheirSeatAndReadyState()
    {
        var room = Fresh<BareRoom>();
        room.RoomUserList(Pack(Player(7, "me"), Player(8, "east")));
        // "seat,userId,state;": user 8 ready (3) at seat 2 of desk 1; user 99 is not in the room and is left out
        room.RoomDeskInfo(Pack(Desk(0), Desk(1, "2,8,3;0,99,1;", pwd: 1, status: 1)));

        Assert.Equal(new[] { 0, 1 }, GlobalClass.RoomDeskList.Select(d => d.DeskID));
        ClientDeskInfo desk = GlobalClass.RoomDeskList[1];
        Assert.Equal((byte)1, desk.deskPwd);
        Assert.Equal((byte)1, desk.deskStatus);
        Assert.Null(desk.UserList[0]);
        UserInfo east = desk.UserList[2];
        Assert.Equal(8, east.UserID);
        Assert.Equal(1, east.DeskNumber);
        Assert.True(east.IsReady);
        Assert.Equal(DeskPosition.Two, east.DeskIndex);
        Assert.All(GlobalClass.RoomDeskList[0].UserList, Assert.Null);
    }

    [Fact]
    public void ASingleDeskUpdateSeatsOrUnseatsOnePlayerAndStationMinusOneOnlyChangesTheDesk()
    {
        var room = Fresh<BareRoom>();
        room.RoomUserList(Pack(Player(7, "me"), Player(8, "east")));
        room.RoomDeskInfo(Pack(Desk(0), Desk(1)));

        room.UpdateSigleDesk(Pack(new MessageStruct.OnePersonDeskInfo { deskId = 1, userId = 8, station = 3, userState = (byte)PlayerState.USER_ARGEE }));
        Assert.Equal(8, GlobalClass.RoomDeskList[1].UserList[3].UserID);
        Assert.True(GlobalClass.RoomUsersList.Single(u => u.UserID == 8).IsReady);

        room.UpdateSigleDesk(Pack(new MessageStruct.OnePersonDeskInfo { deskId = 1, station = -1, deskStatus = 1, deskPwd = 1 }));
        Assert.Equal((byte)1, GlobalClass.RoomDeskList[1].deskStatus);
        Assert.NotNull(GlobalClass.RoomDeskList[1].UserList[3]);

        room.UpdateSigleDesk(Pack(new MessageStruct.OnePersonDeskInfo { deskId = 1, userId = 8, station = 3, userState = (byte)PlayerState.USER_LOOK_STATE }));
        Assert.Null(GlobalClass.RoomDeskList[1].UserList[3]);
        Assert.Equal(-1, GlobalClass.RoomUsersList.Single(u => u.UserID == 8).DeskNumber);
    }

    [Fact]
    public void GoingToTheShopFromARoomChoosesThePageAsTheShopNumbersThem()
    {
        var room = Fresh<BareRoom>();
        GlobalClass.CurrentPlayer.Sex = false;
        GlobalClass.Boyhand = true;
        // the speaker window's buy button asks for page 2: the consumables, and no hands are chosen
        room.GoToShop(2);
        Assert.True(GlobalClass.IsShop);
        Assert.Equal(HallShop.Shop.xiaohaoping, GlobalClass.ShopSelect);
        Assert.True(GlobalClass.Boyhand);
        // the own-props page shows the player's hands
        room.GoToShop(4);
        Assert.Equal(HallShop.Shop.wodewuping, GlobalClass.ShopSelect);
        Assert.False(GlobalClass.Boyhand);
        Assert.True(GlobalClass.Girlhand);
        GlobalClass.IsShop = false;
        GlobalClass.ShopSelect = HallShop.Shop.xingxiang;
    }

    public class BareDoudizhuRoom : DoudizhuRoom
    {
        public override void Awake() { }
        public bool Joining => IsJoinDeskIng;
        public void StartJoin() => IsJoinDeskIng = true;
    }

    public class BareYbmjRoom : YBMJRoom
    {
        public override void Awake() { }
        public bool Joining => IsJoinDeskIng;
        public void StartJoin() => IsJoinDeskIng = true;
    }

    public class BareYbhsRoom : YbhsRoom
    {
        public override void Awake() { }
    }

    static string Refusal(System.Action<byte[]> joinDeskResult, int result, int deskId = 0)
    {
        GlobalClass.MsgBox = new MessageDialog(100);
        joinDeskResult(Pack(new MessageStruct.JoinGameDeskResult { result = result, deskId = deskId }));
        return Boxes().Single().Msg;
    }

    [Fact]
    public void ARefusedJoinShowsItsReasonAndLetsThePlayerTryAgain()
    {
        var ddz = Fresh<BareDoudizhuRoom>();
        GlobalClass.RoomDeskList.Add(new ClientDeskInfo(0, 0, 0, 50000, 4));
        ddz.StartJoin();
        Assert.Equal("此桌已有相同IP玩家，请选择其他游戏桌！", Refusal(ddz.JoinDeskResult, (int)RoomDeskID.JoinDeskError.IP相同));
        Assert.False(ddz.Joining);
        Assert.Equal("对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。", Refusal(ddz.JoinDeskResult, (int)RoomDeskID.JoinDeskError.黑名单));
        // codes without a sentence of their own show the error's name
        Assert.Equal("该桌游戏玩家已满", Refusal(ddz.JoinDeskResult, (int)RoomDeskID.JoinDeskError.该桌游戏玩家已满));

        // the mahjong room tells the desk's money limit in units of 10000
        var ybmj = Fresh<BareYbmjRoom>();
        GlobalClass.RoomDeskList.Add(new ClientDeskInfo(0, 0, 0, 50000, 4));
        ybmj.StartJoin();
        Assert.Equal("您的金币少于5万,无法参与游戏！", Refusal(ybmj.JoinDeskResult, (int)RoomDeskID.JoinDeskError.您的金币不足房主设置的金币限制));
        Assert.False(ybmj.Joining);
        // a refusal for a desk not in the room's list (desk 5) still says why and lets the player try again;
        // the money limit, unknown there, gives way to the error's name
        ybmj.StartJoin();
        Assert.Equal("对不起，本桌有玩家将您加入了黑名单，请选择其它桌就座。", Refusal(ybmj.JoinDeskResult, (int)RoomDeskID.JoinDeskError.黑名单, 5));
        Assert.False(ybmj.Joining);
        Assert.Equal("您的金币不足房主设置的金币限制", Refusal(ybmj.JoinDeskResult, (int)RoomDeskID.JoinDeskError.您的金币不足房主设置的金币限制, 5));
        Assert.Equal("您的金币不足房主设置的金币限制", Refusal(Fresh<BareYbhsRoom>().JoinDeskResult, (int)RoomDeskID.JoinDeskError.您的金币不足房主设置的金币限制, 5));
    }

    [Fact]
    public void AnInvitationAsksOnlyForADeskWithAFreeSeatAndItsOkTakesTheDeskAsItIsThen()
    {
        var room = Fresh<BareRoom>();
        GlobalClass.CurrentRoomInfo = new RoomInfo { GameID = (int)GameID.DDZ, RoomName = "斗地主新手房" };
        GlobalClass.CurrentHallState = CurrentState.DeskSelect;
        MessageStruct.InvitePlayerGameWithMe Invite(string from, int desk) => new MessageStruct.InvitePlayerGameWithMe { loginName = Chars(from, 32), deskIndex = desk };
        room.RoomUserList(Pack(Player(7, "me"), Player(8, "a"), Player(9, "b"), Player(10, "c")));
        // desk 0: a Doudizhu desk's three seats taken (its fourth slot is no seat); desk 1: one player; desk 2: a password desk
        room.RoomDeskInfo(Pack(Desk(0, "0,8,3;1,9,3;2,10,3;"), Desk(1, "0,8,3;"), Desk(2, pwd: 1)));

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
}
