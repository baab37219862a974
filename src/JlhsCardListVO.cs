/*
 * Holds one player's hand of card view objects and drives it: it lays the cards out with iTween,
 * sorts them, renames each GameObject "MyCard_" plus its list index, raises and lowers cards, and
 * searches the hand for a play that answers the last one. A selection arrives as names in the
 * static list JlhsCardConstant.CardListBySelected, and the methods parse an index back out of each
 * name, so a sort must have run since the last reorder. TiShiMiniCardVO starts a hint search, and
 * MoveUpMiniCardVO hands it to one finder per combination type and falls back through other types.
 * Each finder that lifts cards puts exactly those cards into OutCardsTishi.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 卡牌List.
/// </summary>
public class JlhsCardListVO : IDisposable
{
    #region Private Vars.
    /// <summary>
    /// 卡牌List vo.
    /// </summary>
    private List<JlhsCardVO> cardList;

    /// <summary>
    /// The initial positon.
    /// </summary>
    private Vector3 initialPositon;

    /// <summary>
    /// The key card position.
    /// </summary>
    private Vector3 keyCardPosition;

    /// <summary>
    /// The is disposed.
    /// </summary>
    private Boolean isDisposed;
    #endregion Private Vars.

    #region PUBLIC VARS.
    /// <summary>
    /// 外部出牌提示.
    /// </summary>
    public List<JlhsCardVO> OutCardsTishi; 
    #endregion Public Vars.

    /// <summary>
    /// The card type currently being hinted.
    /// </summary>
    private EnumJlhsCardType currectCardType;

    private Int32 num;

    /// <summary>
    /// Initializes a new instance of the <see cref="JlhsCardListVO"/> class.
    /// </summary>
    public JlhsCardListVO()
    {
        // A new list starts not disposed, so the first Dispose call runs the card cleanup below.
        this.isDisposed = false;
        // Preallocates room for 13 cards; List grows past this when more are added, so it does not
        // cap the hand size.
        this.cardList = new List<JlhsCardVO>(13);
        this.initialPositon = new Vector3(-1.0f, -1.85001f, -5.69001f);
        // MoveTo puts the key card at this point and then tweens every card toward it, so this
        // vector decides where the gathered hand lands.
        this.keyCardPosition = new Vector3(-0.121187f, -1.85001f, -5.69001f);
        this.isDisposed = false;
    }

    #region IDisposable Members
    /// <summary>
    /// Gets a value indicating whether this instance is disposed.
    /// </summary>
    /// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
    public Boolean IsDisposed
    {
        get
        {
            return this.isDisposed;
        }
    }

    /// <summary>
    /// Releases all resource used by the <see cref="JlhsCardListVO"/> object.
    /// </summary>
    /// <remarks>Call <see cref="Dispose"/> when you are finished using the
    /// <see cref="JlhsCardListVO"/>. The <see cref="Dispose"/> method leaves the
    /// <see cref="JlhsCardListVO"/> in an unusable state. After calling
    /// <see cref="Dispose"/>, you must release all references to the
    /// <see cref="JlhsCardListVO"/> so the garbage collector can reclaim the memory
    /// that the <see cref="JlhsCardListVO"/> was occupying.</remarks>
    public void Dispose()
    {
        //This object will be cleaned up by the Dispose method.
        //Therefore, you should call GC.SupressFinalize to
        //take this object off the finalization queue
        //and prevent finalization code for this object
        //from executing a second time.
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases the resource user by <see cref="JlhsCardListVO"/> object.
    /// </summary>
    /// <param name="Diposing">True for release all resource user by <see cref="JlhsCardListVO"/> object.</param>
    /// <remarks>If disposing equals true, the method has been called directly
    /// or indirectly by a user's code. Managed and unmanaged resource can be disposed.
    /// If disposing equals false, the method has been called by the runtine from
    /// inside the finalizer and you should not reference (othe) objects. Only unmananged
    /// resource can be disposed.</remarks>
    protected void Dispose(Boolean Diposing)
    {
        // Only the first call does any work: after it, isDisposed is true and cardList is null.
        // The card loop below sits outside the Diposing branch, so it runs on the finalizer path
        // as well as from Dispose().
        if (!this.isDisposed)
        {
            if (Diposing)
            {
                //Release the managed resources you added in this derived class here.
            }
            if (this.cardList.Count > 0)
            {
                JlhsCardVO temp = null;
                // Cards are taken from index 0 and removed before each Dispose, so each pass
                // shrinks the list by one and the loop ends when the list is empty; a card whose
                // Dispose throws has already left the list.
                while (this.cardList.Count > 0)
                {
                    temp = this.cardList[0];
                    this.cardList.Remove(temp);
                    temp.Dispose();
                }
            }
            //Release the unmanaged resources you added in this derived class here.
            this.cardList.Clear();
            // Nothing that reads cardList works after this point; callers can check IsDisposed
            // first.
            this.cardList = null;
        }
        // Set outside the guard so the flag is true after any call, whichever branch ran.
        this.isDisposed = true;
    }

    /// <summary>
    /// Finalizes an instance of the <see cref="JlhsCardListVO"/> class.
    /// </summary>
    ~JlhsCardListVO()
    {
        // Passes false for the finalizer path, which only runs if Dispose() never reached
        // GC.SuppressFinalize for this object.
        this.Dispose(false);
    }
    #endregion IDisposable Members.

    #region Public Method.
    /// <summary>
    /// 显示我的牌.
    /// </summary>
    public void ShowCards()
    {
        // Calls Display on each card in current list order; an empty hand does nothing.
        foreach (JlhsCardVO temp in this.cardList)
        {
            temp.Display();
        }
    }

    /// <summary>
    /// 显示指定牌.
    /// </summary>
    /// <param name="index"></param>
    public void ShowOneCard(Int32 index)
    {
        // Out-of-range indices, negative ones included, return quietly instead of throwing: index
        // 13 on a 13-card hand does nothing.
        if (index < 0 || index >= this.cardList.Count) { return; }
        this.cardList[index].Display();
    }

    /// <summary>
    /// 移动Cards到额定位置.
    /// </summary>
    /// <param name="keyIndex">The key index.</param>
    /// <param name="time">Time.</param>
    public void MoveTo(Int32 keyIndex, Single time)
    {
        // The key card is placed first, and its new position is the target that every tween below
        // reads, so all cards, the key card too, move to keyCardPosition over time seconds.
        // keyIndex gets no range check here, unlike ShowOneCard.
        this.cardList[keyIndex].cardVO.transform.position = this.keyCardPosition;
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            iTween.MoveTo(this.cardList[i].cardVO, this.cardList[keyIndex].cardVO.transform.position, time);
        }
    }

    /// <summary>
    /// Moves to side.
    /// </summary>
    /// <param name="keyIndex">The key index.</param>
    /// <param name="time">Time.</param>
    public void MoveToSide(Int32 keyIndex, Single time)
    {
        // Fans the hand out around the key card's current position: cards before keyIndex go
        // toward +x and cards from keyIndex on go toward −x, 0.13 apart, with z stepping 0.00015
        // per slot. Each card is renamed MyCard_ plus its index, which keeps the name-to-index
        // link that selection parsing relies on.
        Vector3 newPosition = Vector3.zero;
        Vector3 doremi = Vector3.zero;
        newPosition = doremi;
        for (Int32 i = 0; i < keyIndex; i++)
        {
            // Example: keyIndex 5 and i 2 give x + 3 × 0.13 = x + 0.39 and z − 3 × 0.00015 = z −
            // 0.00045, so cards earlier in the list sit further along +x and lower on z.
            newPosition = new Vector3(this.cardList[keyIndex].cardVO.transform.position.x + (keyIndex - i) * 0.13f, this.cardList[keyIndex].cardVO.transform.position.y, this.cardList[keyIndex].cardVO.transform.position.z - (keyIndex - i) * 0.00015f);
            doremi = newPosition;
            doremi.z = doremi.z - 0.00005f;
            iTween.MoveTo(this.cardList[i].cardVO, newPosition, time);
            this.cardList[i].cardVO.name = "MyCard_" + i;
        }
        // This loop starts at keyIndex, so the key card gets offset 0 and is tweened to where it
        // already is; j = 7 with keyIndex 5 lands at x − 0.26 and z + 0.0003.
        for (Int32 j = keyIndex; j < this.cardList.Count; j++)
        {
            newPosition = new Vector3(this.cardList[keyIndex].cardVO.transform.position.x - (j - keyIndex) * 0.13f, this.cardList[keyIndex].cardVO.transform.position.y, this.cardList[keyIndex].cardVO.transform.position.z + (j - keyIndex) * 0.00015f);
            doremi = newPosition;
            doremi.z = doremi.z - 0.00005f;
            iTween.MoveTo(this.cardList[j].cardVO, newPosition, time);
            this.cardList[j].cardVO.name = "MyCard_" + j;
        }
    }

    /// <summary>
    /// add a card to card list.
    /// </summary>
    /// <param name="cardVO"></param>
    public void AddCard(JlhsCardVO cardVO)
    {
        // Appends without sorting or renaming; the new card keeps its GameObject name until
        // SortWithPoint, SortWithSpecialCardType or MoveToSide renames it.
        this.cardList.Add(cardVO);
    }

    /// <summary>
    /// 删除指定名称的cardVO
    /// </summary>
    /// <param name="name"></param>
    public void RemoveCard(String name)
    {
        // The name must be MyCard_ followed by an index. Substring(7) strips the seven characters
        // of "MyCard_", so "MyCard_4" removes the card at index 4. The card is not disposed, and
        // the cards after it keep their old names until the next sort renames them.
        this.cardList.Remove(this.cardList[Int32.Parse(name.Substring(7).Trim())]);
        // TrimExcess only shrinks the list's capacity to its new count; it does not change order.
        this.cardList.TrimExcess();
    }

    /// <summary>
    /// Removes the out card VO.
    /// </summary>
    /// <param name="outCardData">Out card data.</param>
    public void RemoveOutCardVO(JlhsChuPaiData outCardData)
    {
        // Looping over a copy lets matching cards leave cardList inside the loop without breaking
        // the enumerator. Each hand card is compared by id with every played card; a match is
        // hidden, removed and disposed.
        List<JlhsCardVO> equalCards = new List<JlhsCardVO>(cardList);
        foreach (var item in equalCards)
        {
            for (int i = 0; i < outCardData.OutCardDataList.Count; i++)
            {
                if (item.cardData.Id == outCardData.OutCardDataList[i].Id)
                {
                    item.HideCard();
                    this.cardList.Remove(item);
                    this.cardList.TrimExcess();
                    item.Dispose();
                }
            }
        }
        // Both sorts run after the removals, so the cards left are reordered and renamed from
        // MyCard_0 with no gaps, which restores the name-to-index link for later selection calls.
        this.SortWithPoint();
        this.SortWithSpecialCardType();
    }

    /// <summary>
    /// Gets the cards as selected.
    /// </summary>
    /// <param name="defaultColor">Default color.</param>
    /// <param name="maxCardIndex">Max card index.</param>
    /// <param name="miniCardIndex">Mini card index.</param>
    public void GetCardsAsSelected(Color defaultColor, Int32 maxCardIndex, Int32 miniCardIndex)
    {
        // Colours and flags every card against the index range from miniCardIndex to maxCardIndex
        // and keeps the static selection list in step. An empty selection list leaves everything
        // as it was. For a right-to-left drag, the range passed in is replaced by indices parsed
        // from the last and the first names in the selection list.
        Int32 currentIndex = -1;

        if (JlhsCardConstant.CardListBySelected.Count > 0)
        {
            if (JlhsCardConstant.CardDirection == HsCardMouseDirectionEnum.RightToLeft)
            {
                String maxStr = JlhsCardConstant.CardListBySelected[JlhsCardConstant.CardListBySelected.Count - 1];
                maxCardIndex = Int32.Parse(maxStr.Substring(7).Trim());

                String miniStr = JlhsCardConstant.CardListBySelected[0];
                miniCardIndex = Int32.Parse(miniStr.Substring(7).Trim());
            }

            foreach (JlhsCardVO cardListItem in this.cardList)
            {
                // The index comes from the card's GameObject name, not its list position, so the
                // two must agree, as they do right after SortWithPoint.
                currentIndex = Int32.Parse(cardListItem.cardVO.name.Substring(7).Trim());
                // The two end cards are highlighted and flagged but not added to the selection
                // list here.
                if (miniCardIndex == currentIndex || currentIndex == maxCardIndex)
                {
                    cardListItem.cardVO.renderer.material.color = ConstString.CardMouseEnterColor;
                    cardListItem.IsSelected = true;
                }
                else if (miniCardIndex < currentIndex && currentIndex < maxCardIndex)
                {
                    // Removing every copy before one Add leaves each in-range name in the list
                    // exactly once, however often the drag passes over it. Example: range 2 to 5
                    // highlights 2 and 5, adds MyCard_3 and MyCard_4, and resets every other card.
                    while (JlhsCardConstant.CardListBySelected.Contains(cardListItem.cardVO.name))
                    {
                        JlhsCardConstant.CardListBySelected.Remove(cardListItem.cardVO.name);
                    }
                    JlhsCardConstant.CardListBySelected.Add(cardListItem.cardVO.name);
                    cardListItem.cardVO.renderer.material.color = ConstString.CardMouseEnterColor;
                    cardListItem.IsSelected = true;
                }
                else if (miniCardIndex > currentIndex || currentIndex > maxCardIndex)
                {
                    // A card outside the range loses every entry it had in the selection list and
                    // goes back to defaultColor.
                    while (JlhsCardConstant.CardListBySelected.Contains(cardListItem.cardVO.name))
                    {
                        JlhsCardConstant.CardListBySelected.Remove(cardListItem.cardVO.name);
                    }
                    cardListItem.cardVO.renderer.material.color = defaultColor;
                    cardListItem.IsSelected = false;
                }
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Gets the card ids.
    /// </summary>
    /// <returns>The card ids.</returns>
    public String GetCardIds()
    {
        // Builds a comma-terminated id string in selection-list order: selected MyCard_0 and
        // MyCard_2 with ids 205 and 412 give "205,412,". An empty selection gives an empty string.
        // The finders below expect this trailing-comma form in cardIdContain.
        String result = String.Empty;

        if (JlhsCardConstant.CardListBySelected.Count < 1)
        {
            return result;
        }        
        Int32 index = -1;
        foreach (String card in JlhsCardConstant.CardListBySelected)
        {
            index = Int32.Parse(card.Substring(7).Trim());
            // A name whose index is past the end of the hand is skipped; negative indices get no
            // check here.
            if (index >= this.cardList.Count)
            {
                continue;
            }
            result += cardList[index].cardData.Id + ",";
        }
        return result;
    }

    /// <summary>
    /// Moves the up cards.
    /// </summary>
    public void MoveUpCards()
    {
        // Raises the card named by each selection entry, and when that card is bound as a jiu card
        // it raises every bound card too, so a bound group moves as one. The selection list is
        // cleared at the end, so a second call with no new selection does nothing.
        if (JlhsCardConstant.CardListBySelected.Count < 1)
        {
            return;
        }        
        Int32 index = -1;
        foreach (String card in JlhsCardConstant.CardListBySelected)
        {
            index = Int32.Parse(card.Substring(7).Trim());
            if (index >= this.cardList.Count)
            {
                continue;
            }

            this.cardList[index].MoveUpCardVO();

            if (this.cardList[index].IsBindAsJiuPaid == true)
            {
                this.MoveUpTheJiuCards();
            }
        }
        JlhsCardConstant.CardListBySelected.Clear();
    }

    /// <summary>
    /// Moves the up the jiu cards.
    /// </summary>
    public void MoveUpTheJiuCards()
    {
        // Raises every card with IsBindAsJiuPaid set, selected or not; list order and names stay
        // as they are.
        foreach (JlhsCardVO card in this.cardList)
        {
            if (card.IsBindAsJiuPaid == true)
            {
                card.MoveUpCardVO();
            }
        }
    }

    /// <summary>
    /// Moves the down cards.
    /// </summary>
    public void MoveDownCards()
    {
        // The mirror of MoveUpCards: it lowers each selected card, lowers the whole bound group
        // when a selected card is bound, then empties the selection list.
        if (JlhsCardConstant.CardListBySelected.Count < 1)
        {
            return;
        }        
        Int32 index = -1;
        foreach (String card in JlhsCardConstant.CardListBySelected)
        {
            index = Int32.Parse(card.Substring(7).Trim());
            if (index >= this.cardList.Count)
            {
                continue;
            }

            this.cardList[index].MoveDownCardVO();

            if (this.cardList[index].IsBindAsJiuPaid == true)
            {
                this.MoveDownTheJiuCards();
            }
        }
        JlhsCardConstant.CardListBySelected.Clear();
    }

    /// <summary>
    /// Moves the down cards.
    /// </summary>
    public void MoveDownAllCards()
    {        
        
        // Walks from the last card to the first and lowers each card with HaveMoveUp set. Order
        // and names do not change, and the selection list is emptied even when no card was raised.
        for (Int32 index = this.cardList.Count - 1; index > -1; index--)
        {
            if (this.cardList[index].HaveMoveUp == true)
            {
                this.cardList[index].MoveDownCardVO();
                this.cardList.TrimExcess();
            }
        }
        JlhsCardConstant.CardListBySelected.Clear();
    }

    /// <summary>
    /// Moves the down the jiu cards.
    /// </summary>
    public void MoveDownTheJiuCards()
    {
        // Lowers every bound card, matching what MoveUpTheJiuCards raises.
        foreach (JlhsCardVO card in this.cardList)
        {
            if (card.IsBindAsJiuPaid == true)
            {
                card.MoveDownCardVO();
            }
        }
    }

    /// <summary>
    /// Sorts to point.
    /// </summary>
    public void SortWithPoint()
    {
        // Orders the hand with JlhsCardVO's default comparison; every later position and name
        // follows from this order.
        this.cardList.Sort();

        Int32 validLength = 0;
        // Every card is renamed MyCard_ plus its new index, and any inactive GameObject is
        // switched on first. After this call every card is active and the card named MyCard_n sits
        // at index n, which the name-parsing methods depend on.
        for (Int32 i = this.cardList.Count - 1; i > -1; i--)
        {
            if (this.cardList[i].cardVO.active)
            {
                this.cardList[i].cardVO.name = "MyCard_" + i;
                validLength++;
            }
            else
            {
                //节点激活问题 ? .
                this.cardList[i].cardVO.active = true;
                this.cardList[i].cardVO.name = "MyCard_" + i;
                validLength++;
            }
        }
    }

    /// <summary>
    /// 排序的时候需要特殊处理的牌，任天堂,4,A.
    /// </summary>
    public void SortWithSpecialCardType()
    {
        // Sorts by point, then moves special groups to the end of the hand: A44 groups made of As
        // and Fours not bound as jiu, and the cards with ids 310 and 110 when both are present.
        // The groups are taken out, the rest are sorted and renamed, and the groups are appended
        // with names set to their new indices.
        List<JlhsCardVO> rentens = new List<JlhsCardVO>();
        List<JlhsCardVO> As = new List<JlhsCardVO>();
        List<JlhsCardVO> Fours = new List<JlhsCardVO>();

        Boolean hasRenTen = false;
        Int32 hasA44 = 0;

        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            // Ids are tested first, so a card with id 310 or 110 is never counted as an A or a
            // Four. Bound cards are kept out of the A and Four lists but not out of this one.
            if (this.cardList[i].cardData.Id == 310 || this.cardList[i].cardData.Id == 110)
            {
                rentens.Add(this.cardList[i]);
            }
            else if (this.cardList[i].cardData.Point == EnumJlhsCardPoint.A && this.cardList[i].IsBindAsJiuPaid == false)
            {
                As.Add(this.cardList[i]);
            }
            else if (this.cardList[i].cardData.Point == EnumJlhsCardPoint.Four && this.cardList[i].IsBindAsJiuPaid == false)
            {
                Fours.Add(this.cardList[i]);
            }
            else
            {
            }
        }
        // The two id cards only move together; a hand with just one of them keeps it where the
        // point sort put it.
        if (rentens.Count == 2)
        {
            hasRenTen = true;
            this.cardList.Remove(rentens[0]);
            this.cardList.Remove(rentens[1]);
        }
        // One A44 group is taken out when there is at least one A and two or three Fours, or
        // exactly one A and at least two Fours. One A with four Fours, or three As with two Fours,
        // takes this branch; two As with four Fours does not.
        if (((As.Count > 0) && (Fours.Count > 1) && (Fours.Count < 4)) || ((As.Count == 1) && (Fours.Count > 1)))
        {
            hasA44 = 1;
            this.cardList.Remove(As[0]);
            this.cardList.Remove(Fours[0]);
            this.cardList.Remove(Fours[1]);
        }

        // Two groups are taken out with at least two As and exactly four Fours. This cannot
        // overlap the branch above, which needs fewer than four Fours or exactly one A.
        if ((As.Count > 1) && (Fours.Count == 4))
        {
            hasA44 = 2;
            this.cardList.Remove(As[0]);
            this.cardList.Remove(Fours[0]);
            this.cardList.Remove(Fours[1]);
            this.cardList.Remove(As[1]);
            this.cardList.Remove(Fours[2]);
            this.cardList.Remove(Fours[3]);
        }

        // The rest are sorted and renamed first, so Count below always equals the index the next
        // appended card will take.
        this.SortWithPoint();

        // Appended as Four, Four, A, each named with the current Count before its Add: with 10
        // other cards they become MyCard_10, MyCard_11 and MyCard_12.
        if (hasA44 == 1)
        {
            Fours[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(Fours[0]);
            Fours[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(Fours[1]);
            As[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(As[0]);
        }

        // Same pattern for two groups, giving six trailing cards in the order Four, Four, A, Four,
        // Four, A.
        if (hasA44 == 2)
        {
            Fours[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(Fours[0]);
            Fours[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(Fours[1]);
            As[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(As[0]);
            Fours[2].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(Fours[2]);
            Fours[3].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(Fours[3]);
            As[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(As[1]);
        }

        // The id pair goes last, after any A44 cards, in the reverse of the order it was found in.
        if (hasRenTen)
        {
            rentens[1].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(rentens[1]);
            rentens[0].cardVO.name = "MyCard_" + this.cardList.Count;
            this.cardList.Add(rentens[0]);
        }

        // These lists only held references for the move; clearing them leaves the cards in
        // cardList.
        As.Clear();
        As = null;
        Fours.Clear();
        rentens.Clear();
    }
    
    /// <summary>
    /// Adds the card event.
    /// </summary>
    public void AddCardEvent()
    {
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            this.cardList[i].AddMouseEvent();
        }
    }

    /// <summary>
    /// Determines whether this instance has a red ten card.
    /// </summary>
    /// <returns><c>true</c> if this instance has a red ten card; otherwise, <c>false</c>.</returns>
    public Boolean HasRenTenCard()
    {
        // Both sorts run first, so calling this check reorders and renames the hand. The result is
        // true if any card has id 310 or 110; one card is enough.
        Boolean hasRenTen = false;
        this.SortWithPoint();
        this.SortWithSpecialCardType();
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].cardData.Id == 310 || this.cardList[i].cardData.Id == 110)
            {
                hasRenTen = true;
                break;
            }
        }
        return hasRenTen;
    }

    /// <summary>
    /// Determines whether this instance has cannon.
    /// </summary>
    /// <returns><c>true</c> if this instance has cannon; otherwise, <c>false</c>.</returns>
    public Boolean HasCannon()
    {
        // For each start index it counts that card plus later cards of the same point and reports
        // true once the count reaches 3. Example: points [3,5,5,5] give true at i = 1, where j = 2
        // and j = 3 both match. Bound cards count like any other, and fewer than three cards skip
        // the loop and return false.
        Boolean hasCannon = false;
        Int32 validCardCount = 1;
        for (Int32 i = 0; i < this.cardList.Count - 2; i++)
        {
            for (Int32 j = i + 1; j < this.cardList.Count; j++)
            {
                if (this.cardList[j].cardData.Point == this.cardList[i].cardData.Point)
                {
                    validCardCount++;
                    if (validCardCount == 3)
                    {
                        hasCannon = true;
                        break;
                    }
                }
            }
            // The count starts over for each start index, so matches of different points never add
            // together.
            validCardCount = 1;
        }
        return hasCannon;
    }

    /// <summary>
    /// Determines whether this instance has boom.
    /// </summary>
    /// <returns><c>true</c> if this instance has boom; otherwise, <c>false</c>.</returns>
    public Boolean HasBoom()
    {
        // The same scan as HasCannon with a threshold of 4: [7,7,7,7] gives true from i = 0, while
        // three of a kind stops at 3 and returns false.
        Boolean hasBoom = false;
        Int32 validCardCount = 1;
        for (Int32 i = 0; i < this.cardList.Count - 2; i++)
        {
            for (Int32 j = i + 1; j < this.cardList.Count; j++)
            {
                if (this.cardList[j].cardData.Point == this.cardList[i].cardData.Point)
                {
                    validCardCount++;

                    if (validCardCount == 4)
                    {
                        hasBoom = true;
                        break;
                    }
                }
            }
            validCardCount = 1;
        }
        return hasBoom;
    }

    /// <summary>
    /// Determines whether this instance has A44.
    /// </summary>
    /// <returns><c>true</c> if this instance has A44; otherwise, <c>false</c>.</returns>
    public Boolean HasA44()
    {
        // Counts every A and Four, bound or not, and is true with at least one A and two Fours:
        // A,4,4 gives true, and A,A,4 gives false. SortWithSpecialCardType leaves bound cards out,
        // but this check counts them.
        Boolean hasA44 = false;
        Int32 countA = 0;
        Int32 countFour = 0;
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].cardData.Point == EnumJlhsCardPoint.A)
            {
                countA++;
            }
            else if (this.cardList[i].cardData.Point == EnumJlhsCardPoint.Four)
            {
                countFour++;
            }
        }

        if (countA > 0 && countFour > 1)
        {
            hasA44 = true;
        }
        return hasA44;
    }

    /// <summary>
    /// Binds the cards.
    /// </summary>
    /// <param name="bindCards">Bind cards.</param>
    public void BindCards(String bindCards)
    {
        // Takes a comma-separated id list, and each id marks the first hand card with that id as
        // bound. Ids with no card are ignored. Entries go through Int32.Parse after trimming, so
        // each must be an integer; an empty entry, as a trailing comma gives, throws
        // FormatException once the hand holds any card.
        String[] cardArray = bindCards.Split(',');
        for (Int32 i = 0; i < cardArray.Length; i++)
        {
            foreach (var card in this.cardList)
            {
                if (card.cardData.Id == Int32.Parse(cardArray[i].Trim()))
                {
                    card.IsBindAsJiuPaid = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Gets the out card will.
    /// </summary>
    /// <returns>The out card will.</returns>
    public List<JlhsCardVO> GetOutCardWill()
    {
        // Collects the raised cards (HaveMoveUp) in hand order into a new list, so later raising
        // or lowering does not change what was returned.
        List<JlhsCardVO> outCardVOWill = new List<JlhsCardVO>();
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].HaveMoveUp == true)
            {
                outCardVOWill.Add(this.cardList[i]);
            }
        }
        return outCardVOWill;
    }

    /// <summary>
    /// Determines whether this instance is contain hong tao six.
    /// </summary>
    /// <returns><c>true</c> if this instance is contain hong tao six; otherwise, <c>false</c>.</returns>
    public Boolean IsContainHongTaoSix()
    {
        // Only raised cards are checked, through GetOutCardWill; the result turns true as soon as
        // one has id 306.
        Boolean isFound = false;
        List<JlhsCardVO> list = this.GetOutCardWill();
        foreach (var card in list)
        {
            if (card.cardData.Id == 306)
            {
                isFound = true;
                break;
            }
        }
        return isFound;
    }

    /// <summary>
    /// Determines whether this instance can out card except hong tao six.
    /// </summary>
    /// <returns><c>true</c> if this instance can out card except hong tao six; otherwise, <c>false</c>.</returns>
    public Boolean CanOutCardExceptHongTaoSix()
    {
        // Counts cards of point Six across the whole hand, raised or not, and stops at three. True
        // means at least three, so the logged count never goes above 3.
        Boolean isFound = false;
        Int32 countSixExceptHongTaoSix = 0;
        foreach (var card in this.cardList)
        {
            if (card.cardData.Point == EnumJlhsCardPoint.Six)
            {
                countSixExceptHongTaoSix++;
                if (countSixExceptHongTaoSix >= 3)
                {
                    break;
                }
            }
        }
        Debug.Log(countSixExceptHongTaoSix);
        if (countSixExceptHongTaoSix >= 3)
        {
            isFound = true;
        }
        return isFound;
    }

    /// <summary>
    /// Clears all cards.
    /// </summary>
    public void ClearAllCards()
    {
        // Removes cards from the front and disposes each, as Dispose(Boolean) does, but keeps the
        // list, so AddCard still works afterwards.
        JlhsCardVO temp = null;
        while (this.cardList.Count > 0)
        {
            temp = this.cardList[0];
            this.cardList.Remove(temp);
            temp.Dispose();
        }
        if (this.cardList.Count > 0)
        {
            this.ClearAllCards();
        }
        this.cardList.Clear();
    }

    /// <summary>
    /// Hides all cards.
    /// </summary>
    public void HideAllCards()
    {
        // Hides each card; the cards stay in the list and keep their names and order.
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            this.cardList[i].HideCard();
        }
    }

    /// <summary>
    /// 基于指定的CardPoint，获取所有相同点数的扑克.
    /// </summary>
    /// <param name="ChaCardPoint">Cha card point.</param>
    /// <returns>The cha card v os.</returns>
    public List<JlhsCardVO> GetChaCardVO(EnumJlhsCardPoint ChaCardPoint)
    {
        // Returns a new list of the unbound cards with the given point, in hand order, or an empty
        // list when none match.
        List<JlhsCardVO> cardVOs = new List<JlhsCardVO>();
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].cardData.Point == ChaCardPoint && this.cardList[i].IsBindAsJiuPaid == false)
            {
                cardVOs.Add(this.cardList[i]);
            }
        }
        return cardVOs;
    }

    /// <summary>
    /// Gets the gou card VO.
    /// </summary>
    /// <returns>The gou card VO.</returns>
    /// <param name="GouCardPoint">Gou card point.</param>
    public List<JlhsCardVO> GetGouCardVO(EnumJlhsCardPoint GouCardPoint)
    {
        // Same filter as GetChaCardVO: the point must match and the card must not be bound as jiu;
        // each call returns a new list.
        List<JlhsCardVO> cardVOs = new List<JlhsCardVO>();
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].cardData.Point == GouCardPoint && this.cardList[i].IsBindAsJiuPaid == false)
            {
                cardVOs.Add(this.cardList[i]);
            }
        }
        return cardVOs;
    }
    
    /// <summary>
    /// Gets the num of out cards tishi list.
    /// </summary>
    /// <returns>The count of out cards tishi.</returns>
    public Int32 GetCountOfOutCardsTishi()
    {
        // Creates the hint list on first use. After this call OutCardsTishi is non-null, which the
        // finders below need because they read its Count directly.
        if (this.OutCardsTishi == null)
        {
            this.OutCardsTishi = new List<JlhsCardVO>();
        }
        return this.OutCardsTishi.Count;
    }

    /// <summary>
    /// Clears the out cards tishi.
    /// </summary>
    public void ClearOutCardsTishi()
    {
        // Accepts a hint list that was never created or is already empty.
        if (this.OutCardsTishi == null) { return; }
        if (this.OutCardsTishi.Count == 0) { return; }
        this.OutCardsTishi.Clear();
    }

    /// <summary>
    /// Gets the max point at out cards tishi.
    /// </summary>
    /// <returns>The max point at out cards tishi.</returns>
    public Int32 GetMaxPointAtOutCardsTishi()
    {
        // Sorts OutCardsTishi in place with the default card comparison and returns the point of
        // the card placed last, cast to Int32; an empty list gives 0. The list must already exist.
        Int32 maxPoint = 0;
        if (this.OutCardsTishi.Count > 0)
        {
            OutCardsTishi.Sort();
            maxPoint = (Int32)OutCardsTishi[OutCardsTishi.Count - 1].cardData.Point;
        }
        return maxPoint;
    }

    /// <summary>
    /// Gets the Count of move up cards.
    /// </summary>
    /// <param name="cardIds">Card identifiers.</param>
    /// <returns>The conunter move up cards.</returns>
    public Int32 GetCounterMoveUpCards(ref String cardIds)
    {
        // Appends to whatever cardIds already holds and does not reset it: with "" passed in and
        // two raised cards of ids 205 and 412, cardIds becomes "205,412," and 2 is returned.
        Int32 count = 0;
        foreach (JlhsCardVO card in this.cardList)
        {
            if (card.HaveMoveUp == true)
            {
                cardIds += card.cardData.Id + ",";
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Records the game judge data.
    /// </summary>
    /// <param name="gameJudge">Game judge.</param>
    public void RecordGameJudgeData(JlhsGameJudge gameJudge)
    {
        // Passes the judge to each card in hand order; an empty hand records nothing.
        foreach(JlhsCardVO card in this.cardList)
        {
            card.RecordGameJudgeData(gameJudge);
        }
    }

    /// <summary>
    /// Tishis the mini card vo.
    /// </summary>
    /// <returns><c>true</c> if is out cards.</returns>
    /// <param name="lastCardType">Last card type.</param>
    /// <param name="lastMaxPoint">Last max point.</param>
    /// <param name="lastOutCardCount">Last out card count.</param>
    /// <param name="isMoveUp">If set to <c>true</c> is move up.</param>
    public Boolean TiShiMiniCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // currectCardType holds the type of the last play for the whole search, because the
        // fallback in MoveUpMiniCardVO reads it, not its own argument, to pick the next type. A
        // DoubleBlackTen play is answered by searching pairs. A DoubleRedTen play is answered by a
        // DoubleBlackTen search when hints already exist. Otherwise the last type is searched
        // directly. OutCardsTishi must be non-null for the DoubleRedTen test.
        Boolean used = false;
        this.currectCardType = lastCardType;
        if (lastCardType == EnumJlhsCardType.DoubleBlackTen)
        {
            used = this.MoveUpMiniCardVO(EnumJlhsCardType.Pair, lastMaxPoint, lastOutCardCount, isMoveUp, isContain, cardIdContain);
        }
        else if (lastCardType == EnumJlhsCardType.DoubleRedTen && this.OutCardsTishi.Count > 0)
        {
            // With an empty hint list a DoubleRedTen play falls to the last branch and is searched
            // as DoubleRedTen itself.
            used = this.MoveUpMiniCardVO(EnumJlhsCardType.DoubleBlackTen, lastMaxPoint, lastOutCardCount, isMoveUp, isContain, cardIdContain);
        }
        else
        {
            used = this.MoveUpMiniCardVO(lastCardType, lastMaxPoint, lastOutCardCount, isMoveUp, isContain, cardIdContain);
        }
        // Reset after the search, so later direct calls to MoveUpMiniCardVO take the NoCardType
        // fallback.
        this.currectCardType = EnumJlhsCardType.NoCardType;
        return used;
    }

    /// <summary>
    /// Moves up mini card About outCards.
    /// </summary>
    public Boolean MoveUpMiniCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Calls the finder for lastCardType. Each finder returns true when the hand holds a
        // matching play above lastMaxPoint and lifts it into OutCardsTishi when isMoveUp is set.
        // With isMoveUp false most finders only test and leave cards and hints alone. If nothing
        // matches, a next type is chosen and this method calls itself with it.
        Boolean used = false;
        Int32 nextCarType = (Int32)lastCardType;
        Int32 maxPoint = lastMaxPoint;
        Int32 count = lastOutCardCount;
        switch (lastCardType)
        {
            // NoCardType means there is no play to answer: point and count are set to zero and a
            // single card is searched, so any unbound card with a point above 0 qualifies.
            case EnumJlhsCardType.NoCardType:
                maxPoint = 0;
                count = 0;
                used = this.MoveUpMiniSingleCardVO((EnumJlhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.SingleCard:
                used = this.MoveUpMiniSingleCardVO(lastCardType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.SingleRenTen:
                used = this.MoveUpMiniSingleCardVO(lastCardType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.Pair:
                used = this.MoveUpMiniPairCardVO((EnumJlhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.Cannon:
                used = this.MoveUpMiniCannonCardVO((EnumJlhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.Boom:
                used = this.MoveUpMiniBoomCardVO((EnumJlhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.Dragon:
                used = this.MoveUpMiniDragonCardVO((EnumJlhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.DoubleDragon:
                used = this.MoveUpMiniDoubleDragonCardVO((EnumJlhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.DoubleRedTen:
                used = this.MoveUpMiniDoubleRedTenCardVO((EnumJlhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            case EnumJlhsCardType.DoubleBlackTen:
                used = this.MoveUpMiniDoubleBlackTenCardVO((EnumYbhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
                break;
            default:
                break;
        }
        // The fallback switches on currectCardType, the play first being answered, so each
        // recursive step asks that type's GetNextHostileCardType for the type after nextCarType.
        // maxPoint and count drop to 0, so the next type is searched with no point floor and no
        // length carried over.
        if (used == false)
        {
            switch (this.currectCardType)
            {
                case EnumJlhsCardType.NoCardType:
                    // Under NoCardType, types are tried by integer value, one higher on each
                    // recursion.
                    nextCarType++;
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.SingleCard:
                    nextCarType = JlhsSingleCard.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.SingleRenTen:
                    nextCarType = JlhsSingleRedTen.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.Pair:
                    nextCarType = JlhsPair.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.Cannon:
                    nextCarType = JlhsCannon.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.Boom:
                    nextCarType = JlhsBoom.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.Dragon:
                    nextCarType = JlhsDragon.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.DoubleDragon:
                    nextCarType = JlhsDoubleDragon.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.DoubleRedTen:
                    nextCarType = JlhsDoubleRedTen.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                case EnumJlhsCardType.DoubleBlackTen:
                    // A DoubleBlackTen play takes its next type from JlhsPair's sequence, in line
                    // with TiShiMiniCardVO answering it with pairs.
                    nextCarType = JlhsPair.GetNextHostileCardType(nextCarType);
                    maxPoint = 0;
                    count = 0;
                    break;
                default:
                    break;
            }
        }
        // Only type values 0 to 8 recurse. A value of −1 empties the hint list, while 9 or more
        // ends the search and keeps the hints. A found play stops the search because used is true.
        if (nextCarType > -1 && nextCarType < 9 && !used)
        {
            used = this.MoveUpMiniCardVO((EnumJlhsCardType)nextCarType, maxPoint, count, isMoveUp, isContain, cardIdContain);
        }
        else if (nextCarType == -1)
        {
            this.ClearOutCardsTishi();
        }

        return used;
    }

    /// <summary>
    /// Moves up mini double black ten card vo.
    /// </summary>
    /// <returns><c>true</c>, if up mini double black ten card vo was moved, <c>false</c> otherwise.</returns>
    /// <param name="lastCardType">Last card type.</param>
    /// <param name="lastMaxPoint">Last max point.</param>
    /// <param name="lastOutCardCount">Last out card count.</param>
    /// <param name="isMoveUp">If set to <c>true</c> is move up.</param>
    /// <param name="isContain">If set to <c>true</c> is contain.</param>
    /// <param name="cardIdContain">Card identifier contain.</param>
    private Boolean MoveUpMiniDoubleBlackTenCardVO(EnumYbhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Answers only when lastMaxPoint is 10 or less. It takes the first two cards with id 410
        // or 210 in hand order, bound or not, sorts them, and uses them only when both are there.
        Boolean used = false;
        if (lastMaxPoint > 10)
        {
            return used;
        }

        List<JlhsCardVO> outCardList = new List<JlhsCardVO>();
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].cardData.Id == 410 ||
                this.cardList[i].cardData.Id == 210)
            {
                outCardList.Add(this.cardList[i]);
                if (outCardList.Count == 2)
                {
                    break;
                }
            }
        }
        outCardList.Sort();
        if (outCardList.Count == 2)
        {
            if (isContain)
            {
                // cardIdContain must hold at least one comma: its last comma is removed and the
                // rest split into ids. Each match of a listed id against a chosen card raises
                // containCount, and the cards are used once the count equals the number of listed
                // ids. "410," needs only 410, while "410,999," needs a second match that never
                // comes.
                var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                Int32 containCount = 0;
                foreach (var contain in containes)
                {
                    foreach (var card in outCardList)
                    {
                        if (card.cardData.Id.ToString() == contain)
                        {
                            containCount++;
                        }
                        if (containCount == containes.Length)
                        {
                            used = true;
                            if (isMoveUp)
                            {
                                // Both cards are raised, then OutCardsTishi is cleared and
                                // refilled with exactly this pair, so hints from two searches
                                // never mix.
                                outCardList[0].MoveUpCardVO();
                                outCardList[1].MoveUpCardVO();
                                if (this.OutCardsTishi.Count > 0)
                                {
                                    this.OutCardsTishi.Clear();
                                }
                                foreach (var outCard in outCardList)
                                {
                                    this.OutCardsTishi.Add(outCard);
                                }
                            }
                            break;
                        }
                    }
                    if (used)
                    {
                        break;
                    }
                }
            }
            else
            {
                used = true;
                if (isMoveUp)
                {
                    outCardList[0].MoveUpCardVO();
                    outCardList[1].MoveUpCardVO();
                    if (this.OutCardsTishi.Count > 0)
                    {
                        this.OutCardsTishi.Clear();
                    }
                    foreach (var outCard in outCardList)
                    {
                        this.OutCardsTishi.Add(outCard);
                    }
                }
            }
        }
        outCardList.Clear();
        outCardList = null;
        return used;
    }

    /// <summary>
    /// Moves up mini single card vo.
    /// </summary>
    /// <returns><c>true</c>, if up mini single card vo was moved, <c>false</c> otherwise.</returns>
    private Boolean MoveUpMiniSingleCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // A SingleRenTen play gets no single from this finder. Otherwise the first unbound card in
        // hand order whose point beats lastMaxPoint is taken, and cards with id 110 or 310 are
        // only noted, not taken. Example: lastMaxPoint 7 with points [3,7,9,12] picks the 9.
        Boolean used = false;
        if (lastCardType == EnumJlhsCardType.SingleRenTen)
        {
            return used;
        }
        Int32 rentenIndex = -1;
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].cardData.Id == 110 || this.cardList[i].cardData.Id == 310)
            {
                rentenIndex = i;
            }
            else if ((Int32)this.cardList[i].cardData.Point > lastMaxPoint && this.cardList[i].IsBindAsJiuPaid == false)
            {
                if (isMoveUp)
                {
                    this.cardList[i].MoveUpCardVO();
                    if (this.OutCardsTishi.Count > 0)
                    {
                        this.OutCardsTishi.Clear();
                    }
                    this.OutCardsTishi.Add(this.cardList[i]);
                }
                used = true;
                break;
            }
        }
        // The noted id card is a fallback: MoveUpMiniSingleRenTenVO is tried only when no other
        // card beats the last play.
        if (!used && rentenIndex != -1)
        {
            used = this.MoveUpMiniSingleRenTenVO(lastCardType, lastMaxPoint, lastOutCardCount, isMoveUp, isContain, cardIdContain);
        }
        return used;
    }

    /// <summary>
    /// Moves up mini single ren ten vo.
    /// </summary>
    /// <returns><c>true</c>, if up mini single ren ten vo was moved, <c>false</c> otherwise.</returns>
    private Boolean MoveUpMiniSingleRenTenVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Also turns down a SingleRenTen play. It picks the first unbound card with id 110 or 310,
        // without regard to lastMaxPoint, and makes it the only hint.
        Boolean used = false;
        if (lastCardType == EnumJlhsCardType.SingleRenTen)
        {
            return used;
        }
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].cardData.Id == 110 || 
                this.cardList[i].cardData.Id == 310)
            {
                if (this.cardList[i].IsBindAsJiuPaid == false)
                {
                    if (isMoveUp)
                    {
                        this.cardList[i].MoveUpCardVO();
                        if (this.OutCardsTishi.Count > 0)
                        {
                            this.OutCardsTishi.Clear();
                        }
                        this.OutCardsTishi.Add(this.cardList[i]);
                    }
                    used = true;
                    break;
                }
            }
        }
        return used;
    }

    /// <summary>
    /// Moves up mini card pair card. lastCardType is not the real form.
    /// </summary>
    /// <returns><c>true</c>, if up mini pair card vo was moved, <c>false</c> otherwise.</returns>
    private Boolean MoveUpMiniPairCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Returns false at once when lastMaxPoint is 15, or when isContain is set with an empty id
        // list. Cards are scanned in hand order, only unbound cards above lastMaxPoint start a
        // candidate, and the scan stops at the first success.
        Int32 count = 0;
        String outCards = String.Empty;
        Boolean isPrintDebugLog = false;
        Boolean use = false;
        if (lastMaxPoint == 15)
        {
            return false;
        }
        if (isContain == true && cardIdContain == String.Empty)
        {
            return false;
        }
        for (Int32 i = 0; i < cardList.Count; i++)
        {
            if ((Int32)this.cardList[i].cardData.Point > lastMaxPoint && this.cardList[i].IsBindAsJiuPaid == false)
            {
                outCards += this.cardList[i].cardData.Id;
                outCards += ';';
                if (isContain == true)
                {
                    // With isContain only the first listed id is used: the card's point is
                    // compared with that id modulo 100, and a card of that point with a different
                    // id becomes the only hint. Example: listed id 205 gives 5, so another unbound
                    // card of point 5 above lastMaxPoint is chosen.
                    var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','),1).Split(',');
                    if (isPrintDebugLog == true)
                    {
                        Debug.Log("000@@@ cardId:" + containes[0] +" // "+ Time.time + " // " + count++);
                        Debug.Log("111@@@ item:" + cardList[i].cardData.Id.ToString() + " // " + Time.time + "  // " + count++);
                    }

                    if (this.cardList[i].cardData.Point == (EnumJlhsCardPoint)(Int32.Parse(containes[0]) % 100))
                    {
                        if (this.cardList[i].cardData.Id != Int32.Parse(containes[0]))
                        {
                            use = true;
                            if (isMoveUp)
                            {
                                this.cardList[i].MoveUpCardVO();
                                if (this.OutCardsTishi.Count > 0)
                                {
                                    this.OutCardsTishi.Clear();
                                }
                                this.OutCardsTishi.Add(this.cardList[i]);
                                if (isPrintDebugLog == true)
                                {
                                    Debug.Log("333@@@ pair cardID" + cardList[i].cardData.Id);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without isContain, card i and the next card are the candidate pair and
                    // JlhsPair decides; for the last card the list stays empty. Example: points
                    // [3,6,6,8] with lastMaxPoint 5 skip card 0 and test cards 1 and 2 first.
                    List<JlhsCardVO> cardPair = new List<JlhsCardVO>();
                    if (i + 1 < cardList.Count)
                    {
                        cardPair.Add(cardList[i]);
                        cardPair.Add(cardList[i + 1]);
                    }
                    if (isPrintDebugLog == true)
                    {
                        Debug.Log("A44 cardList[i]: " + cardList[i].cardData.Id + " // " + Time.time);
                    }

                    if (JlhsPair.IsEffectiveCardType(cardPair))
                    {
                        if (i + 1 >= cardList.Count)
                        {
                            break;
                        }

                        if (isMoveUp)
                        {
                            cardPair[0].MoveUpCardVO();
                            cardPair[1].MoveUpCardVO();
                        }
                        // On this path the hints are replaced even when isMoveUp is false, so a
                        // call that only tests still changes OutCardsTishi.
                        if (this.OutCardsTishi.Count > 0)
                        {
                            this.OutCardsTishi.Clear();
                        }
                        foreach (JlhsCardVO cardVO in cardPair)
                        {
                            this.OutCardsTishi.Add(cardVO);
                        }

                        use = true;
                    }
                    else if (this.cardList[i].cardData.Point == EnumJlhsCardPoint.Four)
                    {
                        // Fours grouped by SortWithSpecialCardType sit at the end and need not be
                        // adjacent, so a Four is paired with later Fours by search. The first
                        // later Four is matched, and the hint holds card i and that Four.
                        for (Int32 j = i + 1; j < cardList.Count; j++)
                        {
                            if (this.cardList[j].cardData.Point == EnumJlhsCardPoint.Four)
                            {
                                if (isMoveUp)
                                {
                                    this.cardList[i].MoveUpCardVO();                                    
                                    this.cardList[j].MoveUpCardVO();
                                }
                                if (this.OutCardsTishi.Count > 0)
                                {
                                    this.OutCardsTishi.Clear();
                                }
                                this.OutCardsTishi.Add(this.cardList[i]);
                                this.OutCardsTishi.Add(this.cardList[j]);
                                use = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                    }
                }
            }

            if (use)
            {
                break;
            }
        }
        if (isPrintDebugLog == true)
        {
            Debug.Log(outCards + " // " + Time.time);
        }
        return use;
    }

    /// <summary>
    /// Moves up mini cannon card vo.
    /// </summary>
    /// <returns><c>true</c>, if up mini cannon card vo was moved, <c>false</c> otherwise.</returns>
    private Boolean MoveUpMiniCannonCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Returns false when lastMaxPoint is 15. Bound cards are counted first; with four or more
        // of them, a bound card cannot start a cannon. Each start card must beat lastMaxPoint and
        // have at least two cards after it.
        Boolean used = false;
        if (lastMaxPoint == 15)
        {
            return used;
        }

        List<JlhsCardVO> cannons = new List<JlhsCardVO>();
        Int32 jiuPaiCount = 0;
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].IsBindAsJiuPaid == true)
            {
                jiuPaiCount++;
            }
        }
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if ((Int32)this.cardList[i].cardData.Point > lastMaxPoint)
            {
                // This stop also applies to the points below that gather cards from the whole
                // hand, so a start in the last two positions is never tried.
                if (i + 1 >= this.cardList.Count ||
                    i + 2 >= this.cardList.Count)
                {
                    break;
                }
                // With fewer than four bound cards any start qualifies; from four on, a bound
                // start card is passed over by the continue below.
                if (jiuPaiCount < 4 || (jiuPaiCount >= 4 && this.cardList[i].IsBindAsJiuPaid == false))
                {
                    // Unbound As and Fours, and Tens bound or not, can lie apart after
                    // SortWithSpecialCardType, so three cards of that point are gathered from the
                    // whole hand, leaving out bound ones. Any other point takes the three cards in
                    // a row from i.
                    if ((this.cardList[i].cardData.Point == EnumJlhsCardPoint.A && this.cardList[i].IsBindAsJiuPaid == false) || 
                        (this.cardList[i].cardData.Point == EnumJlhsCardPoint.Four && this.cardList[i].IsBindAsJiuPaid == false) || 
                        (this.cardList[i].cardData.Point == EnumJlhsCardPoint.Ten))
                    {
                        cannons.Clear();
                        for (Int32 k = 0; k < this.cardList.Count; k++)
                        {
                            if (this.cardList[k].cardData.Point == this.cardList[i].cardData.Point && this.cardList[k].IsBindAsJiuPaid == false)
                            {
                                cannons.Add(this.cardList[k]);
                            }
                            if (cannons.Count >= 3)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        cannons.Clear();
                        cannons.Add(this.cardList[i]);
                        cannons.Add(this.cardList[i + 1]);
                        cannons.Add(this.cardList[i + 2]);
                    }
                    if (JlhsCannon.IsEffectiveCardType(cannons))
                    {
                        // Same listed-id rule as the other finders: every id in cardIdContain must
                        // match a card of this cannon before it is used.
                        if (isContain)
                        {
                            var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                            Int32 containCount = 0;
                            foreach (var contain in containes)
                            {
                                foreach (var card in cannons)
                                {
                                    if (card.cardData.Id.ToString() == contain)
                                    {
                                        containCount++;
                                    }
                                    if (containCount == containes.Length)
                                    {
                                        used = true;
                                        if (isMoveUp)
                                        {
                                            cannons[0].MoveUpCardVO();
                                            cannons[1].MoveUpCardVO();
                                            cannons[2].MoveUpCardVO();
                                            if (this.OutCardsTishi.Count > 0)
                                            {
                                                this.OutCardsTishi.Clear();
                                            }
                                            foreach (var cannon in cannons)
                                            {
                                                this.OutCardsTishi.Add(cannon);
                                            }
                                        }
                                        break;
                                    }
                                }
                                if (used)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            used = true;
                            if (isMoveUp)
                            {
                                cannons[0].MoveUpCardVO();
                                cannons[1].MoveUpCardVO();
                                cannons[2].MoveUpCardVO();
                                if (this.OutCardsTishi.Count > 0)
                                {
                                    this.OutCardsTishi.Clear();
                                }
                                foreach (var cannon in cannons)
                                {
                                    this.OutCardsTishi.Add(cannon);
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    continue;
                }
            }
        }
        cannons.Clear();
        cannons = null;
        return used;
    }

    /// <summary>
    /// Moves up mini boom card vo.
    /// </summary>
    /// <returns><c>true</c>, if up mini boom card vo was moved, <c>false</c> otherwise.</returns>
    private Boolean MoveUpMiniBoomCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Works like the cannon search with four cards and no bound-card count: it returns false
        // at lastMaxPoint 15, needs three cards after the start, gathers unbound As and Fours, and
        // Tens, by point across the hand, and otherwise takes cards i to i + 3.
        Boolean used = false;
        if (lastMaxPoint == 15)
        {
            return used;
        }

        List<JlhsCardVO> booms = new List<JlhsCardVO>();
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if ((Int32)this.cardList[i].cardData.Point > lastMaxPoint)
            {
                if (i + 1 >= this.cardList.Count ||
                    i + 2 >= this.cardList.Count ||
                    i + 3 >= this.cardList.Count)
                {
                    break;
                }

                if ((this.cardList[i].cardData.Point == EnumJlhsCardPoint.A && this.cardList[i].IsBindAsJiuPaid == false) || 
                    (this.cardList[i].cardData.Point == EnumJlhsCardPoint.Four && this.cardList[i].IsBindAsJiuPaid == false) || 
                    (this.cardList[i].cardData.Point == EnumJlhsCardPoint.Ten))
                {
                    booms.Clear();
                    for (Int32 j = 0; j < this.cardList.Count; j++)
                    {
                        if (this.cardList[j].cardData.Point == this.cardList[i].cardData.Point && this.cardList[j].IsBindAsJiuPaid == false)
                        {
                            booms.Add(this.cardList[j]);
                        }
                        if (booms.Count >= 4)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    booms.Clear();
                    booms.Add(this.cardList[i]);
                    booms.Add(this.cardList[i + 1]);
                    booms.Add(this.cardList[i + 2]);
                    booms.Add(this.cardList[i + 3]);
                }
                if (JlhsBoom.IsEffectiveCardType(booms))
                {
                    if (isContain)
                    {
                        var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                        Int32 containCount = 0;
                        foreach (var contain in containes)
                        {
                            foreach (var card in booms)
                            {
                                if (card.cardData.Id.ToString() == contain)
                                {
                                    containCount++;
                                }
                                if (containCount == containes.Length)
                                {
                                    used = true;
                                    if (isMoveUp)
                                    {
                                        booms[0].MoveUpCardVO();
                                        booms[1].MoveUpCardVO();
                                        booms[2].MoveUpCardVO();
                                        booms[3].MoveUpCardVO();
                                        if (this.OutCardsTishi.Count > 0)
                                        {
                                            this.OutCardsTishi.Clear();
                                        }
                                        foreach (var boom in booms)
                                        {
                                            this.OutCardsTishi.Add(boom);
                                        }
                                    }
                                    break;
                                }
                            }
                            if (used)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        used = true;
                        if (isMoveUp)
                        {
                            booms[0].MoveUpCardVO();
                            booms[1].MoveUpCardVO();
                            booms[2].MoveUpCardVO();
                            booms[3].MoveUpCardVO();
                            if (this.OutCardsTishi.Count > 0)
                            {
                                this.OutCardsTishi.Clear();
                            }
                            foreach (var boom in booms)
                            {
                                this.OutCardsTishi.Add(boom);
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
        booms.Clear();
        booms = null;
        return used;
    }

    /// <summary>
    /// Moves up mini dragon card vo.
    /// </summary>
    /// <returns><c>true</c>, if up mini dragon card vo was moved, <c>false</c> otherwise.</returns>
    private Boolean MoveUpMiniDragonCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Returns false when lastMaxPoint is 14. From each unbound start card above lastMaxPoint
        // it builds a run of exactly lastOutCardCount cards: first down through earlier cards one
        // point lower each time, then up from the start card through later cards one point higher.
        // Only the start card must beat lastMaxPoint. A full run that holds every listed id ends
        // the search; otherwise it is cleared and the next start is tried.
        Boolean used = false;
        if (lastMaxPoint == 14)
        {
            return used;
        }
        Boolean isContainFound = false;
        List<JlhsCardVO> dragon = new List<JlhsCardVO>();
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            Debug.Log(cardList[i].Name + " " + DateTime.Now);
            if (dragon.Count == 0)
            {
                if ((Int32)this.cardList[i].cardData.Point <= lastMaxPoint)
                {
                    continue;
                }
            }
            else
            {
                
            }
            // A bound card cannot start a run and is skipped before anything is added.
            if (this.cardList[i].IsBindAsJiuPaid == false)
            {
                dragon.Add(this.cardList[i]);
            }
            else
            {
                continue;
            }


            // Example: lastOutCardCount 5, lastMaxPoint 6, points [3,5,6,7,8,9]. Cards 3, 5 and 6
            // cannot start. At 7 the downward walk adds 6 and 5 and passes over 3, then the upward
            // walk adds 8 and 9, making five cards.
            Int32 preIndex = i;
            for (Int32 k = i - 1; k >= 0; k--)
            {
                if (this.cardList[k].cardData.Point == this.cardList[preIndex].cardData.Point - 1 && this.cardList[k].IsBindAsJiuPaid == false)
                {
                    dragon.Add(this.cardList[k]);

                    preIndex = k;
                }
                if (dragon.Count == lastOutCardCount)
                {
                    break;
                }
            }

            if (dragon.Count == lastOutCardCount)
            {
                if (isContain)
                {
                    var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                    Int32 containCount = 0;
                    
                    foreach (var contain in containes)
                    {
                        foreach (var card in dragon)
                        {
                            if (card.cardData.Id.ToString() == contain)
                            {
                                containCount++;
                            }
                            if (containCount == containes.Length)
                            {
                                isContainFound = true;
                            }
                        }
                    }
                }
                else
                {
                    isContainFound = true;
                }
            }
            if (isContainFound)
            {
                break;
            }
            // preIndex goes back to the start card, so the upward walk goes on from it and not
            // from the lowest card the downward walk reached.
            preIndex = i;
            for (Int32 j = i + 1; j < this.cardList.Count; j++)
            {
                if (j >= this.cardList.Count)
                {
                    break;
                }
                if (this.cardList[j].cardData.Point == this.cardList[preIndex].cardData.Point + 1 && this.cardList[j].IsBindAsJiuPaid == false)
                {
                    dragon.Add(this.cardList[j]);

                    preIndex = j;
                }
                if (dragon.Count == lastOutCardCount)
                {
                    if (isContain)
                    {
                        var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                        Int32 containCount = 0;
                        foreach (var contain in containes)
                        {
                            foreach (var card in dragon)
                            {
                                if (card.cardData.Id.ToString() == contain)
                                {
                                    containCount++;
                                }
                                if (containCount == containes.Length)
                                {
                                    isContainFound = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        isContainFound = true;
                    }
                }
                if (isContainFound)
                {
                    break;
                }
            }

            if (dragon.Count == lastOutCardCount)
            {
                if (isContain)
                {
                    var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                    Int32 containCount = 0;
                    foreach (var contain in containes)
                    {
                        foreach (var card in dragon)
                        {
                            if (card.cardData.Id.ToString() == contain)
                            {
                                containCount++;
                            }
                            if (containCount == containes.Length)
                            {
                                isContainFound = true;
                            }
                        }
                    }
                }
                else
                {
                    isContainFound = true;
                }
            }
            if (isContainFound)
            {
                break;
            }

            dragon.Clear();
        }

        // The run is sorted and tested by JlhsDragon. If no start gave a full run, the list was
        // cleared and is empty here.
        dragon.Sort();
        if (JlhsDragon.IsEffectiveCardType(dragon))
        {
            if (isContain)
            {
                var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                Int32 containCount = 0;
                foreach (var contain in containes)
                {
                    foreach (var card in dragon)
                    {
                        if (card.cardData.Id.ToString() == contain)
                        {
                            containCount++;
                        }
                        if (containCount == containes.Length)
                        {
                            used = true;
                            if (isMoveUp)
                            {
                                for (Int32 k = 0; k < dragon.Count; k++)
                                {
                                    dragon[k].MoveUpCardVO();
                                }
                                if (this.OutCardsTishi.Count > 0)
                                {
                                    this.OutCardsTishi.Clear();
                                }
                                foreach (var item in dragon)
                                {
                                    this.OutCardsTishi.Add(item);
                                }
                            }
                            break;
                        }
                    }
                    if (used)
                    {
                        break;
                    }
                }
            }
            else
            {
                used = true;
                if (isMoveUp)
                {
                    for (Int32 k = 0; k < dragon.Count; k++)
                    {
                        dragon[k].MoveUpCardVO();
                    }
                    if (this.OutCardsTishi.Count > 0)
                    {
                        this.OutCardsTishi.Clear();
                    }
                    foreach (var item in dragon)
                    {
                        this.OutCardsTishi.Add(item);
                    }
                }
            }
        }
        dragon.Clear();
        dragon = null;
        return used;
    }

    /// <summary>
    /// Moves up mini double dragon card vo.
    /// </summary>
    /// <returns><c>true</c>, if up mini double dragon card vo was moved, <c>false</c> otherwise.</returns>
    private Boolean MoveUpMiniDoubleDragonCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Returns false when lastMaxPoint is 14. A start is two adjacent unbound cards of equal
        // point above lastMaxPoint. The run grows down through earlier adjacent equal pairs one
        // point lower, then up from i + 2 through adjacent pairs one point above the pair at
        // preIndex, two cards per step, until it holds lastOutCardCount cards.
        Boolean used = false;
        if (lastMaxPoint == 14)
        {
            return false;
        }

        Boolean isContainFound = false;
        List<JlhsCardVO> doubleDragon = new List<JlhsCardVO>();
        Int32 preIndex = -1;


        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (i + 1 >= this.cardList.Count)
            {
                break;
            }
            if ((Int32)this.cardList[i].cardData.Point > lastMaxPoint && 
                this.cardList[i].IsBindAsJiuPaid == false && 
                this.cardList[i + 1].cardData.Point == this.cardList[i].cardData.Point && 
                this.cardList[i + 1].IsBindAsJiuPaid == false)
            {
                preIndex = i;
                doubleDragon.Add(this.cardList[i]);
                doubleDragon.Add(this.cardList[i + 1]);
                // A pair here needs k − 1 ≥ 0, and after a match k drops once more so the second
                // card of that pair is not looked at again.
                for (Int32 k = i - 1; k > -1; k--)
                {
                    if (k - 1 < 0)
                    {
                        break;
                    }
                    if (this.cardList[k].cardData.Point + 1 == this.cardList[preIndex].cardData.Point && 
                        this.cardList[k].IsBindAsJiuPaid == false && 
                        this.cardList[k - 1].cardData.Point == this.cardList[k].cardData.Point && 
                        this.cardList[k - 1].IsBindAsJiuPaid == false)
                    {
                        doubleDragon.Add(this.cardList[k]);
                        doubleDragon.Add(this.cardList[k - 1]);
                        preIndex = k;
                        k--;
                    }
                    if (doubleDragon.Count == lastOutCardCount)
                    {
                        break;
                    }
                }
                if (doubleDragon.Count == lastOutCardCount)
                {
                    if (isContain)
                    {
                        var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                        Int32 containCount = 0;
                        foreach (var contain in containes)
                        {
                            foreach (var card in doubleDragon)
                            {
                                if (card.cardData.Id.ToString() == contain)
                                {
                                    containCount++;
                                }
                                if (containCount == containes.Length)
                                {
                                    isContainFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        isContainFound = true;
                    }
                }
                if (isContainFound)
                {
                    break;
                }

                // preIndex is not reset to i here, so the upward search compares against the last
                // pair added. Example: lastOutCardCount 6, lastMaxPoint 4, points [5,5,6,6,7,7].
                // The start is 5,5 at i = 0 and nothing lies below it; k = 2 adds 6,6 and jumps to
                // 4, which adds 7,7 and completes six cards.
                for (Int32 k = i + 2; k < this.cardList.Count; k++)
                {
                    if (k + 1 >= this.cardList.Count)
                    {
                        break;
                    }
                    if (this.cardList[k].cardData.Point - 1 == this.cardList[preIndex].cardData.Point && 
                        this.cardList[k].IsBindAsJiuPaid == false && 
                        this.cardList[k + 1].cardData.Point == this.cardList[k].cardData.Point && 
                        this.cardList[k + 1].IsBindAsJiuPaid == false)
                    {
                        doubleDragon.Add(this.cardList[k]);
                        doubleDragon.Add(this.cardList[k + 1]);
                        preIndex = k;
                        k++;
                    }
                    if (doubleDragon.Count == lastOutCardCount)
                    {
                        break;
                    }
                }
                if (doubleDragon.Count == lastOutCardCount)
                {
                    if (isContain)
                    {
                        var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                        Int32 containCount = 0;
                        foreach (var contain in containes)
                        {
                            foreach (var card in doubleDragon)
                            {
                                if (card.cardData.Id.ToString() == contain)
                                {
                                    containCount++;
                                }
                                if (containCount == containes.Length)
                                {
                                    isContainFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (isContainFound || !isContain)
                    {
                        isContainFound = true;
                        break;
                    }
                    // A full run without the required ids is dropped, and the next start is tried.
                    doubleDragon.Clear();
                }
                else
                {
                    doubleDragon.Clear();
                }
            }
        }

        // Sorted and passed to JlhsDoubleDragon; the hint is written only if that test and, with
        // isContain, the listed-id test both pass.
        doubleDragon.Sort();
        if (JlhsDoubleDragon.IsEffectiveCardType(doubleDragon))
        {
            if (isContain)
            {
                var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                Int32 containCount = 0;
                foreach (var contain in containes)
                {
                    foreach (var card in doubleDragon)
                    {
                        if (card.cardData.Id.ToString() == contain)
                        {
                            containCount++;
                        }
                        if (containCount == containes.Length)
                        {
                            used = true;
                            if (isMoveUp)
                            {
                                for (Int32 k = 0; k < doubleDragon.Count; k++)
                                {
                                    doubleDragon[k].MoveUpCardVO();
                                }
                                if (this.OutCardsTishi.Count > 0)
                                {
                                    this.OutCardsTishi.Clear();
                                }
                                foreach (var item in doubleDragon)
                                {
                                    this.OutCardsTishi.Add(item);
                                }
                            }
                            break;
                        }
                    }
                    if (used)
                    {
                        break;
                    }
                }
            }
            else
            {
                used = true;
                if (isMoveUp)
                {
                    for (Int32 k = 0; k < doubleDragon.Count; k++)
                    {
                        doubleDragon[k].MoveUpCardVO();
                    }
                    if (this.OutCardsTishi.Count > 0)
                    {
                        this.OutCardsTishi.Clear();
                    }
                    foreach (var item in doubleDragon)
                    {
                        this.OutCardsTishi.Add(item);
                    }
                }
            }
        }

        doubleDragon.Clear();
        doubleDragon = null;
        return used;
    }

    /// <summary>
    /// Moves up mini double red ten card vo.
    /// </summary>
    /// <returns><c>true</c>, if up mini double red ten card vo was moved, <c>false</c> otherwise.</returns>
    private Boolean MoveUpMiniDoubleRedTenCardVO(EnumJlhsCardType lastCardType, Int32 lastMaxPoint, Int32 lastOutCardCount, Boolean isMoveUp, Boolean isContain, String cardIdContain)
    {
        // Takes the first two cards with id 310 or 110, bound or not, and looks at neither
        // lastMaxPoint nor lastOutCardCount. JlhsDoubleRedTen decides whether the sorted pair is
        // valid, and the listed-id rule applies when isContain is set.
        Boolean used = false;
        List<JlhsCardVO> doubleTen = new List<JlhsCardVO>();
        for (Int32 i = 0; i < this.cardList.Count; i++)
        {
            if (this.cardList[i].cardData.Id == 310 || this.cardList[i].cardData.Id == 110)
            {
                doubleTen.Add(this.cardList[i]);
                if (doubleTen.Count == 2)
                {
                    break;
                }
            }
        }
        doubleTen.Sort();
        if (JlhsDoubleRedTen.IsEffectiveCardType(doubleTen))
        {
            if (isContain)
            {
                var containes = cardIdContain.Remove(cardIdContain.LastIndexOf(','), 1).Split(',');
                Int32 containCount = 0;
                foreach (var contain in containes)
                {
                    foreach (var card in doubleTen)
                    {
                        if (card.cardData.Id.ToString() == contain)
                        {
                            containCount++;
                        }
                        if (containCount == containes.Length)
                        {
                            used = true;
                            if (isMoveUp)
                            {
                                doubleTen[0].MoveUpCardVO();
                                doubleTen[1].MoveUpCardVO();
                                if (this.OutCardsTishi.Count > 0)
                                {
                                    this.OutCardsTishi.Clear();
                                }
                                foreach (var doubleRenTen in doubleTen)
                                {
                                    this.OutCardsTishi.Add(doubleRenTen);
                                }
                            }
                            break;
                        }
                    }
                    if (used)
                    {
                        break;
                    }
                }
            }
            else
            {
                used = true;
                if (isMoveUp)
                {
                    doubleTen[0].MoveUpCardVO();
                    doubleTen[1].MoveUpCardVO();
                    if (this.OutCardsTishi.Count > 0)
                    {
                        this.OutCardsTishi.Clear();
                    }
                    foreach (var doubleRenTen in doubleTen)
                    {
                        this.OutCardsTishi.Add(doubleRenTen);
                    }
                }
            }
        }
        doubleTen.Clear();
        doubleTen = null;
        return used;
    }
    #endregion Public Method.

    #region Property
    /// <summary>
    /// 卡牌数量.
    /// </summary>
    /// <value>The count.</value>
    public Int32 Count
    {
        // Reads the live list, so adds, removals and sorts show at once; it can be read only
        // before Dispose sets the list to null.
        get { return this.cardList.Count; }
    }

    /// <summary>
    /// Gets or sets the initial positon.
    /// </summary>
    /// <value>The initial positon.</value>
    public Vector3 InitialPositon
    {
        // Plain get and set of the vector set in the constructor; changing it moves no card.
        get { return initialPositon; }
        set { initialPositon = value; }
    }
    #endregion
}
