/*
 * Holds one player's played cards for a round, parsed from "seat|id,id,...," into a seat
 * direction, the raw card text and a list of JlhsCardData. GetCountRenTen scans that list for two
 * particular ids. Dispose disposes every card and drops the list, after which any list-based
 * member throws.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 吉林红十麻将每局出牌数据类
/// </summary>
public class JlhsChuPaiData : IDisposable
{
    private int seatDirection;
    private string outCardData;

    private List<JlhsCardData> outCardDataList;

    private bool isDisposed;

    /// <summary>
    /// 初始化 JlhsChuPaiData 类的新实例
    /// </summary>
    public JlhsChuPaiData()
    {
        outCardDataList = new List<JlhsCardData>();
    }

    /// <summary>
    /// 将一轮出牌数据保存到一个JlhsChuPaiData类实例中
    /// </summary>
    /// <param name="chuPaiData">服务器发来的一轮出牌数据</param>
    public void InitChuPaiDataList(string chuPaiData)
    {
        // Clear drops the old entries without disposing them; ClearChuPaiDataList is the variant
        // that disposes.
        outCardDataList.Clear();

        chuPaiData = chuPaiData.Trim();
        // Strips the last comma so the trailing one does not produce an empty id: "1|5,6," becomes
        // "1|5,6". The input must contain a comma, because LastIndexOf returning -1 makes Remove
        // throw.
        chuPaiData = chuPaiData.Remove(chuPaiData.LastIndexOf(','), 1);

        string[] outPaiData = chuPaiData.Trim().Split('|');
        seatDirection = (int)JlhsGameConfigData.GetPlayerDirection(int.Parse(outPaiData[0].Trim()));
        outCardData = outPaiData[1].Trim();
        string[] outCardsData = outCardData.Split(',');

        JlhsCardData cardsData = null;
        foreach (string cardId in outCardsData)
        {
            // Each id must parse as an integer.
            cardsData = new JlhsCardData(int.Parse(cardId));
            outCardDataList.Add(cardsData);
        }
        cardsData = null;
    }

    /// <summary>
    /// 获取一轮出牌中人和十的数量
    /// </summary>
    /// <param name="cardId">返回人和十的ID</param>
    /// <returns>人和十的数量</returns>
    public int GetCountRenTen(ref string cardId)
    {
        // Each card matching either constant adds one to the count and appends its Id in decimal
        // followed by a comma; cardId is appended to rather than reset, so the caller should pass
        // an empty string.
        int count = 0;
        foreach (JlhsCardData data in outCardDataList)
        {
            if (data.Id == 0x136)
            {
                cardId += data.Id + ",";
                count++;
            }
            if (data.Id == 0x6E)
            {
                cardId += data.Id + ",";
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// 清空数据集合
    /// </summary>
    public void ClearChuPaiDataList()
    {
        // Disposes and removes from the front until the list is empty; the list object itself is
        // kept for reuse.
        while (outCardDataList.Count > 0)
        {
            outCardDataList[0].Dispose();
            outCardDataList.Remove(outCardDataList[0]);
        }
    }


    /// <summary>
    /// 获取玩家方位
    /// </summary>
    public int SeatDirection
    {
        get
        {
            return seatDirection;
        }
        set
        {
            seatDirection = value;
        }
    }

    /// <summary>
    /// 当前打出的牌
    /// </summary>
    public string OutCardData
    {
        get
        {
            return outCardData;
        }
        set
        {
            outCardData = value;
        }
    }


    /// <summary>
    /// 获取一轮出牌数据
    /// </summary>
    public List<JlhsCardData> OutCardDataList
    {
        get
        {
            return outCardDataList;
        }
        // Replacing the list means Dispose and Count act on the new one.
        set
        {
            outCardDataList = value;
        }
    }

    /// <summary>
    /// 获取一轮出牌数量
    /// </summary>
    public int Count
    {
        get
        {
            // After Dispose the list is null, so reading Count throws.
            return outCardDataList.Count;
        }
    }

    /// <summary>
    /// 判断是否推毁了该实例
    /// </summary>
    public bool IsDisposed
    {
        get 
        { 
            return isDisposed; 
        }		
    }   

    #region IDisposable 成员

    /// <summary>
    /// 手动释放资源
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 释放吉林红十麻将每局出牌数据类所使用且未托管的资源
    /// </summary>
    /// <param name="Diposing"></param>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }

            //手动清除outCardDataList对象中的所有资源
            JlhsCardData cardData = null;
            // This loop sits outside the Diposing check, so the cards are disposed on the
            // finalizer path too.
            while (outCardDataList.Count > 0)
            {
                cardData = outCardDataList[0];
                cardData.Dispose();
                outCardDataList.Remove(cardData);
                outCardDataList.TrimExcess();
                cardData = null;
            }
            outCardDataList = null;
        }
        isDisposed = true;
    }

    /// <summary>
    /// 吉林红十麻将每局出牌数据类的析构函数
    /// </summary>
    ~JlhsChuPaiData()
    {
        Dispose(false);
    }
    #endregion
}
