/*
 * Recognises a run of three or more consecutive pairs containing no Two. It compares two such runs
 * by their last cards. It reports type 5 as the same type and 8 or 9 as hostile, and it gives the
 * next hostile type id above a value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsDoubleDragon {

    public static int CardType = 5;
    public static int[] HostileCardTypes = new int[] { 8, 9 };






    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        bool Effective = false;
        // Requires at least six cards in an even count, so at least three pairs.
        if (currectCards.Count < 6 || currectCards.Count % 2 != 0)
            return false;

        // Walks pair by pair and expects the cards ordered by ascending point; nothing here sorts
        // them. Example 3,3,4,4,5,5: the pairs at 0 and 2 match and the next pair starts one
        // higher. The final pair at 4 only needs equal points, so the result is true.
        for (int i = 0; i < currectCards.Count - 1; i += 2)
        {

            // A Two in any pair rejects the whole play.
            if (currectCards[i].cardData.Point == EnumYbhsCardPoint.Two || currectCards[i + 1].cardData.Point == EnumYbhsCardPoint.Two)
            {
                return false;
            }

            if ((currectCards.Count - i) == 2)
            {
                Effective = currectCards[i].cardData.Point == currectCards[i + 1].cardData.Point ? true : false;
            }
            else
            {
                if (currectCards[i].cardData.Point == currectCards[i + 1].cardData.Point && ((int)currectCards[i + 2].cardData.Point - (int)currectCards[i].cardData.Point == 1))
                {
                    Effective = true;
                }
                else
                {
                    return false;
                }
            }
        }

        return Effective;
    }

    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        int comparePoint = currectCards[currectCards.Count - 1].CompareTo(lastCards[lastCards.Count - 1]);
        return comparePoint;
    }

    /// <summary>
    /// Returns 0 for the same type, 1 for a listed hostile type (8 or 9) and -1 otherwise.
    /// </summary>
    public static int CompareCardType(int currectCardType)
    {
        int isComp = -1;
        if (currectCardType == CardType)
        {
            isComp = 0;
            return isComp;
        }
        foreach (int temp in HostileCardTypes)
        {
            if (currectCardType == temp)
            {
                isComp = 1;
            }
        }
        return isComp;
    }

    public static int GetNextHostileCardType(int value)
    {
        int nextCardType = -1;
        foreach (int k in HostileCardTypes)
        {
            if (k > value)
            {
                nextCardType = k;
                break;
            }
        }
        return nextCardType;
    }
}
