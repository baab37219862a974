using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The play rules JlhsMain's round state asks before it sends a play: JlhsGameJudge's type and
/// point checks over the card-type classes of JlhsCardTypeClass.cs (JlhsSingleCard, JlhsPair,
/// JlhsDragon, JlhsCannon, JlhsBoom, ...). As in JlhsGameStateStartRound, a play goes out when
/// CompareCardType gives 1, or gives 0 and CompareMaxPoint gives 1; anything else is refused.
/// </summary>
[Collection("Engine")]
public class JlhsRuleTests
{
    // A card id is variety * 100 + point (JlhsCardData): 1 fangkuai, 2 meihua, 3 hongtao, 4 heitao;
    // points 3..10, 11 J, 12 Q, 13 K, 14 A, 15 Two. 110 and 310 are the red tens.
    static List<JlhsCardVO> Cards(params int[] ids)
    {
        return ids.Select(id => new JlhsCardVO(new JlhsCardData(id),
            (GameObject)EngineHost.Blank(typeof(GameObject), "card_" + id), null)).ToList();
    }

    static bool Accepted(JlhsGameJudge judge, List<JlhsCardVO> play)
    {
        int type = judge.CompareCardType(play);
        return type > 0 || (type == 0 && judge.CompareMaxPoint(play) > 0);
    }

    public JlhsRuleTests() { EngineHost.Reset(); }

    [Theory]
    [InlineData(new[] { 305 }, EnumJlhsCardType.SingleCard)]
    [InlineData(new[] { 310 }, EnumJlhsCardType.SingleRenTen)]
    [InlineData(new[] { 109, 409 }, EnumJlhsCardType.Pair)]
    [InlineData(new[] { 110, 310 }, EnumJlhsCardType.DoubleRedTen)]
    [InlineData(new[] { 107, 207, 307 }, EnumJlhsCardType.Cannon)]
    [InlineData(new[] { 108, 208, 308, 408 }, EnumJlhsCardType.Boom)]
    [InlineData(new[] { 105, 206, 307 }, EnumJlhsCardType.Dragon)]
    [InlineData(new[] { 103, 203, 104, 204, 105, 205 }, EnumJlhsCardType.DoubleDragon)]
    // not a type: a gap, a Two in a straight, two different cards, two pairs apart, a straight out of order
    [InlineData(new[] { 105, 307 }, EnumJlhsCardType.NoCardType)]
    [InlineData(new[] { 113, 214, 315 }, EnumJlhsCardType.NoCardType)]
    [InlineData(new[] { 103, 203, 105, 205, 106, 206 }, EnumJlhsCardType.NoCardType)]
    [InlineData(new[] { 107, 106, 105 }, EnumJlhsCardType.NoCardType)]
    [InlineData(new[] { 103, 203, 104, 204, 105, 205, 106 }, EnumJlhsCardType.NoCardType)]   // three pairs in a row and one card more
    public void The_judge_recognises_each_card_type(int[] ids, EnumJlhsCardType expected)
    {
        Assert.Equal(expected, new JlhsGameJudge().AnalyzeCardStyleWithOutCardWill(Cards(ids)));
    }

    [Fact]
    public void A_smaller_or_illegal_play_is_refused_and_a_bigger_one_accepted()
    {
        var judge = new JlhsGameJudge();
        Assert.True(Accepted(judge, Cards(109, 209)));           // free lead: any type goes
        judge.RecordOutCardType(Cards(109, 209));                 // a pair of nines is on the table

        Assert.False(Accepted(judge, Cards(105, 305)));          // smaller pair
        Assert.False(Accepted(judge, Cards(309, 409)));          // equal pair
        Assert.False(Accepted(judge, Cards(113)));               // a single cannot follow a pair
        Assert.False(Accepted(judge, Cards(105, 307)));          // not a type at all
        Assert.Equal(-1, judge.CompareCardType(new List<JlhsCardVO>()));
        Assert.True(Accepted(judge, Cards(113, 213)));           // bigger pair
        Assert.True(Accepted(judge, Cards(104, 204, 304)));      // a cannon beats any pair
        Assert.Equal((int)EnumJlhsCardType.Cannon, JlhsPair.GetNextHostileCardType((int)EnumJlhsCardType.Pair)); // the hint's next try
    }

    [Fact]
    public void Straights_follow_only_at_the_same_length_and_bombs_beat_cannons()
    {
        var judge = new JlhsGameJudge();
        judge.RecordOutCardType(Cards(105, 206, 307));            // 5-6-7
        Assert.True(Accepted(judge, Cards(106, 207, 308)));      // 6-7-8
        Assert.False(Accepted(judge, Cards(103, 204, 305)));     // 3-4-5 is smaller
        Assert.False(Accepted(judge, Cards(106, 207, 308, 409))); // four long after three long

        judge.RecordOutCardType(Cards(112, 212, 312));            // a cannon of queens
        Assert.False(Accepted(judge, Cards(111, 211, 311)));     // smaller cannon
        Assert.True(Accepted(judge, Cards(103, 203, 303, 403)));  // any bomb beats it
        judge.RecordOutCardType(Cards(103, 203, 303, 403));
        Assert.False(Accepted(judge, Cards(114, 214, 314)));     // a cannon does not beat a bomb
        Assert.True(Accepted(judge, Cards(110, 310)));           // the double red ten beats a bomb
    }
    [Fact]
    public void Singles_follow_by_point_and_a_red_ten_beats_any_single_but_not_another_red_ten()
    {
        var judge = new JlhsGameJudge();
        judge.RecordOutCardType(Cards(109));                      // a single nine
        Assert.True(Accepted(judge, Cards(213)));                // a king
        Assert.False(Accepted(judge, Cards(408)));               // an eight
        Assert.False(Accepted(judge, Cards(113, 213)));          // a pair cannot follow a single
        Assert.True(Accepted(judge, Cards(310)));                // the red ten of hearts
        judge.RecordOutCardType(Cards(310));
        Assert.False(Accepted(judge, Cards(110)));               // red ten on red ten: no point order
        Assert.False(Accepted(judge, Cards(215)));               // a two is still a plain single
        Assert.True(Accepted(judge, Cards(105, 205, 305)));      // a cannon does
    }

    [Fact]
    public void The_judge_reads_the_servers_liang_and_jiu_results()
    {
        // as JlhsMain passes them on: "seat|ids;" for each liang, "seat|ids," for the jiu, in NUL-padded char fields
        var judge = new JlhsGameJudge();
        judge.RecordLiangCardResult("0|310;2|110;\0\0".ToCharArray());
        Assert.Equal(2, judge.LiangPaiDataList.Count);
        Assert.Equal("310", judge.LiangPaiDataList[0].Cards);
        Assert.Equal("110", judge.LiangPaiDataList[1].Cards);
        judge.RecordLiangCardResult(new char[16]);                 // nothing shown: nothing recorded
        Assert.Equal(2, judge.LiangPaiDataList.Count);

        Assert.Null(judge.JiuPaiData);
        judge.RecordJiuCardResult("0|107,207,307,\0".ToCharArray());
        Assert.Equal("107,207,307", judge.JiuPaiData.Cards);
        Assert.Equal(3, judge.JiuPaiData.CardCount);
    }

    [Fact]
    public void The_hint_finds_the_play_that_beats_or_reports_none()
    {
        JlhsCardListVO Hand(params int[] ids)
        {
            var hand = new JlhsCardListVO();
            foreach (var card in Cards(ids)) hand.AddCard(card);
            hand.GetCountOfOutCardsTishi();
            return hand;
        }
        int[] Hint(JlhsCardListVO hand) { return hand.OutCardsTishi.Select(c => c.cardData.Id).ToArray(); }

        // the two black tens answer as the double black ten
        Assert.True(Hand(103, 105, 210, 410, 113).MoveUpMiniCardVO(EnumJlhsCardType.DoubleBlackTen, 0, 2, false, false, ""));
        // a run of pairs that must hold the 208: runs without it are passed over
        var pairs = Hand(105, 205, 106, 206, 107, 207, 108, 208);
        Assert.True(pairs.MoveUpMiniCardVO(EnumJlhsCardType.DoubleDragon, 4, 6, true, true, "208,"));
        Assert.Equal(new[] { 106, 206, 107, 207, 108, 208 }, Hint(pairs).OrderBy(id => id % 100).ThenBy(id => id));
        // fours set apart by the 4-4-A grouping: the first Four is paired with the next one
        var fours = Hand(104, 204, 304, 109, 114);
        fours.SortWithSpecialCardType();
        Assert.True(fours.TiShiMiniCardVO(EnumJlhsCardType.Pair, 3, 2, true, false, ""));
        Assert.Equal(new[] { 304, 104 }, Hint(fours));
        // no pair, cannon or bomb to answer the double black ten
        Assert.False(Hand(103, 105, 107, 109, 111, 113).TiShiMiniCardVO(EnumJlhsCardType.DoubleBlackTen, 10, 2, false, false, ""));
    }

    [Fact]
    public void Experience_past_the_last_threshold_is_the_top_level()
    {
        // Config/GameLevelConfig.json: level 10 from 45000 on
        int level = -1, exp = -1;
        new JlhsGameConfigData().GetLevelAndExp(50000, ref level, ref exp);
        Assert.Equal(10, level);
        Assert.Equal(5000, exp);
    }
}
