/*
 * Recognises and ranks the three-of-a-kind card type, numbered 6, which types 7, 8 and 9 can beat.
 * It follows the same static pattern as the four-of-a-kind check: validate group size and points,
 * compare groups by their first card, then classify or look up type numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大炮 NNN
/// </summary>
public class YbhsCannon
{
    /// <summary>
    /// 牌型
    /// </summary>
    public static int CardType = 6;

    /// <summary>
    /// 可以被什么牌型压制
    /// </summary>
    public static int[] HostileCardTypes = new int[] { 7, 8, 9 };

    /// <summary>
    /// 判断是否有效牌型
    /// </summary>
    /// <returns></returns>
    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        bool result = false;

        // Exactly three cards; an empty list or any other count is rejected before indexing.
        if (currectCards.Count != 3)
        {
            return false;
        }

        // Points are compared pairwise in a chain, so all three must match; suits are not looked
        // at.
        if (currectCards[0].cardData.Point == currectCards[1].cardData.Point
            && currectCards[1].cardData.Point == currectCards[2].cardData.Point)
        {
            result = true;
        }


        return result;
    }

    /// <summary>
    /// 点数比较
    /// </summary>
    /// <param name="currectCards"></param>
    /// <param name="lastCards"></param>
    /// <returns></returns>
    public static int ComparePoint(List<YbhsCardVO> currectCards, List<YbhsCardVO> lastCards)
    {
        int result = currectCards[0].CompareTo(lastCards[0]);

        return result;
    }

    /// <summary>
    /// 根据牌型判断
    /// </summary>
    public static int CompareCardType(int currectCardType)
    {
        int result = -1;

        if (currectCardType == CardType)
        {
            result = 0;

            return result;
        }

        //判断 比如1个一样 2个一样 3个一样，可以用几个炸弹压制
        foreach (int hostileCardType in HostileCardTypes)
        {
            // Example: 7, 8 or 9 returns 1, 6 has already returned 0, and any other number such as
            // 5 returns -1.
            if (currectCardType == hostileCardType)
            {
                result = 1;
            }
        }

        return result;
    }

    /// <summary>
    /// 可以用比当前指定的牌型大的值的牌来压制
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int GetNextHostileCardType(int value)
    {
        int result = -1;

        foreach (int cardType in HostileCardTypes)
        {
            // The array is ascending, so the first larger entry is the smallest stronger type: 6
            // gives 7, 8 gives 9, 9 gives -1.
            if (cardType > value)
            {
                result = cardType;
                break;
            }
        }

        return result;
    }
}
