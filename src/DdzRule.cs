/*
 * Classifies a list of Card objects into one of the CardPatterns combinations and decides whether
 * one play beats another. GetPatterns picks a Process_N method by card count through reflection,
 * and each of those combines FindThreePatterns, FindFourPatterns, IsPairs and IsSister to name the
 * pattern. IsReady runs GetPatterns on both plays, then compares them by bomb rank or by their
 * leading level. Every helper sorts the list it gets in place, so the caller's list is reordered.
 * Equal cards end up adjacent, and the consecutive-level checks only pass when the sort puts the
 * higher Level first. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class DdzRule
{
    /// <summary>
    /// None is 0 and every real pattern is 1000 or above; the shown code only tests these values
    /// for equality, never for order.
    /// </summary>
    public enum CardPatterns
    {
        None = 0,

        Single =        1000,
        Pair =          1001,
        Sister =        1002,
        Pairs =         1003,
        Three =         1004,
        Three_one =     1005,
        Three_pair =    1006,
        Threes =        1007,
        Plane =         1008,
        Four_two =      1009,

        Bomb =          1010,
        King_bomb =     1011,
    }

    /// <summary>
    /// GetPatterns needs a public parameterless instance to invoke the Process_N methods on.
    /// </summary>
    public DdzRule() { }

    // 我的牌，上家出的牌，我的牌理形状
    public static bool IsReady(List<Card> myCards,List<Card> lastCards,out CardPatterns mypat)
    {
        // Both lists are sorted in place, so the caller sees them reordered; index 0 then holds
        // the top card, which the comparisons below rely on.
        myCards.Sort();
        lastCards.Sort();

        mypat       = GetPatterns(myCards);
        var lastpat = GetPatterns(lastCards);

        // An unrecognised play of mine can never be legal, whatever was played before.
        if (mypat == CardPatterns.None)
        {
            return false;
        }
        else if(lastpat == CardPatterns.None)
        {
            return true;
        }

        // 形状不一样，要么炸，要么过  // 如果最后一个出的牌是1005 三带1 我出了1010 或者 1011 我炸啦!
        if (mypat != lastpat)
        {
            // When the patterns differ, only bombs can win. A King_bomb beats anything, and a Bomb
            // beats anything except a King_bomb; for example, Three_one against Bomb returns true.
            if (mypat == CardPatterns.King_bomb || (mypat == CardPatterns.Bomb && lastpat != CardPatterns.King_bomb))
            {
                return true;
            }
            return false;
        }

        // 形状一样，判断第一张牌谁大
        switch (mypat)
        {
            // 数量一样的，对比第一个
            case CardPatterns.Sister:
            case CardPatterns.Pairs:
            case CardPatterns.Threes:
                {
                    // Sequences must have the same length, so a 6-card Sister never beats a 5-card
                    // one, even with higher cards.
                    if (myCards.Count != lastCards.Count)
                        return false;
                    // After sorting, index 0 is the top of the run or the highest pair or triple,
                    // so the two plays are compared by that card alone.
                    return myCards[0] > lastCards[0];
                }
            // 只需要比一张牌的
            case CardPatterns.Single:
            case CardPatterns.Pair:
            case CardPatterns.Three:
            case CardPatterns.Bomb:
            {
                    // Every card in these patterns has the same level, so the first card
                    // represents the whole play.
                    return myCards[0] > lastCards[0];
                }
            // 三带一
            case CardPatterns.Three_one:
            case CardPatterns.Three_pair:
            case CardPatterns.Plane:
                {
                    if (myCards.Count != lastCards.Count)
                        return false;
                    // Only the highest triple level is compared and the attached cards are
                    // ignored: [8,8,8,3] beats [7,7,7,12] because 8 > 7.
                    List<int> mylist = new List<int>();
                    FindThreePatterns(myCards,out mylist);

                    List<int> lastlist = new List<int>();
                    FindThreePatterns(lastCards, out lastlist);

                    return mylist[0] > lastlist[0];
                }
            // 四带2
            case CardPatterns.Four_two:
                {
                    if (myCards.Count != lastCards.Count)
                        return false;
                    // Only the level of the four-of-a-kind decides the comparison; the two
                    // attached cards don't count.
                    List<int> mylist = new List<int>();
                    FindFourPatterns(myCards, out mylist);

                    List<int> lastlist = new List<int>();
                    FindFourPatterns(lastCards, out lastlist);

                    return mylist[0] > lastlist[0];
                }
            // 王炸
            case CardPatterns.King_bomb:
                {
                    // Reached only when both plays are King_bomb.
                    return true;
                }
            default:
                return false;
        }
    }

    public static CardPatterns GetPatterns(List<Card> cards)
    {
        // These counts are rejected before the method lookup; counts with no Process_N method,
        // such as 21, also end in None below.
        if (cards.Count == 0 || cards.Count == 13 || cards.Count == 17 || cards.Count == 19)
            return CardPatterns.None;
        // Type.GetMethod(string) finds only public methods and throws AmbiguousMatchException if a
        // name is overloaded, so each Process_N must stay public and single.
        string tmpName = "Process_" + cards.Count;
        DdzRule rule = new DdzRule();
        Type type = rule.GetType();
        MethodInfo method = type.GetMethod(tmpName);
        if (method != null)
        {
            // The list is passed unchanged, and each Process_N indexes into it assuming exactly N
            // cards.
            return (CardPatterns)method.Invoke(rule, new object[] { cards });
        }

        return CardPatterns.None;
    }

    // 寻找3张相同的牌型,返回几个
    public int FindThreePatterns(List<Card> cards)
    {
        List<int> levelList;
        return FindThreePatterns(cards,out levelList);
    }

    // 寻找3张相同的牌型,返回几个
    public static int FindThreePatterns(List<Card> cards,out List<int> levelList)
    {
        // Scans the sorted cards and counts runs of three equal cards, skipping three after each
        // hit, with levels stored highest first. For [9,9,9,8,8,8,5] it gives 2 with [9,8]. Four
        // equal cards count as one triple: [7,7,7,7,5] gives 1 with [7].
        levelList = new List<int>();
        if (cards.Count < 3) return 0;
        int count = 0; cards.Sort();
        for (int i = 0; i < cards.Count;)
        {
            if (i >= cards.Count || (i + 1) >= cards.Count || (i + 2) >= cards.Count)
                break;
            if (cards[i] == cards[i + 1] && cards[i + 1] == cards[i + 2])
            {
                count++;
                levelList.Add(cards[i].Level);
                i = i + 3;
            }
            else
            {
                i = i + 1;
            }
        }
        return count;
    }

    // 寻找4张相同的牌型,返回几个
    int FindFourPatterns(List<Card> cards)
    {
        List<int> levelList;
        return FindFourPatterns(cards, out levelList);
    }

    // 寻找4张相同的牌型,返回几个
    static int FindFourPatterns(List<Card> cards, out List<int> levelList)
    {
        // Works like FindThreePatterns but for four equal cards, jumping four after each hit. Any
        // trailing cards that can't form a group end the scan.
        if (cards.Count < 4)
        {
            levelList = new List<int>();
            return 0;
        }
        levelList = new List<int>();
        int count = 0; cards.Sort();
        for (int i = 0; i < cards.Count;)
        {
            if (i >= cards.Count || (i + 1) >= cards.Count || (i + 2) >= cards.Count || (i + 3) >= cards.Count)
                break;
            if (cards[i] == cards[i + 1] && cards[i] == cards[i + 2] && cards[i] == cards[i + 3])
            {
                count++;
                levelList.Add(cards[i].Level);
                i = i + 4;
            }
            else
            {
                i = i + 1;
            }

            if (i >= cards.Count || (i + 1) >= cards.Count || (i + 2) >= cards.Count || (i + 3) >= cards.Count)
                break;
        }
        return count;
    }

    // 是否是顺子
    CardPatterns IsSister(List<Card> cards)
    {
        // There is no length check here; only Process_5 and larger counts call this, so a run is
        // at least five cards. Any card with Level 14, 15 or 16 disqualifies the hand. Each
        // neighbour must be exactly one Level lower: [7,6,5,4,3] passes, while a duplicate such as
        // [7,7,6,5,4] fails.
        cards.Sort();
        foreach (var one in cards)
        {
            if (one.Level == 14 || one.Level == 15 || one.Level == 16)
            {
                return CardPatterns.None;
            }
            int index = cards.IndexOf(one);
            if (index + 1 >= cards.Count)
                break;
            if (one.Level - 1 != cards[index + 1].Level)
                return CardPatterns.None;
        }
        return CardPatterns.Sister;
    }

    // 是否是连对
    bool IsPairs(List<Card> cards)
    {
        // Needs an even count of at least six, which means three or more pairs.
        if (cards.Count == 0 || cards.Count % 2 != 0 || cards.Count < 6)
        {
            return false;
        }

        cards.Sort();
        bool retValue = true;
        // Walks pair by pair, checking that each pair matches and that the next pair starts one
        // Level lower. Trace for [8,8,7,7,6,6]: i=0 passes and moves to 2, i=2 passes and moves to
        // 4, then i+2 >= 6, so only the final pair's equality is checked.
        for (int i = 0; i < cards.Count;)
        {
            if (cards[i] == cards[i + 1])
            {
                if (cards[i].Level - 1 == cards[i + 2].Level)
                {
                    i = i + 2;
                    retValue = true;
                    if (i + 2 >= cards.Count)
                    {
                        retValue = retValue && cards[i] == cards[i + 1];
                        break;
                    }
                }
                else
                {
                    retValue = false;
                    break;
                }
            }
            else
            {
                retValue = false;
                break;
            }
        }
        return retValue;
    }

    public CardPatterns Process_1(List<Card> cards)
    {
        return CardPatterns.Single;
    }

    public CardPatterns Process_2(List<Card> cards)
    {
        // This test uses Digit rather than Level; when both cards have Digit 14 or 15, the hand is
        // a King_bomb.
        if (cards[0].Digit == 14 || cards[0].Digit == 15)
        {
            if (cards[1].Digit == 14 || cards[1].Digit == 15)
            {
                return CardPatterns.King_bomb;
            }
        }

        if (cards[0] == cards[1])
        {
            return CardPatterns.Pair;
        }

        return CardPatterns.None;
    }

    public CardPatterns Process_3(List<Card> cards)
    {
        if(cards[0] == cards[1] && cards[1] == cards[2])
        {
            return CardPatterns.Three;
        }

        return CardPatterns.None;
    }

    public CardPatterns Process_4(List<Card> cards)
    {
        if(cards[0] == cards[1] && cards[0] == cards[2] && cards[0] == cards[3])
        {
            return CardPatterns.Bomb;
        }

        // Four equal cards have already returned Bomb, so one triple here means three of a kind
        // plus one different card.
        if (FindThreePatterns(cards) == 1)
        {
            return CardPatterns.Three_one;
        }

        return CardPatterns.None;
    }

    public CardPatterns Process_5(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        if(FindThreePatterns(cards,out levelList) == 1)
        {
            List<Card> tmpList = new List<Card>(cards.ToArray());
            // Removes every card at the triple's level, so [9,9,9,9,5] leaves one card and returns
            // None.
            tmpList.RemoveAll((Card single) =>
            {
                if (levelList.Contains(single.Level))
                {
                    return true;
                }
                return false;
            });
            if (tmpList.Count != 2)
                return CardPatterns.None;
            if (tmpList[0] == tmpList[1])
                return CardPatterns.Three_pair;
        }
        // Reached when there is no single triple or the two leftover cards differ; duplicates then
        // make IsSister fail as well.
        return IsSister(cards);
    }

    public CardPatterns Process_6(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        // 根据需求，取消四带2 单必须小写 2
        if (FindFourPatterns(cards,out levelList) == 1)
        {
            List<Card> tmpList = new List<Card>(cards.ToArray());
            tmpList.RemoveAll((Card single) =>
            {
                if (levelList.Contains(single.Level))
                {
                    return true;
                }
                return false;
            });
            if (tmpList.Count != 2)
                return CardPatterns.None;
            // Four of a kind with two extra cards is Four_two, unless the sorted leftovers are
            // Level 16 followed by 15.
            if(tmpList[0].Level != 16 || tmpList[1].Level != 15)
                return CardPatterns.Four_two;
            return CardPatterns.None;
        }

        levelList.Clear();
        // Two triples one Level apart, such as [9,9,9,8,8,8], form Threes.
        if (FindThreePatterns(cards,out levelList) == 2)
        {
            if(levelList[0] - 1 == levelList[1])
                return CardPatterns.Threes;
            return CardPatterns.None;
        }

        if (IsPairs(cards))
            return CardPatterns.Pairs;

        return IsSister(cards);
    }

    public CardPatterns Process_7(List<Card> cards)
    {
        return IsSister(cards);
    }

    public CardPatterns Process_8(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        if (FindThreePatterns(cards,out levelList) == 2)
        {
            // Two consecutive triples plus any two other cards form a Plane; the extra cards are
            // not examined.
            if (levelList[0] - 1 == levelList[1] || levelList[1] == levelList[0] - 1)
                return CardPatterns.Plane;
            return CardPatterns.None;
        }

        if (IsPairs(cards))
           return CardPatterns.Pairs;

        // levelList still holds the result from FindThreePatterns above, where a four-of-a-kind
        // counts as a triple. [9,9,9,9,5,5,3,3] gives levelList [9]; removing the 9s leaves
        // [5,5,3,3], which is two pairs, so the hand is Four_two.
        if (FindFourPatterns(cards) == 1)
        {
            List<Card> tmpList = new List<Card>(cards.ToArray());
            tmpList.RemoveAll((Card single) =>
            {
                if (levelList.Contains(single.Level))
                {
                    return true;
                }
                return false;
            });
            tmpList.Sort();
            if (tmpList.Count != 4)
                return CardPatterns.None;
            if (tmpList[0] == tmpList[1] && tmpList[2] == tmpList[3])
                return CardPatterns.Four_two;
        }
 
        return IsSister(cards);
    }

    public CardPatterns Process_9(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        // Three triples, each one Level below the last, form Threes.
        if (FindThreePatterns(cards,out levelList) == 3)
        {
            if (levelList[0] - 1 == levelList[1] && levelList[0] - 2 == levelList[2])
                return CardPatterns.Threes;
            return CardPatterns.None;
        }
    
        return IsSister(cards);
    }

    public CardPatterns Process_10(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        // Two consecutive triples plus two pairs form a Plane, e.g. [9,9,9,8,8,8,5,5,3,3]. If the
        // leftovers aren't two pairs, the hand falls through to the pair and run checks.
        if (FindThreePatterns(cards,out levelList) == 2)
        {
            if (levelList[0] - 1 != levelList[1])
                return CardPatterns.None;

            List<Card> tmpList = new List<Card>(cards.ToArray());
            tmpList.RemoveAll((Card single) =>
            {
                if (levelList.Contains(single.Level))
                {
                    return true;
                }
                return false;
            });
            if (tmpList.Count != 4)
                return CardPatterns.None;

            tmpList.Sort();
            if (tmpList[0] == tmpList[1] && tmpList[2] == tmpList[3])
                return CardPatterns.Plane;
        }

        if (IsPairs(cards))
            return CardPatterns.Pairs;

        return IsSister(cards);
    }

    public CardPatterns Process_11(List<Card> cards)
    {
        return IsSister(cards);
    }

    public CardPatterns Process_12(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        var count = FindThreePatterns(cards,out levelList);
        // Four consecutive triples use all 12 cards and form Threes. Three consecutive triples
        // leave three extra cards and form a Plane.
        if (count == 4)
        {
            if (levelList[0] - 1 == levelList[1] && levelList[0] - 2 == levelList[2] && levelList[0] - 3 == levelList[3])
                return CardPatterns.Threes;

            return CardPatterns.None;
        }
        else if (count == 3)
        {
            if (levelList[0] - 1 == levelList[1] && levelList[0] - 2 == levelList[2])
                return CardPatterns.Plane;

            return CardPatterns.None;
        }

        if (IsPairs(cards))
            return CardPatterns.Pairs;

        return IsSister(cards);
    }

    public CardPatterns Process_14(List<Card> cards)
    {
        // Fourteen cards can only be seven consecutive pairs.
        return IsPairs(cards) ? CardPatterns.Pairs : CardPatterns.None;
    }

    public CardPatterns Process_15(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        var count = FindThreePatterns(cards, out levelList);
        // Fifteen cards are accepted only as five consecutive triples.
        if (count == 5)
        {
            if (levelList[0] - 1 == levelList[1] && levelList[0] - 2 == levelList[2] && levelList[0] - 3 == levelList[3] && levelList[0] - 4 == levelList[4])
                return CardPatterns.Threes;

            return CardPatterns.None;
        }

        return CardPatterns.None;
    }

    public CardPatterns Process_16(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        var count = FindThreePatterns(cards, out levelList);
        // In 16 cards, four consecutive triples carry four single cards as a plane. Otherwise the
        // hand can still be eight consecutive pairs.
        if (count == 4)
        {
            if (levelList[0] - 1 == levelList[1] && levelList[0] - 2 == levelList[2] && levelList[0] - 3 == levelList[3])
                return CardPatterns.Plane;

            return CardPatterns.None;
        }

        return IsPairs(cards) ? CardPatterns.Pairs : CardPatterns.None;
    }

    public CardPatterns Process_18(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        var count = FindThreePatterns(cards, out levelList);
        // Eighteen cards are either six consecutive triples or nine consecutive pairs.
        if (count == 6)
        {
            if (levelList[0] - 1 == levelList[1] && levelList[0] - 2 == levelList[2] && levelList[0] - 3 == levelList[3] 
                && levelList[0] - 4 == levelList[4] && levelList[0] - 5 == levelList[5])
                return CardPatterns.Threes;

            return CardPatterns.None;
        }

        return IsPairs(cards) ? CardPatterns.Pairs : CardPatterns.None;
    }

    public CardPatterns Process_20(List<Card> cards)
    {
        List<int> levelList = new List<int>();
        var count = FindThreePatterns(cards, out levelList);
        // Five consecutive triples plus five other cards form a Plane; otherwise the hand must be
        // ten consecutive pairs.
        if (count == 5)
        {
            if (levelList[0] - 1 == levelList[1] && levelList[0] - 2 == levelList[2] && levelList[0] - 3 == levelList[3] && levelList[0] - 4 == levelList[4])
                return CardPatterns.Plane;

            return CardPatterns.None;
        }

        return IsPairs(cards) ? CardPatterns.Pairs : CardPatterns.None;
    }
}
