using Xunit;

// The YBMJ (Yanbian mahjong, Main) jobs of issue 8, each run by the player from the hall through the room to YBMJMain.
[Collection("Engine")]
public class YbmjJobTests
{
    [Fact]
    public void ReadyDiceAndDealEndWithTheDealerAskingForItsFirstTile()
    {
        var run = PlayerRun.Script("ybmj-deal.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("main=301 assistant=54 body=1 bytes", run.Output);
        Assert.Contains("main=302 assistant=19 body=0 bytes", run.Output);
    }

    [Fact]
    public void TheDrawnTileAndAHandTileArePlayedOverSeveralTurns()
    {
        var run = PlayerRun.Script("ybmj-discard.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("cmd=FwAAAC4BAAABAAAAAAAAAAAAAABRDgA=", run.Output);   // ChuPaiReq: tile 81, 14 in hand
        Assert.Contains("cmd=FwAAAC4BAAABAAAAAAAAAAAAAAARDgA=", run.Output);   // next turn: tile 17 from the hand
    }

    [Fact]
    public void ChiFromTheNextSeatIsNotOfferedPengIsTakenAndTheTurnFollows()
    {
        var run = PlayerRun.Script("ybmj-claims.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.DoesNotContain("main=302 assistant=2 ", run.Output);                // no chi request
        Assert.Contains("main=302 assistant=3 body=4 bytes", run.Output);          // peng
        Assert.Contains("cmd=FwAAAC4BAAABAAAAAAAAAAAAAAASCwA=", run.Output);      // then tile 18, 11 in hand
    }
}
