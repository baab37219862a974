/*
 * Shows a seat's red-ten reveal. InitLiangPaiVO looks up the scene objects for a single or double
 * reveal by seat direction, fills the card and effect lists, and paints the card faces through
 * DrawCard. Play then turns the whole set on and starts the main object's animation. Hide turns
 * every object off, and Clear hides the set and forgets it so the next InitLiangPaiVO starts from
 * empty lists. Every object comes from the shared resLiangCard table, and this class only toggles
 * and retextures them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家亮红十（单挂、双挂）的效果视图
/// </summary>
public class YbhsRoleLiangPaiVO : IDisposable
{
    #region YbhsRoleLiangPaiVO 成员
    /// <summary>
    /// 场景资源管理类
    /// </summary>
    private YbhsResource GameResource;

    /// <summary>
    /// 玩家亮牌VO
    /// </summary>
    private GameObject roleLiangPaiMainVO;

    /// <summary>
    /// 扑克牌VO
    /// </summary>
    private List<GameObject> roleLiangPaiCardVO;

    /// <summary>
    /// 扑克牌特效
    /// </summary>
    private List<GameObject> roleLiangPaiEffectsVO;

    /// <summary>
    /// 判断对象是否已经被释放
    /// </summary>
    private bool isDisposed;

    #endregion

    #region YbhsRoleLiangPaiVO 构造
    /// <summary>
    /// 构造玩家亮牌的界面
    /// </summary>
    public YbhsRoleLiangPaiVO(YbhsResource GameResource)
    {
        // The lists start empty, so Play and Hide do nothing until InitLiangPaiVO has set
        // roleLiangPaiMainVO.
        this.GameResource = GameResource;
        isDisposed = false;
        roleLiangPaiCardVO = new List<GameObject>();
        roleLiangPaiEffectsVO = new List<GameObject>();
    }
    #endregion

    #region YbhsRoleLiangPaiVO 方法

    /// <summary>
    /// Picks the object set for the bid type and seat: a single red ten uses one card and its dust,
    /// a double red ten two cards, the dust and the two suit effects. countLiangPai is set to the
    /// number of red tens shown. The lists are appended to, so Clear must run between uses.
    /// </summary>
    public void InitLiangPaiVO(EnumYbhsBidCardType bidCardType, string cardIds, int SeatDirection, ref int countLiangPai)
    {
        // Each resource name is a format string filled with the seat direction, so every seat has
        // its own copy of these objects.
        if (bidCardType == EnumYbhsBidCardType.SingleRedTen)
        {
            //单挂
            roleLiangPaiMainVO = GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.SingleRedTen, SeatDirection)];
            roleLiangPaiCardVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.SingleRedTen_Card, SeatDirection)]);
            roleLiangPaiEffectsVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.SingleRedTen_Effects, SeatDirection)]);
            countLiangPai = 1;
        }
        else if (bidCardType == EnumYbhsBidCardType.DoubleRedTen)
        {
            //双挂
            roleLiangPaiMainVO = GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.DoubleRedTen, SeatDirection)];
            roleLiangPaiCardVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.DoubleRedTen_Card_01, SeatDirection)]);
            roleLiangPaiCardVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.DoubleRedTen_Card_02, SeatDirection)]);

            roleLiangPaiEffectsVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.DoubleRedTen_Effects, SeatDirection)]);
            roleLiangPaiEffectsVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.DoubleRedTen_Effects_Fangkuai, SeatDirection)]);
            roleLiangPaiEffectsVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format(YbhsDynamicResourceNameInScenes.DoubleRedTen_Effects_Hongtao, SeatDirection)]);
            countLiangPai = 2;
        }
        else
        {
            // Any other bid type leaves the lists and the caller's countLiangPai untouched and
            // draws nothing.
            return;
        }
        // This runs after the card list is filled, because DrawCard paints only as many ids as
        // there are card objects.
        DrawCard(cardIds);
    }

    /// <summary>
    /// 播放亮牌效果
    /// </summary>
    public void Play()
    {
        // This guard covers both a fresh object and one that has been through Clear.
        if (roleLiangPaiMainVO == null)
        {
            return;
        }
        Display();
        // The children are activated first, so the animation plays with all cards and effects
        // visible.
        roleLiangPaiMainVO.animation.Play();
    }

    /// <summary>
    /// 隐藏亮牌VO的游戏对象
    /// </summary>
    public void Hide()
    {
        // After Clear the main object is null, so this returns without touching the emptied lists.
        if (roleLiangPaiMainVO == null)
        {
            return;
        }
        roleLiangPaiMainVO.active = false;
        foreach (GameObject vo in roleLiangPaiCardVO)
        {
            vo.active = false;
        }
        foreach (GameObject vo in roleLiangPaiEffectsVO)
        {
            vo.active = false;
        }
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    public void Clear()
    {
        // Hide must run before the references are dropped, or the scene objects would stay visible
        // with nothing left to turn them off.
        Hide();
        roleLiangPaiMainVO = null;
        roleLiangPaiCardVO.Clear();
        roleLiangPaiEffectsVO.Clear();
    }

    /// <summary>
    /// 显示亮牌VO的游戏对象
    /// </summary>
    private void Display()
    {
        roleLiangPaiMainVO.active = true;
        foreach (GameObject vo in roleLiangPaiCardVO)
        {
            vo.active = true;
        }
        foreach (GameObject vo in roleLiangPaiEffectsVO)
        {
            vo.active = true;
        }
    }

    /// <summary>
    /// cardIds: comma-separated ids, the i-th id painted on the i-th card object (Mini_ textures).
    /// </summary>
    private void DrawCard(string cardIds)
    {
        // Empty entries are dropped, so "12,,34" yields two ids and a trailing comma adds nothing.
        string[] temp = cardIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        int index = 0;
        MeshRenderer mr = null;
        string name = string.Empty;
        YbhsCardData cardData = null;
        foreach (string id in temp)
        {
            // Extra ids are ignored: a single reveal paints only the first id, a double reveal the
            // first two.
            if (index >= roleLiangPaiCardVO.Count)
            {
                break;
            }
            // int.Parse throws on an id that is not a whole number.
            cardData = new YbhsCardData(int.Parse(id));
            mr = roleLiangPaiCardVO[index].GetComponent<MeshRenderer>();
            switch (cardData.Variety)
            {
                case EnumCardVariety.HEITAO:
                    // Every point except K is reduced modulo 13. For example, a point value of 14
                    // gives 14 % 13 = 1 and the texture "Mini_16_1", while K keeps its own value.
                    name = "Mini_16_" + (int)(cardData.Point == EnumYbhsCardPoint.K ? cardData.Point : (EnumYbhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.HONGTAO:
                    name = "Mini_32_" + (int)(cardData.Point == EnumYbhsCardPoint.K ? cardData.Point : (EnumYbhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.MEIHUA:
                    name = "Mini_48_" + (int)(cardData.Point == EnumYbhsCardPoint.K ? cardData.Point : (EnumYbhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.FANGKUAI:
                    name = "Mini_64_" + (int)(cardData.Point == EnumYbhsCardPoint.K ? cardData.Point : (EnumYbhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.BIGKING:
                    // Jokers use their point value minus 2 as the bare texture name, with no
                    // prefix.
                    name = ((int)cardData.Point - 2).ToString();
                    break;
                case EnumCardVariety.SMALLKING:
                    name = ((int)cardData.Point - 2).ToString();
                    break;
            }
            // The lookup goes through the common image table, and the texture is set on this
            // card's own material.
            mr.material.mainTexture = AssetsLoader.CoomonRes.images[name] as Texture;
            index++;
        }
    }
    #endregion

    #region IDisposable 成员

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The object is marked disposed even on a repeated call, and a repeated call changes nothing.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {
            }
            // Only references are dropped here, and nothing is hidden, so call Clear first if the
            // reveal is still showing.
            roleLiangPaiMainVO = null;
            roleLiangPaiCardVO.Clear();
            roleLiangPaiCardVO = null;
            roleLiangPaiEffectsVO.Clear();
            roleLiangPaiEffectsVO = null;
            GameResource = null;
        }
        isDisposed = true;
    }

    ~YbhsRoleLiangPaiVO()
    {
        Dispose(false);
    }

    #endregion
}
