using UnityEngine;
using System;

/// <summary>
/// 角色按钮
/// 包括 不出 出牌 弃牌 九牌 亮牌 取消托管 准备 提示
/// </summary>
public class JlhsRoleButtonVO : IDisposable
{
    #region 成员变量群………………………………………………………………………………………………

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    JlhsResource GameResource;

    /// <summary>
    /// 不出 按钮
    /// </summary>
    public GameObject ButtonBuChu = null;

    /// <summary>
    /// 灰色 不出 按钮
    /// </summary>
    public GameObject ButtonBuChuGray = null;

    /// <summary>
    /// 出牌 按钮
    /// </summary>
    public GameObject ButtonChuPai = null;

    /// <summary>
    /// 弃牌 按钮
    /// </summary>
    public GameObject ButtonFangQi = null;

    /// <summary>
    /// 灰色 弃牌 按钮
    /// </summary>
    public GameObject ButtonFangQiGray = null;

    /// <summary>
    /// 九牌 按钮
    /// </summary>
    public GameObject ButtonJiuPai = null;

    /// <summary>
    /// 灰色 9牌 按钮
    /// </summary>
    public GameObject ButtonJiuPaiGray = null;

    /// <summary>
    /// 亮牌 按钮
    /// </summary>
    public GameObject ButtonLiangPai = null;

    /// <summary>
    /// 灰色 亮牌 按钮
    /// </summary>
    public GameObject ButtonLiangPaiGray = null;

    /// <summary>
    /// 取消托管 按钮
    /// </summary>
    public GameObject ButtonCancelTuoGuan = null;

    /// <summary>
    /// 准备 按钮
    /// </summary>
    public GameObject ButtonReady = null;

    /// <summary>
    /// 提示 按钮
    /// </summary>
    public GameObject ButtonTishi = null;

    private bool isDisposed;

    #endregion // end of 成员变量群


    #region 构造函数群………………………………………………………………………………………………

    /// <summary>
    /// 构造函数-1
    /// </summary>
    /// <param name="GameResource">场景资源管理器</param>
    public JlhsRoleButtonVO(JlhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;

        // Every button comes from the shared scene button table by a fixed name. There is one set
        // of buttons, not one per seat.
        ButtonBuChu = GameResource.ResourceInScenes.resButtons["Button_Buchu"];

        ButtonChuPai = GameResource.ResourceInScenes.resButtons["Button_Chupai"];

        ButtonFangQi = GameResource.ResourceInScenes.resButtons["Button_Fangqi"];

        ButtonJiuPai = GameResource.ResourceInScenes.resButtons["Button_Jiupai"];

        ButtonLiangPai = GameResource.ResourceInScenes.resButtons["Button_Liangpai"];

        ButtonCancelTuoGuan = GameResource.ResourceInScenes.resButtons["Button_Quxiaotuoguan"];

        ButtonReady = GameResource.ResourceInScenes.resButtons["Button_Ready"];

        ButtonTishi = GameResource.ResourceInScenes.resButtons["Button_Tishi"];

        ButtonBuChuGray = GameResource.ResourceInScenes.resButtons["Button_Buchu_Gray"];

        ButtonFangQiGray = GameResource.ResourceInScenes.resButtons["Button_Fangqi_Gray"];

        ButtonJiuPaiGray = GameResource.ResourceInScenes.resButtons["Button_Jiupai_Gray"];

        ButtonLiangPaiGray = GameResource.ResourceInScenes.resButtons["Button_Liangpai_Gray"];

        // Starts with every button hidden except the grey discard button, which InitButtonVO does
        // not touch and which keeps its scene state. Callers then show only what the current turn
        // allows.
        InitButtonVO();
    }

    #endregion // end of 构造函数群

    private void InitButtonVO()
    {
        this.HideButtonBuChu();
        this.HideButtonBuChuGray();

        this.HideButtonChuPai();

        this.HideButtonFangQi();

        this.HideButtonJiuPai();
        this.HideButtonJiuPaiGray();

        this.HideButtonLiangPai();
        this.HideButtonLiangPaiGray();

        this.HideButtonCancelTuoGuan();

        this.HideButtonReady();

        this.HideButtonTishi();
    }

    /// <summary>
    /// 添加按钮事件
    /// </summary>
    private void AddButtonEvent()
    {
    }

    /// <summary>
    /// 隐藏 不出 按钮
    /// </summary>
    public void HideButtonBuChu()
    {
        if (ButtonBuChu.active)
        {
            ButtonBuChu.active = false;
        }
    }

    /// <summary>
    /// 显示 不出 按钮
    /// </summary>
    public void DisplayButtonBuChu()
    {
        if (!ButtonBuChu.active)
        {
            ButtonBuChu.active = true;
        }
        // Resets the ButtonRender state to 0 on every show, even when the button was already
        // visible.
        ButtonBuChu.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 灰色 不出 按钮
    /// </summary>
    public void HideButtonBuChuGray()
    {
        if (ButtonBuChuGray.active)
        {
            ButtonBuChuGray.active = false;
        }
    }

    /// <summary>
    /// 显示 灰色 不出 按钮
    /// </summary>
    public void DisplayButtonBuChuGray()
    {
        // The grey buttons only toggle visibility. They have no ButtonRender reset and no active
        // check.
        ButtonBuChuGray.active = true;
    }

    /// <summary>
    /// 隐藏 出牌 按钮
    /// </summary>
    public void HideButtonChuPai()
    {
        if (ButtonChuPai.active)
        {
            ButtonChuPai.active = false;
        }
    }

    /// <summary>
    /// 显示 出牌 按钮
    /// </summary>
    public void DisplayButtonChuPai()
    {
        if (!ButtonChuPai.active)
        {
            ButtonChuPai.active = true;
        }
        ButtonChuPai.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 弃牌 按钮
    /// </summary>
    public void HideButtonFangQi()
    {
        // This hide tolerates a null field, as do the JiuPai and LiangPai hides, their grey
        // versions and HideButtonReady. The other hide methods throw on null, so they must not run
        // after Dispose.
        if (ButtonFangQi != null && ButtonFangQi.active)
        {
            ButtonFangQi.active = false;
        }
    }

    /// <summary>
    /// 显示弃牌 按钮
    /// </summary>
    public void DisplayButtonFangQi(int state)
    {
        if (!ButtonFangQi.active)
        {
            ButtonFangQi.active = true;
        }
        ButtonFangQi.GetComponent<ButtonRender>().CurrentButton = 0;

        // Only x changes, so y and z keep the button's current world position.
        Vector3 tempPosition = ButtonFangQi.transform.position;

        // States 0, 1 and 2 select x = -0.46, 0.2893 and 0.9. Any other state leaves x wherever
        // the last call put it.
        switch (state)
        {
            case 0:
                tempPosition.x = -0.46f;
            break;
            case 1:
                tempPosition.x = 0.2893f;
            break;
            case 2:
                tempPosition.x = 0.9f;
            break;
        }
        ButtonFangQi.transform.position = tempPosition;
    }

    /// <summary>
    /// 隐藏 灰色 弃牌 按钮
    /// </summary>
    public void HideButtonFangQiGray()
    {
        if (ButtonFangQiGray.active)
        {
            ButtonFangQiGray.active = false;
        }
    }

    /// <summary>
    /// 显示 灰色 弃牌 按钮
    /// </summary>
    public void DisplayFangQiGray()
    {
        ButtonFangQiGray.active = true;
    }

    /// <summary>
    /// 隐藏 九牌 按钮
    /// </summary>
    public void HideButtonJiuPai()
    {
        if (ButtonJiuPai != null && ButtonJiuPai.active)
        {
            ButtonJiuPai.active = false;
        }
    }

    /// <summary>
    /// 展示 九牌 按钮
    /// </summary>
    public void DisplayButtonJiuPai()
    {
        if (!ButtonJiuPai.active)
        {
            ButtonJiuPai.active = true;
        }
        ButtonJiuPai.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏灰色 九牌 按钮
    /// </summary>
    public void HideButtonJiuPaiGray()
    {
        if (ButtonJiuPaiGray != null && ButtonJiuPaiGray.active)
        {
            ButtonJiuPaiGray.active = false;
        }
    }

    /// <summary>
    /// 展示灰色 九牌 按钮
    /// </summary>
    public void DisplayButtonJiuPaiGray()
    {
        ButtonJiuPaiGray.active = true;
    }

    /// <summary>
    /// 隐藏 亮牌 按钮
    /// </summary>
    public void HideButtonLiangPai()
    {
        if (ButtonLiangPai != null && ButtonLiangPai.active)
        {
            ButtonLiangPai.active = false;
        }
    }

    /// <summary>
    /// 展示 亮牌 按钮
    /// </summary>
    public void DisplayButtonLiangPai()
    {
        if (!ButtonLiangPai.active)
        {
            ButtonLiangPai.active = true;
        }

        ButtonLiangPai.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 展示 灰色 亮牌 按钮
    /// </summary>
    public void DisplayButtonLiangPaiGray()
    {
        ButtonLiangPaiGray.active = true;
    }

    /// <summary>
    /// 隐藏 灰色 亮牌 按钮
    /// </summary>
    public void HideButtonLiangPaiGray()
    {
        if (ButtonLiangPaiGray != null && ButtonLiangPaiGray.active)
        {
            ButtonLiangPaiGray.active = false;
        }
    }

    /// <summary>
    /// 隐藏 退出托管 按钮
    /// </summary>
    public void HideButtonCancelTuoGuan()
    {
        if (ButtonCancelTuoGuan.active)
        {
            ButtonCancelTuoGuan.active = false;
        }
    }

    /// <summary>
    /// 出示退出按钮 按钮
    /// </summary>
    public void DisplayButtonCancelTuoGuan()
    {
        if (!ButtonCancelTuoGuan.active)
        {
            ButtonCancelTuoGuan.active = true;
        }

        ButtonCancelTuoGuan.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 准备 按钮
    /// </summary>
    public void HideButtonReady()
    {
        // Returns early on null so this can still run after Dispose has cleared the field.
        if (ButtonReady == null)
        {
            return;
        }

        if (ButtonReady.active)
        {
            ButtonReady.active = false;
        }
    }

    /// <summary>
    /// 展示 准备 按钮
    /// </summary>
    public void DisplayButtonReady()
    {
        if (!ButtonReady.active)
        {
            ButtonReady.active = true;
        }
        ButtonReady.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 提示 按钮
    /// </summary>
    public void HideButtonTishi()
    {
        if (ButtonTishi.active)
        {
            ButtonTishi.active = false;
        }
    }

    /// <summary>
    /// 显示 提示 按钮
    /// </summary>
    public void DisplayButtonTishi()
    {
        if (!ButtonTishi.active)
        {
            ButtonTishi.active = true;
        }
        ButtonTishi.GetComponent<ButtonRender>().CurrentButton = 0;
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
    /// Only the first call drops references. The eight normal buttons are cleared, but the four
    /// grey buttons keep theirs.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {
            }

            ButtonBuChu = null;
            ButtonChuPai = null;
            ButtonFangQi = null;
            ButtonJiuPai = null;
            ButtonLiangPai = null;
            ButtonCancelTuoGuan = null;
            ButtonReady = null;
            ButtonTishi = null;
            GameResource = null;
        }

        this.isDisposed = true;
    }

    /// <summary>
    /// Runs only when Dispose was never called, because Dispose suppresses finalization.
    /// </summary>
    ~JlhsRoleButtonVO()
    {
        Dispose(false);
    }

    #endregion // end of IDisposable members
}
