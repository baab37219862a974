using System;
using UnityEngine;

/// <summary>
/// 角色头顶 文字 Mesh VO 类
/// </summary>
public class YbhsRoleFontTipVO : IDisposable
{
    #region 变量群

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    private YbhsResource GameResource;

    /// <summary>
    /// 托管 mesh
    /// </summary>
    private GameObject tipshosting;

    /// <summary>
    /// 不符合牌规则 mesh
    /// </summary>
    private GameObject tipsIllegalCardRule;

    /// <summary>
    /// 没有大过上一手牌 mesh
    /// </summary>
    private GameObject tipsNoCardBig;

    /// <summary>
    /// 不要 mesh
    /// </summary>
    private GameObject tipsPass;

    /// <summary>
    /// 等待顶牌 mesh
    /// </summary>
    private GameObject tipsWaitForDingCard;

    /// <summary>
    /// 等待亮牌或者揪牌 mesh
    /// </summary>
    private GameObject tipsWaitForLiangCardOrQiuCard;

    private bool isDisposed;

    #endregion

    #region 构造函数

    public YbhsRoleFontTipVO(int seatDirection, YbhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;

        // Only the pass tip is per seat ("Tips_Pass_3"). The other tips have no seat part, so every
        // seat's instance drives the same shared objects.
        tipshosting = GameResource.ResourceInScenes.resFontAnimations
            [YbhsRoleTipsResourceNameInScenes.Role_Tips_Hosting];

        tipsIllegalCardRule = GameResource.ResourceInScenes.resFontAnimations
            [YbhsRoleTipsResourceNameInScenes.Role_Tips_IllegalCardRule];

        tipsNoCardBig = GameResource.ResourceInScenes.resFontAnimations
            [YbhsRoleTipsResourceNameInScenes.Role_Tips_NoCardBig];

        tipsPass = GameResource.ResourceInScenes.resFontAnimations
            [string.Format(YbhsDynamicResourceNameInScenes.Role_Tips_Pass, seatDirection)];

        tipsWaitForDingCard = GameResource.ResourceInScenes.resFontAnimations
            [YbhsRoleTipsResourceNameInScenes.Role_Tips_WaitForDingCard];

        tipsWaitForLiangCardOrQiuCard = GameResource.ResourceInScenes.resFontAnimations
            [YbhsRoleTipsResourceNameInScenes.Role_Tips_WaitForLiangCardOrQiuCard];

        // Every tip starts hidden.
        InitFontTip();
    }

    #endregion

    /// <summary>
    /// 隐藏所有提示
    /// </summary>
    public void InitFontTip()
    {
        this.tipshosting.active = false;
        this.tipsIllegalCardRule.active = false;
        this.tipsNoCardBig.active = false;
        this.tipsPass.active = false;
        this.tipsWaitForDingCard.active = false;
        this.tipsWaitForLiangCardOrQiuCard.active = false;
    }

    /// <summary>
    /// 座位空出时：只隐藏本座位的“不要”提示并丢开引用（其他提示是各座位共用的）
    /// </summary>
    public void Clear()
    {
        this.tipsPass.active = false;

        this.tipshosting = null;
        this.tipsIllegalCardRule = null;
        this.tipsNoCardBig = null;
        this.tipsPass = null;
        this.tipsWaitForDingCard = null;
        this.tipsWaitForLiangCardOrQiuCard = null;
    }

    /// <summary>
    /// 隐藏 托管
    /// </summary>
    public void HideTipsHosting()
    {
        this.tipshosting.active = false;
    }

    /// <summary>
    /// 显示 托管
    /// </summary>
    public void DisplayTipsHosting()
    {
        if (!this.tipshosting.active)
        {
            this.tipshosting.active = true;
        }
    }

    /// <summary>
    /// 隐藏 不符合牌规则
    /// </summary>
    public void HideTipsIllegalCardRule()
    {
        this.tipsIllegalCardRule.active = false;
    }

    /// <summary>
    /// 显示 不符合牌规则
    /// </summary>
    public void DisplayTipsIllegalCardRule()
    {
        if (!this.tipsIllegalCardRule.active)
        {
            this.tipsIllegalCardRule.active = true;
        }
    }

    /// <summary>
    /// 隐藏 没有大过上一手牌
    /// </summary>
    public void HideTipsNoCardBig()
    {
        this.tipsNoCardBig.active = false;
    }

    /// <summary>
    /// 显示 没有大过上一手牌
    /// </summary>
    public void DisplayTipsNoCardBig()
    {
        if (!this.tipsNoCardBig.active)
        {
            this.tipsNoCardBig.active = true;
        }
    }

    /// <summary>
    /// 隐藏 不要
    /// </summary>
    public void HideTipsPass()
    {
        this.tipsPass.active = false;
    }

    /// <summary>
    /// 显示 不要
    /// </summary>
    public void DisplayTipsPass()
    {
        if (!this.tipsPass.active)
        {
            this.tipsPass.active = true;
        }
    }

    /// <summary>
    /// 隐藏 等待顶牌
    /// </summary>
    public void HideTipsWaitForDingCard()
    {
        this.tipsWaitForDingCard.active = false;
    }

    /// <summary>
    /// 显示 等待顶牌
    /// </summary>
    public void DisplayTipsWaitForDingCard()
    {
        if (!this.tipsWaitForDingCard.active)
        {
            this.tipsWaitForDingCard.active = true;
        }
    }

    /// <summary>
    /// 隐藏 等待亮牌或者揪牌
    /// </summary>
    public void HideTipsWaitForLiangCardOrQiuCard()
    {
        this.tipsWaitForLiangCardOrQiuCard.active = false;
    }

    /// <summary>
    /// 显示 等待亮牌或者揪牌
    /// </summary>
    public void DisplayTipsWaitForLiangCardOrQiuCard()
    {
        if (!this.tipsWaitForLiangCardOrQiuCard.active)
        {
            this.tipsWaitForLiangCardOrQiuCard.active = true;
        }
    }

    #region 析构函数与 Dispose 方法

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

            tipshosting = null;
            tipsIllegalCardRule = null;
            tipsNoCardBig = null;
            tipsPass = null;
            tipsWaitForDingCard = null;
            tipsWaitForLiangCardOrQiuCard = null;
            GameResource = null;
        }

        this.isDisposed = true;
    }

    ~YbhsRoleFontTipVO()
    {
        Dispose(false);
    }

    #endregion
}
