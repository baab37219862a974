using UnityEngine;
using System;

/// <summary>
/// 对花涂类
/// </summary>
public struct HuaTu : IComparable<HuaTu>
{
    private int _suite;
    private int _num;
    private bool _isSelect;
    private bool _chi;
    private bool _peng;
    private bool _lanPai;
    private bool _mingGang;
    private bool _anGang;
    private bool _pengEd;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="b">要构造的花涂byte</param>
    public HuaTu(byte b)
    {
        // The low two bits give Num, 0 to 3, and the rest gives Suite; byte 14 gives Num 2 and
        // Suite 3.
        _num = b & 3;
        _suite = b >> 2;
        _isSelect = false;
        _chi = false;
        _peng = false;
        _mingGang = false;
        _anGang = false;
        _lanPai = false;
        _pengEd = false;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="Pos">要构造的花涂的索引号</param>
    public HuaTu(int Pos)
        : this((byte)Pos) { }

    /// <summary>
    /// 花涂组别
    /// </summary>
    public int Suite
    {
        get { return _suite; }
        set { _suite = value; }
    }

    /// <summary>
    /// 编号
    /// </summary>
    public int Num
    {
        get { return _num; }
        set { _num = value; }
    }

    /// <summary>
    /// 当前花涂是否被选中打出
    /// </summary>
    public bool IsSelect
    {
        get { return _isSelect; }
        set { _isSelect = value; }
    }

    /// <summary>
    /// 当前花涂是否为吃牌
    /// </summary>
    public bool Chi
    {
        get { return _chi; }
        set { _chi = value; }
    }

    /// <summary>
    /// 当前花涂是否为碰排
    /// </summary>
    public bool Peng
    {
        get { return _peng; }
        set { _peng = value; }
    }

    /// <summary>
    /// 当前花涂是否为乱拍
    /// </summary>
    public bool LanPai
    {
        get { return _lanPai; }
        set { _lanPai = value; }
    }

    /// <summary>
    /// 当前花涂是否为明杠
    /// </summary>
    public bool MingGang
    {
        get { return _mingGang; }
        set { _mingGang = value; }
    }

    /// <summary>
    /// 当前花涂是否为暗杠
    /// </summary>
    public bool AnGang
    {
        get { return _anGang; }
        set { _anGang = value; }
    }

    /// <summary>
    /// 花涂已被碰
    /// </summary>
    public bool PengEd
    {
        get { return _pengEd; }
        set { _pengEd = value; }
    }

    #region 系统方法重载
    /// <summary>
    /// 获取唯一索引值
    /// </summary>
    public override int GetHashCode()
    {
        // Uses only Suite and Num; the selection and meld flags are not part of equality or the
        // hash.
        return Suite.GetHashCode() ^ Num.GetHashCode();
    }
 
    /// <summary>
    /// 转成字符
    /// </summary>
    public override string ToString()
    {
        return Suite.ToString() + "|" + Num.ToString();
    }

    /// <summary>
    /// 判断是否相等
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is HuaTu))
        {
            return false;
        }
        HuaTu h = (HuaTu)obj;
        if (Suite == h.Suite && Num == h.Num)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取int值
    /// </summary>
    /// <returns></returns>
    public int ToInt()
    {
        // The packed index, as ToByte gives it, so new HuaTu(ToInt()) is the same tile.
        return (Suite << 2) | Num;
    }

    /// <summary>
    /// 获取byte值
    /// </summary>
    /// <returns></returns>
    public byte ToByte()
    {
        return (byte)((Suite << 2) | Num);
    }

    /// <summary>
    /// 排列规则, 筒<万<条,正序
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public int CompareTo(HuaTu other)
    {
        // Orders by Suite first, then by Num, both ascending.
        if (Suite == other.Suite)
        {
            if (Num == other.Num)
            {
                return 0;
            }
            else if (Num > other.Num)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        else if (Suite > other.Suite)
        {
            return 1;
        }
        else
        {
            return -1;
        }

    }
    #endregion
}
