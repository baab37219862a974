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
        var run = PlayerRun.Script("dzmj-deal.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("main=301 assistant=54 body=1 bytes", run.Output);
        Assert.Contains("[obj] DrawCall_0143 tex=btn_red_east", run.Output);
    }

    [Fact]
    public void DrawnAndHandTilesAreDiscardedToTheServerAndTheTableOverTwoRounds()
    {
        var run = PlayerRun.Script("dzmj-turns.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("MyOutMJ_1", run.Output);
        Assert.Contains("LeftOutMJ_1", run.Output);
    }

    [Fact]
    public void PengIsOfferedAndSentDropIsSentAndARefusedClaimShowsNoButton()
    {
        var run = PlayerRun.Script("dzmj-claims.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("[obj] chi_button (not active)", run.Output);
        Assert.Contains("main=302 assistant=3", run.Output);
        Assert.Contains("main=302 assistant=8", run.Output);
    }

    [Fact]
    public void ZimoIsOfferedOnlyWhenTheDrawCompletesTheHand()
    {
        var run = PlayerRun.Script("dzmj-hu.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("[obj] hu_button (not active)", run.Output);
        Assert.Contains("main=302 assistant=7 body=1 bytes", run.Output);
    }
}
