/*
 * Recognises a straight of three or more cards rising by exactly one point with no Two after the
 * first card. It compares two straights by their last cards. It reports type 3 as the same type
 * and 6 to 9 as hostile, and it gives the next hostile type id above a value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsDragon {


    public static int CardType = 3;
    public static int[] HostileCardTypes = new int[] { 6,7, 8, 9 };






    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        bool Effective = false;
        if (currectCards.Count < 3)
            return false;
        // Starts at index 1 so each card is checked against the one before it; cards must already
        // be in ascending point order. Example: 5,6,7 passes, but 5,6,8 fails at index 2 since 8
        // minus 6 is 2.
        for (int i = 1; i < currectCards.Count; i++)
        {
            // A Two anywhere after the first card ends the check with false.
            if (currectCards[i].cardData.Point == EnumYbhsCardPoint.Two)
            {
                return false;
            }
            Effective =  (int)currectCards[i].cardData.Point - (int)currectCards[i-1].cardData.Point == 1;
            if (!Effective)
                return Effective;
        }
        return Effective;
    }

    /// <summary>
    /// Compares the last, highest cards of the two runs with YbhsCardVO.CompareTo.
    /// </summary>
    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        int comparePoint = currectCards[currectCards.Count-1].CompareTo(lastCards[lastCards.Count - 1]);
        return comparePoint;
    }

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
