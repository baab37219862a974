using Xunit;

/// <summary>The 延边红十 (YbhsMain) jobs of issue 10, each run from the hall on its player script.</summary>
[Collection("Engine")]
public class YbhsJobTests
{
    // Requests the client sent (the player prints them as "[sent] ... => main=M assistant=A ...").
    static int Sent(string output, int main, int assistant) =>
        PlayerRun.Count(output, $"=> main={main} assistant={assistant} ");

    [Fact]
    public void SeatedTheRolesAreShownARoleIsChosenAndTheHandIsDealt()
    {
        var run = PlayerRun.Script("ybhs-deal.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("玩家手牌：103,203,105,206,307,108,208,409,310,111,412,113,214;", run.Output);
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
    public void PlayRoundsAnIllegalPlayIsRefusedAndTrusteeTakesOver()
    {
        var run = PlayerRun.Script("ybhs-play.txt");
        Assert.True(run.Code == 0, run.Output);
        // the two pairs and the timed-out single; the three-and-eight is refused on the client
        Assert.Equal(3, Sent(run.Output, 302, 117));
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
