/*
 * Turns card bytes into YBHTCard values and paints them onto card objects. A byte becomes a card
 * whose Level is the byte, with Suits and Digit taken from groups of four counted from 44.
 * DrawCard then picks a material and the texture tile for that card, while the Small and Mini
 * variants pick a whole texture by name. YBHTCard's == and != compare Level alone, and CompareTo
 * sorts by Level descending, then Suits ascending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 扑克牌解释类
/// </summary>
public class YBHTCardStructure
{
    /// <summary>
    /// 获取各个玩家手牌
    /// </summary>
    /// <param name="myCards"></param>
    /// <param name="dealCards"></param>
    public static void DrawCards(Dictionary<string, GameObject> myCards, byte[] dealCards)
    {
        // Zero bytes are dropped, so later cards shift down: bytes 45, 0, 50 are drawn to
        // mycards_0 and mycards_1.
        List<YBHTCard> CardArray = GetMyCards(dealCards);
        if (CardArray.Count <= 0)
        {
            return;
        }
        DrawCards(myCards, CardArray);
    }

    /// <summary>
    /// 获取各个玩家手牌
    /// </summary>
    /// <param name="myCards"></param>
    /// <param name="dealCards"></param>
    public static void DrawCards(Dictionary<string, GameObject> myCards, List<YBHTCard> cardList)
    {
        int index = 0;
        foreach (YBHTCard c in cardList)
        {
            // The index still advances on a missing key, so card n always targets mycards_n and a
            // gap skips that card.
            if (!myCards.ContainsKey("mycards_" + index))
            {
                index++;
                continue;
            }
            GameObject obj = myCards["mycards_" + index] as GameObject;


            DrawCard(obj, c);


            index++;
        }
    }

    public static void DrawCard(GameObject card, byte dealCard)
    {
        YBHTCard temp = new YBHTCard(dealCard);
        DrawCard(card, temp);
    }

    public static void DrawCard(GameObject go, YBHTCard single)
    {
        Vector2 tiling, offset; offset = new Vector2();
        MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();
        // Levels below 92 come from a 12 by 4 atlas: tiling 1/12 by 1/4, column Suits-1 and row
        // from Digit, 1 at the top. Level 50 gives Suits 2, Digit 3, so offset (0.0833, 0.25).
        if (single.Level < 92)
            {
                meshRenderer.material = AssetsLoader.HTRes.materials["Center_card9"] as Material;
                tiling = new Vector2(8.333334E-2f, 0.25f);
                switch (single.Digit)
                {
                    case 1:
                        offset.y = 0.75f;
                        break;//A
                    case 2:
                        offset.y = 0.5f;
                        break;//2
                    case 3:
                        offset.y = 0.25f;
                        break;//3
                    case 4:
                        offset.y = 0f;
                        break;//4
                    default:
                        offset.y = 0f;
                        break;
                }
                offset.x = (single.Suits - 1) * 8.333334E-2f;
            }
            else if (single.Level == 93)
            {
                // Level 93 shows the top half of its texture and 92, below, the bottom half of its
                // own.
                meshRenderer.material = AssetsLoader.HTRes.materials["SpecialCard1"] as Material;
                tiling = new Vector2(1.0f, 0.5f);
                offset.y = 0.5f;
            }
            else if (single.Level == 92)
            {
                meshRenderer.material = AssetsLoader.HTRes.materials["SpecialCard2"] as Material;
                tiling = new Vector2(1.0f, 0.5f);
                offset.y = 0f;
            }
            else if (single.Level == 99)
            {
                meshRenderer.material = AssetsLoader.HTRes.materials["SpecialCard3"] as Material;
                tiling = new Vector2(1.0f, 1f);
                offset.y = 0f;
            }
            else
            {
                Debug.Log("=====tiling);//纹理====else else else=");
                // Other Levels keep the current material and get a zero texture scale.
                tiling = new Vector2(0f, 0f);
                offset.y = 0f;
            }
            meshRenderer.material.SetTextureScale("_MainTex", tiling);
            meshRenderer.material.SetTextureOffset("_MainTex", offset);


            // The attribute copy is optional: objects without YBHTCardAttribute are only
            // repainted.
            if (go.GetComponent<YBHTCardAttribute>() != null)
            {
                go.GetComponent<YBHTCardAttribute>().MyAttribute = single;
            }
        }

    public static void DrawBigCard(GameObject go, YBHTCard single, bool Paibei = false)
    {
        if (Paibei)
        {
            // The back only swaps the main texture; tiling and offset set by an earlier DrawCard
            // stay on the material.
            go.renderer.material.SetTexture("_MainTex", AssetsLoader.HTRes.images["cardback"] as Texture);
            Debug.Log("======DrawBigCard=====1111====");
        }
        else
        {
            DrawCard(go, single);
        }
    }


    public static void DrawSmallCard(GameObject go, YBHTCard single, bool Paibei)
    {
        if (Paibei)
        {
            go.renderer.material.SetTexture("_MainTex", AssetsLoader.CoomonRes.images["cardback"] as Texture);
        }
        else
        {
            // The name is Suits times 16, an underscore and Digit for Digits below 14, else Digit
            // alone: Suits 2, Digit 3 gives Small_32_3.
            string texturename = (single.Digit < 14) ? (((int)single.Suits) * 16).ToString() + "_" + single.Digit.ToString() : single.Digit.ToString();
            texturename = "Small_" + texturename;
            go.renderer.material.SetTexture("_MainTex", AssetsLoader.CoomonRes.images[texturename] as Texture);
        }
    }


    public static void DrawMiniCard(GameObject go, YBHTCard single)
    {
        // Same naming as DrawSmallCard with a Mini_ prefix, always face up.
        string texturename = (single.Digit < 14) ? (((int)single.Suits) * 16).ToString() + "_" + single.Digit.ToString() : single.Digit.ToString();
        texturename = "Mini_" + texturename;
        go.renderer.material.SetTexture("_MainTex", AssetsLoader.CoomonRes.images[texturename] as Texture);
    }

    /// <summary>
    /// hand牌解释
    /// </summary>
    /// <param name="dealCards"></param>
    /// <returns></returns>
    public static List<YBHTCard> GetMyCards(byte[] dealCards)
    {
        List<YBHTCard> list = new List<YBHTCard>();
        byte[] usBbyte = dealCards;
        // An empty array returns an empty list, which makes DrawCards(bytes) return without
        // drawing.
        if (usBbyte.Length == 0)
        {
            return list;
        }
        List<byte> ss = new List<byte>(usBbyte);
        foreach (byte cc in ss)
        {
            if (cc == 0)
            {
                continue;
            }
            YBHTCard c = new YBHTCard(cc);
            list.Add(c);
        }
        return list;
    }
}

/// <summary>
/// 转换过的单张扑克牌
/// </summary>
public struct YBHTCard : System.IComparable<YBHTCard>
{
    /// <summary>
    /// 花色
    /// </summary>
    public int Suits;
    /// <summary>
    /// 牌的数字 //计数
    /// </summary>
    public int Digit;
    /// <summary>
    /// 级别
    /// </summary>
    public int Level;

    public YBHTCard(System.Random seed)
    {
        // Random.Next excludes its upper bound, so Suits is 1 to 4 and Digit 1 to 12; Level is
        // Digit-1 with Digit 1 raised to 13, so Digit 1 ranks above all others.
        Suits = seed.Next(1, 5);
        Digit = seed.Next(1, 13);
        Level = Digit - 1;
        if (Level == 0)
            Level = 13;
    }

    public YBHTCard(byte b)
    {
        // s_d = b-43, Digit = s_d mod 4 with 0 read as 4, Suits = the group of four. Byte 47 gives
        // s_d 4, Digit 4, Suits 1; byte 48 gives s_d 5, Digit 1, Suits 2; byte 91 gives Digit 4,
        // Suits 12.
        int s_d = Convert.ToInt32(b) - 43;
        Digit = s_d%4 == 0? 4 : s_d % 4;

        if (s_d % 4 != 0)
        {
            Suits = s_d / 4 < 1 ? 1 : s_d / 4 + 1;
        }
        else
        {
            Suits = s_d / 4 < 1 ? 1 : s_d / 4;
        }
        // Level keeps the raw byte, which is what DrawCard and the ordering use.
        Level = Convert.ToInt32(b);
    }

    /// <summary>
    /// 转成Byte
    /// </summary>
    public byte ToByte()
    {
        // Packs Suits into the high four bits and adds Digit, which is not the byte form the
        // constructor reads: a card built from byte 50 (Suits 2, Digit 3) packs to 35.
        return (byte)((Suits << 4) + Digit);
    }

    public int ToInt()
    {
        return (Suits << 4) + Digit;
    }

    /// <summary>
    /// 获取唯一索引值
    /// </summary>
    public override int GetHashCode()
    {
        return Suits.GetHashCode() ^ Digit.GetHashCode() ^ Level.GetHashCode();
    }

    /// <summary>
    /// 判断是否相等
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is YBHTCard))
        {
            return false;
        }
        YBHTCard p = (YBHTCard)obj;
        // Equals needs all three fields to match, while == and != compare Level alone.
        if (p.Digit == Digit && p.Suits == Suits && p.Level == Level)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 转成字符
    /// </summary>
    public override string ToString()
    {
        return Suits.ToString() + "|" + Digit.ToString() + "|" + Level.ToString();
    }

    /// <summary>
    /// 比较大小，符合比较器委托的条件
    /// </summary>
    /// <returns>1被比较牌大，-1比较牌大</returns>
    [Obsolete("可以废弃了，因为实现了IComparable<DZPKCard>接口。下一个斗地主版本将删除此方法")]
    public static int Comparison(YBHTCard a, YBHTCard b)
    {
        // Same ordering as CompareTo below.
        if (a >= b)
        {
            return -1;
        }
        else if (a <= b)
        {
            return 1;
        }

        if (a > b)
        {
            return -1;
        }
        else if (a < b)
        {
            return 1;
        }
        return 0;
    }

    #region IComparable<DZPKCard>成员

    public int CompareTo(YBHTCard other)
    {
        // Sorts by Level descending, then Suits ascending, since >= and <= here mean equal Level
        // with smaller or larger Suits. Levels 60 and 50 give -1 for the 60 card; two Level-50
        // cards with Suits 1 and 3 give -1 for Suits 1.
        if (this >= other)
        {
            return -1;
        }
        else if (this <= other)
        {
            return 1;
        }

        if (this > other)
        {
            return -1;
        }
        else if (this < other)
        {
            return 1;
        }
        return 0;
    }

    #endregion

    #region 运算符重载
    /// <summary>
    /// 对象的大于运算符重载
    /// </summary>
    /// <param name="x">YBHTCard类型</param>
    /// <param name="y">YBHTCard类型</param>
    /// <returns>bool类型</returns>
    public static bool operator >(YBHTCard x, YBHTCard y)
    {
        if (x.Level > y.Level)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 对象的大于等于运算符重载
    /// </summary>
    /// <param name="x">YBHTCard类型</param>
    /// <param name="y">YBHTCard类型</param>
    /// <returns>bool类型</returns>
    public static bool operator >=(YBHTCard x, YBHTCard y)
    {
        // True only for equal Level and a smaller x.Suits, so x >= x is false.
        if (x.Level == y.Level)
        {
            if (x.Suits < y.Suits)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// 对象的小于运算符重载
    /// </summary>
    /// <param name="x">YBHTCard类型</param>
    /// <param name="y">YBHTCard类型</param>
    /// <returns>bool类型</returns>
    public static bool operator <(YBHTCard x, YBHTCard y)
    {

        if (x.Level < y.Level)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 对象的小于等于运算符重载
    /// </summary>
    /// <param name="x">YBHTCard类型</param>
    /// <param name="y">YBHTCard类型</param>
    /// <returns>bool类型</returns>
    public static bool operator <=(YBHTCard x, YBHTCard y)
    {

        // True only for equal Level and a larger x.Suits.
        if (x.Level == y.Level)
        {
            if (x.Suits > y.Suits)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// 对象的等于运算符重载
    /// </summary>
    /// <param name="x">YBHTCard类型</param>
    /// <param name="y">YBHTCard类型</param>
    /// <returns>bool类型</returns>
    public static bool operator ==(YBHTCard x, YBHTCard y)
    {
        // Suits and Digit are ignored here, unlike Equals.
        if (x.Level == y.Level)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 对象的不等于运算符重载
    /// </summary>
    /// <param name="x">YBHTCard类型</param>
    /// <param name="y">YBHTCard类型</param>
    /// <returns>bool类型</returns>
    public static bool operator !=(YBHTCard x, YBHTCard y)
    {
        if (x.Level != y.Level)
        {
            return true;
        }
        return false;
    }
    #endregion
}
