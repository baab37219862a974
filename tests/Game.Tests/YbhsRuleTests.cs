using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The YBHS card rules the play job rests on. A card id is suit * 100 + point (310 is the heart
/// ten, 110 the diamond ten, 404 the spade four, 414 the spade ace). YbhsGameJudge classifies a
/// selection (AnalyzeCardStyleWithOutCardWill), ranks it against the last recorded play by type
/// (CompareCardType: 1 beats, 0 same type, -1 refused) and then by point (CompareMaxPoint).
/// </summary>
public class YbhsRuleTests
{
    // A card on a blank placeholder object, as the hand builds it from the "Carder" prefab.
    private static List<YbhsCardVO> Cards(params int[] ids)
    {
        return ids.Select(id => new YbhsCardVO(new YbhsCardData(id), (GameObject)EngineHost.Blank(typeof(GameObject), "Card_" + id), null)).ToList();
    }

    private static YbhsGameJudge JudgeAfter(params int[] lastPlay)
    {
        var judge = new YbhsGameJudge();
        if (lastPlay.Length > 0)
        {
            judge.RecordOutCardType(Cards(lastPlay));
        }
        return judge;
    }

    [Fact]
    public void Card_id_and_selection_shapes_classify_as_the_card_types()
    {
        var c = new YbhsCardData(314);
        Assert.Equal(EnumCardVariety.HONGTAO, c.Variety);
        Assert.Equal(EnumYbhsCardPoint.A, c.Point);

        var judge = new YbhsGameJudge();
        Assert.Equal(EnumYbhsCardType.NoCardType, judge.AnalyzeCardStyleWithOutCardWill(Cards()));
        Assert.Equal(EnumYbhsCardType.SingleCard, judge.AnalyzeCardStyleWithOutCardWill(Cards(105)));
        Assert.Equal(EnumYbhsCardType.Pair, judge.AnalyzeCardStyleWithOutCardWill(Cards(105, 205)));
        Assert.Equal(EnumYbhsCardType.DoubleRedTen, judge.AnalyzeCardStyleWithOutCardWill(Cards(310, 110)));
        Assert.Equal(EnumYbhsCardType.Cannon, judge.AnalyzeCardStyleWithOutCardWill(Cards(107, 207, 307)));
        Assert.Equal(EnumYbhsCardType.Sisibi, judge.AnalyzeCardStyleWithOutCardWill(Cards(104, 404, 414)));
        Assert.Equal(EnumYbhsCardType.Dragon, judge.AnalyzeCardStyleWithOutCardWill(Cards(105, 206, 307)));
        Assert.Equal(EnumYbhsCardType.Boom, judge.AnalyzeCardStyleWithOutCardWill(Cards(109, 209, 309, 409)));
        // A run may not hold a Two, and unmatched cards make no type at all.
        Assert.Equal(EnumYbhsCardType.NoCardType, judge.AnalyzeCardStyleWithOutCardWill(Cards(113, 214, 315)));
        Assert.Equal(EnumYbhsCardType.NoCardType, judge.AnalyzeCardStyleWithOutCardWill(Cards(105, 209)));
        // Three pairs in a row and one card more is no run of pairs.
        Assert.Equal(EnumYbhsCardType.NoCardType, judge.AnalyzeCardStyleWithOutCardWill(Cards(103, 203, 104, 204, 105, 205, 106)));
    }

    [Fact]
    public void A_play_beats_the_last_by_a_stronger_type_or_the_same_type_with_a_higher_point_and_the_hint_climbs_the_types()
    {
        // Nothing on the table: any recognised shape may lead, an unrecognised one is refused.
        Assert.Equal(1, JudgeAfter().CompareCardType(Cards(105)));
        Assert.Equal(-1, JudgeAfter().CompareCardType(Cards(105, 209)));

        // Single on single: same type, then the higher point wins.
        var judge = JudgeAfter(108);
        Assert.Equal(EnumYbhsCardType.SingleCard, judge.LastCardType);
        Assert.Equal(0, judge.CompareCardType(Cards(212)));
        Assert.Equal(1, judge.CompareMaxPoint(Cards(212)));
        Assert.True(judge.CompareMaxPoint(Cards(205)) < 0);
        // A pair does not answer a single, a cannon or a bomb does.
        Assert.Equal(-1, judge.CompareCardType(Cards(105, 205)));
        Assert.Equal(1, judge.CompareCardType(Cards(107, 207, 307)));
        Assert.Equal(1, judge.CompareCardType(Cards(109, 209, 309, 409)));

        // Runs only meet runs of the same length.
        var dragon = JudgeAfter(105, 206, 307);
        Assert.Equal(0, dragon.CompareCardType(Cards(106, 207, 308)));
        Assert.Equal(1, dragon.CompareMaxPoint(Cards(106, 207, 308)));
        Assert.Equal(-1, dragon.CompareCardType(Cards(106, 207, 308, 409)));

        // A bomb is answered only by a bigger bomb or the double red ten.
        var boom = JudgeAfter(109, 209, 309, 409);
        Assert.Equal(-1, boom.CompareCardType(Cards(107, 207, 307)));
        Assert.Equal(0, boom.CompareCardType(Cards(111, 211, 311, 411)));
        Assert.Equal(1, boom.CompareMaxPoint(Cards(111, 211, 311, 411)));
        Assert.Equal(1, boom.CompareCardType(Cards(310, 110)));

        // Types: 1 single, 2 pair, 3 dragon, 6 cannon, 7 sisibi, 8 boom, 9 double red ten, 10 double black ten, 11 cha, 12 gou.
        // A pair meets a pair (0) or the double black ten ranked as a pair (0); cannons and bombs beat it (1); a single does not (-1).
        Assert.Equal(0, YbhsPair.CompareCardType(2));
        Assert.Equal(0, YbhsPair.CompareCardType(10));
        Assert.Equal(1, YbhsPair.CompareCardType(6));
        Assert.Equal(-1, YbhsPair.CompareCardType(1));
        // The hint's escalation: the next stronger type that answers, -1 once nothing is left.
        Assert.Equal(6, YbhsPair.GetNextHostileCardType(2));
        Assert.Equal(9, YbhsBoom.GetNextHostileCardType(8));
        Assert.Equal(-1, YbhsBoom.GetNextHostileCardType(9));
        Assert.Equal(8, YbhsDragon.GetNextHostileCardType(7));
        // Only two black tens make the double black ten; a red one among them does not.
        Assert.True(YbhsDoubleBlackTen.IsEffectiveCardType(Cards(410, 210)));
        Assert.False(YbhsDoubleBlackTen.IsEffectiveCardType(Cards(410, 310)));
        // A run needs three consecutive points.
        Assert.True(YbhsDragon.IsEffectiveCardType(Cards(109, 210, 311)));
        Assert.False(YbhsDragon.IsEffectiveCardType(Cards(109, 210, 312)));
    }

    [Fact]
    public void A_pair_on_the_last_single_of_its_point_is_a_cha_and_the_play_is_recorded()
    {
        var judge = JudgeAfter(208);
        Assert.Equal(8, judge.LastMaxPoint);
        Assert.Equal(1, judge.LastOutCardCount);

        // The two other eights cha the single; any other pair is only a pair.
        Assert.Equal(EnumYbhsCardType.ChaCard, judge.AnalyzeCardStyleWithOutCardWill(Cards(108, 308)));
        Assert.Equal(EnumYbhsCardType.Pair, judge.AnalyzeCardStyleWithOutCardWill(Cards(109, 309)));

        // Recorded, the play is classified against the single before it, so it stands as a cha.
        judge.RecordOutCardType(Cards(108, 308));
        Assert.Equal(EnumYbhsCardType.ChaCard, judge.LastCardType);
        Assert.Equal(2, judge.LastOutCardCount);
        // Two black tens recorded on the double red ten are the double black ten, not a pair.
        var redTensJudge = JudgeAfter(310, 110);
        redTensJudge.RecordOutCardType(Cards(410, 210));
        Assert.Equal(EnumYbhsCardType.DoubleBlackTen, redTensJudge.LastCardType);

        // The played-card record the server sends ("station|ids,") is parsed back into cards.
        var chuPai = new YbhsChuPaiData();
        chuPai.InitChuPaiDataList("2|108,308,");
        Assert.Equal("108,308", chuPai.OutCardData);
        Assert.Equal(new[] { 108, 308 }, chuPai.OutCardDataList.Select(d => d.Id));
        chuPai.InitChuPaiDataList(" 2|108,308,");
        Assert.Equal("108,308", chuPai.OutCardData);
        string redTens = string.Empty;
        chuPai.InitChuPaiDataList("1|310,110,");
        Assert.Equal(2, chuPai.GetCountRenTen(ref redTens));
        Assert.Equal("310,110,", redTens);
    }

    [Fact]
    public void The_hand_decides_the_liang_jiu_cha_and_gou_offers()
    {
        YbhsCardListVO Hand(params int[] ids)
        {
            var hand = new YbhsCardListVO();
            foreach (var card in Cards(ids)) hand.AddCard(card);
            return hand;
        }

        // Liang needs a red ten (the heart or the diamond ten); a black ten is no liang.
        Assert.True(Hand(103, 310, 412).HasRenTenCard());
        Assert.False(Hand(103, 410, 210).HasRenTenCard());
        // Jiu needs a cannon (three of a point), a bomb (four) or an ace with two fours; a pair is none of them.
        var cannon = Hand(103, 203, 105, 205, 305, 206, 214);
        Assert.True(cannon.HasCannon());
        Assert.False(cannon.HasBoom());
        Assert.False(cannon.HasA44());
        Assert.True(Hand(109, 209, 309, 409, 111).HasBoom());
        Assert.True(Hand(104, 404, 414).HasA44());
        Assert.False(Hand(104, 414, 205).HasA44());
        // Cha on a single: the hand's cards of that point (two offer the cha, one does not); gou: any one left.
        var hand = Hand(105, 206, 309, 409, 111);
        Assert.Equal(new[] { 309, 409 }, hand.GetChaCardVO(EnumYbhsCardPoint.Nine).Select(c => c.cardData.Id));
        Assert.Single(hand.GetChaCardVO(EnumYbhsCardPoint.Six));
        Assert.Equal(new[] { 206 }, hand.GetGouCardVO(EnumYbhsCardPoint.Six).Select(c => c.cardData.Id));
        Assert.Empty(hand.GetGouCardVO(EnumYbhsCardPoint.Eight));
    }
}
