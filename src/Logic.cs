/*
 * Suggests a play from myCards that beats otherCard, with one Tips method per play shape. Each
 * takes a CardLevelsList for the same hand, such as GetMyCardsLevels builds, and drops candidates
 * not above the opponent's level. It then picks a group with Last() or scans for a run of
 * consecutive levels, falling back to GetBombOrKings for a four-of-a-kind, both kings or nothing.
 * The struct's lists are shared with the caller, so RemoveAll, Remove and Sort here change them
 * too. Tips_Single and Tips_Pair advance through options across calls via the static
 * DDZ_Main.iCount, which GetBombOrKings resets when it offers no bomb.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Logic
{
    // 将牌组按照[数量]排序
    public List<Card> SortCardByTypeNum(List<Card> myCards)
    {
        List<Card> returnData = new List<Card>();
        Dictionary<int, List<Card>> dic = new Dictionary<int, List<Card>>();
        foreach (Card card in myCards)
        {
            if (dic.ContainsKey(card.Level))
            {
                dic[card.Level].Add(card);
            }
            else
            {
                List<Card> value = new List<Card>();
                value.Add(card);
                dic.Add(card.Level, value);
            }

        }
        // Orders level groups by size, largest first, and keeps each group's cards in input order;
        // e.g. levels 5,7,5,9,5,7 come out 5,5,5,7,7,9. Groups of equal size follow the
        // dictionary's key order, since OrderByDescending is stable.
        IOrderedEnumerable<int> sortedDic = dic.Keys.OrderByDescending(k => dic[k].Count);
        foreach (int key in sortedDic)
        {
            returnData.AddRange(dic[key]);
        }

        return returnData;
    }

    /// <summary>
    /// 获取我的牌中,牌型大小,大小王,对子,和三条的牌型
    /// </summary>
    public CardLevelsList GetMyCardsLevels(List<Card> myCards)
    {
        CardLevelsList cardLevels = new CardLevelsList(false);
        Dictionary<int, int> dic = new Dictionary<int, int>();
        foreach (Card card in myCards)
        {
            // Levels 15 and 16 bypass the counting dictionary and go straight into OneCardList,
            // one entry per card, ahead of every other single added after the loop.
            if (card.Level == 15)
            {
                cardLevels.OneCardList.Add(15);
            }
            else if (card.Level == 16)
            {
                cardLevels.OneCardList.Add(16);
            }
            else if (dic.ContainsKey(card.Level))
            {
                dic[card.Level]++;
            }
            else
            {
                dic.Add(card.Level, 1);
            }
        }
        // Exactly two such cards move into the flag and leave OneCardList; a lone 15 or 16 stays
        // listed as a single.
        if (cardLevels.OneCardList.Count == 2)
        {
            cardLevels.OneCardList.Clear();
            cardLevels.HasTwoKings = true;
        }
        ICollection collt = dic.Keys;

        foreach (int key in collt)
        {
            // Each level lands in the list for its count, e.g. 3,3,5,7,7,7 gives One [5], Two [3],
            // Three [7]; counts above four are dropped. List order follows the dictionary's key
            // order, and that is the order the Tips methods' Last() picks from.
            switch (dic[key])
            {
                case 1:
                    cardLevels.OneCardList.Add(key);
                    break;
                case 2:
                    cardLevels.TwoCardList.Add(key);
                    break;
                case 3:
                    cardLevels.ThreeCardList.Add(key);
                    break;
                case 4:
                    cardLevels.FourCardList.Add(key);
                    break;
                default:
                    break;
            }

        }
        return cardLevels;
    }

    /// <summary>
    /// Hints a single that beats otherCard[0], trying in turn a lone card, one card split from a
    /// pair, one from a triple, then a bomb or both kings. The step is DDZ_Main.iCount. On success
    /// it is left as is, so the same hint repeats. When step 0 or 1 finds nothing, it advances and
    /// returns an empty list, so the next step runs on the next call.
    /// </summary>
    public List<Card> Tips_Single(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        List<Card> returnData = new List<Card>();
        // Needs a non-empty otherCard; of the single levels above it, Last() is offered.
        myCardLevelList.OneCardList.RemoveAll(item => item <= otherCard[0].Level);
        if (DDZ_Main.iCount == 0)
        {
            if (myCardLevelList.OneCardList.Count > 0)
            {
                foreach (Card card in myCards)
                {
                    if (card.Level == myCardLevelList.OneCardList.Last())
                    {
                        returnData.Add(card);
                        return returnData;
                    }
                }
            }
            else if (myCardLevelList.OneCardList.Count <= 0)
            {
                DDZ_Main.iCount += 1;
                return returnData;
            }
        }


        myCardLevelList.TwoCardList.RemoveAll(item => item <= otherCard[0].Level);
        if (DDZ_Main.iCount == 1)
        {
            if (myCardLevelList.TwoCardList.Count > 0)
            {
                foreach (Card card in myCards)
                {
                    if (card.Level == myCardLevelList.TwoCardList.Last())
                    {
                        // Only one card of the pair level is taken, the first met in myCards.
                        returnData.Add(card);
                        return returnData;
                    }
                }
            }
            else if (myCardLevelList.TwoCardList.Count <= 0)
            {
                DDZ_Main.iCount += 1;
                return returnData;
            }
        }

        myCardLevelList.ThreeCardList.RemoveAll(item => item <= otherCard[0].Level);
        if (DDZ_Main.iCount == 2)
        {
            if (myCardLevelList.ThreeCardList.Count > 0)
            {
                foreach (Card card in myCards)
                {
                    if (card.Level == myCardLevelList.ThreeCardList.Last())
                    {
                        returnData.Add(card);

                        return returnData;
                    }
                }
            }
            else if (myCardLevelList.ThreeCardList.Count <= 0)
            {
                // Step 2 failing moves iCount to 3 and falls through in the same call, so later
                // calls go straight to bombs until GetBombOrKings resets the counter.
                DDZ_Main.iCount += 1;
            }
        }
        return GetBombOrKings(myCards, myCardLevelList);
    }

    /// <summary>
    /// Offers every card of the last-listed four-of-a-kind level, else all cards of levels 15 and
    /// 16 when both are held, else an empty list. DDZ_Main.iCount is reset to 0 only in the last
    /// two cases, so after a bomb hint the caller's step is kept.
    /// </summary>
    public List<Card> GetBombOrKings(List<Card> myCards, CardLevelsList myCardLevelList)
    {
        List<Card> returnData = new List<Card>();



        // Tips_Bomb trims FourCardList first, so there only bombs above the opponent's remain
        // here.
        if (myCardLevelList.FourCardList.Count > 0)
        {
            foreach (Card card in myCards)
            {
                if (card.Level == myCardLevelList.FourCardList.Last())
                {
                    returnData.Add(card);
                }
            }
            return returnData;

        }
        else if (myCardLevelList.HasTwoKings)
        {
            foreach (Card card in myCards)
            {
                if (card.Level == 15 || card.Level == 16)
                {
                    returnData.Add(card);
                }
            }
            DDZ_Main.iCount = 0;
            return returnData;
        }
        else
        {
            DDZ_Main.iCount = 0;
            return returnData;
        }
    }


    /// <summary>
    /// Hints a pair above otherCard[0]: first a held pair, then two cards split from a triple, then
    /// a bomb or both kings, stepping through DDZ_Main.iCount the way Tips_Single does.
    /// </summary>
    public List<Card> Tips_Pair(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {

        List<Card> returnData = new List<Card>();

        // Fewer than two cards can form no pair, so an empty hint is returned without touching the
        // step counter.
        if (myCards.Count < 2)
        {
            return returnData;
        }

        myCardLevelList.TwoCardList.RemoveAll(item => item <= otherCard[0].Level);
        if (DDZ_Main.iCount == 0)
        {
            if (myCardLevelList.TwoCardList.Count > 0)
            {
                foreach (Card card in myCards)
                {
                    if (card.Level == myCardLevelList.TwoCardList.Last())
                    {
                        returnData.Add(card);
                    }
                }
                return returnData;
            }
            else if (myCardLevelList.TwoCardList.Count <= 0)
            {
                DDZ_Main.iCount += 1;
                return returnData;
            }
        }

        myCardLevelList.ThreeCardList.RemoveAll(item => item <= otherCard[0].Level);
        if (DDZ_Main.iCount == 1)
        {
            if (myCardLevelList.ThreeCardList.Count > 0)
            {
                int tempCount = 0;
                foreach (Card card in myCards)
                {
                    // Takes the first two cards of the chosen triple level in myCards order and
                    // stops scanning once two are held.
                    if (card.Level == myCardLevelList.ThreeCardList.Last() && tempCount < 2)
                    {
                        returnData.Add(card);
                        tempCount++;
                    }
                    else if (tempCount >= 2)
                    {
                        break;
                    }
                }
                return returnData;
            }
            else
            {
                if (myCardLevelList.ThreeCardList.Count <= 0)
                {
                    // With no triple left, the step moves to 2 and the same call falls through to
                    // bombs.
                    DDZ_Main.iCount += 1;
                }
            }
        }
        return GetBombOrKings(myCards, myCardLevelList);
    }

    /// <summary>
    /// Hints a straight of singles as long as otherCard, using levels above the level of
    /// otherCard's last card and leaving out levels 14 to 16. It tries each start position in
    /// whiteList and walks upward one level at a time, taking one card per level. A run that breaks
    /// or comes up short is dropped and the next start is tried, with a bomb or both kings as the
    /// fallback.
    /// </summary>
    public List<Card> Tips_Sister(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {

        List<Card> whiteList = new List<Card>();
        whiteList.AddRange(myCards);
        whiteList.RemoveAll(item =>
                                {
                                    if ((item.Level <= otherCard.Last().Level) || (item.Level == 14) || (item.Level == 15) || (item.Level == 16))
                                    {
                                        return true;
                                    }

                                    return false;
                                }
                            );

        // Fewer eligible cards than the straight's length means no straight is possible at all.
        if (whiteList.Count < otherCard.Count)
        {
            return GetBombOrKings(myCards, myCardLevelList);
        }

        // Starts are limited to those with at least otherCard.Count cards from them on; e.g. 8
        // eligible cards against a 5-card straight gives starts 0 to 3.
        int loopCount = whiteList.Count - otherCard.Count;
        List<Card> returnData = new List<Card>();
        // The index jumps below assume cards of one level sit together and levels rise along
        // whiteList after this Reverse, which holds when myCards arrives grouped by level in
        // falling order.
        whiteList.Reverse();
        for (int i = 0; i <= loopCount; i++)
        {
            int count = 0;
            bool flag = true;
            // Every level in whiteList must appear in one of the four lists, because only those
            // branches move m forward.
            for (int m = i; (m < whiteList.Count - 1) && (count < otherCard.Count); )
            {
                // The start card is taken once here; the branches below then add the first card of
                // the next level.
                if (i == m)
                {
                    returnData.Add(whiteList[m]);
                    count++;
                }
                // Group size decides where the next level starts: past a single it is at m+1, past
                // a pair at m+2, and so on. E.g. reversed levels 4,5,6,6,7,8 against a five-card
                // straight: 4 to 5 to 6 by single steps, 6 is a pair so 7 is read at m+2, then 8,
                // giving 4,5,6,7,8.
                if (myCardLevelList.OneCardList.Contains(whiteList[m].Level))
                {
                    // Running off the end leaves flag true but count short, so the check after the
                    // loop still rejects this start.
                    if (m + 1 >= whiteList.Count) break;
                    // The next group must be exactly one level higher; any gap ends this start.
                    if ((whiteList[m].Level + 1) != whiteList[m + 1].Level)
                    {
                        flag = false;
                        break;
                    }
                    count++;
                    returnData.Add(whiteList[m + 1]);
                    m++;
                }
                else if (myCardLevelList.TwoCardList.Contains(whiteList[m].Level))
                {
                    if (m + 2 >= whiteList.Count) break;
                    if ((whiteList[m].Level + 1) != whiteList[m + 2].Level)
                    {
                        flag = false;
                        break;
                    }
                    count++;
                    returnData.Add(whiteList[m + 2]);
                    m = m + 2;
                }
                else if (myCardLevelList.ThreeCardList.Contains(whiteList[m].Level))
                {
                    if (m + 3 >= whiteList.Count) break;
                    if ((whiteList[m].Level + 1) != whiteList[m + 3].Level)
                    {
                        flag = false;
                        break;
                    }
                    count++;
                    returnData.Add(whiteList[m + 3]);
                    m = m + 3;
                }
                else if (myCardLevelList.FourCardList.Contains(whiteList[m].Level))
                {
                    if (m + 4 >= whiteList.Count) break;
                    if ((whiteList[m].Level + 1) != whiteList[m + 4].Level)
                    {
                        flag = false;
                        break;
                    }
                    count++;
                    returnData.Add(whiteList[m + 4]);
                    m = m + 4;
                }

            }
            if (flag && count == otherCard.Count)
            {
                return returnData;
            }
            // Reset so cards from a failed start never carry into the next one.
            returnData = new List<Card>();
        }
        return GetBombOrKings(myCards, myCardLevelList);
    }

    /// <summary>
    /// Hints consecutive pairs with as many cards as otherCard. It uses levels above otherCard's
    /// last card and leaves out levels 14 to 16 and levels held as singles. Each start contributes
    /// two cards; the walk then reads the first two cards of the next level group, which must be
    /// equal and one level higher. Pair, triple and four groups are stepped over by 2, 3 and 4
    /// positions.
    /// </summary>
    public List<Card> Tips_Pairs(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {

        List<Card> whiteList = new List<Card>();

        whiteList.AddRange(myCards);
        whiteList.RemoveAll(item =>
                                {
                                    if ((item.Level <= otherCard.Last().Level) || (item.Level == 14) ||
                                        (item.Level == 15) || (item.Level == 16) ||
                                        myCardLevelList.OneCardList.Contains(item.Level)
                                        )
                                    {
                                        return true;
                                    }

                                    return false;
                                }
                            );

        if (whiteList.Count < otherCard.Count)
        {
            return GetBombOrKings(myCards, myCardLevelList);
        }

        int loopCount = whiteList.Count - otherCard.Count;
        whiteList.Reverse();
        for (int i = 0; i <= loopCount; i++)
        {
            int count = 0;
            // Declared per start, so a failed start needs no reset.
            List<Card> returnData = new List<Card>();
            bool flag = true;
            for (int m = i; (m < whiteList.Count - 1) && (count < otherCard.Count); )
            {
                if (i == m)
                {
                    if (m + 1 >= whiteList.Count) break;
                    returnData.Add(whiteList[m]);
                    returnData.Add(whiteList[m + 1]);
                    count += 2;
                }
                // E.g. reversed levels 6,6,7,7,7,8,8 against a six-card run: the start takes 6,6;
                // 6 is a pair, so 7,7 at m+2 and m+3 match and follow; 7 is a triple, so 8,8 sit
                // at m+3 and m+4. Count reaches 6, and 6,6,7,7,8,8 is returned.
                if (myCardLevelList.TwoCardList.Contains(whiteList[m].Level))
                {
                    if (m + 3 >= whiteList.Count) break;
                    if (whiteList[m + 2].Level == whiteList[m + 3].Level)
                    {
                        if ((whiteList[m].Level + 1) == whiteList[m + 2].Level)
                        {
                            count += 2;
                            returnData.Add(whiteList[m + 2]);
                            returnData.Add(whiteList[m + 3]);
                            m = m + 2;
                            continue;
                        }
                    }
                    flag = false;
                    break;
                }
                else if (myCardLevelList.ThreeCardList.Contains(whiteList[m].Level))
                {
                    if (m + 4 >= whiteList.Count) break;
                    if (whiteList[m + 3].Level == whiteList[m + 4].Level)
                    {
                        if ((whiteList[m].Level + 1) == whiteList[m + 3].Level)
                        {
                            count += 2;
                            returnData.Add(whiteList[m + 3]);
                            returnData.Add(whiteList[m + 4]);
                            m = m + 3;
                            continue;
                        }
                    }
                    flag = false;
                    break;
                }
                else if (myCardLevelList.FourCardList.Contains(whiteList[m].Level))
                {
                    if (m + 5 >= whiteList.Count) break;
                    if (whiteList[m + 4].Level == whiteList[m + 5].Level)
                    {
                        if ((whiteList[m].Level + 1) == whiteList[m + 4].Level)
                        {
                            count += 2;
                            returnData.Add(whiteList[m + 4]);
                            returnData.Add(whiteList[m + 5]);
                            m = m + 4;
                            continue;
                        }
                    }
                    flag = false;
                    break;
                }
            }
            if (flag && count == otherCard.Count)
            {
                return returnData;
            }
        }
        return GetBombOrKings(myCards, myCardLevelList);
    }

    /// <summary>
    /// Hints the last-listed triple level above otherCard[0], returning every card of that level,
    /// or else a bomb or both kings.
    /// </summary>
    public List<Card> Tips_Three(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        List<Card> returnData = new List<Card>();

        myCardLevelList.ThreeCardList.RemoveAll(item =>
                {
                    if (item <= otherCard[0].Level)
                    {
                        return true;
                    }
                    return false;
                }
            );
        if (myCardLevelList.ThreeCardList.Count > 0)
        {
            foreach (Card card in myCards)
            {
                // Collects every card at the chosen level, in myCards order.
                if (card.Level == myCardLevelList.ThreeCardList.Last())
                {
                    returnData.Add(card);
                }
            }
            return returnData;
        }
        else
        {
            return GetBombOrKings(myCards, myCardLevelList);
        }
    }

    /// <summary>
    /// Hints a triple plus one kicker card. The triple is the last-listed of the triple levels
    /// above the opponent's lowest triple level. The kicker level is the last-listed single, else
    /// the last-listed pair, else another triple, and only the first card of that level is taken.
    /// </summary>
    public List<Card> Tips_Three_one(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        List<Card> returnData = new List<Card>();
        List<int> threeLevel = new List<int>();
        // threeLevel is filled by DdzRule.FindThreePatterns from otherCard and used below as the
        // opponent's triple levels; after sorting, index 0 is the lowest.
        DdzRule.FindThreePatterns(otherCard, out threeLevel);
        threeLevel.Sort();
        List<int> mySortThreeLevelCard = new List<int>();
        mySortThreeLevelCard.AddRange(myCardLevelList.ThreeCardList);
        // Works on a copy, so ThreeCardList keeps its lower triples, which may still supply the
        // kicker below.
        mySortThreeLevelCard.RemoveAll(item =>
            {
                if (item <= threeLevel[0]) // 大不过别人
                {
                    return true;
                }
                return false;
            }
            );
        // No held triple beats the opponent's, so only a bomb or both kings can answer.
        if (mySortThreeLevelCard.Count <= 0)
        {
            return GetBombOrKings(myCards, myCardLevelList);
        }

        int otherLevel;
        int sendCount = 0;
        if (myCardLevelList.OneCardList.Count > 0)
        {
            otherLevel = myCardLevelList.OneCardList.Last();
        }
        else if (myCardLevelList.TwoCardList.Count > 0)
        {
            otherLevel = myCardLevelList.TwoCardList.Last();
        }
        else if (myCardLevelList.ThreeCardList.Count > 1)
        {
            // With no single or pair, the chosen triple is removed from the shared ThreeCardList
            // so Last() names a different one; e.g. triples 5 and 9 above a 4-triple: 9 is chosen
            // and removed, and 5 supplies the kicker.
            int removeLevel = mySortThreeLevelCard.Last();
            myCardLevelList.ThreeCardList.Remove(removeLevel);
            otherLevel = myCardLevelList.ThreeCardList.Last();
        }
        else
        {
            return GetBombOrKings(myCards, myCardLevelList);
        }
        // The result keeps myCards order: every card of the chosen triple level plus the first
        // card met at the kicker level.
        foreach (Card card in myCards)
        {
            if (card.Level == mySortThreeLevelCard.Last())
            {
                returnData.Add(card);
            }
            else if (card.Level == otherLevel && sendCount == 0)
            {
                returnData.Add(card);
                sendCount++;
            }
        }
        return returnData;
    }



    /// <summary>
    /// Works like Tips_Three_one but with a two-card kicker: the last-listed pair, else two cards
    /// of another triple; single levels are never used.
    /// </summary>
    public List<Card> Tips_Three_pair(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        List<Card> returnData = new List<Card>();
        List<int> threeLevel = new List<int>();
        DdzRule.FindThreePatterns(otherCard, out threeLevel);
        threeLevel.Sort();
        List<int> mySortThreeLevelCard = new List<int>();
        mySortThreeLevelCard.AddRange(myCardLevelList.ThreeCardList);
        mySortThreeLevelCard.RemoveAll(item =>
        {
            if (item <= threeLevel[0]) // 大不过别人
            {
                return true;
            }
            return false;
        }
            );
        if (mySortThreeLevelCard.Count <= 0)
        {
            return GetBombOrKings(myCards, myCardLevelList);  // 无法大过
        }

        int otherLevel;
        int sendCount = 0;
        if (myCardLevelList.TwoCardList.Count > 0)
        {
            // 3带2
            otherLevel = myCardLevelList.TwoCardList.Last();
        }
        else if (myCardLevelList.ThreeCardList.Count > 1)
        {
            // 如果 连个对子都没有
            int removeLevel = mySortThreeLevelCard.Last();
            // As in Tips_Three_one, the chosen triple leaves the shared ThreeCardList so Last()
            // names a different triple as the pair source.
            myCardLevelList.ThreeCardList.Remove(removeLevel);
            otherLevel = myCardLevelList.ThreeCardList.Last();
        }
        else
        {
            return GetBombOrKings(myCards, myCardLevelList); // 无牌可出
        }
        // sendCount <= 1 admits the first two cards of the kicker level, so a triple used as
        // kicker gives up only two.
        foreach (Card card in myCards)
        {
            if (card.Level == mySortThreeLevelCard.Last())
            {
                returnData.Add(card);
            }
            else if (card.Level == otherLevel && sendCount <= 1)
            {
                returnData.Add(card);
                sendCount++;
            }
        }
        return returnData;
    }


    /// <summary>
    /// Builds no four-with-two answer of its own; only a bomb or both kings is offered.
    /// </summary>
    public List<Card> Tips_Four_two(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        return GetBombOrKings(myCards, myCardLevelList);
    }


    /// <summary>
    /// Keeps only the four-of-a-kind levels above otherCard[0] and lets GetBombOrKings choose among
    /// them, falling back to both kings.
    /// </summary>
    public List<Card> Tips_Bomb(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        List<Card> returnData = new List<Card>();
        myCardLevelList.FourCardList.RemoveAll(item =>
        {
            if (item <= otherCard[0].Level)
            {
                return true;
            }
            return false;
        }
            );
        return GetBombOrKings(myCards, myCardLevelList);
    }


    /// <summary>
    /// An empty list: nothing is offered against this play.
    /// </summary>
    public List<Card> Tips_King_bomb(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        List<Card> returnData = new List<Card>();
        return returnData;
    }

    /// <summary>
    /// Hints consecutive triples as long as otherCard, from levels above otherCard's last card,
    /// leaving out levels 14 to 16 and levels held once or twice. Each start takes three cards;
    /// each step then requires the next three-card block, read past a triple or a four group, to be
    /// equal and one level higher. E.g. reversed 5,5,5,6,6,6,6 against a six-card run yields
    /// 5,5,5,6,6,6, breaking the four 6s.
    /// </summary>
    public List<Card> Tips_Threes(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        List<Card> whiteList = new List<Card>();
        whiteList.AddRange(myCards);
        whiteList.RemoveAll(item =>
        {
            if ((item.Level <= otherCard.Last().Level) || (item.Level == 14) || (item.Level == 15) || (item.Level == 16)
                || myCardLevelList.OneCardList.Contains(item.Level) || myCardLevelList.TwoCardList.Contains(item.Level))
            {
                return true;
            }

            return false;
        }
            );

        if (whiteList.Count < otherCard.Count)
        {
            return GetBombOrKings(myCards, myCardLevelList);
        }

        int loopCount = whiteList.Count - otherCard.Count;
        List<Card> returnData = new List<Card>();
        whiteList.Reverse();
        for (int i = 0; i <= loopCount; i++)
        {
            int count = 0;
            bool flag = true;
            for (int m = i; (m < whiteList.Count - 1) && (count < otherCard.Count); )
            {
                if (m == i)
                {
                    // A start needs three cards of room; a shortfall leaves count too low, so the
                    // start is rejected.
                    if (m + 2 >= whiteList.Count) break;
                    returnData.Add(whiteList[m]);
                    returnData.Add(whiteList[m + 1]);
                    returnData.Add(whiteList[m + 2]);
                    count += 3;
                }
                if (myCardLevelList.ThreeCardList.Contains(whiteList[m].Level))
                {
                    if (m + 5 >= whiteList.Count) break;
                    if ((whiteList[m + 3].Level == whiteList[m + 4].Level) && (whiteList[m + 4].Level == whiteList[m + 5].Level))
                    {
                        if ((whiteList[m].Level + 1) == whiteList[m + 3].Level)
                        {
                            returnData.Add(whiteList[m + 3]);
                            returnData.Add(whiteList[m + 4]);
                            returnData.Add(whiteList[m + 5]);
                            count += 3;
                            m += 3;
                            continue;
                        }
                    }
                    flag = false;
                    break;
                }
                else if (myCardLevelList.FourCardList.Contains(whiteList[m].Level))
                {
                    // Past a four group the next level starts four positions on, and its first
                    // three cards are taken.
                    if (m + 6 >= whiteList.Count) break;
                    if (whiteList[m + 4].Level == whiteList[m + 5].Level && whiteList[m + 5].Level == whiteList[m + 6].Level)
                    {
                        if ((whiteList[m].Level + 1) == whiteList[m + 4].Level)
                        {
                            returnData.Add(whiteList[m + 4]);
                            returnData.Add(whiteList[m + 5]);
                            returnData.Add(whiteList[m + 6]);
                            count += 3;
                            m += 4;
                            continue;
                        }
                    }
                    flag = false;
                    break;
                }
            }
            if (flag && count == otherCard.Count)
            {
                return returnData;
            }
            returnData = new List<Card>();
        }
        return GetBombOrKings(myCards, myCardLevelList);
    }


    #region 三顺子带的牌

    /// <summary>
    /// 判断牌型大小(手牌有三顺子..顺子王管2如果是 2JKKK...  这种情况需要考虑)
    /// </summary>
    public List<Card> Tips_Plane(List<Card> myCards, List<Card> otherCard, CardLevelsList myCardLevelList)
    {
        // Builds the triple run first and the kickers second; in the returned list the kickers
        // come before the run.
        List<Card> returnData = new List<Card>();

        List<int> threeLevelList = new List<int>();
        // otherHave, the value FindThreePatterns returns for otherCard, serves as the opponent's
        // triple count; after sorting, threeLevelList[0] serves as their lowest triple level.
        int otherHave = DdzRule.FindThreePatterns(otherCard, out threeLevelList);
        threeLevelList.Sort();

        List<Card> whiteList = new List<Card>();
        whiteList.AddRange(myCards);
        // Only levels held three or four times and above the opponent's lowest triple stay; levels
        // 14 to 16 are always dropped.
        whiteList.RemoveAll(item =>
                                {
                                    if (
                                        myCardLevelList.OneCardList.Contains(item.Level) || myCardLevelList.TwoCardList.Contains(item.Level) ||
                                         (item.Level == 14) ||
                                        (item.Level == 15) || (item.Level == 16) ||
                                        (item.Level <= threeLevelList[0])
                                        )
                                    {
                                        return true;
                                    }


                                    return false;
                                }
                            );


        // Overwrites threeLevelList with the held triple levels; the filter above has already used
        // the opponent's.
        int myHave = DdzRule.FindThreePatterns(whiteList, out threeLevelList);

        List<Card> returnThreeData = new List<Card>();
        whiteList.Reverse();
        // Fewer held triple groups than the opponent's means no plane of that length, so only a
        // bomb or both kings remains.
        if (myHave >= otherHave)
        {
            // 判断如果出牌是否带对子
            bool cardState = false;
            // Kicker cards per triple decide the mode. For example, with 2 triples and 2 singles,
            // 8-6 == 2 gives one kicker per triple and makes singles the kicker, while 2 triples
            // with 2 pairs gives 10-6 == 4.
            if ((otherCard.Count - otherHave * 3) == otherHave)
            {
                cardState = true;
            }
            // Same run search as Tips_Threes, sized by otherHave * 3; e.g. two opponent triples
            // need six cards from two consecutive levels.
            int loopCount = whiteList.Count - otherHave * 3;
            for (int i = 0; i <= loopCount; i++)
            {
                int count = 0;
                bool flag = true;
                for (int m = i; (m < whiteList.Count - 1) && (count < otherHave * 3); )
                {
                    if (m == i)
                    {
                        if (m + 2 >= whiteList.Count) break;
                        returnThreeData.Add(whiteList[m]);
                        returnThreeData.Add(whiteList[m + 1]);
                        returnThreeData.Add(whiteList[m + 2]);
                        count += 3;
                    }
                    if (myCardLevelList.ThreeCardList.Contains(whiteList[m].Level))
                    {
                        if (m + 5 >= whiteList.Count) break;
                        if ((whiteList[m + 3].Level == whiteList[m + 4].Level) && (whiteList[m + 4].Level == whiteList[m + 5].Level))
                        {
                            if ((whiteList[m].Level + 1) == whiteList[m + 3].Level)
                            {
                                returnThreeData.Add(whiteList[m + 3]);
                                returnThreeData.Add(whiteList[m + 4]);
                                returnThreeData.Add(whiteList[m + 5]);
                                count += 3;
                                m += 3;
                                continue;
                            }
                        }
                        flag = false;
                        break;
                    }
                    else if (myCardLevelList.FourCardList.Contains(whiteList[m].Level))
                    {
                        if (m + 6 >= whiteList.Count) break;
                        if (whiteList[m + 4].Level == whiteList[m + 5].Level && whiteList[m + 5].Level == whiteList[m + 6].Level)
                        {
                            if ((whiteList[m].Level + 1) == whiteList[m + 4].Level)
                            {
                                returnThreeData.Add(whiteList[m + 4]);
                                returnThreeData.Add(whiteList[m + 5]);
                                returnThreeData.Add(whiteList[m + 6]);
                                count += 3;
                                m += 4;
                                continue;
                            }
                        }
                        flag = false;
                        break;
                    }
                }
                if (flag && count == otherHave * 3)
                {
                    // Records the chosen run's levels in threeLevelList so those triples are not
                    // reused as kickers.
                    DdzRule.FindThreePatterns(returnThreeData, out threeLevelList);
                    break;
                }
                // A failed last start leaves returnThreeData empty, which the check below reads as
                // no run found.
                returnThreeData = new List<Card>();
            }



            if (returnThreeData.Count > 0)
            {
                List<int> sortLevelData = new List<int>();

                // Single mode: kickers come from singles lowest first, then pairs, then spare
                // triples, and each level gives cards until the quota is met, so a pair can supply
                // two singles. A lone 15 or 16 sorts after the other singles, and four groups
                // never give kickers. E.g. a 33344456 play gives a quota of 8 - 6 = 2.
                if (cardState)
                {
                    myCardLevelList.OneCardList.Sort();
                    sortLevelData.AddRange(myCardLevelList.OneCardList);
                    myCardLevelList.TwoCardList.Sort();
                    sortLevelData.AddRange(myCardLevelList.TwoCardList);
                    myCardLevelList.ThreeCardList.RemoveAll(item => threeLevelList.Contains(item));
                    myCardLevelList.ThreeCardList.Sort();
                    sortLevelData.AddRange(myCardLevelList.ThreeCardList);
                    int count = 0;
                    for (int i = 0; i < sortLevelData.Count; i++)
                    {
                        foreach (Card card in myCards)
                        {
                            if (card.Level == sortLevelData[i])
                            {
                                // Once the quota is met the card scan stops, and the check below
                                // ends the search.
                                if (count < otherCard.Count - otherHave * 3)
                                {
                                    returnData.Add(card);
                                    count++;
                                    continue;
                                }
                                else { break; }
                            }
                        }
                        // Returns as soon as the quota is exactly met after a level, with the run
                        // appended after the kickers.
                        if (count == otherCard.Count - otherHave * 3)
                        {
                            returnData.AddRange(returnThreeData);
                            return returnData;
                        }
                    }
                    // Singles, pairs and spare triples together could not fill the quota.
                    return GetBombOrKings(myCards, myCardLevelList);
                }
                else
                {
                    // Pair mode draws only on pairs, lowest first, then spare triples.
                    myCardLevelList.TwoCardList.Sort();
                    sortLevelData.AddRange(myCardLevelList.TwoCardList);
                    myCardLevelList.ThreeCardList.RemoveAll(item => threeLevelList.Contains(item));
                    myCardLevelList.ThreeCardList.Sort();
                    sortLevelData.AddRange(myCardLevelList.ThreeCardList);
                    // A plane with no kickers lands here with a quota of 0. The run is then
                    // returned at the first level checked; an empty sortLevelData skips the loop
                    // and ends in bombs.
                    int count = 0;
                    int twoCount = 0;
                    for (int i = 0; i < sortLevelData.Count; i++)
                    {
                        foreach (Card card in myCards)
                        {
                            if (card.Level == sortLevelData[i])
                            {
                                if (count < otherCard.Count - otherHave * 3)
                                {
                                    // At most two cards per spare triple are taken as a pair.
                                    // Every card taken, from a pair or a spare triple, counts.
                                    if (myCardLevelList.ThreeCardList.Contains(card.Level))
                                    {
                                        if (twoCount < 2)
                                        {
                                            returnData.Add(card);
                                            twoCount++;
                                            count++;
                                            continue;
                                        }
                                        else
                                        {
                                            // Reached on a triple's third card: that card is
                                            // skipped, and twoCount is reset so the next spare
                                            // triple can give two again.
                                            twoCount = 0;
                                        }
                                    }
                                    else
                                    {
                                        returnData.Add(card);
                                        count++;
                                        continue;
                                    }

                                }
                                else { break; }
                            }
                        }
                        if (count == otherCard.Count - otherHave * 3)
                        {
                            returnData.AddRange(returnThreeData);
                            return returnData;
                        }
                    }
                    return GetBombOrKings(myCards, myCardLevelList);
                }
            }
        }
        return GetBombOrKings(myCards, myCardLevelList);
    }

    #endregion
}
