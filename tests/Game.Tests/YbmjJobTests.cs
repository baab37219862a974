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

    static string After(string output, string marker)
    {
        int at = output.IndexOf(marker, System.StringComparison.Ordinal);
        Assert.True(at >= 0, marker);
        return output.Substring(at);
    }

    [Fact]
    public void KoutingDeclaresTheReadyHandRefusesChiThenSelfDrawnWinSettlesAndLeaves()
    {
        var run = PlayerRun.Script("ybmj-ting.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("main=302 assistant=9 body=4 bytes: 00 01 29 00", run.Output);   // ting, throwing 9s
        Assert.DoesNotContain("main=302 assistant=2 ", run.Output);                      // no chi once declared
        Assert.Contains("main=302 assistant=7 body=1 bytes: 51", run.Output);            // zimo on C
        Assert.Contains("hu.changeWallet=========120,-40,-40,-40", After(run.Output, "游戏消息：ZiMoEnd"));
        Assert.Contains("请求房间数据", After(run.Output, "桌子消息：LeaveDeskResult"));     // back in the room
    }

    [Fact]
    public void PiaoTingAfterAPengPassedWinBlocksTheNextDiscardThenHuSettlesAndReadiesAgain()
    {
        var run = PlayerRun.Script("ybmj-hu.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("main=302 assistant=14 body=3 bytes: 00 02 13", run.Output);     // piao-ting, kind 2
        string afterPass = After(run.Output, "DropHuPai=====True");                      // quxiao on the first win
        Assert.StartsWith("DropHuPai=====True\n[sent] xt ext=GameExtension cmd=FAAAAC4BAAAIAAAAAAAAAAAAAAA=", afterPass);
        string blocked = afterPass.Substring(0, afterPass.IndexOf("游戏消息：MySendPai", System.StringComparison.Ordinal));
        Assert.Contains("结果：80|1", blocked);                                           // seat 2's C came...
        Assert.DoesNotContain("assistant=13", blocked);                                 // ...and no win was asked
        Assert.Contains("main=302 assistant=13 body=0 bytes", run.Output);
        Assert.Contains("cmd=FQAAAC0BAAA2AAAAAAAAAAAAAAAB", After(run.Output, "游戏消息：HuPaiEnd"));   // ready again
    }

    [Fact]
    public void LiujuShowsTheBoardAndTheNextRoundIsDoubledAndDealt()
    {
        var run = PlayerRun.Script("ybmj-liuju.txt");
        Assert.True(run.Code == 0, run.Output);
        string next = After(run.Output, "游戏消息：LiuJu=");
        Assert.Contains("main=301 assistant=54 body=1 bytes", next);
        Assert.Contains("LiujJu:1", next);
        Assert.Contains("[sent] xt ext=GameExtension cmd=FAAAAC4BAAATAAAAAAAAAAAAAAA=", next);   // 302/19 again
    }

    [Fact]
    public void ThePeiPaiToolSendsAHandAndASingleTileAndRefusesWrongCountsAndMyTurn()
    {
        var run = PlayerRun.Script("ybmj-peipai.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Equal(1, PlayerRun.Sent(run.Output, 302, 11));                          // 5 tiles and my turn refused
        Assert.Contains("31 37 2C 31 38 2C 31 39 2C 33 36", run.Output);                // "17,18,19,36...
        Assert.Contains("main=302 assistant=10 body=45 bytes: 36 35 61", run.Output);
        Assert.DoesNotContain("main=302 assistant=20", run.Output);
    }
}
