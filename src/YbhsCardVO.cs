/*
 * Wraps one card in the hand by pairing a YbhsCardData with its scene object, raising or lowering
 * that object between two heights. Mouse input becomes a shared selection held in static
 * YbhsCardConstant fields. A press records the card and decides whether the release will raise or
 * lower. Entering other cards while pressed extends the range through the owning YbhsCardListVO,
 * and the release tells that list to move the whole selection. Handlers run only after
 * AddMouseEvent. A YbhsGameJudge set through RecordGameJudgeData enables automatic raising on the
 * local player's turn.
 */
using System;
using UnityEngine;


/// <summary>
/// 游戏上牌的信息
/// </summary>
public class YbhsCardVO : IDisposable, IComparable<YbhsCardVO>
{
    /// <summary>
    /// 浮动的位置
    /// </summary>
    private float UpPosition = -1.75f;
    /// <summary>
    /// 还原后的位置
    /// </summary>
    private float DonwPositon = -1.85f;

    /// <summary>
    /// Owning hand list; the mouse handlers call it to mark, raise and lower the selected cards.
    /// </summary>
    private YbhsCardListVO cardListVO;
    public YbhsCardData cardData;
    public GameObject cardVO;
    public GameObject hightLight;
    /// <summary>
    /// MouseEvent component added to the card object in the constructor; Swap exchanges it together
    /// with the object so it stays on the object this instance owns.
    /// </summary>
    private MouseEvent mouseEvent;
    /// <summary>
    /// How many times the four handlers are subscribed on mouseEvent; it starts at zero, and Swap
    /// uses it to move the same number of subscriptions.
    /// </summary>
    private int mouseEventCount;
    private bool isSelected;
    /// <summary>
    /// Material color captured at construction; moves and mouse exit restore the card to it, and it
    /// is passed to the list when a drag marks a range.
    /// </summary>
    private Color defaultColor;
    /// <summary>
    /// True while the card sits at UpPosition; a press reads it to choose whether the release
    /// raises or lowers the selection.
    /// </summary>
    private bool haveMoveUp;
    private bool isBindAsJiuPaid;
    private bool isDisposed;
    /// <summary>
    /// Null until RecordGameJudgeData is called; while null a press only selects and never triggers
    /// automatic raising.
    /// </summary>
    private YbhsGameJudge gameJudge;
    

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="cardData">游戏数据</param>
    /// <param name="card">对应的卡片</param>
    /// <param name="cardListVO"></param>
    public YbhsCardVO(YbhsCardData cardData,GameObject card,YbhsCardListVO cardListVO)
    {
        this.cardListVO = cardListVO;
        this.cardData = cardData;
        this.cardVO = card;
        this.hightLight = null;
        this.isSelected = false;
        this.haveMoveUp = false;
        this.isDisposed = false;
        // No handler is subscribed yet; the card ignores the mouse until AddMouseEvent is called.
        this.mouseEvent = cardVO.AddComponent<MouseEvent>();
        this.defaultColor = cardVO.renderer.material.color;
        Initialization();
    }

    /// <summary>
    /// 初始化--去掉构造方法
    /// </summary>
    private void Initialization()
    {
        // Cards start inactive and stay hidden until Display is called.
        HideCard();
    }

    /// <summary>
    /// 只读属性--IsDisposed 是否已经释偿
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    /// <summary>
    /// 释偿对象
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 重载--释偿方法
    /// </summary>
    /// <param name="Diposing"></param>
    protected void Dispose(bool Diposing)
    {
        // Repeat calls do nothing; only the explicit Dispose path touches other objects, while the
        // finalizer path just sets the flag.
        if (!isDisposed)
        {
            if (Diposing)
            {
                // The card data is disposed along with the card, so this instance owns the
                // YbhsCardData it holds.
                cardData.Dispose();


                // Exceptions from destroying the objects are swallowed so the references below are
                // still cleared and the flag still set.
                try
                {
                    if (cardVO != null) UnityEngine.Object.DestroyObject(cardVO);
                    if (hightLight != null) UnityEngine.Object.DestroyObject(hightLight);
                }
                catch (Exception)
                {
                }
                this.mouseEvent = null;
                this.cardListVO = null;
                this.gameJudge = null;
            }
        }
        isDisposed = true;
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    ~YbhsCardVO()
    {
        Dispose(false);
    }

    #region Compare 成员
    /// <summary>
    /// 比较两张卡的点数，用来提供自定义排序方式
    /// </summary>
    /// <param name="first"></param>
    /// <param name="second"></param>
    /// <returns>小于0：第1个比较数小于第2个比较数 等于0：第1个比较数等于第2个比较数 大于0：第1个比较数大于第2个比较数</returns>
    public int Compare(YbhsCardVO first, YbhsCardVO second)
    {
        // Orders first against second by cardData.Point alone, ignoring this instance; e.g. points
        // 3 and 7 give -1, 7 and 3 give 1, equal points give 0.
        int result = 0;
        if (first.cardData.Point < second.cardData.Point)
        {
            result = -1;
        }
        else if (first.cardData.Point == second.cardData.Point)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }
    #endregion

    #region IComparable<CardVO> 成员
    /// <summary>
    /// 实现接口IComparable&lt;CardVO&gt;方法CompareTo，用来提供默认排序方式
    /// </summary>
    /// <param name="other"></param>
    /// <returns>小于0：第1个比较数小于第2个比较数 等于0：第1个比较数等于第2个比较数 大于0：第1个比较数大于第2个比较数</returns>
    public int CompareTo(YbhsCardVO other)
    {
        // Same point ordering as Compare, with this card as the first operand, so a default sort
        // puts lower points first.
        int result = 0;
        if (cardData.Point < other.cardData.Point)
        {
            result = -1;
        }
        else if (cardData.Point == other.cardData.Point)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }
    #endregion

    /// <summary>
    /// 交换两张卡的数据（用到排序）
    /// </summary>
    /// <param name="other"></param>
    public void Swap(YbhsCardVO other)
    {
        // Objects and data change hands while each instance keeps its name. If this owns object A
        // named nA and other owns B named nB, then afterwards other owns A renamed nB and this
        // owns B renamed nA. This side gets a fresh YbhsCardData built from other's id rather than
        // other's instance.
        YbhsCardData tmpData = new YbhsCardData(other.cardData.Id);
        GameObject gameobj = other.cardVO;
        string tmpName = Name;
        int thisCount = this.mouseEventCount;
        int otherCount = other.mouseEventCount;
        while (this.mouseEventCount > 0) this.RemoveMouseEvent();
        while (other.mouseEventCount > 0) other.RemoveMouseEvent();
        MouseEvent tmpEvent = other.mouseEvent;
        other.mouseEvent = this.mouseEvent;
        this.mouseEvent = tmpEvent;
        for (int i = 0; i < thisCount; i++) this.AddMouseEvent();
        for (int i = 0; i < otherCount; i++) other.AddMouseEvent();

        // The renaming keeps each instance's Name, and so the index parsed from it on mouse enter,
        // in place while the visuals move.
        other.cardData = this.cardData;
        other.cardVO = this.cardVO;
        other.cardVO.name = gameobj.name;

        gameobj.name = tmpName;
        this.cardData = tmpData;
        this.cardVO = gameobj;
    }

    /// <summary>
    /// 增加鼠标事件
    /// </summary>
    public void AddMouseEvent()
    {
        // Each call adds one more subscription of all four handlers, so two calls make each
        // handler run twice per event.
        mouseEvent.MouseDown += new MouseEvent.EventHandler(OnMouseDownHandler);
        mouseEvent.MouseUp += new MouseEvent.EventHandler(OnMouseUpHandler);
        mouseEvent.MouseEnter += new MouseEvent.EventHandler(OnMouseEnterHandler);
        mouseEvent.MouseExit += new MouseEvent.EventHandler(OnMouseExitHandler);
        mouseEventCount++;
    }

    /// <summary>
    /// 删除鼠标事件
    /// </summary>
    public void RemoveMouseEvent()
    {
        // Each removal takes off one matching subscription of the method on this instance; the
        // counter never drops below zero.
        mouseEvent.MouseDown -= new MouseEvent.EventHandler(OnMouseDownHandler);
        mouseEvent.MouseUp -= new MouseEvent.EventHandler(OnMouseUpHandler);
        mouseEvent.MouseEnter -= new MouseEvent.EventHandler(OnMouseEnterHandler);
        mouseEvent.MouseExit -= new MouseEvent.EventHandler(OnMouseExitHandler);
        if (mouseEventCount > 0) mouseEventCount--;
    }

    /// <summary>
    /// 设置卡牌信息
    /// </summary>
    /// <param name="gameJudge"></param>
    public void RecordGameJudgeData(YbhsGameJudge gameJudge)
    {
        this.gameJudge = gameJudge;
    }

    /// <summary>
    /// 处理手牌点击的方法
    /// </summary>
    /// <param name="sender"></param>
    private void OnMouseDownHandler(GameObject sender)
    {
        //设置牌为可选中状态
        YbhsCardConstant.IsMouseDown = true;
        // The selection list holds object names without duplicates, in the order cards were
        // touched; its first entry is the drag's starting card.
        if (!(YbhsCardConstant.CardListBySelected.Contains(Name)))
        {
            YbhsCardConstant.CardListBySelected.Add(Name);
        }
        this.isSelected = true;
        // A press on an already raised card makes the release lower the selection; otherwise the
        // release raises it.
        YbhsCardConstant.NextBehavior = this.haveMoveUp ?  EnumYbhsCardBehavior.MoveDown : EnumYbhsCardBehavior.MoveUp;
        //当所处的对象数据为空时，程序自动跳出
        if (gameJudge == null)
        {
            return;
        }
        //当所处的状态行为为向下状态时，程序自动跳出
        if (YbhsCardConstant.NextBehavior == EnumYbhsCardBehavior.MoveDown)
        {
            return;
        }
        //当出牌的位置和游戏给的位置不匹配时，程序自动跳出
        if (
            gameJudge.CurrectPlayingStation != (Int32)GlobalClass.CurrentPlayer.DeskDirection)
        {
            return;
        }
        string sValue = string.Empty;
        int iCounter = cardListVO.GetCounterMoveUpCards(ref sValue);
        int iValue = YbhsCardConstant.CardListBySelected.Count;
        //第1次出牌
        switch (gameJudge.LastCardType)
        {
            // Single cards and the dragon types raise nothing automatically. For pair, cannon,
            // Sisibi, boom and the two ten pairs, MoveUpMiniCardVO is given the last play's type,
            // maximum point and card count plus the ids from GetCardIds.
            case EnumYbhsCardType.SingleCard:
            case EnumYbhsCardType.Dragon:
            case EnumYbhsCardType.DoubleDragon:
                break;
            case EnumYbhsCardType.Pair:
            case EnumYbhsCardType.Cannon:
            case EnumYbhsCardType.Sisibi:
            case EnumYbhsCardType.Boom:
            case EnumYbhsCardType.DoubleRedTen:
            case EnumYbhsCardType.DoubleBlackTen:
                sValue = cardListVO.GetCardIds();
                cardListVO.MoveUpMiniCardVO(gameJudge.LastCardType, gameJudge.LastMaxPoint
                    , gameJudge.LastOutCardCount, true, true, sValue);
                break;
        }
    }

    /// <summary>
    /// 处理手牌鼠标进入的方法
    /// </summary>
    /// <param name="sender"></param>
    private void OnMouseEnterHandler(GameObject sender)
    {
        //鼠标是否为点中状态
        if (YbhsCardConstant.IsMouseDown)
        {
            this.isSelected = true;
            if (!(YbhsCardConstant.CardListBySelected.Contains(Name)))
            {
                YbhsCardConstant.CardListBySelected.Add(Name);
            }
            sender.renderer.material.color = ConstString.CardMouseEnterColor;
        }
        // This part runs on every enter while the selection list is non-empty, even when the
        // button is not held.
        if (YbhsCardConstant.CardListBySelected.Count > 0)
        {
            // Both indices are parsed from the name characters after the first seven; e.g. start 5
            // and end 3 give LefToRight, start 3 and end 5 give RightToLeft.
            string startCardName = YbhsCardConstant.CardListBySelected[0];
            int iStartCard = Int32.Parse(startCardName.Substring(7).Trim());
            int iEndCard = Int32.Parse(cardVO.name.Substring(7).Trim());
            if (iStartCard >= iEndCard)
            {
                YbhsCardConstant.CardDirection = HsCardMouseDirectionEnum.LefToRight;
            }
            else
            {
                YbhsCardConstant.CardDirection = HsCardMouseDirectionEnum.RightToLeft;
            }
            cardListVO.GetCardsAsSelected(defaultColor
                , iStartCard, iEndCard);
        }
    }

    /// <summary>
    /// 处理手牌鼠标离开的方法
    /// </summary>
    /// <param name="sender"></param>
    private void OnMouseExitHandler(GameObject sender)
    {
        //判断鼠标是否为松开状态
        if (!YbhsCardConstant.IsMouseDown)
        {
            // During a drag the card keeps the enter color; it is reset only once the button is
            // up.
            sender.renderer.material.color = defaultColor;
        }
    }

    /// <summary>
    /// 处理手牌松开鼠标的方法
    /// </summary>
    /// <param name="sender"></param>
    private void OnMouseUpHandler(GameObject sender)
    {
        // Releasing ends the drag and applies NextBehavior, set by the last press, to the whole
        // selection through the list.
        YbhsCardConstant.IsMouseDown = false;
        switch (YbhsCardConstant.NextBehavior)
        {
            case EnumYbhsCardBehavior.MoveUp:
                cardListVO.MoveUpCards();
                break;
            case EnumYbhsCardBehavior.MoveDown:
                cardListVO.MoveDownCards();
                break;
            case EnumYbhsCardBehavior.NoBehavior:
                break;
        }
    }

    /// <summary>
    /// 设置卡牌向上浮动
    /// </summary>
    public void MoveUpCardVO()
    {
        // Raising is idempotent: an already raised card only gets its color reset, and y is set
        // absolutely rather than offset.
        this.isSelected = false;
        if (this.haveMoveUp)
        {
            cardVO.renderer.material.color = defaultColor;
        }
        else
        {
            cardVO.transform.position = new Vector3(cardVO.transform.position.x , this.UpPosition , cardVO.transform.position.z);
            cardVO.renderer.material.color = defaultColor;
            haveMoveUp = true;
        }
    }

    /// <summary>
    /// 设置卡牌向下还原
    /// </summary>
    public void MoveDownCardVO()
    {
        this.isSelected = false;
        if (!this.haveMoveUp)
        {
            cardVO.renderer.material.color = defaultColor;
        }
        else
        {
            // A card at or below -1.9 is left untouched, e.g. y of -1.95 keeps its color and
            // haveMoveUp stays true.
            if (cardVO.transform.position.y <= -1.9f)
            {
                return;
            }
            // DonwPositon sits 0.1 below UpPosition (-1.85 against -1.75).
            cardVO.transform.position = new Vector3(cardVO.transform.position.x , this.DonwPositon
                , cardVO.transform.position.z);
            cardVO.renderer.material.color = defaultColor;
            haveMoveUp = false;
        }
    }

    /// <summary>
    /// CardVO的名称
    /// </summary>
    public string Name
    {
        // Stored in the selection list and parsed for the card index on mouse enter.
        get { return cardVO.name; }
    }

    public void HideCard()
    {
        cardVO.active = false;
    }

    /// <summary>
    /// Activates the card object; cards stay hidden from construction until this is called.
    /// </summary>
    public void Display()
    {
        cardVO.active = true;
    }

    /// <summary>
    /// 设置卡牌的可移动向上属性
    /// </summary>
    public bool HaveMoveUp
    {
        get
        {
            return haveMoveUp;
        }
        set
        {
            haveMoveUp = value;
        }
    }

    public bool IsBindAsJiuPaid
    {
        get
        {
            return isBindAsJiuPaid;
        }
        set
        {
            this.isBindAsJiuPaid = value;
            if (isBindAsJiuPaid)
            {
                // If a child named HightLight already exists nothing is added, so repeated true
                // settings make one highlight; setting false only stores the flag.
                foreach (Transform tran in cardVO.transform)
                {
                    if (tran.gameObject.name == "HightLight")
                    {
                        return;
                    }
                }
                // The highlight is instantiated from the Highlight4 prefab, placed at the card's
                // position with z reduced by 0.00005 and parented to the card so it follows it.
                hightLight = (GameObject)(UnityEngine.Object.Instantiate(YbhsResourceInAssetsBundle.Prefabs["Highlight4"] as GameObject));
                hightLight.name = "HightLight";
                Vector3 pos = cardVO.transform.position;
                pos.z = pos.z - 0.00005f;
                hightLight.transform.position = pos;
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
