/*
 * Recognises the two-card play of two Tens whose varieties are each HEITAO or MEIHUA. It also
 * answers the shared type queries: point comparison by first card, whether a type id is hostile,
 * and the next listed hostile type above a given id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsDoubleBlackTen {


    public static int[] HostileCardTypes = new int[] { 2,6, 7, 8, 9 };






    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        bool Effective = false;
        if (currectCards.Count != 2)
        {
            return false;
        }
        else
        {
            // Both cards must be Tens and each must be HEITAO or MEIHUA. Varieties may repeat, so
            // two HEITAO Tens also pass.
            if (currectCards[0].cardData.Point == EnumYbhsCardPoint.Ten && currectCards[1].cardData.Point == EnumYbhsCardPoint.Ten)
            {
                if ((currectCards[0].cardData.Variety == EnumCardVariety.HEITAO || currectCards[0].cardData.Variety == EnumCardVariety.MEIHUA)
                    &&
                    (currectCards[1].cardData.Variety == EnumCardVariety.HEITAO || currectCards[1].cardData.Variety == EnumCardVariety.MEIHUA))
                {
                    Effective = true;
                }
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
        foreach (int compareObj in HostileCardTypes)
        {
            if (currectCardType == compareObj)
            {
                isComp = 1;
            }
        }
        return isComp;
    }

    /// <summary>
    /// HostileCardTypes is in ascending order, so this returns the smallest listed id above value,
    /// or -1 if there is none. Value 6 gives 7; value 9 gives -1.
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
