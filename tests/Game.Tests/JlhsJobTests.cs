using Xunit;

/// <summary>The 吉林红十 (JlhsMain) jobs, each run from the hall on its player script.</summary>
[Collection("Engine")]
public class JlhsJobTests
{

    [Fact]
    public void SeatedARoleChosenShuffledAndDealtTwice()
    {
        var log = PlayerRun.Script("jlhs-deal.txt");
        // refused: the taken role's head sends nothing, so the one role request is role 1
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=130 "));
        Assert.Equal(2, PlayerRun.Count(log, "OnResponseDeal"));
    }

    [Fact]
    public void LiangWithTheRedTenThenJiuWithACannonAfterAnIllegalChoice()
    {
        var log = PlayerRun.Script("jlhs-bid.txt");
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=106 "));
        // refused: the single card sent no jiu request, only the cannon did
        Assert.Equal(1, PlayerRun.Count(log, "main=302 assistant=108 "));
    }

    [Fact]
    public void PlaysCheckedByTheJudgeOthersShownPassAndTrustee()
    {
        var log = PlayerRun.Script("jlhs-play.txt");
        // the two refused plays sent nothing: only the sixes and the nines went out
        Assert.Equal(2, PlayerRun.Count(log, "main=302 assistant=117 "));
        // passes: 不出, two time-outs and the hosted turn
        Assert.Equal(4, PlayerRun.Count(log, "main=302 assistant=135 "));
    }

    [Fact]
    public void CheckOutFrameReadyForTheNextRoundAndLeave()
    {
        var log = PlayerRun.Script("jlhs-end.txt");
        Assert.Contains("吉林红十====================================结算", log);
        Assert.Equal(1, PlayerRun.Count(log, "main=301 assistant=53 "));
    }
}
