/*
 * Keeps the rule state for one round of a four-seat card game and judges proposed plays against
 * the last recorded play. A candidate play is classified by card count into a card-group type,
 * then checked first by type (CompareCardType) and then by points (CompareMaxPoint). Both checks
 * compare against the fields that RecordOutCardType stores, so a play only becomes the new
 * baseline once it has been recorded. The class also parses the server's bid and checkout strings
 * into data objects, counts bid rounds and holds flags that the game states read and write.
 * InitGameData clears the per-round values between rounds, and Dispose disposes the cards, bid
 * data, checkout data and current-play object it holds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 吉林红拾判断类
/// </summary>
public class JlhsGameJudge : IDisposable
{
    /// <summary>
    /// 要出的牌组类型
    /// </summary>
    private EnumJlhsCardType outCardWillCardType;
    /// <summary>
    /// 上个出牌者出牌的牌组列表
    /// </summary>
    private List<JlhsCardVO> lastCardVOs;
    /// <summary>
    /// 上次出牌的牌组类型
    /// </summary>
    private EnumJlhsCardType lastCardType;
    /// <summary>
    /// 上次出牌的最大点数
    /// </summary>
    private int lastMaxPoint;
    /// <summary>
    /// 上次出牌的牌数
    /// </summary>
    private int lastOutCardCount;
    /// <summary>
    /// 上一个有效出牌的座位方向
    /// </summary>
    private int lastOutCardStation;
    /// <summary>
    /// 亮牌结果
    /// </summary>
    private List<JlhsBidCardData> liangPaiDataList;
    /// <summary>
    /// 揪牌结果
    /// </summary>
    private JlhsBidCardData jiuPaiData;
    /// <summary>
    /// 游戏是否结束
    /// </summary>
    private bool gameOver;
    /// <summary>
    /// 投降的座位方向
    /// </summary>
    private int surrenderSeat;
    /// <summary>
    /// 定牌的次数
    /// </summary>
    private int countDingPai;
    /// <summary>
    /// 在结算是否存在亮牌
    /// </summary>
    private bool IsLiangPaiInCheckOut;
    /// <summary>
    /// 在结算是否存在定牌
    /// </summary>
    private bool IsDingPaiInCheckOut;
    /// <summary>
    /// 结算数据结果
    /// </summary>
    private List<JlhsCheckOutData> checkOutDataList;
    /// <summary>
    /// 当前游戏状态
    /// </summary>
    private JlhsPlayingState playingState;
    /// <summary>
    /// 当前出牌人对象
    /// </summary>
    private JlhsChuPaiData currectChuPaiData;
    private int outCardType;
    /// <summary>
    /// 当前叫牌的次数
    /// </summary>
    private int jiaoPaiTime;
    /// <summary>
    /// 各座位方向的牌组位置
    /// </summary>
    private List<Vector3> outCardPositionList;
    /// <summary>
    /// 自己被踢
    /// </summary>
    private bool isMeKicked;
    /// <summary>
    /// 其他人被踢
    /// </summary>
    private bool isOthersKicked;
    /// <summary>
    /// 是否接收到倒牌消息
    /// </summary>
    private bool isReceiveCollapseMessage;
    /// <summary>
    /// 是否已经播放过倒牌特效
    /// </summary>
    private bool hasPlayedCollapsePrefabs;
    /// <summary>
    /// 先手牌玩家
    /// </summary>
    private int forehander;
    /// <summary>
    /// 是否已经显示亮牌或揪牌前卡牌
    /// </summary>
    private bool isVisable;
    /// <summary>
    /// 当前出牌者的座位方向
    /// </summary>
    private int currectPlayingStation;
    /// <summary>
    /// 是否是第一次出牌
    /// </summary>
    private bool isTheFirstOutCard;

    //是否已释放
    private bool isDisposed;

    /// <summary>
    /// Seat fields start at -1 because the seats used here are indexes 0 to 3, so -1 cannot match
    /// any seat.
    /// </summary>
    public JlhsGameJudge()
    {
        isDisposed = false;
        isVisable = false;

        isTheFirstOutCard = false;
        //要出的牌组类型
        outCardWillCardType = EnumJlhsCardType.NoCardType;
        //上个出牌者出牌的牌组
        lastCardVOs = new List<JlhsCardVO>();
        //上次出牌的牌组类型
        lastCardType = EnumJlhsCardType.NoCardType;
        //亮牌数据
        liangPaiDataList = new List<JlhsBidCardData>();
        //游戏是否结束
        gameOver = false;
        //投降的座位方向
        surrenderSeat = -1;
        // Stays -1 until RecordOutCardType copies a seat from currectChuPaiData.
        lastOutCardStation = -1;
        countDingPai = 0;
        jiaoPaiTime = 0;
        checkOutDataList = new List<JlhsCheckOutData>();
        playingState = JlhsPlayingState.NOState;
        currectChuPaiData = new JlhsChuPaiData();

        // Four fixed world positions, one per seat index 0 to 3, so the order of these Add calls
        // sets which position each seat gets.
        outCardPositionList = new List<Vector3>(4);
        outCardPositionList.Add(new Vector3(1.32f, -0.85f, -4.77f));
        outCardPositionList.Add(new Vector3(1.32f, 0.925f, -4.77f));
        outCardPositionList.Add(new Vector3(-1.32f, 0.925f, -4.77f));
        outCardPositionList.Add(new Vector3(-1.32f, -0.85f, -4.77f));
    }

    public int CurrectPlayingStation
    {
        get { return currectPlayingStation; }
        set { currectPlayingStation = value; }
    }

    public int Forehander
    {
        get { return forehander; }
        set { forehander = value; }
    }

    public bool HasPlayedCollapsePrefabs
    {
        get { return hasPlayedCollapsePrefabs; }
        set { hasPlayedCollapsePrefabs = value; }
    }

    public bool IsTheFirstOutCard
    {
        get { return isTheFirstOutCard; }
        set { isTheFirstOutCard = value; }
    }

    /// <summary>
    /// Only per-round fields are reset here; lastCardVOs, lastMaxPoint, lastOutCardCount,
    /// jiuPaiData, gameOver, currectChuPaiData, forehander and currectPlayingStation keep their
    /// values. Because lastCardType goes back to NoCardType, both compare methods take their
    /// NoCardType branch and return 1 for the next play, whatever cards are still in lastCardVOs.
    /// </summary>
    public void InitGameData()
    {
        surrenderSeat = -1;
        lastOutCardStation = -1;
        countDingPai = 0;
        jiaoPaiTime = 0;
        playingState = JlhsPlayingState.NOState;
        outCardWillCardType = EnumJlhsCardType.NoCardType;
        //上次出牌的牌组类型
        lastCardType = EnumJlhsCardType.NoCardType;
        liangPaiDataList.Clear();
        checkOutDataList.Clear();
        isMeKicked = false;
        isOthersKicked = false;
        isReceiveCollapseMessage = false;
        isTheFirstOutCard = false;
        hasPlayedCollapsePrefabs = false;
        isVisable = false;
    }

    /// <summary>
    /// Classifies a group by its size, then asks at most two type checkers in a fixed order, and
    /// the first checker that accepts decides: 1 card gives single or red ten, 2 cards give pair or
    /// double red ten, 3 cards give cannon or dragon, 4 cards give boom or dragon, and 5 or more
    /// give dragon or double dragon. A group that no checker accepts, or an empty list, gives
    /// NoCardType. Object fields are not changed.
    /// </summary>
    public EnumJlhsCardType AnalyzeCardStyleWithOutCardWill(List<JlhsCardVO> outCardWill)
    {
        EnumJlhsCardType cardType = EnumJlhsCardType.NoCardType;
        int cardNumber = outCardWill.Count;

        if (cardNumber < 1)
        {
            return cardType;
        }

        if (cardNumber == 1)
        {
            // A card accepted by both single-card checkers is reported as SingleCard, because that
            // checker is asked first.
            if (JlhsSingleCard.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.SingleCard;
            }
            if (JlhsSingleRedTen.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.SingleRenTen;
            }
        }
        else if (cardNumber == 2)
        {
            if (JlhsPair.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.Pair;
            }
            if (JlhsDoubleRedTen.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.DoubleRedTen;
            }
        }
        else if (cardNumber == 3)
        {
            if (JlhsCannon.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.Cannon;
            }
            if (JlhsDragon.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.Dragon;
            }
        }
        else if (cardNumber == 4)
        {
            if (JlhsBoom.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.Boom;
            }
            if (JlhsDragon.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.Dragon;
            }
        }
        else if (cardNumber > 4)
        {
            // For five or more cards Dragon is tested before DoubleDragon, so a group accepted by
            // both is reported as Dragon.
            if (JlhsDragon.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.Dragon;
            }
            if (JlhsDoubleDragon.IsEffectiveCardType(outCardWill))
            {
                return EnumJlhsCardType.DoubleDragon;
            }
        }
        return cardType;
    }

    /// <summary>
    /// 对比牌组类型,-1=不可出，0=类型相同可比大小，1=可出
    /// </summary>
    /// <param name="outCardWill">要出的牌</param>
    /// <returns></returns>
    public int CompareCardType(List<JlhsCardVO> outCardWill)
    {
        // Reads -1 as cannot play, 0 as same kind and compare points next, and 1 as playable. As a
        // side effect the candidate's type is stored in outCardWillCardType. The answer comes from
        // the checker class for the last played type, which is given the candidate's type as an
        // int. A last type with no case below leaves the result at -1.
        int compareResult = -1;
        if (outCardWill.Count == 0)
        {
            return compareResult;
        }
        outCardWillCardType = AnalyzeCardStyleWithOutCardWill(outCardWill);

        if (outCardWillCardType == EnumJlhsCardType.NoCardType)
        {
            return compareResult;
        }

        switch (lastCardType)
        {
            case EnumJlhsCardType.NoCardType:
                // Nothing has been recorded to beat, so any classified group may lead.
                compareResult = 1;
                break;
            case EnumJlhsCardType.SingleCard:
                compareResult = JlhsSingleCard.CompareCardType((int)outCardWillCardType);
                break;
            case EnumJlhsCardType.SingleRenTen:
                compareResult = JlhsSingleRedTen.CompareCardType((int)outCardWillCardType);
                break;
            case EnumJlhsCardType.Pair:
                compareResult = JlhsPair.CompareCardType((int)outCardWillCardType);
                break;
            case EnumJlhsCardType.Cannon:
                compareResult = JlhsCannon.CompareCardType((int)outCardWillCardType);
                break;
            case EnumJlhsCardType.Boom:
                compareResult = JlhsBoom.CompareCardType((int)outCardWillCardType);
                break;
            case EnumJlhsCardType.Dragon:
                compareResult = JlhsDragon.CompareCardType((int)outCardWillCardType);
                // Dragons must also match the recorded group's length. If the checker returns 0
                // for a 4-card candidate while lastCardVOs holds 3 cards, the counts differ and
                // the result becomes -1.
                if (compareResult == 0 && lastCardVOs.Count != outCardWill.Count)
                {
                    compareResult = -1;
                }
                break;
            case EnumJlhsCardType.DoubleDragon:
                compareResult = JlhsDoubleDragon.CompareCardType((int)outCardWillCardType);
                if (compareResult == 0 && lastCardVOs.Count != outCardWill.Count)
                {
                    compareResult = -1;
                }
                break;
            case EnumJlhsCardType.DoubleRedTen:
                compareResult = JlhsDoubleRedTen.CompareCardType((int)outCardWillCardType);
                break;
        }
        return compareResult;
    }


    /// <summary>
    /// 比较最大点数 -1 无效点数，0 点数相等，1 大于
    /// </summary>
    /// <param name="outCardWill"></param>
    /// <returns></returns>
    public int CompareMaxPoint(List<JlhsCardVO> outCardWill)
    {
        // Compares the candidate's points with lastCardVOs, using the checker for the last played
        // type. The candidate's own type is not checked here; that is done by CompareCardType. A
        // last type of DoubleRedTen has no case in this switch, so it yields -1, as does an empty
        // candidate.
        int compareResult = -1;

        if (outCardWill.Count < 1)
        {
            return compareResult;
        }

        switch (lastCardType)
        {
            case EnumJlhsCardType.NoCardType:
                compareResult = 1;
                break;
            case EnumJlhsCardType.SingleCard:
                compareResult = JlhsSingleCard.ComparePoint(outCardWill, lastCardVOs);
                break;
            case EnumJlhsCardType.SingleRenTen:
                compareResult = JlhsSingleRedTen.ComparePoint(outCardWill, lastCardVOs);
                break;
            case EnumJlhsCardType.Pair:
                compareResult = JlhsPair.ComparePoint(outCardWill, lastCardVOs);
                break;
            case EnumJlhsCardType.Cannon:
                compareResult = JlhsCannon.ComparePoint(outCardWill, lastCardVOs);
                break;
            case EnumJlhsCardType.Boom:
                compareResult = JlhsBoom.ComparePoint(outCardWill, lastCardVOs);
                break;
            case EnumJlhsCardType.Dragon:
                compareResult = JlhsDragon.ComparePoint(outCardWill, lastCardVOs);
                break;
            case EnumJlhsCardType.DoubleDragon:
                compareResult = JlhsDoubleDragon.ComparePoint(outCardWill, lastCardVOs);
                break;
        }
        return compareResult;
    }

    /// <summary>
    /// 记录叫牌的次数(最多4次)
    /// </summary>
    public void RecordJiaoPaiTime()
    {
        // Counts 1, 2, 3, 4 and then wraps. When the value is 4 it drops to 0 and the increment
        // makes it 1. A value set above 4 through JiaoPaiTime is not wrapped and keeps rising.
        if (jiaoPaiTime == 4)
        {
            jiaoPaiTime = 0;
        }
        jiaoPaiTime++;
    }

    /// <summary>
    /// 记录亮牌结果
    /// </summary>
    /// <param name="liangCardResult">包含花色,点数和亮牌玩家的信息</param>
    public void RecordLiangCardResult(char[] liangCardResult)
    {
        // The char buffer may be padded with '\0'. Stripping that padding first lets an
        // all-padding buffer be seen as empty, and in that case the method returns without
        // changing the list.
        string liangCardResultStr = new string(liangCardResult).Trim('\0');

        if (liangCardResultStr.Trim('\0').Length == 0)
        {
            return;
        }
        // The last ';' is removed and the rest is split on ';', so "A;B;" yields two entries, "A"
        // and "B", each parsed by JlhsBidCardData. The string must contain a ';', or LastIndexOf
        // returns -1 and Remove throws ArgumentOutOfRangeException.
        string[] datas = liangCardResultStr.Remove(liangCardResultStr.Trim().LastIndexOf(';'), 1).Split(';');
        JlhsBidCardData jlhsBidCardData = null;
        foreach (string resultStr in datas)
        {
            jlhsBidCardData = new JlhsBidCardData(resultStr);
            // Entries are appended to any earlier ones; only InitGameData clears this list.
            liangPaiDataList.Add(jlhsBidCardData);
        }
        jlhsBidCardData = null;
    }

    /// <summary>
    /// 记录揪牌结果
    /// </summary>
    /// <param name="jiuCardResult"></param>
    public void RecordJiuCardResult(char[] jiuCardResult)
    {
        string jiuCardResultStr = new string(jiuCardResult).Trim('\0');

        if (jiuCardResultStr.Trim('\0').Length == 0)
        {
            return;
        }
        // The last ',' is removed, so "X,Y," becomes "X,Y", and the whole remaining string becomes
        // one JlhsBidCardData that replaces the previous one. As with the bid list, a string with
        // no ',' makes Remove throw.
        jiuCardResultStr = jiuCardResultStr.Remove(jiuCardResultStr.Trim().LastIndexOf(','), 1);
        jiuPaiData = new JlhsBidCardData(jiuCardResultStr);
    }
    /// <summary>
    /// 记录播报当前出牌人信息
    /// </summary>
    /// <param name="outCardWill"></param>
    public void RecordOutCardType(List<JlhsCardVO> outCardWill)
    {
        /**上个出牌者牌组记录**/
        lastOutCardStation = currectChuPaiData.SeatDirection;
        // The caller's list object itself is stored, not a copy, so later changes to it also
        // change the baseline. Dispose later disposes and removes these same cards.
        lastCardVOs = outCardWill;
        outCardWillCardType = AnalyzeCardStyleWithOutCardWill(outCardWill);
        // An empty play is recorded as NoCardType, which lets the next play lead freely. The early
        // return below then leaves lastMaxPoint and lastOutCardCount at their earlier values.
        lastCardType = outCardWillCardType;

        if (outCardWill.Count == 0)
        {
            return;
        }
        // The last element's point is taken as the maximum, so the group is expected to be in
        // ascending point order.
        lastMaxPoint = (int)outCardWill[outCardWill.Count - 1].cardData.Point;
        lastOutCardCount = outCardWill.Count;
    }

    /// <summary>
    /// 记录横板或竖屏服务端传来的结算数据
    /// </summary>
    /// <param name="isLiangCard">是否有亮牌</param>
    /// <param name="isDingCard">是否有定牌</param>
    /// <param name="checkOutDataResult">结算数据字符串</param>
    /// <param name="GameConfigData">基础数据配置</param>
    public void RecordCheckOutResult(bool isLiangCard, bool isDingCard, string checkOutDataResult, JlhsGameConfigData GameConfigData)
    {
        // These two flags are only written here and are not read anywhere else in this class.
        IsDingPaiInCheckOut = isDingCard;
        IsLiangPaiInCheckOut = isLiangCard;

        // The same format as the bid string: the last ';' is dropped and the rest is split, so
        // "P;Q;" gives two records. A string with no ';' makes Remove throw, and each record is
        // built together with the config object.
        checkOutDataResult = checkOutDataResult.Remove(checkOutDataResult.Trim().LastIndexOf(';'), 1);
        string[] checkOutDatas = checkOutDataResult.Split(';');

        //给checkOutDataList 赋值
        JlhsCheckOutData jlhsCheckOutData = null;
        for (int i = 0; i < checkOutDatas.Length; i++)
        {
            // Records are appended; only InitGameData clears checkOutDataList.
            jlhsCheckOutData = new JlhsCheckOutData(checkOutDatas[i], GameConfigData);
            checkOutDataList.Add(jlhsCheckOutData);
        }
    }

    /// <summary>
    /// 亮牌结果集合
    /// </summary>
    public List<JlhsBidCardData> LiangPaiDataList
    {
        get { return liangPaiDataList; }
        set { liangPaiDataList = value; }
    }

    /// <summary>
    /// 揪牌牌组
    /// </summary>
    public JlhsBidCardData JiuPaiData
    {
        get
        {
            if (jiuPaiData == null)
            {
                return null;
            }
            return jiuPaiData;
        }
        set { jiuPaiData = value; }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public bool GameOver
    {
        get { return gameOver; }
        set { gameOver = value; }
    }

    /// <summary>
    /// 投降的方向座位
    /// </summary>
    public int SurrenderSeat
    {
        get { return surrenderSeat; }
        set { surrenderSeat = value; }
    }

    /// <summary>
    /// 结算数据
    /// </summary>
    public List<JlhsCheckOutData> CheckOutDataList
    {
        get { return checkOutDataList; }
        set { checkOutDataList = value; }
    }

    /// <summary>
    /// 游戏状态
    /// </summary>
    public JlhsPlayingState PlayingState
    {
        get { return playingState; }
        set { playingState = value; }
    }

    /// <summary>
    /// 出牌人的数据
    /// </summary>
    public JlhsChuPaiData CurrectChuPaiData
    {
        get { return currectChuPaiData; }
        set { currectChuPaiData = value; }
    }

    /// <summary>
    /// 出牌牌组位置
    /// </summary>
    public List<Vector3> OutCardPositionList
    {
        get { return outCardPositionList; }
        set { outCardPositionList = value; }
    }

    /// <summary>
    /// 上次出牌类型
    /// </summary>
    public EnumJlhsCardType LastCardType
    {
        get { return lastCardType; }
        set { lastCardType = value; }
    }

    /// <summary>
    /// 上次出牌的座位方向
    /// </summary>
    public int LastOutCardStation
    {
        get { return lastOutCardStation; }
        set { lastOutCardStation = value; }
    }

    /// <summary>
    /// 上次出牌最大点数
    /// </summary>
    public int LastMaxPoint
    {
        // Read-only from outside; only RecordOutCardType sets this and LastOutCardCount.
        get { return lastMaxPoint; }
    }

    /// <summary>
    /// 上次出牌牌数总数
    /// </summary>
    public int LastOutCardCount
    {
        get { return lastOutCardCount; }
    }

    /// <summary>
    /// 定牌次数的存储变量
    /// </summary>
    public int CountDingPai
    {
        get { return countDingPai; }
        set { countDingPai = value; }
    }

    public int OutCardType
    {
        get { return outCardType; }
        set { outCardType = value; }
    }

    /// <summary>
    /// 记录叫牌次数
    /// </summary>
    public int JiaoPaiTime
    {
        get { return jiaoPaiTime; }
        set { jiaoPaiTime = value; }
    }

    /// <summary>
    /// 自己被踢出房间
    /// </summary>
    public bool IsMeKicked
    {
        get { return isMeKicked; }
        set { isMeKicked = value; }
    }
    /// <summary>
    /// 其他人被踢出房间
    /// </summary>
    public bool IsOthersKicked
    {
        get { return isOthersKicked; }
        set { isOthersKicked = value; }
    }

    /// <summary>
    /// 接收到倒牌消息
    /// </summary>
    public bool IsReceiveCollapseMessage
    {
        get { return isReceiveCollapseMessage; }
        set { isReceiveCollapseMessage = value; }
    }

    /// <summary>
    /// 显示亮牌或揪牌前的手上卡牌
    /// </summary>
    public bool IsVisable
    {
        get { return isVisable; }
        set { isVisable = value; }
    }

    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    /// <summary>
    /// Suppressing finalization after the explicit call keeps the finalizer from running the
    /// cleanup a second time.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    //保护类型方法不允许实例用户调用
    protected void Dispose(bool Diposing)
    {
        // The Diposing branch is empty, so the explicit path and the finalizer path run the same
        // cleanup. The isDisposed guard makes every call after the first do nothing.
        if (!isDisposed)
        {
            if (Diposing)
            {
                //清理托管资源
            }

            //上个出牌者出牌的牌组
            JlhsCardVO lastCardVO = null;
            // Taking index 0 each time, then disposing and removing it, empties the list. Because
            // this is the list passed to RecordOutCardType, the caller's list is emptied as well.
            while (lastCardVOs.Count > 0)
            {
                lastCardVO = lastCardVOs[0];
                lastCardVO.Dispose();
                lastCardVOs.Remove(lastCardVO);
                lastCardVO = null;
            }

            //亮牌数据
            JlhsBidCardData liangPaiData = null;
            while (liangPaiDataList.Count > 0)
            {
                liangPaiData = liangPaiDataList[0];
                liangPaiData.Dispose();
                liangPaiDataList.Remove(liangPaiData);
                liangPaiData = null;
            }

            //结算数据结果
            JlhsCheckOutData checkOutData = null;
            while (checkOutDataList.Count > 0)
            {
                checkOutData = checkOutDataList[0];
                checkOutData.Dispose();
                checkOutDataList.Remove(checkOutData);
                checkOutData = null;
            }

            //揪牌数据对象
            if (jiuPaiData != null)
            {
                // The bid data and the current-play object are disposed, but their references stay
                // set.
                jiuPaiData.Dispose();
            }
            /**当前出牌人数据对象***/
            if (currectChuPaiData != null)
            {
                currectChuPaiData.Dispose();
            }
        }

        isDisposed = true;
    }

    /// <summary>
    /// The finalizer passes false, which runs the same cleanup, because nothing in the Diposing
    /// branch differs.
    /// </summary>
    ~JlhsGameJudge()
    {
        ///必须为false
        Dispose(false);
    }
}
