/*
 * Recognises the two-card play of two Tens whose varieties are each FANGKUAI or HONGTAO. It lists
 * 10 as its only hostile type id, and it answers the same type queries as the other play classes.
 */
using System.Collections.Generic;
using UnityEngine;



public class YbhsDoubleRedTen {


    public static int[] HostileCardTypes = new int[] { 10 };






    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        bool Effective = false;
        if (currectCards.Count != 2)
        {
            return false;
        }
        else
        {
            // Both cards must be Tens, each FANGKUAI or HONGTAO. One Ten of each variety or two of
            // one variety both pass.
            if (currectCards[0].cardData.Point == EnumYbhsCardPoint.Ten && currectCards[1].cardData.Point == EnumYbhsCardPoint.Ten)
            {
                if ((currectCards[0].cardData.Variety == EnumCardVariety.FANGKUAI || currectCards[0].cardData.Variety == EnumCardVariety.HONGTAO)
                    &&
                    (currectCards[1].cardData.Variety == EnumCardVariety.FANGKUAI || currectCards[1].cardData.Variety == EnumCardVariety.HONGTAO))
                {
                    Effective = true;
                }
            }
        }
        return Effective;
    }

    /// <summary>
    /// Returns -1 whatever cards are passed; no point comparison is made for this type.
    /// </summary>
    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        int comparePoint = -1;
        return comparePoint;
    }

    public static int CompareCardType(int currectCardType)
    {
        int isComp = -1;
        foreach(int temp in HostileCardTypes)
        {
            if (currectCardType == temp)
            {
                isComp = 1;
            }
        }
        return isComp;
    }

    /// <summary>
    /// Only 10 is listed, so any value below 10 yields 10 and any value of 10 or above yields -1.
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
