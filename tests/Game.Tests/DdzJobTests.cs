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
        var log = PlayerRun.Script("ddz-seat.txt");
        Assert.Contains("user.UserID:9", log);
        Assert.Equal(1, PlayerRun.Count(log, "main=301 assistant=54"));
        Assert.Equal("对手甲", Table().RightPlayer.NickName);
        Assert.Equal("左家", Table().LeftPlayer.NickName);
    }

    [Fact]
    public void Deal_and_bid_sorts_the_hand_sends_the_bid_and_gives_the_landlord_the_bottom_cards()
    {
        var log = PlayerRun.Script("ddz-bid.txt");
        Assert.Contains("main=302 assistant=150", log);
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
        var log = PlayerRun.Script("ddz-play.txt");
        // sent: 7 7 7 + 3, one pass, the hinted 8 - the refused plays sent nothing
        Assert.Equal(3, PlayerRun.Count(log, "main=302 assistant=152"));
        Assert.Contains("不符合出牌规则提示：", log);
        Assert.Equal(2, PlayerRun.Count(log, "main=301 assistant=55"));
        var table = Table();
        Assert.Equal(15, table.MyListCards.Count);
        Assert.Equal("12", table.JiShuQi[1].GetComponent<SpriteText>().Text);   // 左家: 17 - 4 - 1
        Assert.Equal("17", table.JiShuQi[0].GetComponent<SpriteText>().Text);   // 对手甲 only passed
    }

    [Fact]
    public void A_bomb_and_a_rocket_show_their_cards_and_leave_them_on_their_sides()
    {
        var log = PlayerRun.Script("ddz-bomb.txt");
        // the three 5s and the rocket: the pair that can't beat the bomb sent nothing
        Assert.Equal(2, PlayerRun.Count(log, "main=302 assistant=152"));
        Assert.Equal(new[] { "KingCarder1", "KingCarder2", "KingCarder3", "KingCarder4" }, PlayerRun.Children("PaiParent/RightOutCardsParent").Where(n => n.StartsWith("King")));
        Assert.Equal(new[] { "RocketCarder1", "RocketCarder2" }, PlayerRun.Children("PaiParent/SelfOutCardsParent").Where(n => n.StartsWith("Rocket")));
    }

    [Fact]
    public void Settle_shows_the_money_then_next_round_and_leaving()
    {
        var log = PlayerRun.Script("ddz-settle.txt");
        // the next round's ready follows the result
        Assert.True(log.LastIndexOf("main=301 assistant=54") > log.IndexOf("游戏消息：JieSuan"), log);
        Assert.Contains("main=301 assistant=53", log);
        Assert.Equal("DdzRoom", EngineHost.CurrentScene);
    }
}
