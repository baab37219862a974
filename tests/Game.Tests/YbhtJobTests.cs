using Xunit;

/// <summary>The HuaTu (YBHT_Main) jobs of issue 9, each run from the hall on its player script.</summary>
[Collection("Engine")]
public class YbhtJobTests
{

    [Fact]
    public void SeatedReadyAndDealtTheHandAndTableAreDrawnAndTheFlipDecidesTheLeader()
    {
        var run = PlayerRun.Script("ybht-deal.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("========FaPaiAni=====20====FaPaiAni====45;49;53;57;61;65;69;73;77;81;", run.Output);
        // refused: one ready and one opening flip only
        Assert.Equal(1, PlayerRun.Count(run.Output, "main=301 assistant=54 "));
        Assert.Equal(1, PlayerRun.Count(run.Output, "main=302 assistant=3001 "));
    }

    [Fact]
    public void PlayACardOntoItsMonthsPileSeeTheRivalsMoveAndTrustee()
    {
        var run = PlayerRun.Script("ybht-play.txt");
        Assert.True(run.Code == 0, run.Output);
        // refused: no tap out of turn nor while trustee is on sends a card
        Assert.Equal(1, PlayerRun.Count(run.Output, "main=302 assistant=3003 "));
    }

    [Fact]
    public void ChiChoiceBombShakeGenAndPresidentChosenAndSentTheRivalsBombAndShakeShown()
    {
        var run = PlayerRun.Script("ybht-moves.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("main=302 assistant=3004 body=1 bytes: 2C", run.Output);
        Assert.Contains("main=302 assistant=3005 body=3 bytes: 35 36 37", run.Output);
        // refused: no card from the hand closed by the shake panel, one shake, one gen answer
        Assert.Equal(3, PlayerRun.Count(run.Output, "main=302 assistant=3003 "));
        Assert.Equal(1, PlayerRun.Count(run.Output, "main=302 assistant=3006 "));
        Assert.Equal(1, PlayerRun.Count(run.Output, "main=302 assistant=3007 "));
    }

    [Fact]
    public void GoStopSettlementNextRoundAndLeave()
    {
        var run = PlayerRun.Script("ybht-settle.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("=totalPoint=7==ST.totalMoney=700", run.Output);
        Assert.Equal(1, PlayerRun.Count(run.Output, "main=302 assistant=3016 "));
    }
}
