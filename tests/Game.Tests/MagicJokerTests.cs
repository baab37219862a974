using System.Collections.Generic;
using System.Linq;
using MagicJoker;
using Xunit;

/// <summary>
/// The MagicJoker rules the round and result jobs rest on (GlobalEngin's orderings, engine-free):
/// the hand and a throw are laid out highest first, a joker by the value it stands in for; the
/// result window reads row 0 as the local player, screen seat 0.
/// </summary>
public class MagicJokerTests
{
    static CardClass Card(CardKind kind, int value, int virtualValue = 0)
    {
        var card = new CardClass(kind, value);
        card.SetVirtualValue(virtualValue);
        return card;
    }

    [Fact]
    public void HandAndThrowAreLaidOutHighestFirstWithJokersAtTheirStandInValue()
    {
        // A dealt hand (UV_DEAL) is kept sorted with DeCompareCard: 2 (16) above A (14) above 9.
        var hand = new List<CardClass> { Card(CardKind.Heart, 9), Card(CardKind.Spade, 16), Card(CardKind.Clover, 14) };
        hand.Sort(GlobalEngin.DeCompareCard);
        Assert.Equal(new[] { 16, 14, 9 }, hand.Select(c => c.GetCardValue()));

        // A thrown straight "1:8@5:18:7@4:6" is shown with DeCompareCard_J: the joker (Crown 18)
        // standing in for 7 sits between the 8 and the 6.
        var thrown = new List<CardClass> { Card(CardKind.Diamond, 6), Card(CardKind.Crown, 18, 7), Card(CardKind.Spade, 8) };
        thrown.Sort(GlobalEngin.DeCompareCard_J);
        Assert.Equal(new[] { 8, 18, 6 }, thrown.Select(c => c.GetCardValue()));
    }

    [Fact]
    public void GameOverResultsAreOrderedBySeatSoTheLocalPlayerIsRowZero()
    {
        // UV_GAME_OVER adds the losers first and the winner last; sorted by screen seat the local
        // player (seat 0) comes first, as ResultWindowControl reads matchResult[0] as "me".
        var results = new List<MatchResultClass>
        {
            new MatchResultClass(3, "c", -20, 2, 1),
            new MatchResultClass(0, "me", -30, 4, 1),
            new MatchResultClass(1, "winner", 50, 0, 1),
        };
        results.Sort(GlobalEngin.CompareMatchSite);
        Assert.Equal(new[] { "me", "winner", "c" }, results.Select(r => r.GetUserName()));
    }
}
