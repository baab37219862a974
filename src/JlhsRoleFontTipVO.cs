/*
 * Manages five text meshes over one role: hosting, illegal card rule, no bigger card, pass, and
 * waiting for liang or qiu. All five come from the scene's resFontAnimations table. Only the pass
 * key includes the seat number; the other four keys are identical for every seat, so instances for
 * different seats look up the same entries. The constructor hides all five through InitFontTip,
 * each Display method only activates its mesh, and each Hide method deactivates it. Clear and
 * Dispose drop the references, so no tip method may be called afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色头顶 文字 Mesh VO 类
/// </summary>
public class JlhsRoleFontTipVO : IDisposable
{
    #region 变量群………………………………………………………………………………………………… 

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    private JlhsResource GameResource;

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
    /// 等待亮牌或者求牌 mesh
    /// </summary>
    private GameObject tipsWaitForLiangCardOrQiuCard;

    /// <summary>
    /// Set by Dispose(bool) and exposed through IsDisposed; once true, repeat Dispose calls skip
    /// the clearing.
    /// </summary>
    private bool isDisposed;

    #endregion // end of 变量群 …  


    #region 构造函数群………………………………………………………………………………………………

    /// <summary>
    /// seatDirection is used only for the pass tip key; for example, 2 gives Tips_Pass_2.
    /// </summary>
    public JlhsRoleFontTipVO(int seatDirection, JlhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;

        // string.Format with no arguments returns its text unchanged, so this key and the two
        // after it are literal.
        tipshosting = GameResource.ResourceInScenes.resFontAnimations
            [string.Format("Tips_Hosting")];

        tipsIllegalCardRule = GameResource.ResourceInScenes.resFontAnimations
            [string.Format("Tips_Illegal_Card_Rule")];

        tipsNoCardBig = GameResource.ResourceInScenes.resFontAnimations
            [string.Format("Tips_No_Card_Big")];

        tipsPass = GameResource.ResourceInScenes.resFontAnimations
            [string.Format("Tips_Pass_{0}", seatDirection)];

        tipsWaitForLiangCardOrQiuCard = GameResource.ResourceInScenes.resFontAnimations
            [string.Format("Tips_Wait_For_LiangCard_Or_QiuCard")];

        // Runs last because it dereferences all five fetched objects.
        InitFontTip();
    }

    #endregion // end of 构造函数群………………………………………………………………………………

    /// <summary>
    /// Public, so callers can also hide all five tips at once after construction.
    /// </summary>
    public void InitFontTip()
    {
        this.tipshosting.active = false;
        this.tipsIllegalCardRule.active = false;
        this.tipsNoCardBig.active = false;
        this.tipsPass.active = false;
        this.tipsWaitForLiangCardOrQiuCard.active = false;
    }

    /// <summary>
    /// Drops the references without deactivating the objects, so any tip left visible stays
    /// visible. Call InitFontTip first if they should be hidden.
    /// </summary>
    public void Clear()
    {
        this.tipshosting = null;
        this.tipsIllegalCardRule = null;
        this.tipsNoCardBig = null;
        this.tipsPass = null;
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
        // The check only skips a redundant write; each Display method below follows the same
        // pattern.
        if(!this.tipshosting.active)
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
    /// 隐藏 等待亮牌或者求牌
    /// </summary>
    public void HideTipsWaitForLiangCardOrQiuCard()
    {
        this.tipsWaitForLiangCardOrQiuCard.active = false;
    }

    /// <summary>
    /// 显示 等待亮牌或者求牌
    /// </summary>
    public void DisplayTipsWaitForLiangCardOrQiuCard()
    {
        if (!this.tipsWaitForLiangCardOrQiuCard.active)
        {
            this.tipsWaitForLiangCardOrQiuCard.active = true;
        }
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

    /// <summary>
    /// Clears the same references as Clear, plus GameResource. The Diposing branch is empty, so the
    /// finalizer path does exactly the same.
    /// </summary>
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
            tipsWaitForLiangCardOrQiuCard = null;
            GameResource = null;
        }

        // Set outside the guard, so IsDisposed reads true after any Dispose call.
        this.isDisposed = true;
    }

    /// <summary>
    /// Runs only if Dispose() was never called, since Dispose() suppresses finalization.
    /// </summary>
    ~JlhsRoleFontTipVO()
    {
        Dispose(false);
    }

    #endregion // end of IDisposable members
}
