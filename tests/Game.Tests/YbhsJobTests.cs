using Xunit;
using static PlayerRun;

/// <summary>The 延边红十 (YbhsMain) jobs of issue 10, each run from the hall on its player script.</summary>
[Collection("Engine")]
public class YbhsJobTests
{
    [Fact]
    public void SeatedTheRolesAreShownARoleIsChosenAndTheHandIsDealt()
    {
        var run = PlayerRun.Script("ybhs-deal.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("玩家手牌：103,203,105,206,309,108,208,409,310,111,412,113,214;", run.Output);
        // refused: the head of a role another player holds takes no click - only role 2 is asked for
        Assert.Equal(1, Sent(run.Output, 302, 130));
    }

    [Fact]
    public void BidPassLiangShownThenDing()
    {
        var run = PlayerRun.Script("ybhs-bid.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Equal(1, Sent(run.Output, 302, 125));
        Assert.Equal(1, Sent(run.Output, 302, 114));
        // refused: no liang out of turn, no surrender for a player who is not on the liang side
        Assert.Equal(0, Sent(run.Output, 302, 106));
        Assert.Equal(0, Sent(run.Output, 302, 112));
    }

    [Fact]
    public void JiuSentWithACannonAndTheLiangSideSurrenders()
    {
        var run = PlayerRun.Script("ybhs-jiu-surrender.txt");
        Assert.True(run.Code == 0, run.Output);
        // refused: the pair of fives is no jiu - only the cannon is sent
        Assert.Equal(1, Sent(run.Output, 302, 108));
        Assert.Contains("body=16 bytes: 31 30 35 2C 32 30 35 2C 33 30 35 2C 20 20 20 20", run.Output);
        Assert.Equal(2, PlayerRun.Count(run.Output, "OnResponseGetQiuCardResult"));
        // the second round: a pass in the bid, then the surrender
        Assert.Equal(1, Sent(run.Output, 302, 125));
        Assert.Equal(1, Sent(run.Output, 302, 112));
        Assert.Equal(0, Sent(run.Output, 302, 114));
    }

    [Fact]
    public void PlayRoundsAnIllegalPlayIsRefusedAndTrusteeTakesOver()
    {
        var run = PlayerRun.Script("ybhs-play.txt");
        Assert.True(run.Code == 0, run.Output);
        // the two pairs, the timed-out single, the cha and the gou; the three-and-eight is refused on the client,
        // and the cha button of a player holding one six only is not there to send anything
        Assert.Equal(5, Sent(run.Output, 302, 117));
        Assert.Contains("客户端请求出牌---309,409,", run.Output);
        Assert.Contains("客户端请求出牌---206,", run.Output);
    }

    [Fact]
    public void CheckOutFrameScoresThenReadyForTheNextRoundAndLeave()
    {
        var run = PlayerRun.Script("ybhs-settle.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("OnResponseGetSquare", run.Output);
        Assert.Equal(1, Sent(run.Output, 301, 54));
        Assert.Equal(1, Sent(run.Output, 301, 53));
        Assert.Contains("桌子消息：LeaveDeskResult", run.Output);
    }
}
