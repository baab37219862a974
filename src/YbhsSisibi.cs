/*
 * Recognises YbhsSisibi as exactly two Fours and an A. It lists 8 and 9 as hostile type ids. Its
 * point comparison returns -1 for any input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsSisibi {




    public static int[] HostileCardTypes = new int[] { 8, 9 };






    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        // Sorts the caller's list in place before the count test, so even a rejected list comes
        // back reordered. The check then matches only when the sort places A after both Fours.
        currectCards.Sort();
        bool Effective = false;
        if (currectCards.Count != 3)
        {
            return false;
        }
        else
        {
            if (currectCards[0].cardData.Point == EnumYbhsCardPoint.Four && currectCards[1].cardData.Point == EnumYbhsCardPoint.Four && currectCards[2].cardData.Point == EnumYbhsCardPoint.A)
            {
                Effective = true;
            }
        }
        return Effective;
    }

    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        int comparePoint = -1;
        return comparePoint;
    }

    public static int CompareCardType(int currectCardType)
    {
        int isComp = -1;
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
