using System.Collections.Generic;
using System.Linq;
using Xunit;
using static PlayerRun;

/// <summary>
/// HuPaiRule as the YBMJ Main asks it before it offers a claim, a ting or piao-ting, or a win
/// (DelayOtherChuPai, ChuPaiDelay, MjAction): the Yanbian rules on top of plain sets and a pair.
/// </summary>
public class YbmjRuleTests
{
    static readonly List<MaJiang> NoMelds = new List<MaJiang>();

    [Fact]
    public void Claims_chi_peng_and_gang_on_a_discard()
    {
        var rule = new HuPaiRule();
        // chi: the partners of every run through the discard, upper, middle, lower; none for honours
        Assert.Equal("23 22 22 20 20 19", Text(rule.ChiPai(Tiles("3w 4w 6w 7w 1b"), Tile("5w"))));
        Assert.Equal("", Text(rule.ChiPai(Tiles("E S N 2w"), Tile("W"))));
        Assert.Equal("", Text(rule.ChiPai(Tiles("4s 6s"), Tile("5w"))));          // other suit
        // peng: two of the discard in hand
        Assert.True(rule.PengPai(Tiles("C C 1w"), Tile("C")));
        Assert.False(rule.PengPai(Tiles("C 1w 9w"), Tile("C")));
        // gang on a discard (type 0, as DelayOtherChuPai asks): three of it in hand, else nothing
        Assert.Equal("18 18 18", Text(rule.GangPai(Tiles("2w 2w 2w 5b"), Tile("2w"), 0)));
        Assert.Equal("", Text(rule.GangPai(Tiles("2w 2w 5b 5b"), Tile("2w"), 0)));
        // the Yanbian mixed kongs in a hand: 中发白 with one of them doubled, four different winds
        Assert.Equal("81 82 83 83", Text(rule.ShouPaiAnGang(Tiles("C F P P 1w 2w"))));
        Assert.Equal("65 66 67 68", Text(rule.ShouPaiAnGang(Tiles("E S W N 5b"))));
        Assert.Equal("", Text(rule.ShouPaiAnGang(Tiles("C F 1w 1w 1w"))));
    }

    [Theory]
    // three suits, a terminal and the dragon pair
    [InlineData("1w 2w 3w 4s 5s 6s 7b 8b 9b 2b 3b 4b C", "", "C", true)]
    // one suit plus honours (混一色) and one suit alone (清一色) need no third suit
    [InlineData("1w 2w 3w 4w 5w 6w 7w 8w 9w E E E C", "", "C", true)]
    // refused: only two suits and no honours
    [InlineData("1w 2w 3w 4w 5w 6w 1s 2s 3s 7s 8s 9s 5w", "", "5w", false)]
    // refused: no terminal and no honour
    [InlineData("2w 3w 4w 3s 4s 5s 6b 7b 8b 2s 3s 4s 5b", "", "5b", false)]
    // refused: a closed hand of runs needs its pair to be a dragon
    [InlineData("1w 2w 3w 4s 5s 6s 7b 8b 9b 2b 3b 4b 5s", "", "5s", false)]
    // seven pairs with a terminal
    [InlineData("1w 1w 3w 3w 5s 5s 7s 7s 9b 9b 2b 2b 4b", "", "4b", true)]
    // a pung, concealed or claimed, stands in for the dragon pair
    [InlineData("1w 1w 1w 2w 3w 4w 4s 5s 6s 7b 8b 9b 9s", "", "9s", true)]
    [InlineData("2w 3w 4w 4s 5s 6s 7b 8b 9b 9s", "1w", "9s", true)]
    // a claimed pung does not make a hand without a terminal or honour win
    [InlineData("3w 4w 5w 4s 5s 6s 6b 7b 8b 3s", "2w", "3s", false)]
    public void Hu_follows_the_yanbian_rules(string hand, string pung, string last, bool hu)
    {
        var melds = pung.Length == 0 ? NoMelds : Pung(pung);
        Assert.Equal(hu, new HuPaiRule().IsHuPai(Tiles(hand), melds, Tile(last)));
    }

    [Fact]
    public void Ting_lists_the_discards_that_leave_a_wait()
    {
        var rule = new HuPaiRule();
        // 13 in hand plus the draw 9s: only throwing the 9s keeps a wait (on C); throwing the C
        // would leave a wait on a 9s pair, which a closed hand of runs may not win with
        var hand = Tiles("1w 2w 3w 4s 5s 6s 7b 8b 9b 2b 3b 4b C");
        Assert.Equal("", Text(rule.TingPai(Tiles("1w 2w 3w"), Tile("C"))));      // needs 13 tiles
        Assert.Equal("41", Text(rule.TingPai(hand, Tile("9s"))));
        Assert.True(rule.IsTingPai(hand));
        Assert.False(rule.IsTingPai(Tiles("1w 4w 7w 2s 5s 8s 3b 6b 9b E S W N")));
    }

    [Fact]
    public void Piao_ting_kinds_and_the_wins_they_allow()
    {
        var rule = new HuPaiRule();
        // all pungs over three suits after throwing 3w: kind 2 (飘)
        var pungs = Tiles("1w 1w 1w 5s 5s 5s 9b 9b 9b E E C C 3w");
        Assert.Equal(2, rule.PiaoTingKind(pungs, NoMelds, Tile("3w")));
        // one suit plus honours, not all pungs: kind 1 (混一色); mixed suits of runs: -1
        Assert.Equal(1, rule.PiaoTingKind(Tiles("1w 2w 3w 4w 5w 6w 7w 8w 9w E E E C 3s"), NoMelds, Tile("3s")));
        Assert.Equal(-1, rule.PiaoTingKind(Tiles("1w 2w 3w 4s 5s 6s 7b 8b 9b 2b 3b 4b C 9s"), NoMelds, Tile("9s")));

        // a declared piao (2) only wins with all pungs; with no declaration (-1) the plain rule applies
        var ready = Tiles("1w 1w 1w 5s 5s 5s 9b 9b 9b E E C C");
        Assert.True(rule.PiaoTingHu(ready, NoMelds, Tile("E"), 2));
        var runs = Tiles("1w 2w 3w 5s 5s 5s 9b 9b 9b E E C C");
        Assert.True(rule.PiaoTingHu(runs, NoMelds, Tile("E"), -1));
        Assert.False(rule.PiaoTingHu(runs, NoMelds, Tile("E"), 2));
        // a declared 混一色 (1) refuses a win that brings in a second suit
        Assert.False(rule.PiaoTingHu(Tiles("1w 2w 3w 4w 5w 6w 7w 8w 9w E E E 1s"), NoMelds, Tile("1s"), 1));
    }

    // a pung claimed from a discard, as Main keeps it among the melds (DrawPengOrGangPaiMjs)
    static List<MaJiang> Pung(string tile)
    {
        var mj = Tile(tile);
        mj.Peng = true;
        return new List<MaJiang> { mj, mj, mj };
    }

    [Fact]
    public void An_open_hand_of_pungs_is_offered_piao_ting_and_then_wins_only_on_its_pairs()
    {
        var rule = new HuPaiRule();
        // after the peng of 1w: only throwing the 3w leaves all pungs (kind 2), waiting on either pair
        var melds = Pung("1w");
        var hand = Tiles("3w 7s 7s 7s 9b 9b 9b E E C C");
        Assert.Equal("19", Text(rule.PiaoTing(hand, melds)));
        Assert.Equal(2, rule.PiaoTingKind(hand, melds, Tile("3w")));
        var ready = Tiles("7s 7s 7s 9b 9b 9b E E C C");
        Assert.Equal("65 81", Text(rule.HuTiShiList(ready, melds, 2)));
        Assert.True(rule.PiaoTingHu(ready, melds, Tile("C"), 2));
        Assert.False(rule.PiaoTingHu(ready, melds, Tile("P"), 2));
        // an open hand holding a run offers no piao-ting discard
        Assert.Equal("", Text(rule.PiaoTing(Tiles("3w 4w 5w 7s 7s 7s 9b 9b 9b E P"), melds)));
    }
}
