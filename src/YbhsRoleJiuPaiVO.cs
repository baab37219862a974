/*
 * Drives the on-table effect of a card-grab prop for one seat. InitJiuPaiVO picks a main animated
 * object, its card objects and a dust effect from the scene's resJiuCard collection by bid type
 * and seat. It then paints the card faces from a comma-separated id list. Play shows everything
 * and starts the main object's animation. Hide turns it off, and Clear also empties the lists. The
 * expected order is InitJiuPaiVO, Play, then Clear before the next InitJiuPaiVO.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家在游戏中启用道具揪牌的道具状态
/// </summary>
public class YbhsRoleJiuPaiVO : IDisposable
{
    #region YbhsRoleJiuPaiVO 把成员
    /// <summary>
    /// 场景资源管理类
    /// </summary>
    private YbhsResource GameResource;

    /// <summary>
    /// 玩家揪牌VO
    /// </summary>
    private GameObject roleJiuPaiMainVO;

    /// <summary>
    /// 扑克牌VO
    /// </summary>
    private List<GameObject> roleJiuPaiCardVO;

    /// <summary>
    /// 扑克牌特效
    /// </summary>
    private List<GameObject> roleJiuPaiEffectsVO;

    /// <summary>
    /// 判断对象是否已经被释放
    /// </summary>
    private bool isDisposed;

    #endregion 

    #region YbhsRoleJiuPaiVO 构造
    /// <summary>
    /// 构造玩家揪牌的界面
    /// </summary>
    /// <param name="GameResource">场景资源管理类</param>
    public YbhsRoleJiuPaiVO( YbhsResource GameResource)
    {
        this.GameResource = GameResource; 
        // Both lists are created once here and refilled by each InitJiuPaiVO.
        roleJiuPaiCardVO = new List<GameObject>();
        roleJiuPaiEffectsVO = new List<GameObject>();
    }

    #endregion 

    #region YbhsRoleJiuPaiVO 方法

    public void InitJiuPaiVO(EnumYbhsBidCardType bidCardType, string cardIds, int SeatDirection)
    {
        // Cannon fills three card slots and Boom fills four, each with one dust effect, all keyed
        // by seat. A boom at seat 2 reads "JiuPaiBoom_2" and "2_Card_1" through "2_Card_4". Any
        // other bid type adds nothing and leaves the main object and lists as they were.
        if (bidCardType == EnumYbhsBidCardType.JiuCardCannon)
        {
            roleJiuPaiMainVO = GameResource.ResourceInScenes.resJiuCard[string.Format("JiuPaiCannon_{0}", SeatDirection)];

            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_CannonCard_1", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_CannonCard_2", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_CannonCard_3", SeatDirection)]);

            roleJiuPaiEffectsVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_CannonDust", SeatDirection)]);
        }
        else if (bidCardType == EnumYbhsBidCardType.JiuCardBoom)
        {
            roleJiuPaiMainVO = GameResource.ResourceInScenes.resJiuCard[string.Format("JiuPaiBoom_{0}", SeatDirection)];
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Card_1", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Card_2", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Card_3", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Card_4", SeatDirection)]);

            roleJiuPaiEffectsVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Dust", SeatDirection)]);
        }

        // Items are appended, so without a Clear since the last call the new cards sit after the
        // old ones, while DrawCard still paints from index 0.
        DrawCard(cardIds);
    }

      /// <summary>
    /// 开始玩家揪牌效果
    /// </summary>
    public void Play()
    {
        Display();
        // Needs a prior InitJiuPaiVO with Cannon or Boom, because the main object's animation is
        // used directly.
        roleJiuPaiMainVO.animation.Play();
    }

    /// <summary>
    /// 隐藏揪牌VO的游戏对象
    /// </summary>
    public void Hide()
    {
        // The early return lets Hide, and therefore Clear, be called before any InitJiuPaiVO.
        if (roleJiuPaiMainVO == null)
        { 
            return;
        }
        roleJiuPaiMainVO.active = false;
        foreach (GameObject vo in roleJiuPaiCardVO)
        {
            vo.active = false;
        }
        foreach (GameObject vo in roleJiuPaiEffectsVO)
        {
            vo.active = false;
        }
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    public void Clear()
    {
        Hide();
        roleJiuPaiMainVO = null;
        roleJiuPaiCardVO.Clear();
        roleJiuPaiEffectsVO.Clear();
    }

    /// <summary>
    /// 显示揪牌VO的游戏对象
    /// </summary>
    private void Display()
    {
        roleJiuPaiMainVO.active = true;
        foreach (GameObject vo in roleJiuPaiCardVO)
        {
            vo.active = true;
        }
        foreach (GameObject vo in roleJiuPaiEffectsVO)
        {
            vo.active = true;
        }
    }

    /// <summary>
    /// 根据揪牌设置界面的牌的信息
    /// </summary>
    /// <param name="cardIds"></param>
    private void DrawCard(string cardIds)
    {
        // Each id fills the next card slot in order. More ids than slots overruns the list, a
        // non-numeric id makes int.Parse throw, and fewer ids leave the remaining slots untouched.
        string[] temp = cardIds.Split(new char[] { ',' });
        int index = 0;
        MeshRenderer mr = null;
        string name = string.Empty;
        YbhsCardData cardData = null;
        foreach (string id in temp)
        {
            cardData = new YbhsCardData(int.Parse(id));
            mr = roleJiuPaiCardVO[index].GetComponent<MeshRenderer>();
            switch (cardData.Variety)
            {
                case EnumCardVariety.HEITAO:
                    // Suited cards map to "Mini_<suit number>_<point>", where K keeps its own
                    // value and any other point is reduced mod 13. For example, a point value of
                    // 14 becomes 1.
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
                    // Both jokers use their point value minus 2 as the image name.
                    name = ((int)cardData.Point - 2).ToString();
                    break;
                case EnumCardVariety.SMALLKING:
                    name = ((int)cardData.Point - 2).ToString();
                    break;
            }
            // A variety outside the six cases keeps the previous card's name.
            mr.material.mainTexture = AssetsLoader.CoomonRes.images[name] as Texture;
            index++;
        }
    } 
    #endregion

    #region IDisposable 成员

    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {
            }
            // The lists are emptied and then nulled, so InitJiuPaiVO, Play and Clear must not be
            // called after Dispose.
            roleJiuPaiMainVO = null;
            roleJiuPaiCardVO.Clear();
            roleJiuPaiCardVO = null;
            roleJiuPaiEffectsVO.Clear();
            roleJiuPaiEffectsVO = null;
            GameResource = null;
        }
        isDisposed = true;
    }
    ~YbhsRoleJiuPaiVO()
    {
        Dispose(false);
    }

    #endregion
}
