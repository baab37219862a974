/*
 * Holds one mahjong tile as a suit and a number unpacked from a single byte, plus per-tile state
 * flags. Identity, hashing and ordering use only suit and number, so tiles with different flags
 * count as equal. ToInt and ToByte pack the two parts back together.
 */
using System;

//每张麻将牌基本数据信息类
public struct MaJiang : IComparable<MaJiang>  //泛型
{
    /// <summary>
    /// Suite keeps the high nibble unshifted and Num the low nibble: byte 0x25 gives Suite 32 and
    /// Num 5.
    /// </summary>
    public MaJiang(byte b)
    {
        //初始化 
        _num = b & 0x0f; //获取牌值的底4位
        _suite = b & 0xf0; //获取牌值的高4位
        _isSelect = false;
        _chi = false;
        _peng = false;
        _mingGang = false;
        _anGang = false;
        _lanPai = false;
        _pengEd = false;
    }
    /// <summary>
    /// The int is narrowed to a byte first, so only its low 8 bits count: 0x125 gives the same tile
    /// as 0x25.
    /// </summary>
    public MaJiang(int Pos)
        : this((byte)Pos)
    {
    }
    #region Fileds
    private int _suite;
    private int _num;
    private bool _isSelect;
    private bool _chi;
    private bool _peng;
    private bool _lanPai;
    private bool _mingGang;
    private bool _anGang;
    private bool _pengEd;
    #endregion
    #region Property
    public int Suite
    {
        get { return _suite; }
        set { _suite = value; }
    }

    public int Num
    {
        get { return _num; }
        set { _num = value; }
    }
    public bool IsSelect
    {
        get { return _isSelect; }
        set { _isSelect = value; }
    }
    public bool Chi
    {
        get { return _chi; }
        set { _chi = value; }
    }
    public bool Peng
    {
        get { return _peng; }
        set { _peng = value; }
    }
    public bool LanPai
    {
        get { return _lanPai; }
        set { _lanPai = value; }
    }
    public bool MingGang
    {
        get { return _mingGang; }
        set { _mingGang = value; }
    }
    public bool AnGang
    {
        get { return _anGang; }
        set { _anGang = value; }
    }
    public bool PengEd
    {
        get { return _pengEd; }
        set { _pengEd = value; }
    }
    #endregion
    #region Override
    public override int GetHashCode()
    {
        return Suite.GetHashCode() ^ Num.GetHashCode();
    }

    public override string ToString()
    {
        return Suite.ToString() + "|" + Num.ToString();
    }

    public override bool Equals(object obj)
    {
        // Flags such as Peng or IsSelect are not compared, which matches GetHashCode.
        if (!(obj is MaJiang)) return false;
        MaJiang c = (MaJiang)obj;
        return (this.Suite == c.Suite) && (this.Num == c.Num);
    }
    #endregion

    public int ToInt()
    {
        // Because Suite holds only high-nibble bits and Num only low-nibble bits, this sum
        // rebuilds the original byte: 32 + 5 = 37 = 0x25.
        return (Suite + Num);
    }
    public byte ToByte()
    {
        return (byte)(Suite + Num);
    }
    #region IComparable<MaJiang> 成员
    //重新排序
    public int CompareTo(MaJiang other)
    {
        // Orders by suit first, then by number, so sorted tiles of one suit sit together in
        // ascending order.
        if (this.Suite == other.Suite)
        {
            if (this.Num == other.Num) return 0;
            else if (this.Num > other.Num) return 1;
            else return -1;
        }
        else if (this.Suite > other.Suite) return 1;
        else return -1;
    }
    #endregion
}
