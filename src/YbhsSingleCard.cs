/*
 * Recognises any single card as type 1. It compares singles by their first cards and treats an
 * empty last play as beaten. It reports 6, 7, 8, 9 and 11 as hostile types and gives the next
 * hostile type id above a value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsSingleCard {

    public static int CardType = 1;
    public static int[] HostileCardTypes = new int[] { 6, 7, 8, 9,11 };






    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        bool Effective = false;
        if (currectCards.Count == 1)
        {
            Effective = true;
        }
        return Effective;
    }

    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        // An empty last play means there is nothing to beat, so this returns 1 before indexing.
        if (lastCards.Count == 0)
        {
            return 1;
        }
        int comparePoint = currectCards[0].CompareTo(lastCards[0]);
        return comparePoint;
    }

    /// <summary>
    /// Returns 0 for type 1, 1 for hostile types 6, 7, 8, 9 or 11, and -1 otherwise.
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

    /// <summary>
    /// Example: value 9 gives 11, and value 11 gives -1.
    /// </summary>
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
