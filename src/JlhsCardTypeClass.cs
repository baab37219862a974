/// <summary>
/// Recognises which kind of play a list of JlhsCardVO forms and ranks plays against each other,
/// with one static class per play kind. Most classes hold a numeric CardType and a HostileCardTypes
/// array. IsEffectiveCardType tests the card count and points, and ComparePoint ranks two plays of
/// the same kind by one chosen card. CompareCardType says whether another type number is the same,
/// is listed as hostile, or neither, and GetNextHostileCardType walks the hostile list upward. The
/// fields are public static, so every caller shares them. No method here sorts cards, so the
/// order-sensitive checks rely on the order the caller passes in.
/// </summary>
public class JlhsBoom
{
	#region 成员变量
    /// <summary>
    /// Type number for a four-card same-point play. CompareCardType returns 0 only for this value.
    /// Each class here that declares CardType uses a different number.
    /// </summary>
    public static int CardType = 7;

    /// <summary>
    /// Passing a listed type to CompareCardType makes it return 1. The list is kept ascending
    /// because GetNextHostileCardType returns the first entry above its argument.
    /// </summary>
    public static int[] HostileCardTypes = new int[] { 8 };
	#endregion

    #region 牌型判断
	public static bool IsEffectiveCardType(System.Collections.Generic.List<JlhsCardVO> currectCards)
    {
        bool isEffective = false;

        // Any count other than four fails at once, which also keeps the four index reads below in
        // range.
        if (currectCards.Count != 4)
        {
            return false;
        }

        // All four points must equal the first card's point. Variety is ignored, so the order of
        // the list does not matter for this test.
        if (currectCards[0].cardData.Point == currectCards[1].cardData.Point &&
            currectCards[0].cardData.Point == currectCards[2].cardData.Point &&
            currectCards[0].cardData.Point == currectCards[3].cardData.Point)
        {
            isEffective = true;
        }

        return isEffective;
    }
	#endregion

    #region 点数比较
    public static int ComparePoint(System.Collections.Generic.List<JlhsCardVO> currectCards, System.Collections.Generic.List<JlhsCardVO> lastCards)
    {
        // All four cards share a point, so comparing the first card of each play is enough. Both
        // lists must be non-empty, and the sign comes straight from JlhsCardVO.CompareTo.
        int tempValue = currectCards[0].CompareTo(lastCards[0]);
        return tempValue;
    }
    #endregion

    #region 牌型比较
    public static int CompareCardType(int currectCardType)
    {
        int compareResult = -1;

        // The same type returns 0 before the hostile list is consulted.
        if (currectCardType == JlhsBoom.CardType)
        {
            compareResult = 0;
            return compareResult;
        }

        // There is no break, so a match anywhere sets 1 and later non-matches leave it alone. A
        // type that is neither equal nor listed stays -1: CompareCardType(8) gives 1 and
        // CompareCardType(1) gives -1.
        foreach (int hostileCardType in JlhsBoom.HostileCardTypes)
        {
            if (currectCardType == hostileCardType)
            {
                compareResult = 1;
            }
        }

        return compareResult;
    }

	public static int GetNextHostileCardType(int value)
    {
        int nextHostileCardType = -1;
        // Returns the first listed type strictly greater than value, or -1 when there is none.
        // With { 8 }, value 7 gives 8, and value 8 gives -1.
        foreach (int hostileCardType in JlhsBoom.HostileCardTypes)
        {
            if (hostileCardType > value)
            {
                nextHostileCardType = hostileCardType;
                break;
            }
        }

        return nextHostileCardType;
    }
    #endregion
}

public class JlhsCannon
{
	#region 成员变量
    /// <summary>
    /// Type number for a three-card same-point play.
    /// </summary>
    public static int CardType = 6;

    public static int[] HostileCardTypes = new int[] { 7, 8 };
	#endregion

    #region 牌型判断
	public static bool IsEffectiveCardType(System.Collections.Generic.List<JlhsCardVO> currectCards)
    {
        bool isEffective = false;

        // Exactly three cards, which also bounds the index reads below.
        if (currectCards.Count != 3)
        {
            return false;
        }

        // Card 2 is compared with card 1 rather than card 0, but the chain of equalities still
        // forces all three points to be equal.
        if (currectCards[0].cardData.Point == currectCards[1].cardData.Point &&
            currectCards[1].cardData.Point == currectCards[2].cardData.Point)
        {
            isEffective = true;
        }

        return isEffective;
    }
	#endregion

    #region 点数比较
    public static int ComparePoint(System.Collections.Generic.List<JlhsCardVO> currectCards, System.Collections.Generic.List<JlhsCardVO> lastCards)
    {
        // The three cards share a point, so the first cards decide between two plays of this kind.
        int tempValue = currectCards[0].CompareTo(lastCards[0]);
        return tempValue;
    }
	#endregion

    #region 牌型比较
    public static int CompareCardType(int currectCardType)
    {
        int compareResult = -1;

        if (currectCardType == JlhsCannon.CardType)
        {
            compareResult = 0;
            return compareResult;
        }

        foreach (int hostileCardType in JlhsCannon.HostileCardTypes)
        {
            if (currectCardType == hostileCardType)
            {
                compareResult = 1;
            }
        }

        return compareResult;
    }

	public static int GetNextHostileCardType(int value)
    {
        int nextHostileCardType = -1;
        foreach (int hostileCardType in JlhsCannon.HostileCardTypes)
        {
            if (hostileCardType > value)
            {
                nextHostileCardType = hostileCardType;
                break;
            }
        }

        return nextHostileCardType;
    }
    #endregion
}

public class JlhsDoubleDragon
{
	#region 成员变量
    public static int CardType = 5;

    public static int[] HostileCardTypes = new int[] { 7, 8 };
	#endregion

    #region 牌型判断
	public static bool IsEffectiveCardType(System.Collections.Generic.List<JlhsCardVO> currectCards)
    {
        bool isEffective = false;

        // Needs at least three pairs and an even count. For example, 4 cards or 7 cards fail here.
        if (currectCards.Count < 6 || currectCards.Count % 2 != 0)
        {
            return false;
        }

        // Moves one pair at a time. Index i is a pair's first card and i+1 its partner, and with
        // an even count the last pass has i = Count - 2.
        for (int i = 0; i < currectCards.Count - 1; i = i + 2)
        {
            // A pair containing Two ends the check with false.
            if (currectCards[i].cardData.Point == EnumJlhsCardPoint.Two ||
                currectCards[i+1].cardData.Point == EnumJlhsCardPoint.Two)
            {
                return false;
            }

            // The last pair only needs its two cards equal, because no further pair has to
            // continue the run.
            if (currectCards.Count - i == 2)
            {
                isEffective = currectCards[i].cardData.Point == currectCards[i + 1].cardData.Point;
            }
            else
            {
                // Every earlier pair must match, and the next pair's first point must be exactly
                // one higher, so the cards must arrive ascending by point. With underlying point
                // values 3,3,4,4,5,5 the check passes; with 3,3,5,5,6,6 it fails at i = 0 because
                // 5 - 3 is 2.
                if (currectCards[i].cardData.Point == currectCards[i + 1].cardData.Point && currectCards[i + 2].cardData.Point - currectCards[i].cardData.Point == 1)
                {
                    isEffective = true;
                }
                else
                {
                    return false;
                }
            }
        }

        return isEffective;
    }
	#endregion

    #region 点数比较
    public static int ComparePoint(System.Collections.Generic.List<JlhsCardVO> currectCards, System.Collections.Generic.List<JlhsCardVO> lastCards)
    {
        // Only the last card of each list is compared, which is the highest pair when the input is
        // ascending. This method does not compare the lengths of the two plays.
        int tempValue = currectCards[currectCards.Count - 1].CompareTo(lastCards[lastCards.Count - 1]);
        return tempValue;
    }
	#endregion

    #region 牌型比较
    public static int CompareCardType(int currectCardType)
    {
        int compareResult = -1;

        if (currectCardType == JlhsDoubleDragon.CardType)
        {
            compareResult = 0;
            return compareResult;
        }

        foreach (int hostileCardType in JlhsDoubleDragon.HostileCardTypes)
        {
            if (currectCardType == hostileCardType)
            {
                compareResult = 1;
            }
        }

        return compareResult;
    }

	public static int GetNextHostileCardType(int value)
    {
        int nextHostileCardType = -1;
        foreach (int hostileCardType in JlhsDoubleDragon.HostileCardTypes)
        {
            if (hostileCardType > value)
            {
                nextHostileCardType = hostileCardType;
                break;
            }
        }

        return nextHostileCardType;
    }
    #endregion
}

public class JlhsDoubleRedTen
{
    #region 牌型判断
	public static bool IsEffectiveCardType(System.Collections.Generic.List<JlhsCardVO> currectCards)
    {
        bool isEffective = false;

        // Exactly two cards, or the check fails.
        if (currectCards.Count != 2)
        {
            return false;
        }

        // Both cards must have point Ten, and each must be of variety FANGKUAI or HONGTAO. Two
        // cards of the same one of those varieties also pass.
        if (currectCards[0].cardData.Point == EnumJlhsCardPoint.Ten &&
            currectCards[1].cardData.Point == EnumJlhsCardPoint.Ten)
        {
            if (currectCards[0].cardData.Variety == EnumCardVariety.FANGKUAI ||
                currectCards[0].cardData.Variety == EnumCardVariety.HONGTAO)
            {
                if (currectCards[1].cardData.Variety == EnumCardVariety.FANGKUAI ||
                    currectCards[1].cardData.Variety == EnumCardVariety.HONGTAO)
                {
                    isEffective = true;
                }
            }
        }

        return isEffective;
    }
	#endregion

    #region 点数比较
    public static int ComparePoint(System.Collections.Generic.List<JlhsCardVO> currectCards, System.Collections.Generic.List<JlhsCardVO> lastCards)
    {
        int tempValue = -1;

        return tempValue;
    }
	#endregion

    #region 牌型比较
    public static int CompareCardType(int currectCardType)
    {
        int compareResult = -1;

        return compareResult;
    }

	public static int GetNextHostileCardType(int value)
    {
        int nextHostileCardType = -1;
        return nextHostileCardType;
    }
    #endregion
}

public class JlhsDragon
{
	#region 成员变量
    /// <summary>
    /// Type number for a run of consecutive points.
    /// </summary>
    public static int CardType = 4;

    public static int[] HostileCardTypes = new int[] { 6, 7, 8 };
	#endregion

    #region 牌型判断
	public static bool IsEffectiveCardType(System.Collections.Generic.List<JlhsCardVO> currectCards)
    {
        bool isEffective = false;

        // Fewer than three cards is never a run.
        if (currectCards.Count < 3)
        {
            return false;
        }

        // The loop starts at 1 so each card is checked against the one before it, which means the
        // caller must pass the cards ascending by point.
        for (int i = 1; i < currectCards.Count; i++)
        {
            // This test comes before the step test, so a Two that would continue the sequence
            // still fails.
            if (currectCards[i].cardData.Point == EnumJlhsCardPoint.Two)
            {
                return false;
            }

            // With underlying point values 5,6,8, i = 1 gives 6 - 5 = 1 and the loop continues,
            // then i = 2 gives 8 - 6 = 2 and the method returns false.
            isEffective = currectCards[i].cardData.Point - currectCards[i - 1].cardData.Point == 1;
            if (!isEffective)
            {
                return isEffective;
            }
        }

        return isEffective;
    }
	#endregion

    #region 点数比较
    public static int ComparePoint(System.Collections.Generic.List<JlhsCardVO> currectCards, System.Collections.Generic.List<JlhsCardVO> lastCards)
    {
        // As in JlhsDoubleDragon, only the last card of each list is compared.
        int tempValue = currectCards[currectCards.Count - 1].CompareTo(lastCards[lastCards.Count - 1]);
        return tempValue;
    }
	#endregion

    #region 牌型比较
    public static int CompareCardType(int currectCardType)
    {
        int compareResult = -1;

        if (currectCardType == JlhsDragon.CardType)
        {
            compareResult = 0;
            return compareResult;
        }

        foreach (int hostileCardType in JlhsDragon.HostileCardTypes)
        {
            if (currectCardType == hostileCardType)
            {
                compareResult = 1;
            }
        }

        return compareResult;
    }

	public static int GetNextHostileCardType(int value)
    {
        int nextHostileCardType = -1;
        foreach (int hostileCardType in JlhsDragon.HostileCardTypes)
        {
            if (hostileCardType > value)
            {
                nextHostileCardType = hostileCardType;
                break;
            }
        }

        return nextHostileCardType;
    }
    #endregion
}

public class JlhsPair
{
	#region 成员变量
    public static int CardType = 3;
	
	public static int[] HostileCardTypes = new int[] { 6, 7, 8 };
	#endregion

    #region 牌型判断
	public static bool IsEffectiveCardType(System.Collections.Generic.List<JlhsCardVO> currectCards)
	{
		bool isEffective = false;

		// Any count other than two falls through to return false.
		if (currectCards.Count == 2)
		{
			// The ids 110 and 310 together are refused as a pair in either order, before the point
			// test runs. Either one alone is what JlhsSingleRedTen.IsEffectiveCardType accepts.
			if (currectCards[0].cardData.Id == 110 && currectCards[1].cardData.Id == 310 ||
				currectCards[0].cardData.Id == 310 && currectCards[1].cardData.Id == 110)
			{
				return isEffective;
			}
			if (currectCards[0].cardData.Point == currectCards[1].cardData.Point)
			{
				isEffective = true;
			}
		}
		
		return isEffective;
	}
	#endregion

    #region 点数比较
    public static int ComparePoint(System.Collections.Generic.List<JlhsCardVO> currectCards, System.Collections.Generic.List<JlhsCardVO> lastCards)
    {
        // Both cards share a point, so the first cards decide, and JlhsCardVO.CompareTo's sign is
        // returned unchanged.
        int tempValue = currectCards[0].CompareTo(lastCards[0]);
        return tempValue;
    }
	#endregion

    #region 牌型比较
	public static int CompareCardType(int currectCardType)
    {
        int compareResult = -1;

        if (currectCardType == JlhsPair.CardType)
        {
            compareResult = 0;
            return compareResult;
        }

		if (currectCardType == 10 && JlhsPair.CardType == 2)
		{
			compareResult = 0;
			return compareResult;
		}
		
		foreach (int hostileCardType in JlhsPair.HostileCardTypes)
        {
            if (currectCardType == hostileCardType)
            {
                compareResult = 1;
            }
        }

        return compareResult;
	}

	public static int GetNextHostileCardType(int value)
    {
        int nextHostileCardType = -1;
        foreach (int hostileCardType in JlhsPair.HostileCardTypes)
        {
            if (hostileCardType > value)
            {
                nextHostileCardType = hostileCardType;
                break;
            }
        }

        return nextHostileCardType;
    }
    #endregion
}

public class JlhsSingleCard
{
	#region 成员变量
    public static int CardType = 1;

    /// <summary>
    /// This is the only list here that starts below 6. GetNextHostileCardType(1) returns 2; feeding
    /// each result back in gives 6, 7, 8 and then -1.
    /// </summary>
    public static int[] HostileCardTypes = new int[] { 2, 6, 7, 8 };
	#endregion

    #region 牌型判断
	public static bool IsEffectiveCardType(System.Collections.Generic.List<JlhsCardVO> currectCards)
    {
        bool isEffective = false;

        // Exactly one card whose id is not one of the two ids JlhsSingleRedTen accepts. A lone
        // card therefore matches at most one of the two single-card types.
        if (currectCards.Count == 1 && currectCards[0].cardData.Id != 110 && currectCards[0].cardData.Id != 310)
        {
            isEffective = true;
        }

        return isEffective;
    }
	#endregion

    #region 点数比较
    public static int ComparePoint(System.Collections.Generic.List<JlhsCardVO> currectCards, System.Collections.Generic.List<JlhsCardVO> lastCards)
    {
        // An empty previous play returns 1 without reading either list, so nothing indexes into
        // the empty list.
        if (lastCards.Count == 0)
        {
            return 1;
        }
        int tempValue = currectCards[0].CompareTo(lastCards[0]);
        return tempValue;
    }
	#endregion

    #region 牌型比较
    public static int CompareCardType(int currectCardType)
    {
        int compareResult = -1;

        if (currectCardType == JlhsSingleCard.CardType)
        {
            compareResult = 0;
            return compareResult;
        }

        foreach (int hostileCardType in JlhsSingleCard.HostileCardTypes)
        {
            if (currectCardType == hostileCardType)
            {
                compareResult = 1;
            }
        }

        return compareResult;
    }

	public static int GetNextHostileCardType(int value)
    {
        int nextHostileCardType = -1;
        foreach (int hostileCardType in JlhsSingleCard.HostileCardTypes)
        {
            if (hostileCardType > value)
            {
                nextHostileCardType = hostileCardType;
                break;
            }
        }

        return nextHostileCardType;
    }
    #endregion
}

public class JlhsSingleRedTen
{
	#region 成员变量
    /// <summary>
    /// Type number for the single-card play made only of the ids 110 and 310.
    /// </summary>
    public static int CardType = 2;

    public static int[] HostileCardTypes = new int[] { 6, 7, 8 };
    #endregion

    #region 牌型判断
	public static bool IsEffectiveCardType(System.Collections.Generic.List<JlhsCardVO> currectCards)
    {
        bool isEffective = false;

		if (currectCards.Count == 1)
		{
            // Only these two ids qualify. This mirrors the exclusion in
            // JlhsSingleCard.IsEffectiveCardType.
            if(currectCards[0].cardData.Id == 110 || currectCards[0].cardData.Id == 310)
            {
                isEffective = true;
            }
		}

        return isEffective;
    }
    #endregion

    #region 点数比较
    public static int ComparePoint(System.Collections.Generic.List<JlhsCardVO> currectCards, System.Collections.Generic.List<JlhsCardVO> lastCards)
    {
        int tempValue = -1;

        return tempValue;
    }
	#endregion

    #region 牌型比较
    public static int CompareCardType(int currectCardType)
    {
        int compareResult = -1;

		if (currectCardType == JlhsSingleRedTen.CardType)
		{
			compareResult = 0;
			return compareResult;
		}
		
		foreach (int hostileCardType in JlhsSingleRedTen.HostileCardTypes)
        {
			if (currectCardType == hostileCardType)
			{
				compareResult = 1;
			}
        }

        return compareResult;
    }

	public static int GetNextHostileCardType(int value)
    {
        int nextHostileCardType = -1;
        foreach (int hostileCardType in JlhsSingleRedTen.HostileCardTypes)
        {
            if (hostileCardType > value)
            {
                nextHostileCardType = hostileCardType;
                break;
            }
        }

        return nextHostileCardType;
    }
    #endregion
}
