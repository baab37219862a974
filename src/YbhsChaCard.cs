/*
 * Checks the YbhsChaCard play, and lists one hostile type id, 12. The play is valid only when the
 * last play held exactly one card and the current cards form a YbhsPair of the same point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsChaCard {


    public static int[] HostileCardTypes = new int[] { 12 };






    /// <summary>
    /// Example: a last play of one Seven and current cards of two Sevens gives true. A last play of
    /// zero or two cards returns false before the pair check runs.
    /// </summary>
    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCard)
    {
        bool effective = false;
        if (lastCard.Count < 1 || lastCard.Count > 1)
        {
            return effective;
        }
        if (YbhsPair.IsEffectiveCardType(currectCards))
        {
            if (currectCards[0].cardData.Point == lastCard[0].cardData.Point)
            {
                effective = true;
            }
        }
        return effective;
    }

    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        return -1;
    }

    /// <summary>
    /// Returns 1 when the type id is in HostileCardTypes and -1 otherwise. There is no 0 result
    /// because this class has no CardType.
    /// </summary>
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
}
