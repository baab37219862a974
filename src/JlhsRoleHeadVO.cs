using System;
using UnityEngine;

/// <summary>
/// 角色的头部 VO类
/// </summary>
public class JlhsRoleHeadVO : IDisposable
{
    #region 成员变量群…………………………………………………………………………………………………

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    JlhsResource GameResource;

    /// <summary>
    /// 头部的 Plane 容器
    /// </summary>
    private GameObject headPlane;

    /// <summary>
    /// 亮色的头部
    /// </summary>
    private Texture2D lightHead;

    /// <summary>
    /// 灰色的头部
    /// </summary>  
    private Texture2D grayHead;

    /// <summary>
    /// 选中提示 图片
    /// </summary>
    private GameObject selectedImagePlane;

    /// <summary>
    /// 角色在列表中的状态数据
    /// </summary>
    private JlhsRoleModelInRoleVO modelInRoleVO;

    private bool isDisposed;
    #endregion//end of 变量声明


    #region 构造函数群…………………………………………………………………………………………………

    public JlhsRoleHeadVO(JlhsRoleModelInRoleVO modelInRoleVO, JlhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;
        this.modelInRoleVO = modelInRoleVO;

        // Both planes and both textures are keyed by role id. For example, role 3 reads
        // "Role_Head_3", "Role_Selected_3", "role_head_3_light" and "role_head_3_gray".
        headPlane = GameResource.ResourceInScenes.resRoleSelects
            [string.Format("Role_Head_{0}", modelInRoleVO.RoleId)];
        // The head is made visible at construction, while the selected mark keeps its scene state.
        headPlane.active = true;

        selectedImagePlane = GameResource.ResourceInScenes.resRoleSelects
            [string.Format("Role_Selected_{0}", modelInRoleVO.RoleId)];

        lightHead = YbhsResourceInAssetsBundle.Images
            [string.Format("role_head_{0}_{1}", modelInRoleVO.RoleId, "light")] as Texture2D;
        grayHead = YbhsResourceInAssetsBundle.Images
            [string.Format("role_head_{0}_{1}", modelInRoleVO.RoleId, "gray")] as Texture2D; 
    
    }

    #endregion // end of 构造函数群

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

            // modelInRoleVO is not cleared, so IsSelected and RoleID still read the model after
            // Dispose.
            headPlane = null;
            lightHead = null;
            grayHead = null;
            selectedImagePlane = null;
            GameResource = null;
        }

        this.isDisposed = true;
    }

    ~JlhsRoleHeadVO()
    {
        Dispose(false);
    }

    #endregion // end of IDisposable members

    /// <summary>
    /// Gets or sets the gray head.
    /// </summary>
    /// <value>The gray head.</value>
    public Texture2D GrayHead
    {
        get
        {
            return grayHead;
        }
        set
        {
            grayHead = value;
        }
    }
    
    /// <summary>
    /// Gets or sets the light head.
    /// </summary>
    /// <value>The light head.</value>
    public Texture2D LightHead
    {
        get
        {
            return lightHead;
        }
        set
        {
            lightHead = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is selected.
    /// </summary>
    /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
    public bool IsSelected
    {
        get
        {
            // Reads and writes only the shared model. Setting this changes no texture, so call
            // UpdateHeadPlaneTexture to show the change.
            return modelInRoleVO.IsSelected;
        }
        set
        {
            modelInRoleVO.IsSelected = value;
        }
    }

    /// <summary>
    /// Gets the role ID.
    /// </summary>
    /// <value>The role ID.</value>
    public int RoleID
    {
        get
        {
            return modelInRoleVO.RoleId;
        }
    }
    /// <summary>
    /// 显示头部
    /// </summary>
    public void ShowHeadPlane()
    {
        headPlane.active = true;
    }

    /// <summary>
    /// 隐藏头部
    /// </summary>
    public void HideHeadPlane()
    {
        // Hiding the head also hides the selected mark. ShowHeadPlane does not bring the mark
        // back.
        headPlane.active = false;

        if (selectedImagePlane.active)
        {
            selectedImagePlane.active = false;
        }
    }

    /// <summary>
    /// 根据传入的状态高亮或者是变暗 角色的头部图片
    /// </summary>
    /// <param name="isSelected">是否选择上</param>
    public void UpdateHeadPlaneTexture(bool isSelected)
    {
        MeshRenderer mr = headPlane.GetComponent<MeshRenderer>(); ;

        if (isSelected)
        {
            // Once the local player is ready or sitting, a selection is ignored, and the texture
            // and mark stay as they are. Deselecting still applies.
            if (GlobalClass.CurrentPlayer.IsReady
                || GlobalClass.CurrentPlayer.UserState == PlayerState.USER_SITTING)
            {
                return;
            }

            // A selected role shows the grey head with the selected mark.
            mr.material.mainTexture = grayHead;
            selectedImagePlane.active = true;
        }
        else
        {
            mr.material.mainTexture = lightHead;
            selectedImagePlane.active = false;
        }

        mr = null;
    }

    /// <summary>
    /// 灰色的头部
    /// </summary>
    public void GrayHeadTexture()
    {
        MeshRenderer mr = headPlane.GetComponent<MeshRenderer>(); ;

        mr.material.mainTexture = grayHead;
    }

    /// <summary>
    /// 亮色的头部
    /// </summary>
    public void LightHeadTexture()
    {
        MeshRenderer mr = headPlane.GetComponent<MeshRenderer>();

        mr.material.mainTexture = lightHead;
    }

    /// <summary>
    /// 显示选中提示
    /// </summary>
    public void DisplaySelectedTip()
    {
        selectedImagePlane.active = true;
    }

    /// <summary>
    /// 隐藏选中提示
    /// </summary>
    public void HideSelectedTip()
    {
        selectedImagePlane.active = false;
    }

    /// <summary>
    /// 获取鼠标事件类【用于检测鼠标点击到 头部】
    /// </summary>
    /// <returns></returns>
    public MouseEvent GetMouseEventComponent()
    {
        // Returns null when the plane reference has been cleared or the plane has no MouseEvent,
        // so callers must check the result.
        MouseEvent me = null;

        if (headPlane != null)
        {
            me = headPlane.GetComponent<MouseEvent>();
        }

        return me;
    }
}
