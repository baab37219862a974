/*
 * Each test plays one player script through PlayerRun.Script and checks the returned log text:
 * sent requests appear either as "main=… assistant=… body=N bytes: …" lines or as encoded cmd
 * strings, and incoming game and desk messages as marked lines. After narrows the log to what
 * follows a marker, so a check applies only to the part of the game after that event. The Engine
 * collection keeps these tests from running in parallel with the other tests in that collection.
 */
using Xunit;

// The YBMJ (Yanbian mahjong, Main) jobs, each run by the player from the hall through the room to YBMJMain.
[Collection("Engine")]
public class YbmjJobTests
{
    [Fact]
    public void ReadyDiceAndDealEndWithTheDealerAskingForItsFirstTile()
    {
        var log = PlayerRun.Script("ybmj-deal.txt");
        Assert.Contains("main=301 assistant=54 body=1 bytes", log);
        Assert.Contains("main=302 assistant=19 body=0 bytes", log);
    }

    [Fact]
    public void TheDrawnTileAndAHandTileArePlayedOverSeveralTurns()
    {
        var log = PlayerRun.Script("ybmj-discard.txt");
        Assert.Contains("cmd=FwAAAC4BAAABAAAAAAAAAAAAAABRDgA=", log);   // ChuPaiReq: tile 81, 14 in hand
        Assert.Contains("cmd=FwAAAC4BAAABAAAAAAAAAAAAAAARDgA=", log);   // next turn: tile 17 from the hand
    }

    [Fact]
    public void ChiFromTheNextSeatIsNotOfferedPengIsTakenAndTheTurnFollows()
    {
        var log = PlayerRun.Script("ybmj-claims.txt");
        // The trailing space keeps the check to assistant 2 exactly, so a request such as
        // "assistant=20 " or "assistant=21 " does not match it.
        Assert.DoesNotContain("main=302 assistant=2 ", log);                // no chi request
        Assert.Contains("main=302 assistant=3 body=4 bytes", log);          // peng
        Assert.Contains("cmd=FwAAAC4BAAABAAAAAAAAAAAAAAASCwA=", log);      // then tile 18, 11 in hand
    }

    static string After(string output, string marker)
    {
        // An ordinal search matches the marker's exact characters, including the Chinese message
        // prefixes, whatever the culture.
        int at = output.IndexOf(marker, System.StringComparison.Ordinal);
        // Passing the marker as the message names the missing marker when the assertion fails.
        Assert.True(at >= 0, marker);
        // The returned text starts with the marker itself, which is why a StartsWith check on the
        // result can name the marker first.
        return output.Substring(at);
    }

    [Fact]
    public void KoutingDeclaresTheReadyHandRefusesChiThenSelfDrawnWinSettlesAndLeaves()
    {
        var log = PlayerRun.Script("ybmj-ting.txt");
        Assert.Contains("main=302 assistant=9 body=4 bytes: 00 01 29 00", log);   // ting, throwing 9s
        Assert.DoesNotContain("main=302 assistant=2 ", log);                      // no chi once declared
        Assert.Contains("main=302 assistant=7 body=1 bytes: 51", log);            // zimo on C
        // Searching only after the ZiMoEnd message ties the wallet change to this settlement and
        // not to an earlier log line.
        Assert.Contains("hu.changeWallet=========120,-40,-40,-40", After(log, "游戏消息：ZiMoEnd"));
        Assert.Contains("请求房间数据", After(log, "桌子消息：LeaveDeskResult"));     // back in the room
    }

    [Fact]
    public void PiaoTingAfterAPengPassedWinBlocksTheNextDiscardThenHuSettlesAndReadiesAgain()
    {
        var log = PlayerRun.Script("ybmj-hu.txt");
        Assert.Contains("main=302 assistant=14 body=3 bytes: 00 02 13", log);     // piao-ting, kind 2
        string afterPass = After(log, "DropHuPai=====True");                      // quxiao on the first win
        Assert.StartsWith("DropHuPai=====True\n[sent] xt ext=GameExtension cmd=FAAAAC4BAAAIAAAAAAAAAAAAAAA=", afterPass);
        // The window runs from the passed win up to the next MySendPai message. If that message
        // never comes, IndexOf returns -1 and Substring throws, so the test fails.
        string blocked = afterPass.Substring(0, afterPass.IndexOf("游戏消息：MySendPai", System.StringComparison.Ordinal));
        Assert.Contains("结果：80|1", blocked);                                           // seat 2's C came...
        Assert.DoesNotContain("assistant=13", blocked);                                 // ...and no win was asked
        Assert.Contains("main=302 assistant=13 body=0 bytes", log);
        Assert.Contains("cmd=FQAAAC0BAAA2AAAAAAAAAAAAAAAB", After(log, "游戏消息：HuPaiEnd"));   // ready again
    }

    [Fact]
    public void LiujuShowsTheBoardAndTheNextRoundIsDoubledAndDealt()
    {
        var log = PlayerRun.Script("ybmj-liuju.txt");
        string next = After(log, "游戏消息：LiuJu=");
        Assert.Contains("main=301 assistant=54 body=1 bytes", next);
        Assert.Contains("LiujJu:1", next);
        Assert.Contains("[sent] xt ext=GameExtension cmd=FAAAAC4BAAATAAAAAAAAAAAAAAA=", next);   // 302/19 again
    }

    [Fact]
    public void QuickChatListsThePhrasesOfTheSettingsAndSendsOne()
    {
        var log = PlayerRun.Script("ybmj-quickchat.txt");
        // The count is of lines carrying this exact prefix, and the trailing space keeps assistant
        // codes such as 410 out of it.
        Assert.Equal(1, PlayerRun.Count(log, "main=301 assistant=41 "));
    }

    [Fact]
    public void ThePeiPaiToolSendsAHandAndASingleTileAndRefusesWrongCountsAndMyTurn()
    {
        var log = PlayerRun.Script("ybmj-peipai.txt");
        Assert.Equal(1, PlayerRun.Sent(log, 302, 11));                          // 5 tiles and my turn refused
        Assert.Contains("31 37 2C 31 38 2C 31 39 2C 33 36", log);                // "17,18,19,36...
        Assert.Contains("main=302 assistant=10 body=45 bytes: 36 35 61", log);
        Assert.DoesNotContain("main=302 assistant=20", log);
    }
}
