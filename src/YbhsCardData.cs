using System;

/// <summary>
/// v卡牌数据类
/// </summary>
public class YbhsCardData : IDisposable, IComparable<YbhsCardData>
{
    #region 数据成员

    /// <summary>
    /// 牌ID
    /// </summary>
    protected int id;
    /// <summary>
    /// 花色
    /// </summary>
    protected EnumCardVariety variety;
    /// <summary>
    /// 点数
    /// </summary>
    protected EnumYbhsCardPoint point; 
    /// <summary>
    /// 已经释放标记 true已经释放 false尚未释放
    /// </summary>
    bool isDisposed;

    #endregion


    #region 构造析构方法

    /// <summary>
    /// 构造方法
    /// </summary>
    public YbhsCardData(int id)
    {
        isDisposed = false;

        this.id = id;
        // The id packs suit and point: the hundreds give the variety and the last two digits give
        // the point. For example, id 312 gives variety 3 and point 12.
        variety = (EnumCardVariety)(id / 100);
        point = (EnumYbhsCardPoint)(id % 100);
    }

    #endregion

    /// <summary>
    /// 两张牌对比
    /// </summary>
    /// <param name="cardVariety">花色</param>
    /// <param name="cardPoint">点数</param>
    /// <returns>当花色、点数都相同时返回true</returns>
    public bool Compare(EnumCardVariety cardVariety, EnumYbhsCardPoint cardPoint)
    {
        bool result = false;

        // CompareVariety always passes, so the result depends on point alone. It is true only when
        // this card's point is strictly greater; equal points give false.
        result = CompareVariety(cardVariety) && ComparePoint(cardPoint);

        return result;
    }

    /// <summary>
    /// 花色比较
    /// </summary>
    /// <param name="cardVariety">花色</param>
    /// <returns>对比结果，设定为都是通过的</returns>
    protected bool CompareVariety(EnumCardVariety cardVariety)
    {
        return true;
    }

    /// <summary>
    /// 点数比较
    /// </summary>
    /// <param name="cardPoint">点数</param>
    /// <returns>对比结果，当对比的值比点数大的时候返回true</returns>
    protected bool ComparePoint(EnumYbhsCardPoint cardPoint)
    {
        bool result = false;

        try
        {
            result = (int)this.point > (int)cardPoint ? true : false;
        }
        catch (Exception ex)
        {
            Common.Log(ex.Message);
        }

        return result;
    }

    /// <summary>
    /// 对卡片比较大小
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public int CompareTo(YbhsCardData other)
    {
        int result = 0;

        // other must not be null. The result is ±2 when points differ (point 5 against 9 gives -2)
        // and ±1 when points match and variety decides. It never returns 0, so two identical cards
        // give 1.
        if (this.Point < other.Point)
        {
            result = -2;
        }
        else if (this.Point == other.Point)
        {
            if (this.Variety < other.Variety)
            {
                result = -1;
            }
            else
            {
                result = 1;
            }
        }
        else
        {
            result = 2;
        }

        return result;
    }

    #region 属性

    /// <summary>
    /// 牌ID
    /// </summary>
    public int Id
    {
        // Setting Id does not re-derive Variety or Point, and setting those does not update Id.
        get { return id; }
        set { id = value; }
    }

    /// <summary>
    /// 花色
    /// </summary>
    public EnumCardVariety Variety
    {
        get { return variety; }
        set { variety = value; }
    }

    /// <summary>
    /// 点数
    /// </summary>
    public EnumYbhsCardPoint Point
    {
        get { return point; }
        set { point = value; }
    }

    /// <summary>
    /// 获取已经释放标记
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    #endregion


    #region Dispose

    /// <summary>
    /// 释放对象
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 释放对象
    /// </summary>
    /// <param name="Diposing">用户标记</param>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed && Diposing)
        {
        }

        isDisposed = true;
    }

    /// <summary>
    /// 析构方法
    /// </summary>
    ~YbhsCardData()
    {
        Dispose(false);
    }

    #endregion
};
