using System.Collections.Generic;
using System.Linq;
using Xunit;
using static PlayerRun;

/// <summary>
/// The mahjong rules Dzmj_Main asks before it offers a claim or a win: Dzmj_LanPaiRule's chi, peng
/// and gang checks, and its hu and ting checks.
/// </summary>
public class DzmjRuleTests
{
    [Theory]
    // every run the discard completes is offered, two tiles a run
    [InlineData("3w 4w 6w 7w 1b", "5w", "23 22 22 20 20 19")]
    [InlineData("1s 2s 9b", "3s", "34 33")]
    [InlineData("7b 8b 2w", "9b", "56 55")]
    // refused: the run would cross suits, have a gap, or use winds, dragons or flowers
    [InlineData("4s 6s 4b", "5w", "")]
    [InlineData("1w 5w", "3w", "")]
    [InlineData("E S N", "W", "")]
    [InlineData("C F 1w", "P", "")]
    [InlineData("h1 h2", "h3", "")]
    public void Chi_offers_the_runs_of_the_discard_and_refuses_the_rest(string hand, string discard, string offered)
    {
        Assert.Equal(offered, Text(Dzmj_LanPaiRule.ChiPai(Tiles(hand), Tile(discard))));
    }

    [Theory]
    [InlineData("5w 5w 1b", "5w", true)]
    [InlineData("E E E", "E", true)]
    [InlineData("5w 1b 9s", "5w", false)]   // one copy only
    [InlineData("5b 5s 1w", "5w", false)]   // same number, other suits
    public void Peng_needs_two_of_the_discard_in_hand(string hand, string discard, bool allowed)
    {
        Assert.Equal(allowed, Dzmj_LanPaiRule.PengPai(Tiles(hand), Tile(discard)));
    }

    [Fact]
    public void Gang_is_offered_for_four_in_hand_or_a_pung_with_the_fourth_in_hand()
    {
        // an gang: four equal tiles in hand, once; three are not enough
        Assert.Equal("19 19 19 19", Text(Dzmj_LanPaiRule.ShouPaiAnGang(Tiles("1b 3w 3w 3w 3w 9s"))));
        Assert.Equal("", Text(Dzmj_LanPaiRule.ShouPaiAnGang(Tiles("3w 3w 3w 9s"))));

        // jia gang: a pung on the table (Peng set) and its fourth tile in hand
        var melds = Tiles("7s 7s 7s 2w 3w 4w").Select((m, i) => { m.Peng = i < 3; return m; }).ToList();
        Assert.Equal("39", Text(Dzmj_LanPaiRule.JianGang(melds, Tiles("7s 1b 2b"))));
        Assert.Equal("", Text(Dzmj_LanPaiRule.JianGang(melds, Tiles("3w 1b 2b"))));   // 3w is in a chi, not a pung
    }

    [Theory]
    [InlineData("1w 2w 3w 4w 5w 6w 7w 8w 9w 1b 1b 1b 5s", "5s", true)]    // four sets and a pair
    [InlineData("2w 3w 4w 6s 7s 8s E E E C C 5b 6b", "7b", true)]
    [InlineData("1w 1w 3w 3w 5s 5s 7s 7s 9b 9b E E C", "C", true)]       // seven pairs
    [InlineData("1w 9w 1b 9b 1s 9s E S W N C F P", "P", true)]           // thirteen orphans
    [InlineData("1w 2w 3w 4w 4w 7w 2b 5b 8b 3s 6s 9s E", "E", true)]    // combined dragon 147w 258b 369s, 234w, EE
    [InlineData("1w 2w 3w 4w 5w 6w 7w 8w 9w 1b 1b 1b 5s", "6s", false)]   // no pair
    [InlineData("2w 3w 4w 6s 7s 8s E E E C C 5b 6b", "9b", false)]        // 5b 6b 9b is no run
    [InlineData("1w 2w 3w 4w 5w 6w 7w 8w 9w E S 1b 1b", "W", false)]     // winds make no run
    [InlineData("1w 9w 1b 9b 1s 9s E S W N C F 2w", "P", false)]          // orphans with a 2
    public void Hu_is_checked_by_the_rules(string hand, string last, bool hu)
    {
        Assert.Equal(hu, Dzmj_LanPaiRule.IsHuPai(Tiles(hand), new List<MaJiang>(), Tile(last)));
    }

    [Fact]
    public void Ting_lists_the_winning_tiles_and_the_discards_that_keep_a_wait()
    {
        var none = new List<MaJiang>();
        // three runs, a pair and 5s 6s: waits on 4s and 7s; a hand of singles waits on nothing
        Assert.Equal("36 39", Text(Dzmj_LanPaiRule.TingPai(Tiles("1w 2w 3w 4w 5w 6w 7w 8w 9w 1b 1b 5s 6s"), none)));
        Assert.True(Dzmj_LanPaiRule.IsTingPai(Tiles("1w 2w 3w 4w 5w 6w 7w 8w 9w 1b 1b 5s 6s"), none));
        Assert.False(Dzmj_LanPaiRule.IsTingPai(Tiles("1w 2w 3w 4w 5w 6w 7w 8w 9w 1b 3s 5s E"), none));

        // fourteen tiles: only discarding the 9s leaves a waiting hand
        Assert.Equal("41", Text(Dzmj_LanPaiRule.HuPaiTiShi(Tiles("1w 2w 3w 4w 5w 6w 7w 8w 9w 1b 1b 5s 6s 9s"))));
    }

    [Fact]
    public void Ting_on_a_draw_or_after_a_claim_lists_the_discards_that_leave_a_waiting_hand()
    {
        // on a draw (hand + drawn tile): after melds 1w 3w E S + 2w - either wind may go
        Assert.Equal("65 66", Text(Dzmj_LanPaiRule.TingPai(Tiles("1w 3w E S"), Tile("2w"))));
        Assert.Equal("", Text(Dzmj_LanPaiRule.TingPai(Tiles("1w 4w E S"), Tile("7w"))));
        // after a claim (the hand alone, before the discard)
        Assert.Equal("65 66", Text(Dzmj_LanPaiRule.TingPai(Tiles("1w 2w 3w E S"))));
        Assert.Equal("", Text(Dzmj_LanPaiRule.TingPai(Tiles("1w 3w 9s E S C 7b 9b"))));
    }
}
