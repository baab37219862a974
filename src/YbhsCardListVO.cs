/*
 * Holds the local player's hand as a list of YbhsCardVO objects and drives how those cards are
 * shown, selected, raised, removed and re-sorted. Each card's scene object is named "MyCard_" plus
 * its list index. The selection code finds cards by parsing that index back out of the names
 * stored in the shared YbhsCardConstant.CardListBySelected list, so every removal has to be
 * followed by a sort that renames the cards. The hint search enters through TiShiMiniCardVO, which
 * sets currectCardType for the whole search. MoveUpMiniCardVO then tries one type-specific finder
 * and, on a miss, calls itself with further card types. A finder that succeeds can raise the cards
 * it found and store them in OutCardsTishi.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 管理本地玩家牌
public class YbhsCardListVO : IDisposable
{
	/// <summary>
	/// Cards in hand. Every lookup by name assumes the card named "MyCard_n" sits at index n, so
	/// anything that removes or reorders cards must be followed by a renaming pass. Dispose sets
	/// this to null, after which any member that touches it throws.
	/// </summary>
	private List<YbhsCardVO> cardList;
	
	/// <summary>
	/// Read and written only through InitialPositon; no method in this class places cards with it.
	/// </summary>
	private Vector3 initialPositon; // 牌的初始位置
	// 当提示或消除某张牌时，该牌的位置
	private Vector3 keyCardPosition;
	private bool isDisposed; 
	// 大牌或者当前牌的提示
	public List<YbhsCardVO> OutCardsTishi;
	// 出牌的牌型 判断本次出牌的牌型是否和上家出的牌型相同
	private EnumYbhsCardType currectCardType;
	/// <summary>
	/// Point of the last single card searched by MoveUpMiniCardVO while the hint list was empty
	/// afterwards. The ChaCard search matches hand points against this value instead of against its
	/// own lastMaxPoint argument.
	/// </summary>
	private int lastSinglePoint;

	public YbhsCardListVO() 
	{
		isDisposed = false;
		// The hand starts empty with room for 13 cards and grows if more are added. The hint list
		// also starts empty, and the two fixed positions are set here.
		cardList = new List<YbhsCardVO>(13);
		initialPositon = new Vector3(-1f, -1.85f, -5.69001f);
		keyCardPosition = new Vector3(-0.121187f, -1.85f, -5.69001f);
		isDisposed = false;
		OutCardsTishi = new List<YbhsCardVO>();
	}
	public bool IsDisposed
	{
		get
		{
			return isDisposed;
		}
	}
	/// <summary>
	/// Does the cleanup itself and then asks the GC not to run the finalizer, because the cards are
	/// already gone.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	/// <summary>
	/// Takes cards from the front one at a time, removing and disposing each until none remain,
	/// then drops the list. The card disposal sits outside the Diposing check, so it also runs from
	/// the finalizer. On a second call the guarded block is skipped and only isDisposed is assigned
	/// again.
	/// </summary>
	protected void Dispose(bool Diposing)
	{
		if (isDisposed == false) 
		{
			if (Diposing) 
			{
			}
			if(cardList.Count > 0)
			{
				YbhsCardVO vo = null;
				while(cardList.Count > 0)
				{
					vo = cardList[0];
					cardList.Remove(vo);
					vo.Dispose();
				}
			}
			cardList.Clear();
			cardList = null;
		}
		isDisposed = true;
	}
		
	/// <summary>
	/// Runs only when Dispose was never called, because Dispose suppresses finalization; it still
	/// disposes the cards, as described in Dispose(bool).
	/// </summary>
	~YbhsCardListVO() 
	{
		Dispose(false);
	}

    #region 显示牌
    /// <summary>
    /// Calls Display on each card in list order; positions and names are left unchanged.
    /// </summary>
    public void ShowCards()
    {
        foreach (YbhsCardVO vo in cardList)
        {
            vo.Display();
        }
    }

    public void ShowOneCard(int index)
    {
        // Indices out of range, negative ones included, are ignored instead of throwing.
        if (index < 0 || index >= cardList.Count)
        {
            return;
        }
        cardList[index].Display();
    }

    /// <summary>
    ///  将其它牌移动到keyIndex处 
    /// </summary> 
    public void MoveTo(int keyIndex, float time)
    {
        // The key card is placed at keyCardPosition at once rather than tweened, so the loop below
        // reads its final position. Every card, the key card included, is then tweened to that
        // spot over time seconds, which stacks the hand on one point. keyIndex must be a valid
        // index or the indexer throws.
        cardList[keyIndex].cardVO.transform.position = keyCardPosition;
        for (int i = 0; i < cardList.Count; i++)
        {
            iTween.MoveTo(cardList[i].cardVO, cardList[keyIndex].cardVO.transform.position, time);
        }
    }

    /// <summary>
    /// Fans the hand out around the key card's current position. Cards before keyIndex go to larger
    /// x and cards from keyIndex on go to smaller x, each step 0.13 along x and 0.00015 along z,
    /// and every card is renamed to its index. Example with keyIndex 2 and the key card at x 0:
    /// card 0 goes to x 0.26 with z lowered by 0.0003, card 3 goes to x -0.13 with z raised by
    /// 0.00015, and the key card gets an offset of zero.
    /// </summary>
    public void MoveToSide(int keyIndex, float time)
    {
        Vector3 rot = Vector3.zero;
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < keyIndex; i++)
        {
            pos = new Vector3(cardList[keyIndex].cardVO.transform.position.x + (keyIndex - i) * 0.13F,
                cardList[keyIndex].cardVO.transform.position.y,
                cardList[keyIndex].cardVO.transform.position.z - (keyIndex - i) * 0.00015F);
            rot = pos; rot.z -= 0.00005F;
            iTween.MoveTo(cardList[i].cardVO, pos, time);
            cardList[i].cardVO.name = "MyCard_" + i;
        }
        for (int j = keyIndex; j < cardList.Count; j++)
        {
            pos = new Vector3(cardList[keyIndex].cardVO.transform.position.x - (j - keyIndex) * 0.13F,
             cardList[keyIndex].cardVO.transform.position.y,
             cardList[keyIndex].cardVO.transform.position.z + (j - keyIndex) * 0.00015F);
            rot = pos; rot.z -= 0.00005F;
            iTween.MoveTo(cardList[j].cardVO, pos, time);
            cardList[j].cardVO.name = "MyCard_" + j;
        }
    }
    #endregion

    public void AddCard(YbhsCardVO cardVO)
    {
        // Appends the card without naming its scene object; the "MyCard_" name comes from a later
        // SortWithPoint or MoveToSide.
        cardList.Add(cardVO);
    }

    public void RemoveCard(string name)
    {
        // Gets the index by skipping the seven characters of "MyCard_", so "MyCard_4" removes the
        // card at index 4. The card is neither hidden nor disposed here. The remaining cards keep
        // their old names, so those after the gap no longer match their positions until the list
        // is sorted again.
        cardList.Remove(cardList[int.Parse(name.Substring(7).Trim())]);
        cardList.TrimExcess();
    }

    public void RemoveOutCardVO(YbhsChuPaiData outCardData)
    {
        // Walks a copy of the hand so cards can be removed from cardList inside the loop. Every
        // card whose id appears in the played data is hidden, removed and disposed.
        List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>(this.cardList);
        foreach (YbhsCardVO vo in ypCardVOList)
        {
            for (int i = 0; i < outCardData.OutCardDataList.Count; i++)
            {
                if (vo.cardData.Id == outCardData.OutCardDataList[i].Id)
                {
                    vo.HideCard();
                    cardList.Remove(vo);
                    cardList.TrimExcess();
                    vo.Dispose();
                }
            }
        }
        // Rebuilds the order and the "MyCard_" names that the selection methods parse, since the
        // removals left gaps in the numbering.
        SortWithPoint();
        SortWithSpecialCardType();
    }

    // 获取选中的牌
    public void GetCardsAsSelected(Color defaultColor, int maxCardIndex, int miniCardIndex)
    {
        // Highlights and flags the cards between the two end indices of a drag and keeps the
        // shared CardListBySelected in step. Cards strictly between the ends are added once, and
        // cards outside the range are removed. The two end cards are coloured and selected, but
        // their entries in the list are left as they are. Nothing happens while the shared list is
        // empty.
        int tempIndex = -1;
        if (YbhsCardConstant.CardListBySelected.Count <= 0)
        {
            return;
        }
        // For a right-to-left drag, the caller's indices are replaced by those parsed from the
        // last and first names in the shared list. In any other direction the arguments are used
        // as given.
        if (YbhsCardConstant.CardDirection == HsCardMouseDirectionEnum.RightToLeft)
        {
            string maxCardName = YbhsCardConstant.CardListBySelected[YbhsCardConstant.CardListBySelected.Count - 1];
            maxCardIndex = int.Parse(maxCardName.Substring(7).Trim());

            string miniCardName = YbhsCardConstant.CardListBySelected[0];
            miniCardIndex = int.Parse(miniCardName.Substring(7).Trim());
        }
        foreach (YbhsCardVO vo in cardList)
        {
            // Needs every card name to carry a number after the "MyCard_" prefix; otherwise
            // int.Parse throws.
            tempIndex = int.Parse(vo.cardVO.name.Substring(7).Trim());
            if (miniCardIndex == tempIndex || tempIndex == maxCardIndex)
            {
                vo.cardVO.renderer.material.color = ConstString.CardMouseEnterColor;
                vo.IsSelected = true;
            }
            else if (miniCardIndex < tempIndex && tempIndex < maxCardIndex)
            {
                // All copies of the name are removed before one is added back, so each in-between
                // card appears exactly once however often the drag passes over it.
                while (YbhsCardConstant.CardListBySelected.Contains(vo.cardVO.name))
                {
                    YbhsCardConstant.CardListBySelected.Remove(vo.cardVO.name);
                }
                YbhsCardConstant.CardListBySelected.Add(vo.cardVO.name);
                vo.cardVO.renderer.material.color = ConstString.CardMouseEnterColor;
                vo.IsSelected = true;
            }
            else if (miniCardIndex > tempIndex || tempIndex > maxCardIndex)
            {
                // Cards outside the range are dropped from the shared list, set back to
                // defaultColor and deselected.
                while (YbhsCardConstant.CardListBySelected.Contains(vo.cardVO.name))
                {
                    YbhsCardConstant.CardListBySelected.Remove(vo.cardVO.name);
                }
                vo.cardVO.renderer.material.color = defaultColor;
                vo.IsSelected = false;
            }
        }
    }
    // 得到选中的牌的ID
    public string GetCardIds()
    {
        // Builds a comma-terminated id string from the shared selection, in selection order;
        // selected cards with ids 12 and 34 give "12,34,". Names whose index is past the end of
        // the hand are skipped, and an empty selection returns an empty string. The trailing comma
        // matches the cardIdContain format that the hint finders strip of its last comma.
        string result = string.Empty;
        if (YbhsCardConstant.CardListBySelected.Count < 1)
        {
            return result;
        }
        int index = -1;
        foreach (string name in YbhsCardConstant.CardListBySelected)
        {
            index = int.Parse(name.Substring(7).Trim());
            if (index >= cardList.Count)
            {
                continue;
            }
            result += cardList[index].cardData.Id + ",";
        }
        return result;
    }
    public void MoveUpCards()
    {
        // Raises each selected card. When a raised card has IsBindAsJiuPaid set, every such card
        // is raised along with it.
        if (YbhsCardConstant.CardListBySelected.Count < 1)
        {
            return;
        }
        int index = -1;
        foreach (string name in YbhsCardConstant.CardListBySelected)
        {
            index = int.Parse(name.Substring(7).Trim());
            if (index >= cardList.Count)
            {
                continue;
            }
            cardList[index].MoveUpCardVO();
            if (cardList[index].IsBindAsJiuPaid)
            {
                MoveUpTheJiuCards();
            }
        }
        // The shared selection is cleared afterwards, so a second call does nothing until a new
        // selection is made.
        YbhsCardConstant.CardListBySelected.Clear();
    }
    /// <summary>
    /// Raises every card with IsBindAsJiuPaid set, whether selected or not; MoveUpCards may call
    /// this once for each selected card that has the flag.
    /// </summary>
    public void MoveUpTheJiuCards()
    {
        foreach (YbhsCardVO vo in cardList)
        {
            if (vo.IsBindAsJiuPaid)
            {
                vo.MoveUpCardVO();
            }
        }
    }
    /// <summary>
    /// Works like MoveUpCards in reverse: it lowers the selected cards, lowers all IsBindAsJiuPaid
    /// cards along with any selected one, and then clears the shared selection.
    /// </summary>
    public void MoveDownCards()
    {
        if (YbhsCardConstant.CardListBySelected.Count < 1)
        {
            return;
        }
        int index = -1;
        foreach (string name in YbhsCardConstant.CardListBySelected)
        {
            index = int.Parse(name.Substring(7).Trim());
            if (index >= cardList.Count)
            {
                continue;
            }
            cardList[index].MoveDownCardVO();
            if (cardList[index].IsBindAsJiuPaid)
            {
                MoveDownTheJiuCards();
            }
        }
        YbhsCardConstant.CardListBySelected.Clear();
    }
    public void MoveDownAllCards()
    {
        // Lowers only cards whose HaveMoveUp is set, walking from the end of the hand.
        for (int i = cardList.Count - 1; i > -1; i--)
        {
            if (cardList[i].HaveMoveUp)
            {
                cardList[i].MoveDownCardVO();
            }
        }
        // The shared selection is cleared even when no card was raised.
        YbhsCardConstant.CardListBySelected.Clear();
    }
    /// <summary>
    /// Lowers every card with IsBindAsJiuPaid set.
    /// </summary>
    public void MoveDownTheJiuCards()
    {
        foreach (YbhsCardVO vo in cardList)
        {
            if (vo.IsBindAsJiuPaid)
            {
                vo.MoveDownCardVO();
            }
        }
    }

    /// <summary>
    /// 将牌排序并重新命名 
    /// </summary> 
    public void SortWithPoint()
    {
        // Sorts with YbhsCardVO's own comparison, then names each card "MyCard_" plus its new
        // index and reactivates any inactive scene object. Afterwards names and positions agree
        // and every card is active; the card now at index 0 is named "MyCard_0" even if it was
        // "MyCard_5" before.
        cardList.Sort();
        int index = 0;
        for (int i = cardList.Count - 1; i > -1; i--)
        {
            if (cardList[i].cardVO.active)
            {
                cardList[i].cardVO.name = "MyCard_" + i;
                ++index;
            }
            else
            {
                cardList[i].cardVO.active = true;
                cardList[i].cardVO.name = "MyCard_" + i;
                ++index;
            }

        }
    }

    public void SortWithSpecialCardType()
    {
        // Pulls certain combinations out of the sorted hand and appends them at the end, each
        // named after its new index. Each card goes into the first of five groups it matches: ids
        // 310 and 110, unbound A, unbound Four, A with IsBindAsJiuPaid, and Four with
        // IsBindAsJiuPaid.
        List<YbhsCardVO> ypCardVOList1 = new List<YbhsCardVO>();
        List<YbhsCardVO> ypCardVOList2 = new List<YbhsCardVO>();
        List<YbhsCardVO> ypCardVOList3 = new List<YbhsCardVO>();
        List<YbhsCardVO> ypCardVOList4 = new List<YbhsCardVO>();
        List<YbhsCardVO> ypCardVOList5 = new List<YbhsCardVO>();
        bool hasA44 = false;
        int moveType = 0;
        int moveType1 = 0;
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].cardData.Id == 310 || cardList[i].cardData.Id == 110)
            {
                ypCardVOList1.Add(cardList[i]);
            }
            else if (cardList[i].cardData.Point == EnumYbhsCardPoint.A && !cardList[i].IsBindAsJiuPaid)
            {
                ypCardVOList2.Add(cardList[i]);
            }
            else if (cardList[i].cardData.Point == EnumYbhsCardPoint.Four && !cardList[i].IsBindAsJiuPaid)
            {
                ypCardVOList3.Add(cardList[i]);
            }
            else if (cardList[i].cardData.Point == EnumYbhsCardPoint.A && cardList[i].IsBindAsJiuPaid)
            {
                ypCardVOList4.Add(cardList[i]);
            }
            else if (cardList[i].cardData.Point == EnumYbhsCardPoint.Four && cardList[i].IsBindAsJiuPaid)
            {
                ypCardVOList5.Add(cardList[i]);
            }
        }
        // The 310/110 cards are moved only when two of them are held; a single one stays among the
        // sorted cards.
        if (ypCardVOList1.Count == 2)
        {
            hasA44 = true;
            cardList.Remove(ypCardVOList1[0]);
            cardList.Remove(ypCardVOList1[1]);
        }
        // Moves one A and two Fours in two cases: at least one A with two or three Fours, or
        // exactly one A with more than one Four. Example: one A with four Fours passes only the
        // second clause and moves an A and two Fours. Two As with four Fours fail both clauses and
        // are handled by the next block. The two blocks never both fire, because the next one
        // needs four Fours together with at least two As.
        if (ypCardVOList2.Count > 0 && ypCardVOList3.Count > 1 && ypCardVOList3.Count < 4 || ypCardVOList2.Count == 1 && ypCardVOList3.Count > 1)
        {
            moveType = 1;
            cardList.Remove(ypCardVOList2[0]);
            cardList.Remove(ypCardVOList3[0]);
            cardList.Remove(ypCardVOList3[1]);
        }
        // With two or more As and exactly four Fours, two A-4-4 sets are moved.
        if (ypCardVOList2.Count > 1 && ypCardVOList3.Count == 4)
        {
            moveType = 2;
            cardList.Remove(ypCardVOList2[0]);
            cardList.Remove(ypCardVOList3[0]);
            cardList.Remove(ypCardVOList3[1]);

            cardList.Remove(ypCardVOList2[1]);
            cardList.Remove(ypCardVOList3[2]);
            cardList.Remove(ypCardVOList3[3]);
        }
        // A flagged set is moved only for exactly one flagged A and exactly two flagged Fours.
        if (ypCardVOList4.Count == 1 && ypCardVOList5.Count == 2)
        {
            moveType1 = 1;

            cardList.Remove(ypCardVOList4[0]);
            cardList.Remove(ypCardVOList5[0]);
            cardList.Remove(ypCardVOList5[1]);
        }

        // Sorting here orders and renames the cards that stay, so cardList.Count is the next free
        // index for the appended groups.
        this.SortWithPoint();

        // 抓炮 —— A44
        if (moveType == 1)
        {
            // Each card is named with the current Count before Add, which is the index it will
            // take. The order 4, 4, A puts the A last.
            ypCardVOList3[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList3[0]);

            ypCardVOList3[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList3[1]);

            ypCardVOList2[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList2[0]);
        }
        // 抓炮 —— 444 43
        if (moveType == 2)
        {
            // Appends the first set and then the second, giving six cards in the order 4, 4, A, 4,
            // 4, A.
            ypCardVOList3[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList3[0]);

            ypCardVOList3[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList3[1]);

            ypCardVOList2[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList2[0]);

            ypCardVOList3[2].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList3[2]);

            ypCardVOList3[3].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList3[3]);

            ypCardVOList2[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList2[1]);
        }

        // 绑司令
        if (moveType1 == 1)
        {
            // The flagged set goes after the unbound sets, again in the order 4, 4, A.
            ypCardVOList5[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList5[0]);

            ypCardVOList5[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList5[1]);

            ypCardVOList4[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList4[0]);
        }

        if (hasA44)
        {
            // The two cards are appended last of all, in the reverse of the order they were found,
            // so they end the hand.
            ypCardVOList1[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList1[1]);

            ypCardVOList1[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(ypCardVOList1[0]);
        }

        ypCardVOList1.Clear();
        ypCardVOList1 = null;
        ypCardVOList3.Clear();
        ypCardVOList2.Clear();
    }

    public void AddCardEvent()
    {
        // Only cards in the list at the time of the call get AddMouseEvent.
        for (int i = 0; i < cardList.Count; i++)
        {
            cardList[i].AddMouseEvent();
        }
    }
    public bool HasRenTenCard()
    {
        // Becomes true as soon as one card with id 310 or 110 is found; one of the two is enough.
        bool result = false;
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].cardData.Id == 310 || cardList[i].cardData.Id == 110)
            {
                result = true;
                break;
            }
        }
        return result;
    }
    public bool HasCannon()
    {
        // For each card i, counts later cards with the same point, whether flagged or not. The
        // last two cards cannot start a triple. The count restarts at 1 for each i, and once
        // result is true it never goes back to false. Example: points 7, 9, 7, 7 reach a count of
        // 3 at i = 0. A hand of fewer than three cards skips the loop and returns false.
        bool result = false;
        int count = 1;
        for (int i = 0; i < cardList.Count - 2; i++)
        {
            for (int j = i + 1; j < cardList.Count; j++)
            {
                if (cardList[j].cardData.Point == cardList[i].cardData.Point)
                {
                    count++;
                    if (count == 3)
                    {
                        result = true;
                        break;
                    }
                }
            }
            count = 1;
        }
        return result;
    }
    public bool HasBoom()
    {
        // Same scan as HasCannon but needs four cards of one point; a hand of fewer than four
        // cards returns false.
        bool result = false;
        int count = 1;
        for (int i = 0; i < cardList.Count - 2; i++)
        {
            for (int j = i + 1; j < cardList.Count; j++)
            {
                if (cardList[j].cardData.Point == cardList[i].cardData.Point)
                {
                    count++;
                    if (count == 4)
                    {
                        result = true;
                        break;
                    }
                }
            }
            count = 1;
        }
        return result;
    }
    public bool HasA44()
    {
        // Counts As and Fours across the whole hand, flagged or not, and needs at least one A and
        // at least two Fours.
        bool result = false;
        int countA = 0;
        int countFour = 0;
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].cardData.Point == EnumYbhsCardPoint.A)
            {
                countA++;
            }
            else if (cardList[i].cardData.Point == EnumYbhsCardPoint.Four)
            {
                countFour++;
            }
        }
        if (countA > 0 && countFour > 1)
        {
            result = true;
        }
        return result;
    }

    public void BindCards(string bindCards)
    {
        // Splits a comma-separated id list and sets IsBindAsJiuPaid on the first hand card with
        // each id; ids not in the hand are ignored. Each piece must parse as an int after trimming
        // or int.Parse throws. Flags are only set here, never cleared.
        string[] cards = bindCards.Split(new char[] { ',' });
        for (int i = 0; i < cards.Length; i++)
        {
            foreach (YbhsCardVO vo in cardList)
            {
                if (vo.cardData.Id == int.Parse(cards[i].Trim()))
                {
                    vo.IsBindAsJiuPaid = true;
                    break;
                }
            }
        }
    }

    // 获得往上顶起牌的玩家出牌的意向
    public List<YbhsCardVO> GetOutCardWill()
    {
        // Returns a new list of the raised cards in hand order, so the caller can change it
        // without touching the hand.
        List<YbhsCardVO> willCardList = new List<YbhsCardVO>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].HaveMoveUp)
            {
                willCardList.Add(cardList[i]);
            }
        }
        return willCardList;
    }

    public int Count
    {
        get
        {
            return cardList.Count;
        }
    }
    public Vector3 InitialPositon
    {
        get
        {
            return this.initialPositon;
        }
        set
        {
            this.initialPositon = value;
        }
    }

    #region 提示出牌
    // 清除牌
    public void ClearAllCards()
    {
        // Removes and disposes cards from the end backwards, calls itself again if any remain, and
        // finally clears the list. It does not hide cards or touch OutCardsTishi or the shared
        // selection.
        YbhsCardVO vo = null;
        for (int i = cardList.Count - 1; i > -1; i--)
        {
            vo = cardList[i];
            cardList.Remove(vo);
            cardList.TrimExcess();
            vo.Dispose();
        }
        if (cardList.Count > 0)
        {
            this.ClearAllCards();
        }
        cardList.Clear();
    }
    // 牌全部隐藏
    public void HideAllCards()
    {
        // Hides each card without removing it, so Count stays the same.
        for (int i = 0; i < cardList.Count; i++)
        {
            cardList[i].HideCard();
        }
    }
    // 获得插牌
    public List<YbhsCardVO> GetChaCardVO(EnumYbhsCardPoint ChaCardPoint)
    {
        // Returns at most two cards of ChaCardPoint, starting from an unbound match. If the card
        // right after the first match has the same point, the two are returned at once, and that
        // neighbour is not checked for the flag. Otherwise the match is kept and the search goes
        // on until a second match or the last card. Example: points 5, 7, 5 with ChaCardPoint 5
        // return the cards at 0 and 2; points 3, 5, 5 return the cards at 1 and 2. No match gives
        // an empty list.
        List<YbhsCardVO> chaCardVOList = new List<YbhsCardVO>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].cardData.Point == ChaCardPoint && !cardList[i].IsBindAsJiuPaid)
            {
                if (i < cardList.Count - 1)
                {
                    if (cardList[i + 1].cardData.Point == ChaCardPoint)
                    {
                        chaCardVOList.Add(cardList[i]);
                        chaCardVOList.Add(cardList[i + 1]);
                        return chaCardVOList;
                    }
                    chaCardVOList.Add(cardList[i]);
                    if (chaCardVOList.Count >= 2)
                    {
                        return chaCardVOList;
                    }
                }
                else
                {
                    chaCardVOList.Add(cardList[i]);
                    return chaCardVOList;
                }
            }
        }
        return chaCardVOList;
    }
    // 获得勾牌
    public List<YbhsCardVO> GetGouCardVO(EnumYbhsCardPoint GouCardPoint)
    {
        // Collects every unbound card of GouCardPoint in hand order; the list is empty when there
        // are none.
        List<YbhsCardVO> gouCardVOList = new List<YbhsCardVO>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].cardData.Point == GouCardPoint && !cardList[i].IsBindAsJiuPaid)
            {
                gouCardVOList.Add(cardList[i]);
            }
        }
        return gouCardVOList;
    }
    // 提示牌的集合的count
    public int GetCountOfOutCardsTishi()
    {
        // Recreates the hint list if it was set to null, so this count does not throw on null.
        if (OutCardsTishi == null)
        {
            OutCardsTishi = new List<YbhsCardVO>();
        }
        return OutCardsTishi.Count;
    }
    // 清除提示牌的集合
    public void ClearOutCardsTishi()
    {
        // Does nothing when the hint list is null or already empty.
        if (OutCardsTishi == null)
        {
            return;
        }
        if (OutCardsTishi.Count == 0)
        {
            return;
        }
        OutCardsTishi.Clear();
    }
    #endregion

    public int GetMaxPointAtOutCardsTishi()
    {
        // Sorts the hint list in place and returns, as an int, the Point of the card the sort puts
        // last; an empty list gives 0. The sort also reorders OutCardsTishi for every later
        // reader.
        int maxPoint = 0;
        if (OutCardsTishi.Count > 0)
        {
            OutCardsTishi.Sort();
            maxPoint = (int)OutCardsTishi[OutCardsTishi.Count - 1].cardData.Point;
        }
        return maxPoint;
    }

    public int GetCounterMoveUpCards(ref string cardIds)
    {
        // Appends each raised card's id plus a comma to cardIds without clearing it first, and
        // returns how many were added. Starting from an empty string with raised ids 12 and 34, it
        // gives "12,34," and returns 2.
        int counter = 0;
        foreach (YbhsCardVO vo in cardList)
        {
            if (vo.HaveMoveUp)
            {
                cardIds += vo.cardData.Id + ",";
                counter += 1;
            }
        }
        return counter;
    }
    public void RecordGameJudgeData(YbhsGameJudge gameJudge)
    {
        // Passes gameJudge to every card in hand, in list order.
        foreach (YbhsCardVO ypCardVO in cardList)
        {
            ypCardVO.RecordGameJudgeData(gameJudge);
        }
    }

    // 找出可以顶住上家的牌(isMoveUp 为true时将这些牌顶起)
    public bool TiShiMiniCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // Stores the previous play's type in currectCardType for the whole search, because
        // MoveUpMiniCardVO picks its fallback order from that field rather than from the type it
        // is trying. A DoubleBlackTen is answered first with a Pair search. A DoubleRedTen is
        // answered with a DoubleBlackTen search only while hints already exist; otherwise the same
        // type is searched.
        bool result = false;
        currectCardType = lastCardType;
        if (lastCardType == EnumYbhsCardType.DoubleBlackTen)
        {
            result = MoveUpMiniCardVO(EnumYbhsCardType.Pair, lastMaxPoint, lastOutCardCount, isMoveUp, isContain, cardIdContain);
        }
        else if (lastCardType == EnumYbhsCardType.DoubleRedTen && OutCardsTishi.Count > 0)
        {
            result = MoveUpMiniCardVO(EnumYbhsCardType.DoubleBlackTen, lastMaxPoint, lastOutCardCount, isMoveUp, isContain, cardIdContain);
        }
        else
        {
            result = MoveUpMiniCardVO(currectCardType, lastMaxPoint, lastOutCardCount, isMoveUp, isContain, cardIdContain);
        }
        // Resetting to NoCardType means a later direct call to MoveUpMiniCardVO falls back by
        // simply stepping through type numbers.
        currectCardType = EnumYbhsCardType.NoCardType;
        return result;
    }

    /// <summary>
    /// 找出可以顶住上家的牌(isMoveUp 为true时将这些牌顶起)
    /// </summary>
    /// <param name="lastCardType">上家牌的类型</param>
    /// <param name="lastMaxPoint">上家牌的最大值</param>
    public bool MoveUpMiniCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // First tries the finder for lastCardType with the given point and count. On a miss, the
        // next type comes from the GetNextHostileCardType of the class for currectCardType,
        // applied to the type just tried, with point and count reset to 0. The method then calls
        // itself. The chain ends on success, when the next type is outside 0 to 11, or at -1.
        // Example: after TiShiMiniCardVO with Pair, a failed Pair search moves to
        // YbhsPair.GetNextHostileCardType(Pair), and every later step still uses YbhsPair's order.
        bool result = false;
        int cardType = (int)lastCardType;
        int cardMaxPoint = lastMaxPoint;
        int cardOutCard = lastOutCardCount;
        switch (lastCardType)
        {
            case EnumYbhsCardType.NoCardType:
                // With no previous play, point and count are zeroed, so the single-card search
                // takes the first unbound card whose point is above 0.
                cardMaxPoint = 0; cardOutCard = 0;
                result = MoveUpMiniSingleCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.SingleCard:
                result = MoveUpMiniSingleCardVO(lastCardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                // lastSinglePoint is updated only when the hint list is empty after the
                // single-card search.
                if (this.OutCardsTishi.Count <= 0)
                {
                    lastSinglePoint = lastMaxPoint;
                }
                break;
            case EnumYbhsCardType.Pair:
                result = MoveUpMiniPairCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.Cannon:
                result = MoveUpMiniCannonCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.Boom:
                result = MoveUpMiniBoomCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.Sisibi:
                result = MoveUpMiniSisibiCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.Dragon:
                result = MoveUpMiniDragonCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.DoubleDragon:
                result = MoveUpMiniDoubleDragonCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.DoubleRedTen:
                result = MoveUpMiniDoubleRedTenCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.DoubleBlackTen:
                result = MoveUpMiniDoubleBlackTenCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
            case EnumYbhsCardType.ChaCard:
                // Passes the stored lastSinglePoint as the point to match instead of lastMaxPoint.
                result = MoveUpChaCardVO((EnumYbhsCardType)cardType, lastSinglePoint, cardOutCard, isMoveUp, isContain, cardIdContain);
                break;
        }
        if (!result)
        {
            switch (this.currectCardType)
            {
                case EnumYbhsCardType.NoCardType:
                    // Under NoCardType the fallback just tries the next type number, for example 3
                    // after 2, until one succeeds or 11 is passed.
                    ++cardType; cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.SingleCard:
                    cardType = YbhsSingleCard.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.Pair:
                    cardType = YbhsPair.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.Cannon:
                    cardType = YbhsCannon.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.Boom:
                    cardType = YbhsBoom.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.Sisibi:
                    cardType = YbhsSisibi.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.Dragon:
                    cardType = YbhsDragon.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.DoubleDragon:
                    cardType = YbhsDoubleDragon.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.DoubleRedTen:
                    cardType = YbhsDoubleRedTen.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.DoubleBlackTen:
                    cardType = YbhsDoubleBlackTen.GetNextHostileCardType(cardType); cardMaxPoint = 0; cardOutCard = 0; 
                    break;
                case EnumYbhsCardType.ChaCard:
                    // A failed ChaCard search ends the chain without trying another type, and the
                    // hints are cleared below.
                    cardType = -1;
                    break;
            }
        }
        // Recursion happens only after a miss and only for types 0 to 11.
        if (cardType > -1 && cardType <= 11 && !result)
        {
            result = MoveUpMiniCardVO((EnumYbhsCardType)cardType, cardMaxPoint, cardOutCard, isMoveUp, isContain, cardIdContain); 
        }
        // Also runs when a GetNextHostileCardType call returns -1, so a chain that ends that way
        // leaves no old hints behind.
        if (cardType == -1)
        {
            ClearOutCardsTishi();
        }
        return result;
    }

    // 找出本家出的某张牌的插牌
    private bool MoveUpChaCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // Looks, in hand order, for two unbound cards whose point equals lastMaxPoint, which is
        // the stored single-card point. With isMoveUp both are raised, but only the first goes
        // into the hint list. The result is true whenever two are found, raised or not.
        bool result = false;

        List<YbhsCardVO> chaCardList = new List<YbhsCardVO>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if ((int)cardList[i].cardData.Point == lastMaxPoint && !cardList[i].IsBindAsJiuPaid)
            {
                chaCardList.Add(cardList[i]);
                if (chaCardList.Count >= 2)
                {
                    if (isMoveUp)
                    {
                        chaCardList[0].MoveUpCardVO();
                        chaCardList[1].MoveUpCardVO();
                        if (OutCardsTishi.Count > 0)
                        {
                            OutCardsTishi.Clear();
                        }
                        OutCardsTishi.Add(chaCardList[0]);
                    }
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    // 找出手里的顶住 上家单张牌 的牌
    private bool MoveUpMiniSingleCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // A previous point of 15 returns false at once. Otherwise the first unbound card in hand
        // order whose point exceeds lastMaxPoint is chosen; with isMoveUp it is raised and becomes
        // the only hint. Example: lastMaxPoint 8 with points 6, 9, 12 in that order picks the 9.
        bool result = false;
        if (lastMaxPoint == 15)
        {
            return result;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            if ((int)cardList[i].cardData.Point > lastMaxPoint && !cardList[i].IsBindAsJiuPaid)
            {
                if (isMoveUp)
                {
                    cardList[i].MoveUpCardVO();
                    if (OutCardsTishi.Count > 0)
                    {
                        OutCardsTishi.Clear();
                    }
                    OutCardsTishi.Add(cardList[i]);
                }
                result = true;
                break;
            }
        }
        return result;
    }
    // 找出手里的顶住 上家对子牌 的牌(isContain:被压住的牌是否包含司令牌  cardIdContain：包含某些角牌  顶牌的，必须包含这些牌)
    private bool MoveUpMiniPairCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // A previous point of 15, or isContain with an empty cardIdContain, returns false. Only
        // unbound cards whose point exceeds lastMaxPoint are considered. isLog is fixed false, so
        // the guarded logs are skipped, while the log before the return runs on every call.
        int l = 0;
        string temp = string.Empty;
        bool isLog = false;
        bool result = false;
        bool result2 = false;
        if (lastMaxPoint == 15)
        {
            return result;
        }
        if (isContain)
        {
            if (cardIdContain == string.Empty)
            {
                return result;
            }
        }
        for(int i = 0; i < cardList.Count; i++)
        {
            if ((int)cardList[i].cardData.Point > lastMaxPoint && !cardList[i].IsBindAsJiuPaid)
            {
                temp += cardList[i].cardData.Id; temp += ";";
                if (isContain)
                {
                    // The last comma is removed before splitting, so cardIdContain must contain a
                    // comma; without one, Remove gets -1 and throws. For example, "305," becomes
                    // the single id "305".
                    string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                    if (isLog)
                    {
                        Debug.Log("000@@@ cardId:" + ids[0] + " // " + Time.time + " // " + (l++));
                        Debug.Log("111@@@ item:" + cardList[i].cardData.Id + " // " + Time.time + "  // " + (l++));
                    }
                    // Accepts a single card whose point equals the first id modulo 100 and whose
                    // id differs from that id. With a first id of 305, 305 % 100 is 5, so another
                    // card of point 5 qualifies and, when raised, becomes the only hint.
                    if ((int)cardList[i].cardData.Point == int.Parse(ids[0]) % 100 && cardList[i].cardData.Id != int.Parse(ids[0]))
                    {
                        result2 = true;
                        if (isMoveUp)
                        {
                            cardList[i].MoveUpCardVO();
                            if (OutCardsTishi.Count > 0)
                            {
                                OutCardsTishi.Clear();
                            }
                            OutCardsTishi.Add(cardList[i]);
                            if (isLog)
                            {
                                Debug.Log("333@@@ pair cardID" + cardList[i].cardData.Id);
                            }
                        }
                    }
                }
                else
                {
                    // A card at the last index cannot begin a pair with its right neighbour, so
                    // the scan stops there.
                    if (i + 1 >= cardList.Count)
                    {
                        break;
                    }
                    List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>();
                    ypCardVOList.Add(cardList[i]);
                    ypCardVOList.Add(cardList[i + 1]);
                    if (isLog)
                    {
                        Debug.Log("A44 cardList[i]: " + cardList[i].cardData.Id + " // " + Time.time);
                    }
                    // YbhsPair tests the card and its right neighbour. On success the hint list is
                    // replaced by both even when isMoveUp is false; in the contain branch above,
                    // hints change only when raising.
                    if (YbhsPair.IsEffectiveCardType(ypCardVOList))
                    {
                        if (isMoveUp)
                        {
                            ypCardVOList[0].MoveUpCardVO();
                            ypCardVOList[1].MoveUpCardVO();
                        }
                        if (OutCardsTishi.Count > 0)
                        {
                            OutCardsTishi.Clear();
                        }
                        foreach (YbhsCardVO vo in ypCardVOList)
                        {
                            OutCardsTishi.Add(vo);
                        }
                        result2 = true;
                    }
                    else if (cardList[i].cardData.Point == EnumYbhsCardPoint.Four)// 有可能是A44 查找后两张44 或者司令
                    {
                        // When a Four fails the neighbour test, every later Four is paired with it
                        // in turn. Each later Four is raised together with the first Four when
                        // isMoveUp is set, and the hint list is rebuilt each time, so it ends up
                        // holding the first Four and the last later Four.
                        for (int j = i + 1; j < cardList.Count; j++)
                        {
                            if (cardList[j].cardData.Point == EnumYbhsCardPoint.Four)
                            {
                                if (isMoveUp)
                                {
                                    cardList[i].MoveUpCardVO();
                                    cardList[j].MoveUpCardVO();
                                }
                                if (OutCardsTishi.Count > 0)
                                {
                                    OutCardsTishi.Clear();
                                }
                                OutCardsTishi.Add(cardList[i]);
                                OutCardsTishi.Add(cardList[j]);
                                result2 = true;
                            }
                        }
                    }
                    else
                    {
                        // Any other card that fails the pair test is skipped and the scan goes on.
                        continue;
                    }
                }
            }
            // Stops at the first success of either mode.
            if (result2)
            {
                break;
            }
        }
        if(isLog)
        {
            Debug.Log(temp + " // " + Time.time);
        }
        Debug.Log("提示：手里是否有打过上家打的对子"+result2);
        return result2;
    }
    // 找出手里的顶住 上家炮 的牌
    private bool MoveUpMiniCannonCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // A previous point of 15 returns false. Groups of three are tried from each card above
        // lastMaxPoint, and cards in the last two positions cannot start one.
        bool result = false;
        if (lastMaxPoint == 15)
        {
            return result;
        }

        List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>();
        int bindCount = 0;
        // Counts flagged cards first. With fewer than four flagged cards, a flagged card may start
        // a group; with four or more, only unbound cards may.
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].IsBindAsJiuPaid)
            {
                bindCount++;
            }
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            if ((int)cardList[i].cardData.Point > lastMaxPoint)
            {
                if (i + 1 >= cardList.Count || i + 2 >= cardList.Count)
                {
                    break;
                }
                if (bindCount < 4 || bindCount >= 4 && !cardList[i].IsBindAsJiuPaid)
                {
                    // For A, Four and Ten starts, the group is the first three unbound cards of
                    // that point anywhere in the hand. A flagged Ten may still start, but only
                    // unbound Tens join. Any other start takes the card and its next two
                    // neighbours, flagged or not.
                    if (cardList[i].cardData.Point == EnumYbhsCardPoint.A && !cardList[i].IsBindAsJiuPaid
                        || cardList[i].cardData.Point == EnumYbhsCardPoint.Four && !cardList[i].IsBindAsJiuPaid
                        || cardList[i].cardData.Point == EnumYbhsCardPoint.Ten)
                    {
                        ypCardVOList.Clear();
                        for (int j = 0; j < cardList.Count; j++)
                        {
                            if (cardList[j].cardData.Point == cardList[i].cardData.Point && !cardList[j].IsBindAsJiuPaid)
                            {
                                ypCardVOList.Add(cardList[j]);
                            }
                            if (ypCardVOList.Count >= 3)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        ypCardVOList.Clear();
                        ypCardVOList.Add(cardList[i]);
                        ypCardVOList.Add(cardList[i + 1]);
                        ypCardVOList.Add(cardList[i + 2]);
                    }
                    // YbhsCannon decides whether the three make a cannon; an invalid group moves
                    // the scan on to the next start card.
                    if (YbhsCannon.IsEffectiveCardType(ypCardVOList))
                    {
                        // With isContain, k counts how many listed ids occur in the group, and the
                        // count carries across all ids. The group is accepted once k reaches the
                        // number of ids. Example: "12,34," gives ids 12 and 34, and a group
                        // holding both reaches k = 2. A group missing one leaves result false, and
                        // the scan continues. result is set even when isMoveUp is false, but hints
                        // change only when raising.
                        if (isContain)
                        {
                            string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                            int k = 0;
                            foreach (string id in ids)
                            {
                                foreach (YbhsCardVO vo in ypCardVOList)
                                {
                                    if (vo.cardData.Id.ToString() == id)
                                    {
                                        k++;
                                    }
                                    if (k == ids.Length)
                                    {
                                        result = true;
                                        if (isMoveUp)
                                        {
                                            ypCardVOList[0].MoveUpCardVO();
                                            ypCardVOList[1].MoveUpCardVO();
                                            ypCardVOList[2].MoveUpCardVO();
                                            if (OutCardsTishi.Count > 0)
                                            {
                                                OutCardsTishi.Clear();
                                            }
                                            foreach (YbhsCardVO vo1 in ypCardVOList)
                                            {
                                                OutCardsTishi.Add(vo1);
                                            }
                                        }
                                        break;
                                    }
                                }
                                if (result)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without isContain, the first valid group wins.
                            result = true;
                            if (isMoveUp)
                            {
                                ypCardVOList[0].MoveUpCardVO();
                                ypCardVOList[1].MoveUpCardVO();
                                ypCardVOList[2].MoveUpCardVO();
                                if (OutCardsTishi.Count > 0)
                                {
                                    OutCardsTishi.Clear();
                                }
                                foreach (YbhsCardVO vo in ypCardVOList)
                                {
                                    OutCardsTishi.Add(vo);
                                }
                            }
                            break;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }

            }
            if (result)
            {
                break;
            }
        }
        ypCardVOList.Clear();
        ypCardVOList = null;
        return result;
    }
    // 找出手里的顶住 上家钉牌/抓（44） 的牌
    private bool MoveUpMiniBoomCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // Same search as MoveUpMiniCannonCardVO but with four cards, checked by YbhsBoom. There is
        // no flagged-card count: any card above lastMaxPoint may start, and cards in the last
        // three positions cannot.
        bool result = false;
        if (lastMaxPoint == 15)
        {
            return result;
        }

        List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if ((int)cardList[i].cardData.Point > lastMaxPoint)
            {
                if (i + 1 >= cardList.Count || i + 2 >= cardList.Count || i + 3 >= cardList.Count)
                {
                    break;
                }
                // A, Four and Ten starts gather the first four unbound cards of their point from
                // the whole hand; other starts take four neighbours in a row, flagged or not.
                if (cardList[i].cardData.Point == EnumYbhsCardPoint.A && !cardList[i].IsBindAsJiuPaid
                        || cardList[i].cardData.Point == EnumYbhsCardPoint.Four && !cardList[i].IsBindAsJiuPaid
                        || cardList[i].cardData.Point == EnumYbhsCardPoint.Ten)
                {
                    ypCardVOList.Clear();
                    for (int j = 0; j < cardList.Count; j++)
                    {
                        if (cardList[j].cardData.Point == cardList[i].cardData.Point && !cardList[j].IsBindAsJiuPaid)
                        {
                            ypCardVOList.Add(cardList[j]);
                        }
                        if (ypCardVOList.Count >= 4)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    ypCardVOList.Clear();
                    ypCardVOList.Add(cardList[i]);
                    ypCardVOList.Add(cardList[i + 1]);
                    ypCardVOList.Add(cardList[i + 2]);
                    ypCardVOList.Add(cardList[i + 3]);
                }
                if (YbhsBoom.IsEffectiveCardType(ypCardVOList))
                {
                    // Uses the same id-containment rule as MoveUpMiniCannonCardVO: every listed id
                    // must be in the four cards.
                    if (isContain)
                    {
                        string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                        int k = 0;
                        foreach (string id in ids)
                        {
                            foreach (YbhsCardVO vo in ypCardVOList)
                            {
                                if (vo.cardData.Id.ToString() == id)
                                {
                                    k++;
                                }
                                if (k == ids.Length)
                                {
                                    result = true;
                                    if (isMoveUp)
                                    {
                                        ypCardVOList[0].MoveUpCardVO();
                                        ypCardVOList[1].MoveUpCardVO();
                                        ypCardVOList[2].MoveUpCardVO();
                                        ypCardVOList[3].MoveUpCardVO();
                                        if (OutCardsTishi.Count > 0)
                                        {
                                            OutCardsTishi.Clear();
                                        }
                                        foreach (YbhsCardVO vo1 in ypCardVOList)
                                        {
                                            OutCardsTishi.Add(vo1);
                                        }
                                    }
                                    break;
                                }
                            }
                            if (result)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        result = true;
                        if (isMoveUp)
                        {
                            ypCardVOList[0].MoveUpCardVO();
                            ypCardVOList[1].MoveUpCardVO();
                            ypCardVOList[2].MoveUpCardVO();
                            ypCardVOList[3].MoveUpCardVO();
                            if (OutCardsTishi.Count > 0)
                            {
                                OutCardsTishi.Clear();
                            }
                            foreach (YbhsCardVO vo in ypCardVOList)
                            {
                                OutCardsTishi.Add(vo);
                            }
                        }
                        break;
                    }
                }
                else
                {
                    continue;
                }

            }
            if (result)
            {
                break;
            }
        }
        ypCardVOList.Clear();
        ypCardVOList = null;
        return result;
    }

    // 找出手里的顶住 上家司令牌 的牌
    private bool MoveUpMiniSisibiCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // A previous point of 14 returns false; apart from that, lastMaxPoint plays no part.
        // Scanning from the end of the hand, two unbound Fours and one unbound A are collected.
        bool result = false;
        if (lastMaxPoint == 14)
        {
            return result;
        }
        List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>();
        int countFour = 0;
        int countA = 0;
        for (int i = cardList.Count - 1; i >= 0; i--)
        {
            if (cardList[i].cardData.Point == EnumYbhsCardPoint.Four && !cardList[i].IsBindAsJiuPaid && countFour < 2)
            {
                ypCardVOList.Add(cardList[i]);
                countFour++;
            }
            if (cardList[i].cardData.Point == EnumYbhsCardPoint.A && !cardList[i].IsBindAsJiuPaid && countA < 1)
            {
                ypCardVOList.Add(cardList[i]);
                countA++;
            }
            if (countA == 1 && countFour == 2)
            {
                break;
            }
        }
        // 找绑定牌
        if (countA < 1 || countFour < 2)
        {
            // If the unbound cards do not give the full set, the list is rebuilt from flagged
            // cards only, so the two kinds are never mixed in one set.
            countA = 0; countFour = 0;
            ypCardVOList.Clear();
            for (int i = cardList.Count - 1; i >= 0; i--)
            {
                if (cardList[i].cardData.Point == EnumYbhsCardPoint.Four && cardList[i].IsBindAsJiuPaid && countFour < 2)
                {
                    ypCardVOList.Add(cardList[i]);
                    countFour++;
                }
                if (cardList[i].cardData.Point == EnumYbhsCardPoint.A && cardList[i].IsBindAsJiuPaid && countA < 1)
                {
                    ypCardVOList.Add(cardList[i]);
                    countA++;
                }
                if (countA == 1 && countFour == 2)
                {
                    break;
                }
            }
        }
        // The three cards are sorted before YbhsSisibi checks them, so the raised cards and the
        // hints come in sorted order.
        ypCardVOList.Sort();
        if (YbhsSisibi.IsEffectiveCardType(ypCardVOList))
        {
            // Accepted only if every listed id is among the three, counted as in
            // MoveUpMiniCannonCardVO.
            if (isContain)
            {
                string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                int k = 0;
                foreach (string id in ids)
                {
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        if (vo.cardData.Id.ToString() == id)
                        {
                            k++;
                        }
                        if (k == ids.Length)
                        {
                            result = true;
                            if (isMoveUp)
                            {
                                ypCardVOList[0].MoveUpCardVO();
                                ypCardVOList[1].MoveUpCardVO();
                                ypCardVOList[2].MoveUpCardVO();
                                if (OutCardsTishi.Count > 0)
                                {
                                    OutCardsTishi.Clear();
                                }
                                foreach (YbhsCardVO vo1 in ypCardVOList)
                                {
                                    OutCardsTishi.Add(vo1);
                                }
                            }
                            break;
                        }
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = true;
                if (isMoveUp)
                {
                    ypCardVOList[0].MoveUpCardVO();
                    ypCardVOList[1].MoveUpCardVO();
                    ypCardVOList[2].MoveUpCardVO();
                    if (OutCardsTishi.Count > 0)
                    {
                        OutCardsTishi.Clear();
                    }
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        OutCardsTishi.Add(vo);
                    }
                }
            }
        }
        ypCardVOList.Clear(); ypCardVOList = null;
        return result;
    }
    // 找出手里的顶住 上家A234567 的牌
    private bool MoveUpMiniDragonCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // A previous point of 14 returns false. From each start card, a run of exactly
        // lastOutCardCount unbound cards with consecutive points is built; only the start card has
        // to exceed lastMaxPoint.
        bool result = false;
        if (lastMaxPoint == 14)
        {
            return result;
        }
        bool uaCheck = false;
        List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>();
        for (int i = 0; i < cardList.Count; i++)
        {
            // The point check applies only while the list is empty, that is, to the start card;
            // flagged cards are skipped as starts.
            if (ypCardVOList.Count == 0)
            {
                if ((int)cardList[i].cardData.Point <= lastMaxPoint)
                {
                    continue;
                }
            }
            if (!cardList[i].IsBindAsJiuPaid)
            {
                ypCardVOList.Add(cardList[i]);
            }
            else
            {
                continue;
            }
            // First extends downward: among earlier cards, each one whose point is one below the
            // last card added joins the run. Example: with points 6, 7, 8 at indices 2 to 4,
            // lastMaxPoint 5 and a count of 3, starting at index 2 finds no 5 below and keeps just
            // the 6.
            int k = i;
            for (int j = i - 1; j >= 0; j--)
            {
                if ((int)cardList[j].cardData.Point == (int)cardList[k].cardData.Point - 1 && !cardList[j].IsBindAsJiuPaid)
                {
                    ypCardVOList.Add(cardList[j]);
                    k = j;
                }
                if (ypCardVOList.Count == lastOutCardCount)
                {
                    break;
                }
            }
            // uaCheck marks a run of the right length that also holds every listed id when
            // isContain is set.
            if (ypCardVOList.Count == lastOutCardCount)
            {
                if (isContain)
                {
                    string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                    int k3 = 0;
                    foreach (string id in ids)
                    {
                        foreach (YbhsCardVO vo in ypCardVOList)
                        {
                            if (vo.cardData.Id.ToString() == id)
                            {
                                k3++;
                            }
                            if (k3 == ids.Length)
                            {
                                uaCheck = true;
                            }
                        }
                    }
                }
                else
                {
                    uaCheck = true;
                }
            }
            if (uaCheck)
            {
                break;
            }
            // If the run is still short, the same list is extended upward from the start card.
            // Continuing the example, the 7 at index 3 and the 8 at index 4 are added, completing
            // the run 6, 7, 8.
            k = i;
            for (int j = i + 1; j < cardList.Count; j++)
            {
                if (j >= cardList.Count)
                {
                    break;
                }
                if ((int)cardList[j].cardData.Point == (int)cardList[k].cardData.Point + 1 && !cardList[j].IsBindAsJiuPaid)
                {
                    ypCardVOList.Add(cardList[j]);
                    k = j;
                }
                if (ypCardVOList.Count == lastOutCardCount)
                {
                    break;
                }
            }
            if (ypCardVOList.Count == lastOutCardCount)
            {
                if (isContain)
                {
                    string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                    int k2 = 0;
                    foreach (string id in ids)
                    {
                        foreach (YbhsCardVO vo in ypCardVOList)
                        {
                            if (vo.cardData.Id.ToString() == id)
                            {
                                k2++;
                            }
                            if (k2 == ids.Length)
                            {
                                uaCheck = true;
                            }
                        }
                    }
                }
                else
                {
                    uaCheck = true;
                }
            }
            if (uaCheck)
            {
                break;
            }
            // A start card that fails discards its partial run before the next start is tried.
            ypCardVOList.Clear();
        }
        // The final run is sorted and checked by YbhsDragon, and with isContain the ids are
        // checked again before result is set.
        ypCardVOList.Sort();
        if (YbhsDragon.IsEffectiveCardType(ypCardVOList))
        {
            if (isContain)
            {
                string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                int k = 0;
                foreach (string id in ids)
                {
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        if (vo.cardData.Id.ToString() == id)
                        {
                            k++;
                        }
                        if (k == ids.Length)
                        {
                            result = true;
                            if (isMoveUp)
                            {
                                for (int i2 = 0; i2 < ypCardVOList.Count; i2++)
                                {
                                    ypCardVOList[i2].MoveUpCardVO();
                                }
                                if (OutCardsTishi.Count > 0)
                                {
                                    OutCardsTishi.Clear();
                                }
                                foreach (YbhsCardVO vo1 in ypCardVOList)
                                {
                                    OutCardsTishi.Add(vo1);
                                }
                            }
                            break;
                        }
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = true;
                if (isMoveUp)
                {
                    for (int i2 = 0; i2 < ypCardVOList.Count; i2++)
                    {
                        ypCardVOList[i2].MoveUpCardVO();
                    }
                    if (OutCardsTishi.Count > 0)
                    {
                        OutCardsTishi.Clear();
                    }
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        OutCardsTishi.Add(vo);
                    }
                }
            }
        }
        ypCardVOList.Clear(); ypCardVOList = null;
        return result;
    }

    
    //找出手里的顶住 上家AA234455  的牌
    private bool MoveUpMiniDoubleDragonCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // A previous point of 14 returns false. Builds a run of pairs totalling lastOutCardCount
        // cards, starting from an unbound pair at i and i + 1 whose point exceeds lastMaxPoint. A
        // pair must be two neighbouring cards of one point, both unbound.
        bool result = false;
        if (lastMaxPoint == 14)
        {
            return false;
        }

        List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>();

        int k = -1;
        bool uaCheck = false;
        for (int i = 0; i < cardList.Count; i++)
        {
            if (i + 1 >= cardList.Count)
            {
                break;
            }
            if ((int)cardList[i].cardData.Point > lastMaxPoint && !cardList[i].IsBindAsJiuPaid && cardList[i + 1].cardData.Point == cardList[i].cardData.Point && !cardList[i + 1].IsBindAsJiuPaid)
            {
                k = i;
                ypCardVOList.Add(cardList[i]);
                ypCardVOList.Add(cardList[i + 1]);
                // Extends downward with pairs at j - 1 and j whose point is one below the pair at
                // k. The extra j-- skips the second card of a pair just taken, and the loop stops
                // before j - 1 drops below 0.
                for (int j = i - 1; j > -1; j--)
                {
                    if (j - 1 < 0)
                    {
                        break;
                    }
                    if ((int)cardList[j].cardData.Point + 1 == (int)cardList[k].cardData.Point && !cardList[j].IsBindAsJiuPaid && cardList[j - 1].cardData.Point == cardList[j].cardData.Point && !cardList[j - 1].IsBindAsJiuPaid)
                    {
                        ypCardVOList.Add(cardList[j]);
                        ypCardVOList.Add(cardList[j - 1]);

                        k = j; j--;
                    }
                    if (ypCardVOList.Count == lastOutCardCount)
                    {
                        break;
                    }
                }
                if (ypCardVOList.Count == lastOutCardCount)
                {
                    if (isContain)
                    {
                        string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                        int k2 = 0;
                        foreach (string id in ids)
                        {
                            foreach (YbhsCardVO vo in ypCardVOList)
                            {
                                if (vo.cardData.Id.ToString() == id)
                                {
                                    k2++;
                                }
                                if (k2 == ids.Length)
                                {
                                    uaCheck = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        uaCheck = true;
                    }
                }
                if (uaCheck)
                {
                    break;
                }
                // Then extends upward from i + 2 with neighbouring pairs one point above the pair
                // at k, skipping the second card of each pair taken. Example: points 5, 5, 6, 6 at
                // indices 0 to 3 with lastMaxPoint 4 and a count of 4 start with 5, 5 at i = 0,
                // find nothing below, and add 6, 6 here.
                for (int j = i + 2; j < cardList.Count; j++)
                {
                    if (j + 1 >= cardList.Count)
                    {
                        break;
                    }
                    if ((int)cardList[j].cardData.Point - 1 == (int)cardList[k].cardData.Point && !cardList[j].IsBindAsJiuPaid && cardList[j + 1].cardData.Point == cardList[j].cardData.Point && !cardList[j + 1].IsBindAsJiuPaid)
                    {
                        ypCardVOList.Add(cardList[j]);
                        ypCardVOList.Add(cardList[j + 1]);

                        k = j; j++;
                    }
                    if (ypCardVOList.Count == lastOutCardCount)
                    {
                        break;
                    }
                }
                if (ypCardVOList.Count == lastOutCardCount)
                {
                    if (isContain)
                    {
                        string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                        int k2 = 0;
                        foreach (string id in ids)
                        {
                            foreach (YbhsCardVO vo in ypCardVOList)
                            {
                                if (vo.cardData.Id.ToString() == id)
                                {
                                    k2++;
                                }
                                if (k2 == ids.Length)
                                {
                                    uaCheck = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        uaCheck = true;
                    }
                }
                if (uaCheck)
                {
                    break;
                }
                // A start pair that fails drops its partial run before the next start is tried.
                ypCardVOList.Clear();
            }
        }
        // The run is sorted and checked by YbhsDoubleDragon, and the ids are checked again as in
        // the other finders.
        ypCardVOList.Sort();
        if (YbhsDoubleDragon.IsEffectiveCardType(ypCardVOList))
        {
            if (isContain)
            {
                string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' }); 
                int k2 = 0;
                foreach (string id in ids)
                {
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        if (vo.cardData.Id.ToString() == id)
                        {
                            k2++;
                        }
                        if (k2 == ids.Length)
                        {
                            result = true;
                            if (isMoveUp)
                            {
                                for (int i2 = 0; i2 < ypCardVOList.Count; i2++)
                                {
                                    ypCardVOList[i2].MoveUpCardVO();
                                }
                                if (OutCardsTishi.Count > 0)
                                {
                                    OutCardsTishi.Clear();
                                }
                                foreach (YbhsCardVO vo1 in ypCardVOList)
                                {
                                    OutCardsTishi.Add(vo1);
                                }
                            }
                            break;
                        }
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = true;
                if (isMoveUp)
                {
                    for (int i2 = 0; i2 < ypCardVOList.Count; i2++)
                    {
                        ypCardVOList[i2].MoveUpCardVO();
                    }
                    if (OutCardsTishi.Count > 0)
                    {
                        OutCardsTishi.Clear();
                    }
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        OutCardsTishi.Add(vo);
                    }
                }
            }
        }
        ypCardVOList.Clear();
        ypCardVOList = null;
        return result;
    }
    // 找出手里的顶住 上家双红10 的牌
    private bool MoveUpMiniDoubleRedTenCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        // Collects up to two cards with ids 310 or 110, flagged or not. lastMaxPoint and
        // lastOutCardCount are not used. YbhsDoubleRedTen decides whether the cards form the type,
        // and raising and hints follow the same rules as the other finders.
        bool result = false;

        List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].cardData.Id == 310 || cardList[i].cardData.Id == 110)
            {
                ypCardVOList.Add(cardList[i]);
                if (ypCardVOList.Count == 2)
                {
                    break;
                }
            }
        }
        ypCardVOList.Sort();
        if (YbhsDoubleRedTen.IsEffectiveCardType(ypCardVOList))
        {
            if (isContain)
            {
                string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                int k = 0;
                foreach (string id in ids)
                {
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        if (vo.cardData.Id.ToString() == id)
                        {
                            k++;
                        }
                        if (k == ids.Length)
                        {
                            result = true;
                            if (isMoveUp)
                            {
                                ypCardVOList[0].MoveUpCardVO();
                                ypCardVOList[1].MoveUpCardVO();
                                if (OutCardsTishi.Count > 0)
                                {
                                    OutCardsTishi.Clear();
                                }
                                foreach (YbhsCardVO vo1 in ypCardVOList)
                                {
                                    OutCardsTishi.Add(vo1);
                                }
                            }
                            break;
                        }
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = true;
                if (isMoveUp)
                {
                    ypCardVOList[0].MoveUpCardVO();
                    ypCardVOList[1].MoveUpCardVO();
                    if (OutCardsTishi.Count > 0)
                    {
                        OutCardsTishi.Clear();
                    }
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        OutCardsTishi.Add(vo);
                    }
                }
            }
        }
        ypCardVOList.Clear();
        ypCardVOList = null;
        return result;
    }
    // 找出手里的顶住 上家双黑10 的牌
    private bool MoveUpMiniDoubleBlackTenCardVO(EnumYbhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain)
    {
        bool result = false;
        // Returns false when the previous point is above 10. Otherwise collects up to two cards
        // with ids 410 or 210, flagged or not, and lets YbhsDoubleBlackTen check them. Raising,
        // hints and id containment follow the same rules as the other finders.
        if (lastMaxPoint > 10)
        {
            return result;
        }
        List<YbhsCardVO> ypCardVOList = new List<YbhsCardVO>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].cardData.Id == 410 || cardList[i].cardData.Id == 210)
            {
                ypCardVOList.Add(cardList[i]);
                if (ypCardVOList.Count == 2)
                {
                    break;
                }
            }
        }
        ypCardVOList.Sort();
        if (YbhsDoubleBlackTen.IsEffectiveCardType(ypCardVOList))
        {
            if (isContain)
            {
                string[] ids = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(new char[] { ',' });
                int k = 0;
                foreach (string id in ids)
                {
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        if (vo.cardData.Id.ToString() == id)
                        {
                            k++;
                        }
                        if (k == ids.Length)
                        {
                            result = true;
                            if (isMoveUp)
                            {
                                ypCardVOList[0].MoveUpCardVO();
                                ypCardVOList[1].MoveUpCardVO();
                                if (OutCardsTishi.Count > 0)
                                {
                                    OutCardsTishi.Clear();
                                }
                                foreach (YbhsCardVO vo1 in ypCardVOList)
                                {
                                    OutCardsTishi.Add(vo1);
                                }
                            }
                            break;
                        }
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = true;
                if (isMoveUp)
                {
                    ypCardVOList[0].MoveUpCardVO();
                    ypCardVOList[1].MoveUpCardVO();
                    if (OutCardsTishi.Count > 0)
                    {
                        OutCardsTishi.Clear();
                    }
                    foreach (YbhsCardVO vo in ypCardVOList)
                    {
                        OutCardsTishi.Add(vo);
                    }
                }
            }
        }
        ypCardVOList.Clear(); ypCardVOList = null;
        return result;
    }
}
