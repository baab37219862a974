using UnityEngine;
using System;

/// <summary>
/// 角色按钮（只为本人座位创建）：不出 出牌 提示 叉牌 勾牌 放弃 揪牌 亮牌 顶牌 投降 取消托管 准备，
/// 以及它们的灰色样式。一套按钮为所有座位共用，按名字取自场景按钮表 (tag YbhsButtons)。
/// </summary>
public class YbhsRoleButtonVO : IDisposable
{
    #region 成员变量群

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    YbhsResource GameResource;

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
    /// 提示 按钮
    /// </summary>
    public GameObject ButtonTishi = null;

    /// <summary>
    /// 叉牌 按钮
    /// </summary>
    public GameObject ButtonChaPai = null;

    /// <summary>
    /// 勾牌 按钮
    /// </summary>
    public GameObject ButtonGouPai = null;

    /// <summary>
    /// 放弃 按钮
    /// </summary>
    public GameObject ButtonFangQi = null;

    /// <summary>
    /// 灰色 放弃 按钮
    /// </summary>
    public GameObject ButtonFangQiGray = null;

    /// <summary>
    /// 揪牌 按钮
    /// </summary>
    public GameObject ButtonJiuPai = null;

    /// <summary>
    /// 灰色 揪牌 按钮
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
    /// 顶牌 按钮
    /// </summary>
    public GameObject ButtonDingPai = null;

    /// <summary>
    /// 灰色 顶牌 按钮
    /// </summary>
    public GameObject ButtonDingPaiGray = null;

    /// <summary>
    /// 投降 按钮
    /// </summary>
    public GameObject ButtonTouXiang = null;

    /// <summary>
    /// 灰色 投降 按钮
    /// </summary>
    public GameObject ButtonTouXiangGray = null;

    /// <summary>
    /// 取消托管 按钮
    /// </summary>
    public GameObject ButtonCancelTuoGuan = null;

    /// <summary>
    /// 准备 按钮
    /// </summary>
    public GameObject ButtonReady = null;

    private bool isDisposed;

    #endregion

    #region 构造函数

    /// <summary>
    /// 构造函数：取出所有按钮并全部隐藏
    /// </summary>
    public YbhsRoleButtonVO(YbhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;

        ButtonBuChu = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_BuChu];
        ButtonBuChuGray = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_BuChu_Gray];
        ButtonChuPai = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_ChuPai];
        ButtonTishi = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_Tishi];
        ButtonChaPai = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_ChaPai];
        ButtonGouPai = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_GouPai];
        ButtonFangQi = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_FangQi];
        ButtonFangQiGray = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_FangQi_Gray];
        ButtonJiuPai = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_JiuPai];
        ButtonJiuPaiGray = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_JiuPai_Gray];
        ButtonLiangPai = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_LiangPai];
        ButtonLiangPaiGray = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_LiangPai_Gray];
        ButtonDingPai = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_DingPai];
        ButtonDingPaiGray = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_Dingpai_Gray];
        ButtonTouXiang = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_TouXiang];
        ButtonTouXiangGray = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_Touxiang_Gray];
        ButtonCancelTuoGuan = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_QuXiaoTouGuan];
        ButtonReady = GameResource.ResourceInScenes.resButtons[YbhsRoleButtonResourceNameInScenes.Role_Button_Ready];

        InitButtonVO();
    }

    #endregion

    private void InitButtonVO()
    {
        this.HideButtonBuChu();
        this.HideButtonBuChuGray();
        this.HideButtonChuPai();
        this.HideButtonTishi();
        this.HideButtonChaPai();
        this.HideButtonGouPai();
        this.HideButtonFangQi();
        this.HideButtonFangQiGray();
        this.HideButtonJiuPai();
        this.HideButtonJiuPaiGray();
        this.HideButtonLiangPai();
        this.HideButtonLiangPaiGray();
        this.HideButtonDingPai();
        this.HideButtonDingPaiGray();
        this.HideButtonTouXiang();
        this.HideButtonTouXiangGray();
        this.HideButtonCancelTuoGuan();
        this.HideButtonReady();
    }

    /// <summary>
    /// 隐藏 不出 按钮
    /// </summary>
    public void HideButtonBuChu()
    {
        if (ButtonBuChu != null && ButtonBuChu.active)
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
        ButtonBuChu.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 灰色 不出 按钮
    /// </summary>
    public void HideButtonBuChuGray()
    {
        if (ButtonBuChuGray != null && ButtonBuChuGray.active)
        {
            ButtonBuChuGray.active = false;
        }
    }

    /// <summary>
    /// 显示 灰色 不出 按钮（灰色按钮只切换显示）
    /// </summary>
    public void DisplayButtonBuChuGray()
    {
        ButtonBuChuGray.active = true;
    }

    /// <summary>
    /// 隐藏 出牌 按钮
    /// </summary>
    public void HideButtonChuPai()
    {
        if (ButtonChuPai != null && ButtonChuPai.active)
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
    /// 隐藏 提示 按钮
    /// </summary>
    public void HideButtonTishi()
    {
        if (ButtonTishi != null && ButtonTishi.active)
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

    /// <summary>
    /// 隐藏 叉牌 按钮
    /// </summary>
    public void HideButtonChaPai()
    {
        if (ButtonChaPai != null && ButtonChaPai.active)
        {
            ButtonChaPai.active = false;
        }
    }

    /// <summary>
    /// 显示 叉牌 按钮
    /// </summary>
    public void DisplayButtonChaPai()
    {
        if (!ButtonChaPai.active)
        {
            ButtonChaPai.active = true;
        }
        ButtonChaPai.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 勾牌 按钮
    /// </summary>
    public void HideButtonGouPai()
    {
        if (ButtonGouPai != null && ButtonGouPai.active)
        {
            ButtonGouPai.active = false;
        }
    }

    /// <summary>
    /// 显示 勾牌 按钮
    /// </summary>
    public void DisplayButtonGouPai()
    {
        if (!ButtonGouPai.active)
        {
            ButtonGouPai.active = true;
        }
        ButtonGouPai.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 放弃 按钮
    /// </summary>
    public void HideButtonFangQi()
    {
        if (ButtonFangQi != null && ButtonFangQi.active)
        {
            ButtonFangQi.active = false;
        }
    }

    /// <summary>
    /// 显示 放弃 按钮。state is the number of buttons shown before it: 0 (alone), 1 (after
    /// LiangPai/JiuPai) or 2 (after DingPai and TouXiang) put it at x = -0.46, 0.2893 or 0.9.
    /// </summary>
    public void DisplayButtonFangQi(int state)
    {
        if (!ButtonFangQi.active)
        {
            ButtonFangQi.active = true;
        }
        ButtonFangQi.GetComponent<ButtonRender>().CurrentButton = 0;

        Vector3 tempPosition = ButtonFangQi.transform.position;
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
    /// 隐藏 灰色 放弃 按钮
    /// </summary>
    public void HideButtonFangQiGray()
    {
        if (ButtonFangQiGray != null && ButtonFangQiGray.active)
        {
            ButtonFangQiGray.active = false;
        }
    }

    /// <summary>
    /// 隐藏 揪牌 按钮
    /// </summary>
    public void HideButtonJiuPai()
    {
        if (ButtonJiuPai != null && ButtonJiuPai.active)
        {
            ButtonJiuPai.active = false;
        }
    }

    /// <summary>
    /// 显示 揪牌 按钮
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
    /// 隐藏 灰色 揪牌 按钮
    /// </summary>
    public void HideButtonJiuPaiGray()
    {
        if (ButtonJiuPaiGray != null && ButtonJiuPaiGray.active)
        {
            ButtonJiuPaiGray.active = false;
        }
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
    /// 显示 亮牌 按钮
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
    /// 隐藏 顶牌 按钮
    /// </summary>
    public void HideButtonDingPai()
    {
        if (ButtonDingPai != null && ButtonDingPai.active)
        {
            ButtonDingPai.active = false;
        }
    }

    /// <summary>
    /// 显示 顶牌 按钮
    /// </summary>
    public void DisplayButtonDingPai()
    {
        if (!ButtonDingPai.active)
        {
            ButtonDingPai.active = true;
        }
        ButtonDingPai.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 灰色 顶牌 按钮
    /// </summary>
    public void HideButtonDingPaiGray()
    {
        if (ButtonDingPaiGray != null && ButtonDingPaiGray.active)
        {
            ButtonDingPaiGray.active = false;
        }
    }

    /// <summary>
    /// 隐藏 投降 按钮
    /// </summary>
    public void HideButtonTouXiang()
    {
        if (ButtonTouXiang != null && ButtonTouXiang.active)
        {
            ButtonTouXiang.active = false;
        }
    }

    /// <summary>
    /// 显示 投降 按钮
    /// </summary>
    public void DisplayButtonTouXiang()
    {
        if (!ButtonTouXiang.active)
        {
            ButtonTouXiang.active = true;
        }
        ButtonTouXiang.GetComponent<ButtonRender>().CurrentButton = 0;
    }

    /// <summary>
    /// 隐藏 灰色 投降 按钮
    /// </summary>
    public void HideButtonTouXiangGray()
    {
        if (ButtonTouXiangGray != null && ButtonTouXiangGray.active)
        {
            ButtonTouXiangGray.active = false;
        }
    }

    /// <summary>
    /// 隐藏 取消托管 按钮
    /// </summary>
    public void HideButtonCancelTuoGuan()
    {
        if (ButtonCancelTuoGuan != null && ButtonCancelTuoGuan.active)
        {
            ButtonCancelTuoGuan.active = false;
        }
    }

    /// <summary>
    /// 显示 取消托管 按钮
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
        if (ButtonReady != null && ButtonReady.active)
        {
            ButtonReady.active = false;
        }
    }

    /// <summary>
    /// 显示 准备 按钮
    /// </summary>
    public void DisplayButtonReady()
    {
        if (!ButtonReady.active)
        {
            ButtonReady.active = true;
        }
        ButtonReady.GetComponent<ButtonRender>().CurrentButton = 0;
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

            ButtonBuChu = null;
            ButtonBuChuGray = null;
            ButtonChuPai = null;
            ButtonTishi = null;
            ButtonChaPai = null;
            ButtonGouPai = null;
            ButtonFangQi = null;
            ButtonFangQiGray = null;
            ButtonJiuPai = null;
            ButtonJiuPaiGray = null;
            ButtonLiangPai = null;
            ButtonLiangPaiGray = null;
            ButtonDingPai = null;
            ButtonDingPaiGray = null;
            ButtonTouXiang = null;
            ButtonTouXiangGray = null;
            ButtonCancelTuoGuan = null;
            ButtonReady = null;
            GameResource = null;
        }

        this.isDisposed = true;
    }

    ~YbhsRoleButtonVO()
    {
        Dispose(false);
    }

    #endregion
}
