using Xunit;

/// <summary>The HuaTu (YBHT_Main) jobs, each run from the hall on its player script.</summary>
[Collection("Engine")]
public class YbhtJobTests
{

    [Fact]
    public void SeatedReadyAndDealtTheHandAndTableAreDrawnAndTheFlipDecidesTheLeader()
    {
        var log = PlayerRun.Script("ybht-deal.txt");
        Assert.Contains("========FaPaiAni=====20====FaPaiAni====45;49;53;57;61;65;69;73;77;81;", log);
        // refused: one ready and one opening flip only
        Assert.Equal(1, PlayerRun.Count(log, "main=301 assistant=54 "));
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=3001 "));
    }

    [Fact]
    public void PlayACardOntoItsMonthsPileSeeTheRivalsMoveAndTrustee()
    {
        var log = PlayerRun.Script("ybht-play.txt");
        // refused: no tap out of turn nor while trustee is on sends a card
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=3003 "));
    }

    [Fact]
    public void ChiChoiceBombShakeGenAndPresidentChosenAndSentTheRivalsBombAndShakeShown()
    {
        var log = PlayerRun.Script("ybht-moves.txt");
        Assert.Contains("main=302 assistant=3004 body=1 bytes: 2C", log);
        Assert.Contains("main=302 assistant=3005 body=3 bytes: 35 36 37", log);
        // refused: no card from the hand closed by the shake panel, one shake, one gen answer
        Assert.Equal(3, PlayerRun.Count(log, "main=302 assistant=3003 "));
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=3006 "));
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=3007 "));
    }

    [Fact]
    public void CoinsShownWhileSeatedAloneAndARobWithNoFreePiSlot()
    {
        // the script's own checks: my coins shown before the rival came; the rob's animation runs without error
        PlayerRun.Script("ybht-alone-rob.txt");
    }

    [Fact]
    public void GoStopSettlementNextRoundAndLeave()
    {
        var log = PlayerRun.Script("ybht-settle.txt");
        Assert.Contains("=totalPoint=7==ST.totalMoney=700", log);
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=3016 "));
    }
}
