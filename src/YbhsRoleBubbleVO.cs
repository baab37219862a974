/*
 * Drives the markers over one seat: a circular and a rectangular action bubble, the remaining-card
 * count text, the DingPai effect, and the ready animation with its static tip. The constructor
 * looks up every scene object by seat direction, then InitBubbleTips leaves only the card count
 * visible. Game code toggles each piece on its own. The circle bubble and the ready animation also
 * take the seat direction to pick a left or right variant. The card count exists only as TextMesh
 * text, which GetLastCardCount parses back. Clear hides everything, and Dispose drops the
 * references.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色气泡 VO 类：叉/勾/亮/揪 气泡、剩余牌数、顶牌效果与准备提示
/// </summary>
public class YbhsRoleBubbleVO : IDisposable
{
    #region 变量声明

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    private YbhsResource GameResource;

    /// <summary>
    /// 圆形气泡（叉牌、勾牌、亮牌、揪牌、顶牌、不要）
    /// </summary>
    private GameObject bubbleTipChaCard;

    /// <summary>
    /// 矩形气泡（亮牌、揪牌、顶牌、叉牌、勾牌）
    /// </summary>
    private GameObject bubbleTipLiangCard;

    /// <summary>
    /// 剩余 牌张数
    /// </summary>
    private GameObject bubbleLastCardCount;

    /// <summary>
    /// 顶牌 动画
    /// </summary>
    private GameObject dingCardPrefabs;

    /// <summary>
    /// 顶牌 面板
    /// </summary>
    private GameObject dingCardPlane;

    /// <summary>
    /// 准备 Prefabs
    /// </summary>
    private GameObject readyPrefabs;

    /// <summary>
    /// 准备 提示
    /// </summary>
    private GameObject readyTips;

    /// <summary>
    /// Set at the end of Dispose(bool), so repeated Dispose calls and the finalizer skip clearing
    /// the fields.
    /// </summary>
    private bool isDisposed;

    #endregion

    #region 构造函数

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="seatDirection">座位方向 0, 1, 2, 3</param>
    public YbhsRoleBubbleVO(int seatDirection, int cardCount, YbhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;

        // Every object is looked up by seat direction, e.g. seat 3 reads "Bubble_Tips_ChaCard_3",
        // "Last_Card_Count_3", "Prefabs_DingCard_3", "Player3_ready" and "static_ready_3".
        bubbleTipChaCard = GameResource.ResourceInScenes.resQipaoGroups
            [string.Format(YbhsDynamicResourceNameInScenes.RoleBubbleTips_ChaCard, seatDirection)];
        bubbleTipLiangCard = GameResource.ResourceInScenes.resQipaoGroups
            [string.Format(YbhsDynamicResourceNameInScenes.RoleBubbleTips_LiangCard, seatDirection)];
        bubbleLastCardCount = GameResource.ResourceInScenes.resLastCardCounts
            [string.Format(YbhsDynamicResourceNameInScenes.RoleBubbleTips_LastCardCounts, seatDirection)];
        dingCardPrefabs = GameResource.ResourceInScenes.resQipaoGroups
            [string.Format(YbhsDynamicResourceNameInScenes.Role_Tips_DingCard_Animation, seatDirection)];
        dingCardPlane = GameResource.ResourceInScenes.resQipaoGroups
            [string.Format(YbhsDynamicResourceNameInScenes.Role_Tips_DingCard_Plane, seatDirection)];
        readyPrefabs = GameResource.ResourceInScenes.resReady
            [string.Format(YbhsDynamicResourceNameInScenes.Role_Prefabs_Ready, seatDirection)];
        readyTips = GameResource.ResourceInScenes.resReady
            [string.Format(YbhsDynamicResourceNameInScenes.Role_Ready, seatDirection)];

        // This must come after the lookups because it touches every object fetched above. A
        // cardCount of 13 shows the text "13".
        InitBubbleTips(cardCount);
    }

    #endregion

    /// <summary>
    /// 初始化：只显示剩余牌数，其他气泡隐藏
    /// </summary>
    private void InitBubbleTips(int cardCount)
    {
        HideBubbleTipChaCard();
        HideBubbleTipLiangCard();
        HideBubbleTipDingCard();

        this.bubbleLastCardCount.GetComponent<TextMesh>().text = cardCount.ToString();
        this.bubbleLastCardCount.active = true;

        // SetActiveRecursively switches the ready animation together with its children, while the
        // static tip only toggles its own active flag.
        this.readyPrefabs.SetActiveRecursively(false);
        this.readyTips.active = false;
    }

    /// <summary>
    /// 隐藏所有气泡与剩余牌数（座位空出时调用）
    /// </summary>
    public void Clear()
    {
        HideBubbleTipChaCard();
        HideBubbleTipLiangCard();
        HideBubbleTipDingCard();
        // Unlike InitBubbleTips, Clear also hides the card count, so it stays hidden until
        // SetLastCardCount is called again.
        HideLastCardCount();

        readyPrefabs.SetActiveRecursively(false);
        this.readyTips.active = false;
    }

    /// <summary>
    /// 显示 剩余牌张数
    /// </summary>
    public void SetLastCardCount(int cardCount)
    {
        // The check only avoids re-activating an object that is already active; the text is
        // written either way.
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
    /// 获取剩余牌(张)数：读回 SetLastCardCount 写下的文字
    /// </summary>
    public int GetLastCardCount()
    {
        // Trim tolerates surrounding spaces. Text that is not an integer makes int.Parse throw
        // FormatException.
        return int.Parse(this.bubbleLastCardCount.GetComponent<TextMesh>().text.Trim());
    }

    /// <summary>
    /// 隐藏 圆形气泡
    /// </summary>
    public void HideBubbleTipChaCard()
    {
        bubbleTipChaCard.active = false;
    }

    /// <summary>
    /// 显示 圆形气泡：座位 0、1 用右侧图 "R"，座位 2、3 用左侧图 "L"
    /// </summary>
    public void DisplayBubbleTipChaCard(YbhsRoleBubbleCircleEnum type, int seatDirection)
    {
        // The bubble is shown before the type is checked, so an unlisted type returns early with
        // the bubble visible and its previous texture still in place.
        if (!bubbleTipChaCard.active)
        {
            bubbleTipChaCard.active = true;
        }

        string leftOrRight = "R";

        // Seat 0 or 1 keeps "R"; seat 2, 3 or any larger value gets "L".
        if (seatDirection > 1)
        {
            leftOrRight = "L";
        }

        string textureName = string.Empty;
        switch (type)
        {
            case YbhsRoleBubbleCircleEnum.LiangPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Circle_LiangPai;
                break;
            case YbhsRoleBubbleCircleEnum.JiuPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Circle_JiuPai;
                break;
            case YbhsRoleBubbleCircleEnum.DingPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Circle_DingPai;
                break;
            case YbhsRoleBubbleCircleEnum.ChaPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Circle_ChaPai;
                break;
            case YbhsRoleBubbleCircleEnum.GouPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Circle_GouPai;
                break;
            case YbhsRoleBubbleCircleEnum.Pass:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Circle_Pass;
                break;
            default:
                return;
        }

        // Each circle texture name is a format string completed with "R" or "L". For example,
        // ChaPai on seat 2 loads the L variant.
        bubbleTipChaCard.GetComponent<MeshRenderer>().material.mainTexture =
            YbhsResourceInAssetsBundle.Images[string.Format(textureName, leftOrRight)] as Texture;
    }

    /// <summary>
    /// 隐藏 矩形气泡
    /// </summary>
    public void HideBubbleTipLiangCard()
    {
        bubbleTipLiangCard.active = false;
    }

    /// <summary>
    /// 显示 矩形气泡
    /// </summary>
    public void DisplayBubbleTipLiangCard(YbhsRoleBubbleRectEnum type)
    {
        // As with the circle bubble, an unlisted type returns with the bubble shown and its old
        // texture kept.
        if (!bubbleTipLiangCard.active)
        {
            bubbleTipLiangCard.active = true;
        }

        string textureName = string.Empty;
        switch (type)
        {
            case YbhsRoleBubbleRectEnum.LiangPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Rect_LiangPai;
                break;
            case YbhsRoleBubbleRectEnum.JiuPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Rect_JiuPai;
                break;
            case YbhsRoleBubbleRectEnum.DingPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Rect_DingPai;
                break;
            case YbhsRoleBubbleRectEnum.ChaPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Rect_ChaPai;
                break;
            case YbhsRoleBubbleRectEnum.GouPai:
                textureName = YbhsDynamicResourceNameInAssersBundle.Role_Bubble_Rect_GouPai;
                break;
            default:
                return;
        }

        // Rectangle texture names are used without formatting, so the rectangular bubble looks the
        // same for every seat.
        bubbleTipLiangCard.GetComponent<MeshRenderer>().material.mainTexture =
            YbhsResourceInAssetsBundle.Images[textureName] as Texture;
    }

    /// <summary>
    /// 播放顶牌效果：显示顶牌面板并播放其动画
    /// </summary>
    public void playDingCardPerfab()
    {
        dingCardPlane.active = true;
        dingCardPrefabs.SetActiveRecursively(true);
        // The animation is played only when an Animation component exists; without one, the plane
        // and objects are just shown.
        if (dingCardPrefabs.animation != null)
        {
            dingCardPrefabs.animation.Play();
        }
    }

    /// <summary>
    /// 隐藏顶牌效果
    /// </summary>
    public void HideBubbleTipDingCard()
    {
        // Hides the plane and the animation object with its children, which undoes both steps of
        // playDingCardPerfab.
        dingCardPlane.active = false;
        dingCardPrefabs.SetActiveRecursively(false);
    }

    /// <summary>
    /// 播放准备Prefabs 动画：座位 0、1 播右侧动画，其余播左侧动画
    /// </summary>
    public void PlayReadyPrefabs(int seatDirection)
    {
        string clip = "Animation_RightFont";

        // Seat 0 or 1 plays the right clip; seat 2 or higher plays the left one.
        if (seatDirection > 1)
        {
            clip = "Animation_LeftFont";
        }

        // Plays only while the static ready tip is hidden.
        if (readyTips.active == false)
        {
            readyPrefabs.SetActiveRecursively(true);
            // Unlike playDingCardPerfab, this call does not check for an Animation component, so
            // readyPrefabs must carry one that holds both clips.
            readyPrefabs.animation.Play(clip);
        }
    }

    /// <summary>
    /// 显示准备状态气泡
    /// </summary>
    public void DisplayBubbleTipReady()
    {
        // Showing the static tip does not stop a running ready animation. HideBubbleTipReady hides
        // both.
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

        // The animation object is hidden whether or not the static tip was showing.
        readyPrefabs.SetActiveRecursively(false);
    }

    #region 析构函数与 Dispose 方法

    public void Dispose()
    {
        Dispose(true);
        // Suppressing finalization after an explicit Dispose keeps the destructor from calling
        // Dispose(false) later.
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {
            }

            // References are cleared on both the Dispose and the finalizer path. The scene objects
            // keep their current active state.
            bubbleTipChaCard = null;
            bubbleTipLiangCard = null;
            bubbleLastCardCount = null;
            dingCardPrefabs = null;
            dingCardPlane = null;
            readyPrefabs = null;
            readyTips = null;
            GameResource = null;
        }

        this.isDisposed = true;
    }

    ~YbhsRoleBubbleVO()
    {
        Dispose(false);
    }

    #endregion
}
