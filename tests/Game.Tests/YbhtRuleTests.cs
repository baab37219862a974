using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// The HuaTu (YBHT) card rules the play job rests on: a card byte from the server decodes to a
/// suit (cards only match on the table by suit), the specials 92/93/99 keep their level, and a
/// table pile is kept as a "level," string (GgpList) that YBHT_Main turns back into cards.
/// </summary>
public class YbhtRuleTests
{
    [Fact]
    public void Card_bytes_decode_to_twelve_suits_of_four_and_the_specials_keep_their_level()
    {
        // 44-47 are suit 1 digits 1 to 4, 48-51 suit 2, ... 88-91 suit 12; each keeps its byte as its level.
        var ordinary = Enumerable.Range(44, 48).Select(b => new YBHTCard((byte)b)).ToList();
        var bySuit = ordinary.GroupBy(c => c.Suits).ToList();
        Assert.Equal(Enumerable.Range(1, 12), bySuit.Select(g => g.Key));
        Assert.All(bySuit, g => Assert.Equal(new[] { 1, 2, 3, 4 }, g.Select(c => c.Digit)));
        Assert.Equal(Enumerable.Range(44, 48), ordinary.Select(c => c.Level));
        // The specials 92 and 93 are suit 13, digits 1 and 2, and keep their level. No special shares a suit with an
        // ordinary card, so a special never matches a pile.
        Assert.Equal(new[] { (13, 1, 92), (13, 2, 93) }, new[] { new YBHTCard(92), new YBHTCard(93) }.Select(c => (c.Suits, c.Digit, c.Level)));
        Assert.DoesNotContain(new YBHTCard(99).Suits, bySuit.Select(g => g.Key));
    }

    [Fact]
    public void Cards_sort_high_level_first_and_equal_by_level_only_with_operators()
    {
        var cards = new List<YBHTCard> { new YBHTCard(45), new YBHTCard(91), new YBHTCard(60), new YBHTCard(92) };
        cards.Sort();
        Assert.Equal(new[] { 92, 91, 60, 45 }, cards.Select(c => c.Level));

        var a = new YBHTCard(60);
        var b = new YBHTCard(60);
        Assert.True(a == b);
        Assert.True(a.Equals(b));
        Assert.Equal(0, a.CompareTo(b));
        Assert.True(new YBHTCard(61) > a);
        Assert.True(new YBHTCard(59) < a);
    }

    // YBHT_Main.StringToHuaTuList reads a pile record ("45,46,92,") without touching the engine, so
    // it runs on a script object that was never placed in a scene.
    static List<YBHTCard> Pile(string text)
    {
        var main = FormatterServices.GetUninitializedObject(typeof(YBHT_Main));
        var parse = typeof(YBHT_Main).GetMethod("StringToHuaTuList", BindingFlags.Instance | BindingFlags.NonPublic);
        return (List<YBHTCard>)parse.Invoke(main, new object[] { text });
    }

    [Fact]
    public void Pile_record_parses_to_cards_in_order()
    {
        Assert.Equal(new[] { 45, 46, 92 }, Pile("45,46,92,").Select(c => c.Level));
        Assert.Equal(new[] { 1, 1, 13 }, Pile("45,46,92,").Select(c => c.Suits));
        Assert.Empty(Pile(""));
        Assert.Empty(Pile(","));
        // A piece that is not a number is skipped.
        Assert.Equal(new[] { 60 }, Pile("x,60,").Select(c => c.Level));
    }
}

/// <summary>
/// The rules the HuaTu moves rest on: the pile a hand card goes to is the first table card of its
/// month (none: three of a month are offered as a shake instead of a bomb, a single card takes a
/// free pile), and a pile's cards are told apart by kind (a third card on two pi is taken at once,
/// on any other two the player chooses), a card's kind being the last list that holds it.
/// </summary>
[Collection("Engine")]
public class YbhtMoveRuleTests
{
    public YbhtMoveRuleTests() { EngineHost.Reset(); }

    static readonly BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;

    static GameObject Cards(string name, params (string name, byte level)[] cards)
    {
        var parent = new GameObject(name);
        foreach (var (cardName, level) in cards)
        {
            var card = new GameObject(cardName);
            card.transform.parent = parent.transform;
            card.AddComponent<CardDataValue>().Data = new YBHTCard(level);
        }
        return parent;
    }

    static GameObject PileFor(GameObject hand, GameObject table, string handCard)
    {
        var main = (YBHT_Main)FormatterServices.GetUninitializedObject(typeof(YBHT_Main));
        typeof(YBHT_Main).GetField("MyShouPai", Own).SetValue(main, hand);
        typeof(YBHT_Main).GetField("CommonCard", Own).SetValue(main, table);
        var tapped = hand.transform.Find(handCard).gameObject;
        return (GameObject)typeof(YBHT_Main).GetMethod("AniSpToGgp", Own).Invoke(main, new object[] { tapped });
    }

    [Fact]
    public void A_hand_card_goes_to_the_first_table_card_of_its_month_or_to_none()
    {
        var table = Cards("CommonCard", ("1", 44), ("2", 45), ("3", 53), ("4", 52));
        var hand = Cards("MyShouPai", ("1", 46), ("2", 54), ("3", 81));
        // month 1: the first of the pile's two cards; month 3: the first table card of the month,
        // whatever its level
        Assert.Equal("1", PileFor(hand, table, "1").name);
        Assert.Equal("3", PileFor(hand, table, "2").name);
        // month 10 is not on the table: no pile (the shake prompt / a free pile)
        Assert.Null(PileFor(hand, table, "3"));
    }

    [Fact]
    public void A_card_takes_the_kind_of_the_last_list_holding_it_and_an_unlisted_card_is_guang()
    {
        var main = (YBHT_Main)FormatterServices.GetUninitializedObject(typeof(YBHT_Main));
        main.GuangList = new List<byte> { 44 };
        main.GenList = new List<byte> { 48, 49 };
        main.DiList = new List<byte> { 45, 49 };
        main.PiList = new List<byte> { 46, 92 };
        main.BoomList = new List<byte> { 92 };
        Assert.Equal(YBHTKind.光, main.GetYBHTKind(44));
        Assert.Equal(YBHTKind.根, main.GetYBHTKind(48));
        Assert.Equal(YBHTKind.地, main.GetYBHTKind(45));
        Assert.Equal(YBHTKind.皮, main.GetYBHTKind(46));
        Assert.Equal(YBHTKind.特殊, main.GetYBHTKind(92));
        // in two lists: the later one wins
        Assert.Equal(YBHTKind.地, main.GetYBHTKind(49));
        // in none: 光, not 无
        Assert.Equal(YBHTKind.光, main.GetYBHTKind(99));
    }
}
