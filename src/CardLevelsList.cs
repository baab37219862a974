/*
 * Groups a hand's card levels by how many cards share each level, one list per count from one to
 * four, plus a flag for holding both kings.
 */
using UnityEngine;
using System.Collections.Generic;

public struct CardLevelsList {
    public List<int> OneCardList;       // 单牌牌型大小
    public List<int> TwoCardList;       // 对子牌型大小
    public List<int> ThreeCardList;     // 三条牌型大小
    public List<int> FourCardList;      // 炸弹牌型大小
    public bool HasTwoKings;            // 判断大小王

    public CardLevelsList(bool hasTwoKings) {
        OneCardList = new List<int>();
        TwoCardList = new List<int>();
        ThreeCardList = new List<int>();
        FourCardList = new List<int>();
        HasTwoKings = hasTwoKings;
    }
}
