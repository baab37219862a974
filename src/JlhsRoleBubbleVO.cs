/*
 * Controls the per-seat markers around one role: two bubbles, a remaining-card counter, an
 * animated ready prefab and a static ready tip. The constructor fetches all of them from the scene
 * resource tables by seat number, and InitBubbleTips sets their starting state. The Display and
 * Hide methods toggle these objects and swap bubble textures from the image bundle. The counter's
 * TextMesh text is the only store of the card count, and GetLastCardCount parses it back. Clear
 * nulls the LiangCard bubble, so its methods must not be used after Clear.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色气泡 VO 类
/// </summary>
public class JlhsRoleBubbleVO : IDisposable
{
    #region 变量声明………………………………………………………………………………………………

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    private JlhsResource GameResource;

    /// <summary>
    /// 举牌 气泡
    /// </summary>
    private GameObject bubbleTipChaCard;

    /// <summary>
    /// 喊牌 气泡
    /// </summary>
    private GameObject bubbleTipLiangCard;

    /// <summary>
    /// 剩余 牌张数
    /// </summary>
    private GameObject bubbleLastCardCount;

    /// <summary>
    /// 准备 Prefabs
    /// </summary>
    private GameObject readyPrefabs;

    /// <summary>
    /// 准备 提示
    /// </summary>
    private GameObject readyTips;

    /// <summary>
    /// Set by Dispose(bool) and exposed through IsDisposed; once true, repeat Dispose calls skip
    /// the clearing.
    /// </summary>
    private bool isDisposed;

    #endregion // end of 变量声明



    #region 构造函数群……

    /// <summary>
    /// 构造函数-1
    /// </summary>
    /// <param name="seatDirection">座位方向 1, 2, 3, 4</param>
    public JlhsRoleBubbleVO(int seatDirection, int cardCount, JlhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;

        // Keys append the seat number; for example, seat 3 gives Bubble_Tips_ChaCard_3 and
        // Player3_ready. Both ready objects come from the same resReady table.
        bubbleTipChaCard = GameResource.ResourceInScenes.resQipaoGroups
            [string.Format("Bubble_Tips_ChaCard_{0}", seatDirection)];
        bubbleTipLiangCard = GameResource.ResourceInScenes.resQipaoGroups
            [string.Format("Bubble_Tips_LiangCard_{0}", seatDirection)];
        bubbleLastCardCount = GameResource.ResourceInScenes.resLastCardCounts
            [string.Format("Last_Card_Count_{0}", seatDirection)];
        readyPrefabs = GameResource.ResourceInScenes.resReady
            [string.Format("Player{0}_ready", seatDirection)];
        readyTips = GameResource.ResourceInScenes.resReady
            [string.Format("static_ready_{0}", seatDirection)];

        // Must run after all five lookups, because it dereferences the LiangCard bubble, the
        // counter and both ready objects.
        InitBubbleTips(cardCount);
    }

    #endregion // end of 构造函数群


    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="cardCount"></param>
    private void InitBubbleTips(int cardCount)
    {
        // The ChaCard bubble is not touched here, so its visibility stays as the scene had it.
        HideBubbleTipLiangCard();

        // The count text is written before the counter is activated, so it appears with the
        // current value.
        this.bubbleLastCardCount.GetComponent<TextMesh>().text = cardCount.ToString();
        this.bubbleLastCardCount.active = true;

        // SetActiveRecursively also deactivates the prefab's children, whereas readyTips only has
        // its own active flag switched.
        this.readyPrefabs.SetActiveRecursively(false);
        this.readyTips.active = false;
    }

    public void Clear()
    {
        // After this call bubbleTipLiangCard is null, so HideBubbleTipLiangCard and
        // DisplayBubbleTipLiangCard must not be called again. The counter and the ChaCard bubble
        // are neither hidden nor released.
        HideBubbleTipLiangCard();

        readyPrefabs.SetActiveRecursively(false);
        this.readyTips.active = false;

        bubbleTipLiangCard = null;
    }

    /// <summary>
    /// 显示 剩余牌张数
    /// </summary>
    public void SetLastCardCount(int cardCount)
    {
        // The active check only skips a redundant write; the text below is updated either way.
        if (!bubbleLastCardCount.active)
        {
            bubbleLastCardCount.active = true;
        }

        bubbleLastCardCount.GetComponent<TextMesh>().text = cardCount.ToString();
    }

    /// <summary>
    /// 隐藏 剩余牌张数
    /// </summary>
    public void HideLastCardCount()
    {
        bubbleLastCardCount.active = false;
    }

    /// <summary>
    /// 获取剩余牌(张)数
    /// </summary>
    /// <returns></returns>
    public int GetLastCardCount()
    {
        // Works because only int.ToString output is written to the counter; for example, text "13"
        // returns 13. int.Parse throws FormatException on non-numeric text.
        return int.Parse(this.bubbleLastCardCount.GetComponent<TextMesh>().text.Trim());
    }

    /// <summary>
    /// 隐藏 气泡 -- 举牌
    /// </summary>
    public void HideBubbleTipChaCard()
    {
        bubbleTipChaCard.active = false;
    }

    /// <summary>
    /// 显示 气泡 -- 举牌
    /// </summary>
    public void DisplayBubbleTipChaCard(JlhsRoleBubbleCircleEnum type, int seatDirection)
    {
        if (!bubbleTipChaCard.active)
        {
            bubbleTipChaCard.active = true;
        }

        // Seat 1 uses the R image and any seat above 1 the L image. For example, JiuPai at seat 1
        // loads Qipao_Jiu_R, and at seat 3 loads Qipao_Jiu_L.
        string leftOrRight = "R";

        if (seatDirection > 1)
        {
            leftOrRight = "L";
        }

        switch (type)
        {
            case JlhsRoleBubbleCircleEnum.LiangPai:
                bubbleTipChaCard.GetComponent<MeshRenderer>().material.mainTexture =
                    YbhsResourceInAssetsBundle.Images[string.Format("Qipao_Liang_{0}", leftOrRight)] as Texture;
                break;
            case JlhsRoleBubbleCircleEnum.JiuPai:
                bubbleTipChaCard.GetComponent<MeshRenderer>().material.mainTexture =
                    YbhsResourceInAssetsBundle.Images[string.Format("Qipao_Jiu_{0}", leftOrRight)] as Texture;
                break;
            // Other types leave the bubble shown with whatever texture it already had.
            default:
                break;
        }

    }

    /// <summary>
    /// 隐藏 气泡 -- 喊牌
    /// </summary>
    public void HideBubbleTipLiangCard()
    {
        bubbleTipLiangCard.active = false;
    }

    /// <summary>
    /// 显示 气泡 -- 喊牌
    /// </summary>
    public void DisplayBubbleTipLiangCard(JlhsRoleBubbleRectEnum type)
    {
        if (!bubbleTipLiangCard.active)
        {
            bubbleTipLiangCard.active = true;
        }

        // Unlike the ChaCard bubble, these textures have no left or right variant.
        switch (type)
        {
            case JlhsRoleBubbleRectEnum.LiangPai:
                bubbleTipLiangCard.GetComponent<MeshRenderer>().material.mainTexture =
                    YbhsResourceInAssetsBundle.Images["Teg_liangpai"] as Texture;
                break;
            case JlhsRoleBubbleRectEnum.JiuPai:
                bubbleTipLiangCard.GetComponent<MeshRenderer>().material.mainTexture =
                    YbhsResourceInAssetsBundle.Images["Teg_jiupai"] as Texture;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 播放准备Prefabs 动画
    /// </summary>
    public void PlayReadyPrefabs(int seatDirection)
    {
        // Same side rule as DisplayBubbleTipChaCard: seat 1 plays Animation_RightFont, and any
        // higher seat plays Animation_LeftFont.
        string clip = "Animation_RightFont";

        if (seatDirection > 1)
        {
            clip = "Animation_LeftFont";
        }

        // While the static ready tip is shown the prefab is not started, so calling
        // DisplayBubbleTipReady first suppresses the animation.
        if (readyTips.active == false)
        {
            readyPrefabs.SetActiveRecursively(true);
            readyPrefabs.animation.Play(clip);
        }
    }

    /// <summary>
    /// 显示准备状态气泡
    /// </summary>
    public void DisplayBubbleTipReady()
    {
        // Does not hide the animated prefab; only HideBubbleTipReady turns both off.
        this.readyTips.active = true;
    }

    /// <summary>
    /// 隐藏准备状态气泡
    /// </summary>
    public void HideBubbleTipReady()
    {
        if (this.readyTips.active)
        {
            this.readyTips.active = false;
        }

        readyPrefabs.SetActiveRecursively(false);
    }

    #region 析构函数与 Dispose 方法………………………………………………………………………………

    /// <summary>
    /// 是否已经释放
    /// </summary>
    public bool IsDisposed
    {
        get
        {
            return isDisposed;
        }
    }

    public void Dispose()
    {
        // 释放资源
        Dispose(true);

        // 释放垃圾
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {
            }

            // Only references are dropped; the scene objects keep their current active state.
            bubbleTipLiangCard = null;
            bubbleLastCardCount = null;
            GameResource = null;
            readyPrefabs = null;
            readyTips = null;
        }

        this.isDisposed = true;
    }

    /// <summary>
    /// Runs only if Dispose() was never called, since Dispose() suppresses finalization.
    /// </summary>
    ~JlhsRoleBubbleVO()
    {
        Dispose(false);
    }

    #endregion // end of IDisposable members
}
