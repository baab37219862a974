using System.Linq;
using Xunit;

/// <summary>
/// The Dzmj_Main jobs, each from the player's start (hall login, the 大众麻将 room, a desk, MJ_Loading) to the table.
/// </summary>
[Collection("Engine")]
public class DzmjJobTests
{
    [Fact]
    public void ReadyThenGameStartAndSendCardDealTheHandAndShowTheEastSeat()
    {
        var log = PlayerRun.Script("dzmj-deal.txt");
        Assert.Contains("main=301 assistant=54 body=1 bytes", log);
        Assert.Contains("游戏消息：SendCard", log);
    }

    [Fact]
    public void DrawnAndHandTilesAreDiscardedToTheServerAndTheTableOverTwoRounds()
    {
        var log = PlayerRun.Script("dzmj-turns.txt");
        // the drawn tile and then a hand tile, each sent as ChuPaiReq
        Assert.Equal(2, PlayerRun.Count(log, "main=302 assistant=1 body=3 bytes"));
    }

    [Fact]
    public void PengIsOfferedAndSentDropIsSentChiIsChosenAmongRunsAndARefusedClaimShowsNoButton()
    {
        var log = PlayerRun.Script("dzmj-claims.txt");
        Assert.Contains("main=302 assistant=3", log);
        Assert.Contains("main=302 assistant=8", log);
        // one chi only, the left seat's 5w, with the run picked in the chooser (6w 4w); none from the opposite seat
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=2 "));
        Assert.Contains("main=302 assistant=2 body=4 bytes: 16 14 00 00", log);
    }

    [Fact]
    public void ZimoIsOfferedOnlyWhenTheDrawCompletesTheHand()
    {
        var log = PlayerRun.Script("dzmj-hu.txt");
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=7 "));
        Assert.DoesNotContain("main=302 assistant=13 ", log);
        Assert.Contains("番型prefab:fan_13   fb_16", log);   // ZiMoEnd's settlement shows the fan
    }

    [Fact]
    public void GangsAreOfferedWhenTheRulesAllowAndSentAndTingIsDeclaredBeforeTheDiscard()
    {
        var log = PlayerRun.Script("dzmj-gang-ting.txt");
        // ming gang on the 9s only (two 1s make no gang), an gang, jia gang with the 1s, then ting
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=4 "));
        Assert.Contains("main=302 assistant=6 body=4 bytes: 31 31 31 31", log);
        Assert.Contains("main=302 assistant=5 body=4 bytes: 21 00 00 00", log);
        Assert.Contains("main=302 assistant=9 body=2 bytes: 00 01", log);
    }

    [Fact]
    public void HuOnADiscardShowsTheSettlementThenNextRoundThenLiujuThenLeave()
    {
        var log = PlayerRun.Script("dzmj-settle.txt");
        Assert.Contains("番型prefab:fan_10   fb_2", log);
        Assert.Contains("main=301 assistant=53 body=1 bytes: 00", log);
        // the room asks for its data again once LeaveDeskResult has taken the player back to DzmjRoom
        Assert.Equal(2, PlayerRun.Count(log, "请求房间数据"));
    }

    [Fact]
    public void SeatChangesDuringTheSettlementApplyWhenItCloses()
    {
        // the script's checks: south shown at seat 3, north's name gone from seat 2
        PlayerRun.Script("dzmj-settle-seats.txt");
    }

    [Fact]
    public void QuickChatListsThePhrasesOfTheSettingsAndSendsOne()
    {
        PlayerRun.Script("dzmj-quickchat.txt");
    }

    [Fact]
    public void PeiPaiQiSendsAHandOnlyWithTheRightCountAndTurnAndRestoreShouPaiReplacesTheHand()
    {
        var log = PlayerRun.Script("dzmj-peipai.txt");
        // three 确定 on the hand window, two refused (12 tiles; OutCardIndex -1 = my seat - 1), one sent
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=11 "));
        Assert.True(log.IndexOf("main=302 assistant=11 ") > log.IndexOf("OtherSendPai"), log);
        Assert.Contains("main=302 assistant=10 ", log);
    }
}
