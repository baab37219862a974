using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Doudizhu jobs, each run by the player from the hall through the room to a desk (player/scripts/ddz-*.txt).
/// The table is 3D (SpriteText, card objects), so what it shows is read from DDZ_Main after the run.
/// </summary>
[Collection("Engine")]
public class DdzJobTests
{
    static DDZ_Main Table() => Camera.mainCamera.GetComponent<DDZ_Main>();


    [Fact]
    public void Seat_and_ready_shows_the_players_and_sends_ready()
    {
        var run = PlayerRun.Script("ddz-seat.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("user.UserID:9", run.Output);
        Assert.Equal(1, PlayerRun.Count(run.Output, "main=301 assistant=54"));
        Assert.Equal("对手甲", Table().RightPlayer.NickName);
        Assert.Equal("左家", Table().LeftPlayer.NickName);
    }

    [Fact]
    public void Deal_and_bid_sorts_the_hand_sends_the_bid_and_gives_the_landlord_the_bottom_cards()
    {
        var run = PlayerRun.Script("ddz-bid.txt");
        Assert.True(run.Code == 0, run.Output);
        Assert.Contains("main=302 assistant=150", run.Output);
        var table = Table();
        // 17 dealt + 3 bottom cards, drawn highest first: big joker, 2, A ... the two 3s
        int[] levels = Enumerable.Range(0, table.MyCardsDic.Count)
            .Select(i => table.MyCardsDic[i.ToString()].GetComponent<CardAttribute>().MyAttribute.Level).ToArray();
        Assert.Equal(20, levels.Length);
        Assert.Equal(levels.OrderByDescending(l => l).ToArray(), levels);
        Assert.Equal(16, levels[0]);
        Assert.Equal(new[] { 5, 5, 5 }, levels.Where(l => l == 5).ToArray());   // 7d + the bottom 7c 7h
    }

    [Fact]
    public void Play_refuses_a_smaller_and_an_illegal_play_and_sends_the_legal_ones()
    {
        var run = PlayerRun.Script("ddz-play.txt");
        Assert.True(run.Code == 0, run.Output);
        // sent: 7 7 7 + 3, one pass, the hinted 8 - the refused plays sent nothing
        Assert.Equal(3, PlayerRun.Count(run.Output, "main=302 assistant=152"));
        Assert.Contains("不符合出牌规则提示：", run.Output);
        Assert.Equal(2, PlayerRun.Count(run.Output, "main=301 assistant=55"));
        var table = Table();
        Assert.Equal(15, table.MyListCards.Count);
        Assert.Equal("12", table.JiShuQi[1].GetComponent<SpriteText>().Text);   // 左家: 17 - 4 - 1
        Assert.Equal("17", table.JiShuQi[0].GetComponent<SpriteText>().Text);   // 对手甲 only passed
    }

    [Fact]
    public void Settle_shows_the_money_then_next_round_and_leaving()
    {
        var run = PlayerRun.Script("ddz-settle.txt");
        Assert.True(run.Code == 0, run.Output);
        // the next round's ready follows the result
        Assert.True(run.Output.LastIndexOf("main=301 assistant=54") > run.Output.IndexOf("游戏消息：JieSuan"), run.Output);
        Assert.Contains("main=301 assistant=53", run.Output);
        Assert.Equal("DdzRoom", EngineHost.CurrentScene);
    }
}
