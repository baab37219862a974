/*
 * Recognises and ranks the four-of-a-kind card type, numbered 8, which only type 9 can beat.
 * IsEffectiveCardType validates a group, ComparePoint ranks two groups by their first cards, and
 * the last two methods classify or look up type numbers. All members are static and keep no
 * per-game state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 炸弹（4个一样大小的牌/鬼牌）
/// </summary>
public class YbhsBoom
{
    /// <summary>
    /// 牌型
    /// </summary>
    public static int CardType = 8;

    /// <summary>
    /// 可以被什么牌型压制
    /// </summary>
    public static int[] HostileCardTypes = new int[] { 9, };

    /// <summary>
    /// 判断是否有效牌型
    /// </summary>
    /// <returns></returns>
    public static bool IsEffectiveCardType(List<YbhsCardVO> currectCards)
    {
        bool result = false;

        // Exactly four cards are needed; an empty list or any other size returns false before any
        // index is read.
        if (currectCards.Count != 4)
        {
            return false;
        }

        // Each point is checked against the first card's, so four equal points pass whatever their
        // suits.
        if (currectCards[0].cardData.Point == currectCards[1].cardData.Point
            && currectCards[0].cardData.Point == currectCards[2].cardData.Point
            && currectCards[0].cardData.Point == currectCards[3].cardData.Point)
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
        // Only index 0 of each list is compared, so both lists must be non-empty; the result is
        // whatever YbhsCardVO.CompareTo returns.
        int result = currectCards[0].CompareTo(lastCards[0]);

        return result;
    }

    /// <summary>
    /// 根据牌型判断，
    /// currectCardType:要判断的牌型           
    /// CardType:现在的牌型
    /// 如果CardType中的牌型不存在，为需要出的牌，则为值为0
    /// 如果CardType中的牌型存在，则判断是否能够压制过去，如果能够压制过去，则为值为1
    /// 如果CardType中的牌型存在，则判断是否不能够压制过去，如果不能压制过去则值为-1
    /// 牌型数值越大，越坚挺
    /// </summary>
    public static int CompareCardType(int currectCardType)
    {
        // Example: 8 returns 0, 9 returns 1 because it is listed in HostileCardTypes, and 6
        // returns -1.
        int result = -1;

        if (currectCardType == CardType)
        {
            result = 0;

            return result;
        }

        //判断 比如3个一样、2个一样，可以用几个炸弹压制
        foreach (int hostileCardType in HostileCardTypes)
        {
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
            // The first larger entry in array order wins; with only 9 listed, 8 gives 9 and 9
            // gives -1.
            if (cardType > value)
            {
                result = cardType;
                break;
            }
        }

        return result;
    }
}
