/*
 * Builds and drives every on-screen piece for one seat at the card table: the body figure, mini
 * avatar, bubbles, text tips, rank badge, reveal and pull prefabs, and, for the local player only,
 * the info panel, buttons and hand of cards. Everything starts from one shared
 * JlhsRoleModelInScenes, which the properties read and write directly, while the view objects read
 * it for their display. The views are created lazily when SeatDirection is assigned for a seated
 * role and cleared when it is assigned with NoSeat, so Seat must be set before SeatDirection. Card
 * strings from the server are split, turned into JlhsCardData, and given a prefab and a texture
 * keyed by suit and point before being wrapped as JlhsCardVO in the hand, played-card or
 * remaining-card lists. Dispose releases the views once and marks the object as disposed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Per-seat facade: other game code calls these methods instead of touching the individual view
/// objects. Most calls forward to one view, and many return early when that view was never created.
/// </summary>
public class JlhsRoleVO : IDisposable {

    private JlhsResource GameResource;  //玩法资源类
    private JlhsGameConfigData GameConfigData;  //游戏配置

    //人物当前的属性值
    private JlhsRoleModelInScenes roleDataInScenes;
    //游戏玩家的Body体
    private JlhsRoleBodyVO roleBodyVO;
    //游戏玩家Mini人物头像
    private JlhsRoleMiniInfoVO roleMiniInfoVO;
    //游戏玩家气泡
    private JlhsRoleBubbleVO roleBubbleVO;
    //游戏玩家文字提示
    private JlhsRoleFontTipVO roleFontTipVO;
    //游戏玩家暗牌&不出按钮
    public JlhsRoleButtonVO RoleButtonVO;
    //玩家信息
    private JlhsRoleInfoVO roleInfoVO;
    //玩家名次
    private JlhsRoleRankVO roleRankVO;
    //玩家手中牌
    private JlhsCardListVO cardListVO;
    //玩家亮牌预制体
    private JlhsRoleLiangPaiVO roleLiangPaiVO;
    //玩家揪牌预制体
    private JlhsRoleJiuPaiVO roleJiuPaiVO;
    //玩家出牌
    private List<JlhsCardVO> currectOutCardList;
    
    //是否已经播放过准备状态下的所有prefab
    private bool hasPlayPrefavsReady = false;
    /// <summary>
    /// Voice and sound player for this seat, created together with the other views in InitOtherVO
    /// and exposed read-only through HumanSound.
    /// </summary>
    private JlhsRoleHumanSound humanSound;
    //剩余牌
    private List<JlhsCardVO> remainCardList;

    //我的手牌中的亮牌次数
    private int countLiangPai = 0;

    //表示当前的RoleVO是否已经被清空
    private bool isDisposed = false;

    /// <summary>
    /// Only stores the shared model and resources; every view starts as null. Nothing is drawn
    /// until SeatDirection is assigned with a seated role, which triggers InitOtherVO.
    /// </summary>
    public JlhsRoleVO(JlhsRoleModelInScenes roleModelInScenes, JlhsResource GameResource, JlhsGameConfigData GameConfigData) {
        this.GameResource = GameResource;
        this.GameConfigData = GameConfigData;
        roleDataInScenes = roleModelInScenes;
        hasPlayPrefavsReady = false;

        roleMiniInfoVO = null;
        roleBubbleVO = null;
        roleFontTipVO = null;
        RoleButtonVO = null;
        roleInfoVO = null;
        roleRankVO = null;
        cardListVO = null;
        roleLiangPaiVO = null;
        roleJiuPaiVO = null;
        currectOutCardList = null;
        humanSound = null;
		roleBodyVO = null;
    }

    /// <summary>
    /// Called from the SeatDirection setter once the seat is occupied and no body exists yet. Each
    /// view is created only if it is still null, so a repeated call keeps existing objects and adds
    /// only the missing ones.
    /// </summary>
    private void InitOtherVO() {
        // Written to the model directly, not through CurrectState, because that setter calls
        // roleBodyVO, which is created just below.
        roleDataInScenes.CurrectStatus = JlhsRoleStateEnum.SitDown;
        if (roleBodyVO == null)
            roleBodyVO = new JlhsRoleBodyVO(roleDataInScenes, GameResource);
        if (roleMiniInfoVO == null)
            roleMiniInfoVO = new JlhsRoleMiniInfoVO(roleDataInScenes, GameResource);

        if (roleBubbleVO == null)
            roleBubbleVO = new JlhsRoleBubbleVO((int)roleDataInScenes.SeatDirection, 0, GameResource);
        if (roleFontTipVO == null)
            roleFontTipVO = new JlhsRoleFontTipVO((int)roleDataInScenes.SeatDirection, GameResource);
        if (roleRankVO == null)
            roleRankVO = new JlhsRoleRankVO((int)roleDataInScenes.SeatDirection, GameResource);
        if (roleLiangPaiVO == null)
            roleLiangPaiVO = new JlhsRoleLiangPaiVO(GameResource);
        if (roleJiuPaiVO == null)
            roleJiuPaiVO = new JlhsRoleJiuPaiVO(GameResource);
        if (humanSound == null)
            humanSound = new JlhsRoleHumanSound(roleDataInScenes, GameResource);

        // Only the seat matching the logged-in player's desk direction gets an info panel, a hand
        // of cards and the buttons. For every other seat cardListVO, roleInfoVO and RoleButtonVO
        // stay null, so hand methods without a null check must only be called for the local seat.
        if (roleDataInScenes.SeatDirection == GlobalClass.CurrentPlayer.DeskDirection) {//如果是当前的这一家
            if (roleInfoVO == null)
                roleInfoVO = new JlhsRoleInfoVO(roleDataInScenes, GameResource, GameConfigData);
            // The info panel is shown on every call, even when it already existed.
            roleInfoVO.ShowRoleInfo();
            if (cardListVO == null)
                cardListVO = new JlhsCardListVO();
            if (RoleButtonVO == null)
                RoleButtonVO = new JlhsRoleButtonVO(GameResource);
        }

    }

    /// <summary>
    /// Resets per-round state: the shown card count goes to 0, the reveal counter to 0, and the
    /// ready-prefab flag is cleared so PlayPrefabsReady can play again next round.
    /// </summary>
    public void InitGameData() {
        if(roleBubbleVO != null)
            roleBubbleVO.SetLastCardCount(0);
        countLiangPai = 0;
        hasPlayPrefavsReady = false;
    }

    /// <summary>
    /// Called from the SeatDirection setter when the seat becomes NoSeat. The always-created views
    /// are cleared and set to null, so a later seated assignment builds them again through
    /// InitOtherVO; the info panel is cleared only when it exists, since only the local seat has
    /// one.
    /// </summary>
    private void ClearVO() {
        roleBodyVO.Clear();
        roleBodyVO = null;
        roleMiniInfoVO.Clear();
        roleMiniInfoVO = null;
        roleBubbleVO.Clear();
        roleBubbleVO = null;
        roleFontTipVO.Clear();
        roleFontTipVO = null;
        roleRankVO.Clear();
        roleRankVO = null;

        if (roleInfoVO != null)
            roleInfoVO.Clear();
        roleLiangPaiVO.Clear();
    }
    #region
    /// <summary>
    /// 人物座位ID
    /// </summary>
    public JlhsRoleSeatIDEnum Seat {
        get { return roleDataInScenes.Seat; }
        set { roleDataInScenes.Seat = value; }
    }
    /// <summary>
    /// 人物当前的状态
    /// </summary>
    public JlhsRoleStateEnum CurrectState {
        get { return roleDataInScenes.CurrectStatus; }
        // Setting the state also swaps the body texture to match it, except for NoState, which
        // changes only the model. The body must exist, so the seat must already be initialised.
        set { 
            roleDataInScenes.CurrectStatus = value;
            if (roleDataInScenes.CurrectStatus != JlhsRoleStateEnum.NoState) {
                roleBodyVO.UpdateBodyPlaneTexture(roleDataInScenes.CurrectStatus);
            }
        }
    }
    /// <summary>
    /// 更换人物Body体的时候，人物状态变更为“准备状态”
    /// </summary>
    public void ChangeBody() {
        roleBodyVO.ChangeBody();
        CurrectState = JlhsRoleStateEnum.SelectRole;
    }

    public void ChangeBodyImage(int roleId) {
        roleBodyVO.ChangeBodyImage(roleId);
    }

    /// <summary>
    /// 更新玩家小图像的显示信息
    /// </summary>
    public void UpdateMiniInfo() {
        UpdateRoleData();
        if (roleMiniInfoVO == null) {
            return;
        }
        roleMiniInfoVO.UpdateMiniInfo();
    }
    /// <summary>
    /// 刷新倒计时
    /// </summary>
    public void FlushMiniInfo() {
        // No null check here or in the next two timer methods, so they need an initialised seat.
        roleMiniInfoVO.FlashTimerTipIcon();
    }
    /// <summary>
    /// 显示Timer图标
    /// </summary>
    public void DisplayFlushMiniInfo() {
        roleMiniInfoVO.DisplayTimerTipIcon();
    }
    
    /// <summary>
    /// 停止倒计时时钟
    /// </summary>
    public void StopFlushMiniInfo() {
        roleMiniInfoVO.StopTimerTipIcon();
    }
    
    
    /// <summary>
    /// 显示/隐藏闹钟的冒气泡
    /// </summary>
    /// <param name="isDisplay">true:显示;false:隐藏</param>
    public void DisplayBubbleTipChaCard(bool isDisplay, JlhsRoleBubbleCircleEnum bubbleType) {

        if (roleBubbleVO == null) {
            return;
        }
        if (isDisplay) {
            roleBubbleVO.DisplayBubbleTipChaCard(bubbleType, (int)roleDataInScenes.SeatDirection);
        } else {
            roleBubbleVO.HideBubbleTipChaCard();
        }
    }

    /// <summary>
    /// Same pattern for the rectangular reveal bubble: shown with the given type, or hidden.
    /// Nothing happens for a seat without bubbles.
    /// </summary>
    public void DisplayBubbleTipLiangCard(bool isDisplay, JlhsRoleBubbleRectEnum type) {
            
            if (roleBubbleVO == null) {
                return;
            }
            if (isDisplay) {
                roleBubbleVO.DisplayBubbleTipLiangCard(type);
            } else {
                roleBubbleVO.HideBubbleTipLiangCard();
            }
    }
    /// <summary>
    /// 重新设置人物剩余卡牌的数量
    /// </summary>
    /// <param name="cardCount">number of cards</param>
    public void SetLastCardCount(int cardCount) {
        // Unlike HideLastCardCount, this has no null check, so the seat must be initialised.
        roleBubbleVO.SetLastCardCount(cardCount);
    }
    
    /// <summary>
    /// hide the mini face bubble die how many cards
    /// </summary>
    public void HideLastCardCount() {
        if (roleBubbleVO == null) {
            return;
        }
        roleBubbleVO.HideLastCardCount();
    }

    /// <summary>
    /// Get the number of cards you have this round
    /// </summary>
    public int GetLastCardCount() {
        return roleBubbleVO.GetLastCardCount();
    }

    /// <summary>
    /// Update the display, show how many cards this round
    /// </summary>
    public void UpdateLastCardCount() {
        if (cardListVO != null) {
            roleBubbleVO.SetLastCardCount(cardListVO.Count);
        }
        else {
            int checkCount = roleBubbleVO.GetLastCardCount();
            checkCount -= currectOutCardList.Count;
            roleBubbleVO.SetLastCardCount(checkCount);
        }
    }

    /// <summary>
    /// 显示/隐藏提示语句的"托管"
    /// </summary>
    /// <param name="isDisplay">true:显示;false:隐藏</param>
    public void DisplayFontTipHosting(bool isDisplay) {
        if (roleFontTipVO == null) {
            return;
        }
        if (isDisplay) {
            roleFontTipVO.DisplayTipsHosting();
        }
        else {
            roleFontTipVO.HideTipsHosting();
        }
    }

    /// <summary>
    /// 显示/隐藏提示语句的"非法牌"
    /// </summary>
    /// <param name="isDisplay">true:显示;false:隐藏</param>
    public void DisplayFontTipIllegalCardRule(bool isDisplay) {
        if (roleFontTipVO == null) {
            return;
        }
        if (isDisplay) {
            roleFontTipVO.DisplayTipsIllegalCardRule();
        }
        else {
            roleFontTipVO.HideTipsIllegalCardRule();
        }
    }
    /// <summary>
    /// 显示/隐藏提示语句的"[aa]太小了"
    /// </summary>
    /// <param name="isDisplay">true:显示;false:隐藏</param>
    public void DisplayFontTipNoCardBig(bool isDisplay) {
        if (roleFontTipVO == null) {
            return;
        }
        if (isDisplay) {
            roleFontTipVO.DisplayTipsNoCardBig();
        }
        else {
            roleFontTipVO.HideTipsNoCardBig();
        }
    }
    /// <summary>
    /// 显示/隐藏提示语句的"不要"
    /// </summary>
    /// <param name="isDisplay">true:显示;false:隐藏</param>
    public void DisplayFontTipPass(bool isDisplay) {
        if (roleFontTipVO == null) {
            return;
        }
        if (isDisplay) {
            roleFontTipVO.DisplayTipsPass();
        }
        else {
            roleFontTipVO.HideTipsPass();
        }
    }
    /// <summary>
    /// 显示/隐藏提示语句的"请打乱牌或者亮牌"
    /// </summary>
    /// <param name="isDisplay">true:显示;false:隐藏</param>
    public void DisplayFontTipWaitForLiangCardOrQiuCard(bool isDisplay) {
        if (roleFontTipVO == null) {
            return;
        }
        if (isDisplay) {
            roleFontTipVO.DisplayTipsWaitForLiangCardOrQiuCard();
        }
        else {
            roleFontTipVO.HideTipsWaitForLiangCardOrQiuCard();
        }
    }
    /// <summary>
    /// 显示/隐藏玩家头像
    /// </summary>
    /// <param name="isDisplay">true:显示;false:隐藏</param>
    public void DisplayRoleInfo(bool isDisplay) {
        if (isDisplay) {
            roleInfoVO.ShowRoleInfo();
        }
        else {
            roleInfoVO.HideRoleInfo();
        }

    }


    /// <summary>
    /// 根据当前自己的座位号，更新对应的数据信息（对应的数据为最新桌子信息中的UserInfo）
    /// </summary>
    public void UpdateRoleData() {
        UserInfo currentUserInfo = null;
        if (roleDataInScenes.SeatDirection == GlobalClass.CurrentPlayer.DeskDirection) {//如果是当前玩家自己
            currentUserInfo = GlobalClass.CurrentPlayer;
        }
        else {//如果不是当前玩家               
            foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList) {
                if (user != null) {
                    if (user.DeskDirection == roleDataInScenes.SeatDirection) {
                        currentUserInfo = user;
                        break;
                    }
                }
            }
        }
        // When no user sits at this direction, the method returns before the level and experience
        // step, so the model keeps its previous values.
        if (currentUserInfo != null) {
            roleDataInScenes.Update(currentUserInfo);
        }
        else {
            return;
        }

        // Level and in-level experience are derived from the model's total experience by the game
        // config; both start at 1 and are passed by ref, so they remain 1 if the config leaves
        // them untouched.
        int currectLevel = 1, currectExp = 1;
        GameConfigData.GetLevelAndExp(roleDataInScenes.TotalExp, ref currectLevel, ref currectExp);
        roleDataInScenes.Level = currectLevel;
        roleDataInScenes.CurrectExp = currectExp;
    }

    /// <summary>
    /// 更新玩家的信息
    /// </summary>
    public void UpdateRoleInfo() {
        UpdateRoleData();
        if (roleInfoVO == null) {
            return;
        }
        roleInfoVO.UpdateRoleInfo();
    }

    /// <summary>
    /// 显示玩家即时排名
    /// </summary>
    /// <param name="isDisplay">true:显示;false:隐藏</param>
    public void DisplayGameRank(bool isDisplay, int rank) {
        // Ranks outside 1 to 4 are ignored, even when isDisplay is false, so hiding needs a valid
        // rank too.
        if(rank < 1 || rank > 4 || roleRankVO == null) {
            return;
        }
        if (isDisplay) {
            roleRankVO.DisplayGameRank(rank);
        }
        else {
            roleRankVO.HideRankVO();
        }
    }

    /// <summary>
    /// 构造每个玩家的卡牌对象
    /// </summary>
    public void ConstructCardListVO(string cardData) {
        string[] cardChars = cardData.Split(',');
        string textureKey = string.Empty;
        JlhsCardData cardDataTemp = null;
        GameObject cardObject = null;
        JlhsCardVO cardVO = null;
        int currectCardIndex = 0;
        MeshRenderer meshRendere = null;
        // Card i is placed 0.13 to the right of the hand's initial position and 0.0001 nearer on
        // z, so later cards draw in front; card 3, for example, sits at x + 0.39 and z - 0.0003.
        Vector3 initPosition = this.cardListVO.InitialPositon;
        string imagesName = string.Empty;
        foreach (string cardChar in cardChars) {
            cardDataTemp = new JlhsCardData(int.Parse(cardChar));
            cardObject = (GameObject)UnityEngine.Object.Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            cardObject.name = "Card_" + currectCardIndex;
            cardObject.transform.position = new Vector3(initPosition.x + currectCardIndex * 0.13f, initPosition.y, initPosition.z - currectCardIndex * 0.0001f);
            // Cards start hidden and are revealed later through ShowCards or ShowOneCard.
            cardObject.active = false;
            meshRendere = cardObject.GetComponent<MeshRenderer>();
            // The texture key is a suit prefix plus the point value. K keeps its own value and
            // every other point is reduced modulo 13, so a point valued 14 gives suffix 1. Both
            // jokers use their point value minus 2 as the whole key, so a point valued 17 gives
            // key 15. A variety outside these cases keeps the previous card's key.
            switch (cardDataTemp.Variety) {
                    case EnumCardVariety.HEITAO:
                        imagesName = "16_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                        break;
                    case EnumCardVariety.HONGTAO:
                        imagesName = "32_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                        break;
                    case EnumCardVariety.MEIHUA:
                        imagesName = "48_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                        break;
                    case EnumCardVariety.FANGKUAI:
                        imagesName = "64_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                        break;
                    case EnumCardVariety.BIGKING:
                        imagesName = ((int)cardDataTemp.Point - 2).ToString();
                        break;
                    case EnumCardVariety.SMALLKING:
                        imagesName = ((int)cardDataTemp.Point - 2).ToString();
                        break;
                }
            // The key must exist in the shared image table; the indexer lookup and the as-cast
            // both depend on that table.
            meshRendere.material.mainTexture = AssetsLoader.CoomonRes.images[imagesName] as Texture;

            cardVO = new JlhsCardVO(cardDataTemp, cardObject, cardListVO);
            cardListVO.AddCard(cardVO);
            currectCardIndex++;
        }
    }

    /// <summary>
    /// 移除一个卡牌对象
    /// </summary>
    /// <param name="name">卡牌名称</param>
    public void RemoveCardVO(string name) {
        cardListVO.RemoveCard(name);
    }

    /// <summary>
    /// 移除一个出牌对象
    /// </summary>
    /// <param name="outCardData">移除的卡牌数据</param>
    public void RemoveOutCardVOFromCardList(JlhsChuPaiData outCardData) {
        cardListVO.RemoveOutCardVO(outCardData);
    }

    /// <summary>
    /// 显示手中的卡牌
    /// </summary>
    public void ShowCards() {
        cardListVO.ShowCards();
    }

    /// <summary>
    /// 显示手中的某张卡牌（从左边数起位置为index）
    /// </summary>
    /// <param name="index">卡牌所在位置index(从左起0开始)</param>
    public void ShowOneCard(int index) {
        cardListVO.ShowOneCard(index);
    }

    /// <summary>
    /// 玩家手中卡牌向中间移动
    /// </summary>
    public void MoveCardsToMiddle() {
        // Each of these hand movements returns on an empty hand; the pivot is the middle index, so
        // 13 cards use index 6, and the movement takes 0.5.
        if (cardListVO.Count == 0) return;
        cardListVO.MoveTo(cardListVO.Count / 2, 0.5f); //建牌
    }
    /// <summary>
    /// 排牌
    /// </summary>
    public void SortCards() {
        // Cards are first sorted by point and then reordered by special card types; the second
        // sort works on the result of the first.
        if (cardListVO.Count == 0) return;
        cardListVO.SortWithPoint();
        cardListVO.SortWithSpecialCardType();
    }
    /// <summary>
    /// 玩家手中卡牌向左右移动
    /// </summary>
    public void MoveCardsToSide() {
        if (cardListVO.Count == 0) return;
        cardListVO.MoveToSide(cardListVO.Count / 2, 0.5f);
    }

    /// <summary>
    /// 玩家手中卡牌下落刷新位置
    /// </summary>
    public void MoveAllCardsDown() {
        // Unlike the other hand movements, this one also tolerates a seat with no hand, so it can
        // be called for every seat.
        if (cardListVO == null) {
            return;
        }
        if (cardListVO.Count == 0) {
            return;
        }
        cardListVO.MoveDownAllCards();
    }

    /// <summary>
    /// 玩家手中卡牌添加点击事件
    /// </summary>
    public void AddCardsEvent() {
        cardListVO.AddCardEvent();
    }

    /// <summary>
    /// 是否能亮牌
    /// </summary>
    public bool CanLiangPai() {
        // Revealing is allowed when the hand contains the card that HasRenTenCard checks for.
        return cardListVO.HasRenTenCard();
    }

    /// <summary>
    /// 是否能揪牌
    /// </summary>
    public bool CanJiuPai() {
        // Pulling is allowed when any one of the three combinations checked by the hand is
        // present.
        return cardListVO.HasBoom() || cardListVO.HasCannon() || cardListVO.HasA44();
    }

    /// <summary>
    /// 获取托管后所出的牌
    /// </summary>
    /// <returns></returns>
    public List<JlhsCardVO> GetOutCardWill() {
        return cardListVO.GetOutCardWill();
    }

    //是否含有红桃六
    public bool IsContainHongTaoSix() {
        bool isContainHongTaoSix = cardListVO.IsContainHongTaoSix();
        return isContainHongTaoSix;
    }

    //除开红桃六是否可以一次出牌
    public bool CanOutCardExceptHongTaoSix() {
        bool canOutCardExceptHongTaoSix = false;
        canOutCardExceptHongTaoSix = cardListVO.CanOutCardExceptHongTaoSix();
        return canOutCardExceptHongTaoSix;
    }

    /// <summary>
    /// 清空所有现出的牌
    /// </summary>
    public void ClearCurrectCardList() {
        if (cardListVO == null) {
            return;
        }
        if (cardListVO.Count == 0) {
            return;
        }
        cardListVO.ClearAllCards();
    }

    /// <summary>
    /// 隐藏所有现出的牌
    /// </summary>
    public void HideCurrectCardList() {
        if (cardListVO == null) {
            return;
        }
        if (cardListVO.Count == 0) {
            return;
        }
        cardListVO.HideAllCards();
    }

    /// <summary>
    /// 玩家手中卡牌绑定揪牌
    /// </summary>
    /// <param name="bindCards">绑定的揪牌数据</param>
    public void BindJiuCards(string bindCards) {
        if (cardListVO == null) {
            return;
        }
        cardListVO.BindCards(bindCards);
    }
    /// <summary>
    /// 玩家手中卡牌是否已经出完
    /// </summary>
    public bool IsOutAllCards() {
        bool returnValue = false;
        if (cardListVO == null) {
            return returnValue;
        }
        if (cardListVO.Count > 0) {
            returnValue = false;
        }
        else if (cardListVO.Count == 0) {
            returnValue = true;
        }
        return returnValue;
    }

    /// <summary>
    /// When isMoveUp is true, every raised card is lowered first so the new hint starts from a flat
    /// hand. The result reports whether the hand found a hint for the previous play's type, highest
    /// point and count.
    /// </summary>
    public bool Tishi(EnumJlhsCardType lastCardType, int lastMaxPoint, int lastOutCardCount, bool isMoveUp, bool isContain, string cardIdContain) {
        if (isMoveUp) {
            cardListVO.MoveDownAllCards();
        }
        bool showTishiResult = false;
        showTishiResult = cardListVO.TiShiMiniCardVO(lastCardType, lastMaxPoint, lastOutCardCount, isMoveUp, isContain, cardIdContain);
        return showTishiResult;
    }

    //是否是点击提示按钮的第一次
    public bool isTheFistClickTishiButton() {
        // The first click is detected by an empty list of hinted cards; any hint already shown
        // means this is a later click.
        bool isFistClickTishi = true;
        if (cardListVO.GetCountOfOutCardsTishi() > 0) {  //之前已经提示过了，说明不是第一次
            isFistClickTishi = false;
        }
        return isFistClickTishi;
    }

    //记录，游戏判定出来的数据信息，可能出错时需要，用于分析错误
    public void RecordGameJudgeData(JlhsGameJudge gameJudge) {
        cardListVO.RecordGameJudgeData(gameJudge);
    }


    /// <summary>
    /// 清空提示的牌
    /// </summary>
    public void ClearOutCardsTishi() {
        cardListVO.ClearOutCardsTishi();
    }
    /// <summary>
    /// 当前提示出来的牌List
    /// </summary>
    public List<JlhsCardVO> OutCardsTishi {
        get { return cardListVO.OutCardsTishi; }
    }
    /// <summary>
    /// 当前提示的卡牌存在的最大点数（需要考虑大小王，大小王各代表15,手中亮牌也算一个提示）
    /// </summary>
    public int GetMaxPointAtOutCardsTishi() {
        return cardListVO.GetMaxPointAtOutCardsTishi();
    }

    /// <summary>
    /// True only before the first DrawOutCards call or after CurrectOutCardList is set to null; an
    /// empty list counts as not null.
    /// </summary>
    public bool OutCardListIsNull() {
        bool isNull = false;
        if (currectOutCardList == null) {
            isNull = true;
        }
        return isNull;
    }

    /// <summary>
    /// 绘制出牌的的对象
    /// </summary>
    public void DrawOutCards(JlhsChuPaiData CurrectChuPaiData) {
        if (currectOutCardList == null) {
            currectOutCardList = new List<JlhsCardVO>();
        }

        JlhsCardVO cardTemp = null;
        while (currectOutCardList.Count > 0) {
            cardTemp = currectOutCardList[0];
            currectOutCardList.Remove(cardTemp);
            currectOutCardList.TrimExcess();
            cardTemp.Dispose();
            cardTemp = null;
        }
        DrawOutCardVO(CurrectChuPaiData.OutCardData);
    }

    /// <summary>
    /// Same decoding as the hand, but uses the Small_ prefixed textures for the suit cards and
    /// names each object after its texture key; the new cards are collected in currectOutCardList
    /// and are not positioned here.
    /// </summary>
    private void DrawOutCardVO(string cardIds) {
        string[] cardChars = cardIds.Split(',');
        int arraySize = 0;
        MeshRenderer meshRendere = null;
        JlhsCardData cardDataTemp = null;
        GameObject cardObject = null;
        JlhsCardVO cardVO = null;
        string imagesName = string.Empty;

        foreach (string cardChar in cardChars) {
            cardDataTemp = new JlhsCardData(int.Parse(cardChar));
            cardObject = (GameObject)UnityEngine.Object.Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            meshRendere = cardObject.GetComponent<MeshRenderer>();
            switch (cardDataTemp.Variety) {
                case EnumCardVariety.HEITAO:
                    imagesName = "Small_16_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                    break;
                case EnumCardVariety.HONGTAO:
                    imagesName = "Small_32_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                    break;
                case EnumCardVariety.MEIHUA:
                    imagesName = "Small_48_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                    break;
                case EnumCardVariety.FANGKUAI:
                    imagesName = "Small_64_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                    break;
                case EnumCardVariety.BIGKING:
                    imagesName = ((int)cardDataTemp.Point - 2).ToString();
                    break;
                case EnumCardVariety.SMALLKING:
                    imagesName = ((int)cardDataTemp.Point - 2).ToString();
                    break;
            }
            cardObject.name = imagesName;
            meshRendere.material.mainTexture = AssetsLoader.CoomonRes.images[imagesName] as Texture;

            cardVO = new JlhsCardVO(cardDataTemp, cardObject, cardListVO);
            currectOutCardList.Add(cardVO);
            arraySize++;
        }
    }

    /// <summary>
    /// 显示现出的牌
    /// </summary>
    public void ShowOutCards(Vector3 MostRightCardPosition) {
        Vector3 outCardPosition = MostRightCardPosition;
        for (int index = currectOutCardList.Count - 1; index > -1; index--) {
            outCardPosition.x = MostRightCardPosition.x - index * 0.13f;
            outCardPosition.z = MostRightCardPosition.z + index * 0.001f;
            if (currectOutCardList[index].cardVO.active) {
                currectOutCardList[index].cardVO.name = "OutCard_" + index;
                iTween.MoveTo(currectOutCardList[index].cardVO, outCardPosition, 0.25f);
                if (currectOutCardList[index].hightLight != null) {
                    currectOutCardList[index].hightLight.SetActiveRecursively(false);
                }
            }
            else {
                currectOutCardList[index].cardVO.transform.position = outCardPosition;
                currectOutCardList[index].cardVO.active = true;
            }
        }
    }

    /// <summary>
    /// 隐藏现出牌的对象
    /// </summary>
    public void HideOutCard() {
        if (currectOutCardList == null) {
            return;
        }
        if (currectOutCardList.Count == 0) {
            return;
        }

        // Hides the cards but keeps them in the list, so ShowOutCards can show them again.
        foreach (JlhsCardVO cardTemp in currectOutCardList) {
            cardTemp.HideCard();
        }
    }

    /// <summary>
    /// 清空出牌对象列表
    /// </summary>
    public void ClearOutCardList() {
        if (currectOutCardList == null) {
            return;
        }
        if (currectOutCardList.Count == 0) {
            return;
        }
        JlhsCardVO cardTemp = null;
        while (currectOutCardList.Count > 0) {
            cardTemp = currectOutCardList[0];
            currectOutCardList.Remove(cardTemp);
            currectOutCardList.TrimExcess();
            cardTemp.Dispose();
            cardTemp = null;
        }
        cardTemp = null;
    }
    #endregion

    /// <summary>
    /// 玩家出牌的对象列表
    /// </summary>
    public List<JlhsCardVO> CurrectOutCardList {
        get { return currectOutCardList; }
        set { currectOutCardList = value; }
    }

    /// <summary>
    /// Build the Player's remaining cards
    /// </summary>
    public void DrawRemainCards(JlhsCheckOutData CheckOutData) {
        if (string.IsNullOrEmpty(CheckOutData.RemainCardData.Trim())) {
            return;
        }
        string[] remainCardList2 = CheckOutData.RemainCardData.Split('`');
        if (remainCardList == null) {
            remainCardList = new List<JlhsCardVO>();
        }
        // Previous remaining cards are disposed before the new ones are built, so each call starts
        // a fresh list.
        if (remainCardList.Count > 0) {
            JlhsCardVO cardTemp = null;
            while (remainCardList.Count > 0) {
                cardTemp = remainCardList[0];
                cardTemp.Dispose();
                remainCardList.Remove(cardTemp);
                remainCardList.TrimExcess();
                cardTemp = null;
            }
        }

        int arraySize = 0;
        MeshRenderer meshRendere = null;
        JlhsCardData cardDataTemp = null;
        GameObject cardObject = null;
        JlhsCardVO cardVO = null;
        string imagesName = string.Empty;

        foreach (string cardChar in remainCardList2) {
            // Decoded and textured exactly as in DrawOutCardVO, using the Small_ textures.
            cardDataTemp = new JlhsCardData(int.Parse(cardChar));
            cardObject = (GameObject)UnityEngine.Object.Instantiate(AssetsLoader.CoomonRes.prefab["Carder"]);
            meshRendere = cardObject.GetComponent<MeshRenderer>();
            switch (cardDataTemp.Variety) {
                case EnumCardVariety.HEITAO:
                    imagesName = "Small_16_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                    break;
                case EnumCardVariety.HONGTAO:
                    imagesName = "Small_32_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                    break;
                case EnumCardVariety.MEIHUA:
                    imagesName = "Small_48_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                    break;
                case EnumCardVariety.FANGKUAI:
                    imagesName = "Small_64_" + (int)(cardDataTemp.Point == EnumJlhsCardPoint.K ? cardDataTemp.Point : (EnumJlhsCardPoint)((int)cardDataTemp.Point % 13));
                    break;
                case EnumCardVariety.BIGKING:
                    imagesName = ((int)cardDataTemp.Point - 2).ToString();
                    break;
                case EnumCardVariety.SMALLKING:
                    imagesName = ((int)cardDataTemp.Point - 2).ToString();
                    break;
            }
            cardObject.name = imagesName;
            meshRendere.material.mainTexture = AssetsLoader.CoomonRes.images[imagesName] as Texture;

            cardVO = new JlhsCardVO(cardDataTemp, cardObject, cardListVO);
            remainCardList.Add(cardVO);
            arraySize++;
        }
    }
    /// <summary>
    /// Show the Player's remaining cards
    /// </summary>
    public void ShowRemainCards(Vector3 MostRightCardPosition) {
        if (remainCardList == null) {
            return;
        }
        if (remainCardList.Count == 0) {
            return;
        }
        Vector3 currectPosition = MostRightCardPosition;

        if (currectPosition.x > 0) {
            for (int index = remainCardList.Count - 1; index > -1; index--) {
                currectPosition.x = MostRightCardPosition.x - index * 0.13f + 1.56f;
                currectPosition.z = MostRightCardPosition.z + index * 0.001f - 0.012f;
                if (remainCardList[index].cardVO.active) {
                    remainCardList[index].cardVO.name = "RemainCard_" + index;
                    iTween.MoveTo(remainCardList[index].cardVO, currectPosition, 0.25f);
                    if (remainCardList[index].hightLight != null) {
                        remainCardList[index].hightLight.SetActiveRecursively(false);
                    }
                }
                else {
                    remainCardList[index].cardVO.transform.position = currectPosition;
                    remainCardList[index].cardVO.active = true;
                }
            }
        }
        else {
            for (int index = remainCardList.Count - 1; index > -1; index--) {
                currectPosition.x = MostRightCardPosition.x - index * 0.13f;
                currectPosition.z = MostRightCardPosition.z + index * 0.001f;
                if (remainCardList[index].cardVO.active) {
                    remainCardList[index].cardVO.name = "RemainCard_" + index;
                    iTween.MoveTo(remainCardList[index].cardVO, currectPosition, 0.25f);
                    if (remainCardList[index].hightLight != null) {
                        remainCardList[index].hightLight.SetActiveRecursively(false);
                    }
                }
                else {
                    remainCardList[index].cardVO.transform.position = currectPosition;
                    remainCardList[index].cardVO.active = true;
                }
            }
        }
    }

    /// <summary>
    /// Hide the Player's remaining cards (the GameObjects are disposed)
    /// </summary>
    public void HideRemainCard() {
        if (remainCardList == null) {
            return;
        }
        if (remainCardList.Count == 0) {
            return;
        }

        JlhsCardVO cardTemp = null;
        while (remainCardList.Count > 0) {
            cardTemp = remainCardList[0];
            cardTemp.Dispose();
            remainCardList.Remove(cardTemp);
            remainCardList.TrimExcess();
            cardTemp = null;
        }
        remainCardList.Clear();
    }

    /// <summary>
    /// 玩家手中必选的亮牌预制体
    /// </summary>
    public void InitLiangCardPrefab(EnumJlhsBidCardType bidCardType, string cards) {
        roleLiangPaiVO.InitLiangPaiVO(bidCardType, cards, (int)SeatDirection, ref countLiangPai);
    }

    public int CountLiangPai {
        get { return countLiangPai; }
        set { countLiangPai = value; }
    }

    /// <summary>
    /// 播放对应玩家亮牌的预制体
    /// </summary>
    public void PlayLiangCardPrefab() {
        // Needs an initialised seat, while Hide and Clear below return quietly without one.
        roleLiangPaiVO.Play();
    }

    /// <summary>
    /// 隐藏玩家亮牌的预制体
    /// </summary>
    public void HideLiangCardPrefab() {
        if (roleLiangPaiVO == null) {
            return;
        }
        roleLiangPaiVO.Hide();
    }
    /// <summary>
    /// 清除亮牌预制体
    /// </summary>
    public void ClearLiangCardPrefab() {
        if (roleLiangPaiVO == null) {
            return;
        }
        roleLiangPaiVO.Clear();
    }
    /// <summary>
    /// 玩家手中记录揪牌的预制体
    /// </summary>
    public void InitJiuCardPrefab(EnumJlhsBidCardType bidCardType, string cards) {
        // Like InitLiangCardPrefab but without the reveal counter.
        roleJiuPaiVO.InitJiuPaiVO(bidCardType, cards, (int)SeatDirection);
    }
    /// <summary>
    /// 播放对应玩家揪牌的预制体
    /// </summary>
    public void PlayJiuCardPrefab() {
        roleJiuPaiVO.Play();
    }
    /// <summary>
    /// 隐藏玩家揪牌的预制体
    /// </summary>
    public void HideJiuCardPrefab() {
        if (roleJiuPaiVO == null) {
            return;
        }
        roleJiuPaiVO.Hide();
    }
    /// <summary>
    /// 清除揪牌预制体
    /// </summary>
    public void ClearJiuCardPrefab() {
        if (roleJiuPaiVO == null) {
            return;
        }
        roleJiuPaiVO.Clear();
    }

    /// <summary>
    /// 显示游戏玩家名次
    /// </summary>
    /// <param name="rank">当前名次</param>
    public void DisplayRank(int rank) {
        // Unlike DisplayGameRank, this has no range or null check.
        roleRankVO.DisplayGameRank(rank);
    }

    /// <summary>
    /// Displays each game player prepare for the prefab
    /// </summary>
    public void PlayPrefabsReady() {
        if (roleBubbleVO != null && !hasPlayPrefavsReady) {
            roleBubbleVO.PlayReadyPrefabs((int)SeatDirection);
            hasPlayPrefavsReady = true;
        }
    }
    /// <summary>
    /// 显示准备的提示
    /// </summary>
    public void DisPlayBubbleTipReady() {
        if (roleBubbleVO != null) {
            roleBubbleVO.DisplayBubbleTipReady();
        }
    }

    /// <summary>
    /// 隐藏准备的提示
    /// </summary>
    public void HideBubbleTipReady() {
        if (roleBubbleVO != null) {
            roleBubbleVO.HideBubbleTipReady();
        }
    }

    public JlhsRoleHumanSound HumanSound {
        get { return humanSound; }
    }



    #region 数据对象传递部分

    /// <summary>
    /// 玩家头像ID
    /// </summary>
    public int RoleId {
        get { return roleDataInScenes.RoleId; }
        set { roleDataInScenes.RoleId = value; }
    }
    /// <summary>
    /// 玩家等级
    /// </summary>
    public int Level {
        get { return roleDataInScenes.Level; }
        set { roleDataInScenes.Level = value; }
    }
    /// <summary>
    /// 玩家当前所处等级下的经验
    /// </summary>
    public int CurrectExp {
        get { return roleDataInScenes.CurrectExp; }
        set { roleDataInScenes.CurrectExp = value; }
    }
    /// <summary>
    /// 玩家所处桌面的方位
    /// </summary>
    public DeskDircetion SeatDirection {
        get { return roleDataInScenes.SeatDirection; }
        // Assigning the direction is what creates or destroys the seat's views: a seated role with
        // no body gets InitOtherVO, and NoSeat with an existing body gets ClearVO. Seat must be
        // set first because it decides which branch runs, and views created here use the new
        // direction.
        set {
            roleDataInScenes.SeatDirection = value;
            if (roleDataInScenes.Seat != JlhsRoleSeatIDEnum.NoSeat && roleBodyVO == null) {
                InitOtherVO();
            }
            else if (roleDataInScenes.Seat == JlhsRoleSeatIDEnum.NoSeat && roleBodyVO != null) {
                ClearVO();
            }
        }
    }


    /// <summary>
    /// Rebuilds the body and reapplies the texture for the current state; unlike ChangeBody, the
    /// state itself is left unchanged.
    /// </summary>
    public void UpdateBody() {
        roleBodyVO.ChangeBody();
        roleBodyVO.UpdateBodyPlaneTexture(roleDataInScenes.CurrectStatus);
    }
    /// <summary>
    /// 当前是否可以暗牌
    /// </summary>
    public bool CanDingPai {
        get { return roleDataInScenes.CanDingPai; }
        set { roleDataInScenes.CanDingPai = value; }
    }
    /// <summary>
    /// 当前是否已经暗牌
    /// </summary>
    public bool HasDingPai {
        get { return roleDataInScenes.HasDingPai; }
        set { roleDataInScenes.HasDingPai = value; }
    }
    /// <summary>
    /// 是否允许投降
    /// </summary>
    public bool CanSurrender {
        get { return roleDataInScenes.CanSurrender; }
        set { roleDataInScenes.CanSurrender = value; }
    }
    /// <summary>
    /// 是否已经投降
    /// </summary>
    public bool HasSurrender {
        get { return roleDataInScenes.HasSurrender; }
        set { roleDataInScenes.HasSurrender = value; }
    }
    /// <summary>
    /// 当前玩家是否是托管状态
    /// </summary>
    public bool IsTuoGuan {
        get { return roleDataInScenes.IsTuoGuan; }
        set { roleDataInScenes.IsTuoGuan = value; }
    }
    /// <summary>
    /// 玩家超时的次数
    /// </summary>
    public int CountOverTime {
        get { return roleDataInScenes.CountOverTime; }
        set { roleDataInScenes.CountOverTime = value; }
    }
    #endregion



    /// <summary>
    /// 对象已经被清空
    /// </summary>
    public bool IsDisposed {
        get { return isDisposed; }
    }
    #region Dispose
    /// <summary>
    /// Standard dispose pattern: the public call releases the child views and suppresses the
    /// finalizer.
    /// </summary>
    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Runs at most once because of isDisposed. Child views are disposed only when called with true
    /// from Dispose, while the finalizer path only drops the model and resource references. The
    /// flag is set after either path, so later calls do nothing.
    /// </summary>
    protected void Dispose(bool Diposing) {
        if (!isDisposed) {
            if (Diposing) {
                if (roleBodyVO != null) {
                    roleBodyVO.Dispose();
                }
                if (roleBubbleVO != null) {
                    roleBubbleVO.Dispose();
                }
                if (RoleButtonVO != null) {
                    RoleButtonVO.Dispose();
                }
                if (roleFontTipVO != null) {
                    roleFontTipVO.Dispose();
                }
                if (roleInfoVO != null) {
                    roleInfoVO.Dispose();
                }
                if (roleJiuPaiVO != null) {
                    roleJiuPaiVO.Dispose();
                }
                if (roleLiangPaiVO != null) {
                    roleLiangPaiVO.Dispose();
                }
                if (roleMiniInfoVO != null) {
                    roleMiniInfoVO.Dispose();
                }
                if (roleRankVO != null) {
                    roleRankVO.Dispose();
                }
                if (cardListVO != null) {
                    cardListVO.Dispose();
                }
            }

            if (roleDataInScenes != null) {
                roleDataInScenes = null;
            }
            if (GameResource != null) {
                GameResource = null;
            }
        }
        isDisposed = true;
    }
    /// <summary>
    /// Reached only when Dispose was never called; child views are not touched on this path.
    /// </summary>
    ~JlhsRoleVO() {
        Dispose(false);
    }
    #endregion
}
