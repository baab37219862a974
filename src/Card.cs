/*
 * Models a playing card as a suit, a face digit and a derived Level used for ranking. A card is
 * built either at random or from one byte, and ToByte or ToInt turn it back into a number.
 * CompareTo and the operators rank by Level first and use the suit only to break ties. Equals and
 * GetHashCode use all three fields, while == uses Level alone, so the two can disagree for cards
 * of different suits.
 */
using UnityEngine;
using System;

public struct Card : System.IComparable<Card>
{
    //花色 1方块 2 草花3 红桃 4黑桃
    public int Suits;
    //数字
    public int Digit;
    //权值,注意这个权值是和数字决定的,数字越大,该权值也越高
    //这么做主要是为了方便判定大小王与牌类被拆后的一些计算
    public int Level;

    /// <summary>
    /// Next(1, 5) and Next(1, 16) exclude their upper bounds, giving suits 1 to 4 and digits 1 to
    /// 15, so a joker digit can also get any suit.
    /// </summary>
    public Card(System.Random seed)//根据系统辅助类随机生成牌
    {
        Suits = seed.Next(1, 5);
        Digit = seed.Next(1, 16);
        // Level ranks cards: digits 3 to 13 become 1 to 11, Ace (digit 1) becomes 12, digit 2
        // becomes 14, and digits 14 and 15 become 15 and 16. Level 13 is never produced.
        Level = Digit - 2;
        if (Level == -1) { Level = 12; } //A
        if (Level == 0) { Level = 14; }//2
        if (Digit == 14) { Level = 15; }   //sk
        if (Digit == 15) { Level = 16; }   //bk
    }

    public Card(byte b)//根据传入的单个字节参数的牌值生成扑克牌数据 如 0xET表示 黑桃/大王
    {
        // The high nibble is the suit and the low nibble the digit, e.g. 0x31 gives Suits 3, Digit
        // 1, and then Level 12 by the mapping below.
        Suits = b / 16;
        Digit = b % 16;
        Level = Digit - 2;
        if (Level == -1) { Level = 12; }    //A
        if (Level == 0) { Level = 14; }     //2
        if (Digit == 14) { Level = 15; }   //sk
        if (Digit == 15) { Level = 16; }   //bk
    }
    /// <summary>
    /// 将扑克牌转换成单字节类型的值
    /// </summary>
    /// <returns></returns>
    public byte ToByte()
    {
        // Inverse of Card(byte): Level is not stored in the value and is recomputed when the byte
        // is read back in.
        return (byte)((Suits * 16) + Digit);
    }
    /// <summary>
    /// 将扑克牌转换成int类型的值
    /// </summary>
    /// <returns></returns>
    public int ToInt()
    {
        return (Suits * 16) + Digit;
    }
    /// <summary>
    /// 得到当前对象的哈希码。
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        return Suits.GetHashCode() ^ Digit.GetHashCode() ^ Level.GetHashCode();
    }
    /// <summary>
    /// 确定指定的对象是否等于当前对象。
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
        if (!(obj is Card)) return false;
        Card c = (Card)obj;
        if (c.Digit == Digit && c.Suits == Suits && c.Level == Level)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 以格式字符串返回当前牌类的 人类可读的描述
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return Suits.ToString() + "|" + Digit.ToString() + "|" + Level.ToString();

    }
    /// <summary>
    /// 比较两张牌类的大小 比较函数 返回-1 则 x 优先级高（大）于y
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    [Obsolete("可以废弃了，因为实现了IComparable<Card>接口。下一个斗地主版本将删除此方法")]
    public static int Comparison(Card x, Card y)
    {
        // Same ordering as CompareTo, with x in place of this.
        if (x >= y)
        {
            return -1;
        }
        if (x <= y)
        {
            return 1;
        }
        if (x > y)
        {
            return -1;
        }
        if (x < y)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Sorting with this puts higher Level first and, within one Level, the lower suit first.
    /// Example: Level 14 against 12 fails &gt;= and &lt;= because the levels differ, then passes
    /// &gt;, returning -1. The result is 0 only when both Level and suit match.
    /// </summary>
    public int CompareTo(Card other)
    {
        if (this >= other)
        {
            return -1;
        }
        if (this <= other)
        {
            return 1;
        }
        if (this > other)
        {
            return -1;
        }
        if (this < other)
        {
            return 1;
        }
        return 0;
    }



    //以下是重载的比较函数
    public static bool operator >(Card x, Card y)
    {
        if (x.Level > y.Level)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// &gt;= and &lt;= hold only for equal Levels and decide by suit; they act as the tie-break for
    /// CompareTo, not as the usual greater-or-equal test.
    /// </summary>
    public static bool operator >=(Card x, Card y)
    {
        if (x.Level == y.Level && x.Suits < y.Suits)
        {
            return true;
        }
        return false;
    }

    public static bool operator <(Card x, Card y)
    {
        if (x.Level < y.Level)
        {
            return true;
        }
        return false;
    }

    public static bool operator <=(Card x, Card y)
    {
        if (x.Level == y.Level && x.Suits > y.Suits)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// == and != compare Level alone, so two cards of one rank in different suits are == yet not
    /// Equals.
    /// </summary>
    public static bool operator ==(Card x, Card y)
    {
        if (x.Level == y.Level)
        {
            return true;
        }
        return false;
    }

    public static bool operator !=(Card x, Card y)
    {
        if (x.Level != y.Level)
        {
            return true;
        }
        return false;
    }

}
