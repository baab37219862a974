/*
 * Parses one "seat|cards" string into a seat direction, the raw card text and the number of
 * comma-separated cards. Dispose only sets the disposed flag, since the class holds no other
 * resources.
 */
using System;

/// <summary>
/// 吉林红十麻将每局收牌或发牌时数据类,
/// 游戏数据传给界面，界面再调用相对应的游戏数据逻辑类。
/// </summary>
public class JlhsBidCardData : IDisposable
{
    private int seatDirection;
    private string cards = null;
    private int cardCount = 0;

    private bool isDisposed;

    /// <summary>
    /// 初始化 JlhsBidCardData 类的新实例
    /// </summary>
    /// <param name="data">杠牌或暗杠牌的JlhsBidCardData类型数据</param>
    public JlhsBidCardData(string data)
    {
        isDisposed = false; 
        // "2|11,12,13" gives the direction that JlhsGameConfigData maps seat 2 to, the card text
        // "11,12,13" and a count of 3; "2|" still counts 1, because splitting an empty string
        // yields one empty item.
        string[] cardData = data.Trim().Split('|');
        // A missing '|' or a non-numeric seat makes this line throw.
        seatDirection = (int)JlhsGameConfigData.GetPlayerDirection(int.Parse(cardData[0].Trim()));
        cards = cardData[1];
        string[] outData = cardData[1].Trim().Split(',');
        cardCount = outData.Length;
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
    /// 获取玩家此次收或发的牌
    /// </summary>
    public string Cards
    {
        get
        {
            return cards;
        }
        set
        {
            cards = value;
        }
    }

    /// <summary>
    /// 获取玩家此牌的数量
    /// </summary>
    public int CardCount
    {
        get
        {
            return cardCount;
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
    /// 释放吉林红十麻将每局收牌或发牌时数据类所使用且未托管的资源
    /// </summary>
    /// <param name="Diposing"></param>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
        }

        // The flag is set on both the Dispose and the finalizer paths.
        isDisposed = true;
    }

    /// <summary>
    /// 吉林红十麻将每局收牌或发牌时数据类的析构函数
    /// </summary>
    ~JlhsBidCardData()
    {
        Dispose(false);
    }
    #endregion
}
