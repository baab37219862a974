using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The Doudizhu card rules the play job rests on: DdzRule recognises a play's pattern and decides
/// whether it answers the last play; Logic finds the hint.
/// </summary>
public class DdzRuleTests
{
    // "3 3 3 4" -> cards; ranks 3..10 J Q K A 2, "sk"/"bk" the small and big joker. Equal ranks get
    // different suits, as in a real deck.
    static List<Card> Cards(string text)
    {
        var digits = new Dictionary<string, int>
        {
            { "A", 1 }, { "J", 11 }, { "Q", 12 }, { "K", 13 }, { "sk", 14 }, { "bk", 15 },
        };
        var seen = new Dictionary<string, int>();
        var cards = new List<Card>();
        foreach (string rank in text.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            int digit = digits.ContainsKey(rank) ? digits[rank] : int.Parse(rank);
            int suit = seen.ContainsKey(rank) ? seen[rank] + 1 : 1;
            seen[rank] = suit;
            cards.Add(new Card((byte)(suit * 16 + digit)));
        }
        return cards;
    }

    static bool Beats(string mine, string last)
    {
        DdzRule.CardPatterns pattern;
        return DdzRule.IsReady(Cards(mine), Cards(last), out pattern);
    }

    [Theory]
    [InlineData("9", DdzRule.CardPatterns.Single)]
    [InlineData("9 9", DdzRule.CardPatterns.Pair)]
    [InlineData("9 9 9", DdzRule.CardPatterns.Three)]
    [InlineData("3 3 3 5", DdzRule.CardPatterns.Three_one)]
    [InlineData("3 3 3 5 5", DdzRule.CardPatterns.Three_pair)]
    [InlineData("3 4 5 6 7", DdzRule.CardPatterns.Sister)]
    [InlineData("10 J Q K A", DdzRule.CardPatterns.Sister)]
    [InlineData("3 3 4 4 5 5", DdzRule.CardPatterns.Pairs)]
    [InlineData("3 3 3 4 4 4", DdzRule.CardPatterns.Threes)]
    [InlineData("3 3 3 4 4 4 5 6", DdzRule.CardPatterns.Plane)]
    [InlineData("3 3 3 3 5 6", DdzRule.CardPatterns.Four_two)]
    [InlineData("7 7 7 7", DdzRule.CardPatterns.Bomb)]
    [InlineData("sk bk", DdzRule.CardPatterns.King_bomb)]
    [InlineData("3 5", DdzRule.CardPatterns.None)]
    [InlineData("3 4 5 6", DdzRule.CardPatterns.None)]
    [InlineData("J Q K A 2", DdzRule.CardPatterns.None)]
    [InlineData("", DdzRule.CardPatterns.None)]
    public void Patterns_are_recognised(string cards, DdzRule.CardPatterns expected)
    {
        Assert.Equal(expected, DdzRule.GetPatterns(Cards(cards)));
    }

    [Fact]
    public void Follow_needs_the_same_pattern_and_a_higher_card()
    {
        Assert.True(Beats("10", "9"));
        Assert.False(Beats("8", "9"));                      // smaller
        Assert.False(Beats("9", "9"));                      // equal
        Assert.False(Beats("5 5", "4"));                    // other pattern
        Assert.False(Beats("4 5 6 7 8 9", "3 4 5 6 7"));    // straight of another length
        Assert.True(Beats("5 5 5 3", "4 4 4 K"));           // three-with-one compares the triple
        Assert.False(Beats("3 3 3 A", "4 4 4 5"));
        // a sixteen-card plane (four triples, four singles) compares its triples, not a high kicker
        Assert.True(Beats("4 4 4 5 5 5 6 6 6 7 7 7 3 8 9 10", "3 3 3 4 4 4 5 5 5 6 6 6 J Q K 2"));
    }

    [Fact]
    public void Leading_takes_any_recognised_play_only()
    {
        Assert.True(Beats("3 3", ""));
        Assert.False(Beats("3 5", ""));
    }

    [Fact]
    public void Bombs_beat_other_patterns_and_the_rocket_beats_all()
    {
        Assert.True(Beats("3 3 3 3", "A A A K"));
        Assert.True(Beats("3 3 3 3", "2"));
        Assert.False(Beats("2", "3 3 3 3"));
        Assert.True(Beats("4 4 4 4", "3 3 3 3"));
        Assert.False(Beats("3 3 3 3", "4 4 4 4"));
        Assert.True(Beats("sk bk", "2 2 2 2"));
        Assert.False(Beats("2 2 2 2", "sk bk"));
    }

    [Fact]
    public void Hint_offers_the_smallest_single_that_beats_the_last_card()
    {
        DDZ_Main.iCount = 0;
        var logic = new Logic();
        List<Card> hand = Cards("K 9 5 5 3");
        hand.Sort();
        List<Card> hint = logic.Tips_Single(hand, Cards("8"), logic.GetMyCardsLevels(hand));
        Assert.Equal(new[] { 7 }, hint.Select(c => c.Level).ToArray());  // the 9
    }

    [Fact]
    public void Hint_falls_back_to_a_bomb_when_nothing_else_beats()
    {
        DDZ_Main.iCount = 0;
        var logic = new Logic();
        List<Card> hand = Cards("4 4 4 4 3");
        hand.Sort();
        CardLevelsList levels = logic.GetMyCardsLevels(hand);
        List<Card> hint = new List<Card>();
        // As the play handler does: each empty step moves on to the next (single, broken pair,
        // broken triple, then bomb or rocket).
        for (int step = 0; step < 4 && hint.Count == 0; step++)
            hint = logic.Tips_Single(hand, Cards("2"), levels);
        Assert.Equal(4, hint.Count);
        Assert.Equal(DdzRule.CardPatterns.Bomb, DdzRule.GetPatterns(hint));
        DDZ_Main.iCount = 0;
    }

    [Fact]
    public void Hint_for_three_with_one_and_planes_is_a_play_that_beats_or_nothing()
    {
        var logic = new Logic();
        List<Card> Hint(string mine, string last, System.Func<List<Card>, List<Card>, CardLevelsList, List<Card>> tips)
        {
            List<Card> hand = Cards(mine);
            hand.Sort();
            return tips(hand, Cards(last), logic.GetMyCardsLevels(hand));
        }
        DdzRule.CardPatterns pattern;

        // a lone triple has no kicker: nothing to suggest
        Assert.Empty(Hint("9 9 9", "5 5 5 3", logic.Tips_Three_one));
        // as many higher triples as the plane has, with single wings
        List<Card> plane = Hint("6 6 6 7 7 7 3 4", "4 4 4 5 5 5 8 9", logic.Tips_Plane);
        Assert.Equal(8, plane.Count);
        Assert.True(DdzRule.IsReady(plane, Cards("4 4 4 5 5 5 8 9"), out pattern));
        // pair wings are answered with pairs, not with the spare single
        plane = Hint("3 6 6 6 7 7 7 8 8 8 Q Q Q 9 9 J J", "4 4 4 5 5 5 3 3 10 10", logic.Tips_Plane);
        Assert.Equal(10, plane.Count);
        Assert.True(DdzRule.IsReady(plane, Cards("4 4 4 5 5 5 3 3 10 10"), out pattern));
    }
}
