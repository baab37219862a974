/*
 * Checks the YbhsGouCard play. It is valid when there is a last play and the first current card's
 * point equals the first last card's point. Both comparison methods return -1 for any input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsGouCard {


    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCard, List<YbhsCardVO> lastCards)
    {
        bool effective = false;
        if (lastCards.Count < 1)
        {
            return effective;
        }

        // currectCard must hold at least one card. Only index 0 of each list is compared.
        if (currectCard[0].cardData.Point == lastCards[0].cardData.Point )
        {
            effective = true;
        }
        return effective;

    }

    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        return -1;
    }

    public static int CompareCardType(int currectCardType)
    {
        int isComp = -1;
        return isComp;
    }
}
