/*
 * Wraps one card's data and its scene object, tracks whether the card is raised in the hand, and
 * turns mouse input into selection and raise/lower requests. Once AddMouseEvent attaches the
 * handlers to the MouseEvent component added in the constructor, they write shared state held in
 * static JlhsCardConstant members and call back into the owning JlhsCardListVO. A press records
 * the card and decides whether release will raise or lower; dragging over other cards adds them to
 * the selection; release asks the list to move the selection. When a judge has been recorded and
 * it is the local player's turn, a press can also ask the list to raise a suggested set matching
 * the last played type.
 */
using System;
using UnityEngine;

public class JlhsCardVO : IDisposable , IComparable<JlhsCardVO>
{
    /// <summary>
    /// Owning hand, used by the handlers for range selection, suggestions and group moves, and
    /// released on explicit dispose.
    /// </summary>
    private JlhsCardListVO cardListVO;

    public JlhsCardData cardData;
    public GameObject cardVO;
    public GameObject hightLight;
    //mouse event
    private MouseEvent mouseEvent;
    private bool isSelected;
    private Color defaultColor;
    //card position of moveup or movedown
    private float UpPosition = -1.75f;
    private float DonwPositon = -1.85f;
    /// <summary>
    /// True while the card is raised; a press reads it to choose whether release raises or lowers.
    /// </summary>
    private bool haveMoveUp;
    /// <summary>
    /// Backing field for IsBindAsJiuPaid.
    /// </summary>
    private bool isBindAsJiuPaid;
    private bool isDisposed;

    /// <summary>
    /// Stays null until RecordGameJudgeData is called; while null, a press never triggers the
    /// suggested raise.
    /// </summary>
    private JlhsGameJudge gameJudge;
	public JlhsCardVO(JlhsCardData cardData, GameObject card , JlhsCardListVO cardListVO)
    {
        this.cardListVO = cardListVO;
        this.cardData = cardData;
        this.cardVO = card;
        this.hightLight = null;
        this.isSelected = false;
        this.haveMoveUp = false;
        this.isDisposed = false;

        // Handlers are not attached here; they only run after AddMouseEvent.
        mouseEvent = cardVO.AddComponent<MouseEvent>();
        // Captured once so hover and selection tints can be undone by the move methods and by
        // mouse exit.
        defaultColor = cardVO.renderer.material.color;
        // Every card starts hidden until Display is called.
        Initialization();
	}

    /// <summary>
    /// init property value ,all of property is default
    /// </summary>
    private void Initialization()
    {
        HideCard();
    }

    public bool IsDisposed 
    {
        get { return isDisposed; }
    }

    #region dispose
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// An explicit Dispose disposes the card data and destroys the card object and its highlight;
    /// the finalizer path only sets the flag. After the first call, later calls do nothing more.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            { 
                cardData.Dispose();
                if (cardVO != null)
                    GameObject.DestroyObject(cardVO);
                if (hightLight != null)
                    GameObject.DestroyObject(hightLight);

                mouseEvent = null;
                cardListVO = null;
            }
        }

        isDisposed = true;
    }

    ~JlhsCardVO()
    {
        Dispose(false);
    }
    
    #endregion

    /// <summary>
    /// Same point ordering as CompareTo; the instance it is called on is not used.
    /// </summary>
    public int Compare(JlhsCardVO first, JlhsCardVO second)
    {
        int flag = 0;
        if (first.cardData.Point < second.cardData.Point)
            flag = -1;
        else if (first.cardData.Point == second.cardData.Point)
            flag = 0;
        else
            flag = 1;

        return flag;
    }

    #region IComparable<JlhsCardVO> Members

    /// <summary>
    /// Orders by Point ascending: points 3 and 5 give -1, 5 and 3 give 1, equal points give 0.
    /// </summary>
    public int CompareTo(JlhsCardVO other)
    {
        int flag = 0;
        if (this.cardData.Point < other.cardData.Point)
            flag = -1;
        else if (this.cardData.Point == other.cardData.Point)
            flag = 0;
        else
            flag = 1;

        return flag;
    }
    #endregion

    /// <summary>
    /// Exchanges card objects and data between two wrappers while each wrapper keeps its original
    /// object name. Trace with this holding A (name nA) and other holding B (name nB): other ends
    /// with A renamed nB, this ends with B renamed nA. This side receives a new JlhsCardData built
    /// from other's Id, not other's data object.
    /// </summary>
    public void Swap(JlhsCardVO other) 
    {
        JlhsCardData tempData = new JlhsCardData(other.cardData.Id); 
        GameObject temp = other.cardVO;

        other.cardData = this.cardData;
        other.cardVO = this.cardVO;
        // Must be read before the next line renames this card's object, since Name reads
        // cardVO.name.
        string thisName = Name;
        other.cardVO.name = temp.name;

        temp.name = thisName;
        this.cardData = tempData;
        this.cardVO = temp;
    }

    /// <summary>
    /// add mouse event for card
    /// </summary>
    public void AddMouseEvent() 
    {
        // Each call adds one more subscription, so calling it twice makes each handler run twice
        // per event.
        mouseEvent.MouseDown += new MouseEvent.EventHandler(OnMouseDownHandler);
        mouseEvent.MouseUp += new MouseEvent.EventHandler(OnMouseUpHandler);
        mouseEvent.MouseEnter += new MouseEvent.EventHandler(OnMouseEnterHandler);
        mouseEvent.MouseExit += new MouseEvent.EventHandler(OnMouseExitHandler);
    }

    /// <summary>
    /// remove mouse envet for card
    /// </summary>
    public void RemoveMouseEvent() 
    {
        // Works with fresh delegate instances because delegates with the same target and method
        // compare equal.
        mouseEvent.MouseDown -= new MouseEvent.EventHandler(OnMouseDownHandler);
        mouseEvent.MouseUp -= new MouseEvent.EventHandler(OnMouseUpHandler);
        mouseEvent.MouseEnter -= new MouseEvent.EventHandler(OnMouseEnterHandler);
        mouseEvent.MouseExit -= new MouseEvent.EventHandler(OnMouseExitHandler);
    }

    public void RecordGameJudgeData(JlhsGameJudge gameJudge) 
    {
        this.gameJudge = gameJudge;
    }

    #region card mouse event handler

    private void OnMouseDownHandler(GameObject sender)
    {
        // Starts a drag; OnMouseEnterHandler uses this flag to add hovered cards to the selection.
        JlhsCardConstant.IsMouseDown = true;
        //try to add card to MouseDown list ,and record the card which is selected.
        if (!JlhsCardConstant.CardListBySelected.Contains(this.Name))
            JlhsCardConstant.CardListBySelected.Add(this.Name);
        this.isSelected = true;
        // Decided from the pressed card alone: a raised card makes release lower the selection, a
        // lowered one makes it raise it.
        JlhsCardConstant.NextBehavior = haveMoveUp == true ? EnumYbhsCardBehavior.MoveDown : EnumYbhsCardBehavior.MoveUp;

        //when is other player's turn ,you can't move up/move down cards.
        if (gameJudge == null)
            return;
        // The suggested raise applies only when pressing a lowered card.
        if (JlhsCardConstant.NextBehavior == EnumYbhsCardBehavior.MoveDown)
            return;
        // Continues only when the judge's current seat equals the local player's desk direction.
        if (gameJudge.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection)
            return;
        
        string temp = string.Empty;
        // Count of raised cards, with temp filled by the list and later passed on to
        // MoveUpMiniCardVO.
        int count = cardListVO.GetCounterMoveUpCards(ref temp);
        int selectedSize = JlhsCardConstant.CardListBySelected.Count;
        // Single types never suggest. Dragon needs raised plus selected of at least 2 (1 raised
        // and 1 selected gives 2 and triggers), DoubleDragon at least 3; both append the list's
        // ids to temp. The other four types always suggest and replace temp. Any type not listed
        // does nothing.
        switch (gameJudge.LastCardType) 
        { 
            case EnumJlhsCardType.SingleCard :
            case EnumJlhsCardType.SingleRenTen :
                break;
            case EnumJlhsCardType.Dragon:
                if (count + selectedSize >= 2)
                {
                    temp += cardListVO.GetCardIds();
                    cardListVO.MoveUpMiniCardVO(gameJudge.LastCardType, gameJudge.LastMaxPoint, gameJudge.LastOutCardCount, true, true, temp);
                }
                break;
            case EnumJlhsCardType.DoubleDragon:
                if (count + selectedSize >= 3)
                {
                    temp += cardListVO.GetCardIds();
                    cardListVO.MoveUpMiniCardVO(gameJudge.LastCardType, gameJudge.LastMaxPoint, gameJudge.LastOutCardCount, true, true, temp);
                }
                break;
            case EnumJlhsCardType.Pair:
            case EnumJlhsCardType.Cannon:
            case EnumJlhsCardType.Boom:
            case EnumJlhsCardType.DoubleRedTen:
                temp = cardListVO.GetCardIds();
                cardListVO.MoveUpMiniCardVO(gameJudge.LastCardType, gameJudge.LastMaxPoint, gameJudge.LastOutCardCount, true, true, temp);
                break;
        }

    }

    private void OnMouseEnterHandler(GameObject sender)
    { 
        // While dragging, every card entered joins the selection once and is tinted.
        if (JlhsCardConstant.IsMouseDown)
        {
            this.isSelected = true;
            if(!JlhsCardConstant.CardListBySelected.Contains(this.Name))
                JlhsCardConstant.CardListBySelected.Add(this.Name);
            sender.renderer.material.color = ConstString.CardMouseEnterColor;
        }

        // Hover tint applies even without a drag; OnMouseExitHandler removes it.
        sender.renderer.material.color = ConstString.CardMouseEnterColor;
        //find batch selected cards
        if (JlhsCardConstant.CardListBySelected.Count > 0)
        {
            // The first entry is where the drag started. Both numbers are parsed from the name
            // from its eighth character on, so a name without an integer there throws. First 3 and
            // entering 5 gives RightToLeft; entering 2 gives LefToRight.
            string firstCard = JlhsCardConstant.CardListBySelected[0];
            int firstNum = int.Parse(firstCard.Substring(7).Trim());
            int lastNum = int.Parse(cardVO.name.Substring(7).Trim());
            //check card direction
            if (firstNum >= lastNum)
                JlhsCardConstant.CardDirection = HsCardMouseDirectionEnum.LefToRight;
            else
                JlhsCardConstant.CardDirection = HsCardMouseDirectionEnum.RightToLeft;
            cardListVO.GetCardsAsSelected(defaultColor, firstNum, lastNum);
        }
    }

    

    private void OnMouseExitHandler(GameObject sender)
    {
        // During a drag the tint stays, so the selected range remains visible.
        if (!JlhsCardConstant.IsMouseDown)
        {
            sender.renderer.material.color = this.defaultColor;
        }
    }

    private void OnMouseUpHandler(GameObject sender)
    {
        // Ends the drag; the chosen behavior is applied to the whole hand, whichever card receives
        // the release.
        JlhsCardConstant.IsMouseDown = false;

        switch (JlhsCardConstant.NextBehavior)
        {
            case EnumYbhsCardBehavior.MoveUp:
                cardListVO.MoveUpCards();
                break;
            case EnumYbhsCardBehavior.MoveDown:
                cardListVO.MoveDownCards();
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Clears selection and tint; if already raised it does not move again.
    /// </summary>
    public void MoveUpCardVO() 
    {
        isSelected = false;
        if (haveMoveUp)
        {
            cardVO.renderer.material.color = defaultColor;
            return;
        }
        cardVO.transform.position = new Vector3(cardVO.transform.position.x, UpPosition, cardVO.transform.position.z);
        cardVO.renderer.material.color = defaultColor;
        haveMoveUp = true;
    }

    /// <summary>
    /// Not raised means only the tint is reset. A card at y of -1.90 or lower is left unmoved with
    /// its flag and tint unchanged.
    /// </summary>
    public void MoveDownCardVO() 
    {
        isSelected = false;
        if (!haveMoveUp) 
        {
            cardVO.renderer.material.color = defaultColor;
            return;
        }
        if (cardVO.transform.position.y <= -1.90f) 
            return;
        cardVO.transform.position = new Vector3(cardVO.transform.position.x, DonwPositon, cardVO.transform.position.z);
        cardVO.renderer.material.color = defaultColor;
        haveMoveUp = false;

    }

    public string Name 
    {
        get { return cardVO.name; }
    }

    public void HideCard() 
    {
        cardVO.active = false;
    }

    public void Display() 
    {
        cardVO.active = true;
    }

    public bool HaveMoveUp 
    {
        get { return haveMoveUp; }
        set { haveMoveUp = value; }
    }

    /// <summary>
    /// Setting true adds a child named "HightLight" from the Highlight4 prefab unless a direct
    /// child with that name exists, offset slightly in z and parented so it follows the card.
    /// Setting false only clears the flag and leaves any highlight in place.
    /// </summary>
    public bool IsBindAsJiuPaid
    {
        get { return isBindAsJiuPaid; }
        set { 
            isBindAsJiuPaid = value;
            if (isBindAsJiuPaid) 
            {
                foreach (Transform tf in this.cardVO.transform)
                { 
                    if(tf.gameObject.name == "HightLight")
                        return;
                }
                hightLight = GameObject.Instantiate(YbhsResourceInAssetsBundle.Prefabs["Highlight4"] as GameObject) as GameObject;
                hightLight.name = "HightLight";
                Vector3 cardPosition = cardVO.transform.position;
                cardPosition.z -= 0.00005f;
                hightLight.transform.position = cardPosition;
                hightLight.transform.parent = cardVO.transform;
            }
        }
    }

    public bool IsSelected 
    {
        get { return isSelected; }
        set { isSelected = value; }
    }
}
