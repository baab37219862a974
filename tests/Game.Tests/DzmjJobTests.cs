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
        var run = PlayerRun.Script("dzmj-deal.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("main=301 assistant=54 body=1 bytes", run.Output);
        Assert.Contains("游戏消息：SendCard", run.Output);
    }

    [Fact]
    public void DrawnAndHandTilesAreDiscardedToTheServerAndTheTableOverTwoRounds()
    {
        var run = PlayerRun.Script("dzmj-turns.txt");
        Assert.True(run.Code == 0, run.Output);
        // the drawn tile and then a hand tile, each sent as ChuPaiReq
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(run.Output, "main=302 assistant=1 body=3 bytes").Count);
    }

    [Fact]
    public void PengIsOfferedAndSentDropIsSentAndARefusedClaimShowsNoButton()
    {
        var run = PlayerRun.Script("dzmj-claims.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.DoesNotContain("main=302 assistant=2 ", run.Output);   // no chi from the opposite seat
        Assert.Contains("main=302 assistant=3", run.Output);
        Assert.Contains("main=302 assistant=8", run.Output);
    }

    [Fact]
    public void ZimoIsOfferedOnlyWhenTheDrawCompletesTheHand()
    {
        var run = PlayerRun.Script("dzmj-hu.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.Output, "main=302 assistant=7 ").Cast<object>());
        Assert.DoesNotContain("main=302 assistant=13 ", run.Output);
    }
}
