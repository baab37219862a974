/*
 * Recognises a two-card pair of equal points, with one fixed id combination excluded. It compares
 * pairs by their first cards. It reports type 2, and also 10, as the same type and 6 to 9 as
 * hostile, and it gives the next hostile type id above a value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsPair {

    public static int CardType = 2;
    public static int[] HostileCardTypes = new int[] { 6, 7, 8, 9 };






    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        bool Effective = false;
        if (currectCards.Count == 2)
        {
            // The cards with ids 110 and 310, in either order, are never a pair, even when their
            // points match.
            if (currectCards[0].cardData.Id == 110 && currectCards[1].cardData.Id == 310 || currectCards[0].cardData.Id == 310 && currectCards[1].cardData.Id == 110)
            {
                return Effective;
            }

            if (currectCards[0].cardData.Point == currectCards[1].cardData.Point)
            {
                Effective = true;
            }
        }
        return Effective;
    }

    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        int comparePoint = currectCards[0].CompareTo(lastCards[0]);
        return comparePoint;
    }

    public static int CompareCardType(int currectCardType)
    {
        int isComp = -1;
        // While CardType is 2, type id 10 counts as the same type and returns 0. The test reads
        // the public static CardType, so changing that field changes this result.
        if (currectCardType == 10 && CardType == 2)
        {
            isComp = 0;
            return isComp;
        }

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
