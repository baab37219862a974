/*
 * Wraps one role's portrait on the role-selection screen. The constructor fetches the portrait
 * plane and its selection mask from the scene resource collections by role id, loads two textures
 * from the asset-bundle images, and shows the portrait at once. Callers then swap the portrait
 * texture and toggle the mask through the show, hide, texture and tip methods. IsSelected and
 * RoleID pass through to the wrapped role model. Dispose only drops references, and the scene
 * objects stay where they were fetched from.
 */
using UnityEngine;
using System;

/// <summary>
/// 对象:游戏角色的头像模型类
/// 描述：
///     角色选择界面->角色头像部分，玩家呢可以通过点击头像来得到请客信息的具体显示
/// </summary>

public class YbhsRoleHeadVO : IDisposable
{
    #region YbhsRoleHeadVO 成员

    /// <summary>
    /// 场景资源管理类
    /// </summary>
    private YbhsResource GameResource;

    /// <summary>
    /// 角色头像模型
    /// </summary>
    private GameObject headPlane;

    /// <summary>
    /// 头像选择时的材质
    /// </summary>
    private Texture2D lightHead;

    /// <summary>
    /// 头像没有选择时的材质
    /// </summary>
    private Texture2D grayHead;

    /// <summary>
    /// 头像选择的遮罩模型
    /// </summary>
    private GameObject selectedImagePlane;

    /// <summary>
    /// 角色头像对象中的模型
    /// </summary>
    private YbhsRoleModelInRoleVO modelInRoleVO;

    /// <summary>
    /// 判断对象是否已经被释放
    /// </summary>
    private bool isDisposed;

    #endregion

    #region YbhsRoleHeadVO 构造
    /// <summary>
    /// 构造角色头像模型
    /// </summary>
    /// <param name="modelInRoleVO">角色头像对象有中的模型</param>
    /// <param name="GameResource">场景资源管理类</param>
    public YbhsRoleHeadVO(YbhsRoleModelInRoleVO modelInRoleVO, YbhsResource GameResource)
    {
        isDisposed = false;

        this.modelInRoleVO = modelInRoleVO;
        this.GameResource = GameResource;
        // Keys are built from the role id, so role 3 reads "Role_Head_3" and "Role_Selected_3".
        // The portrait is made visible immediately, while the mask keeps whatever active state it
        // already had.
        this.headPlane = GameResource.ResourceInScenes.resRoleSelects[String.Format("Role_Head_{0}", modelInRoleVO.RoleId)];
        headPlane.active = true;
        this.selectedImagePlane = GameResource.ResourceInScenes.resRoleSelects[String.Format("Role_Selected_{0}", modelInRoleVO.RoleId)];
        // Both textures come from the shared asset-bundle image table under the "light" and "gray"
        // suffixes. The as-cast leaves a field null if the entry is not a Texture2D.
        lightHead = (YbhsResourceInAssetsBundle.Images[String.Format("role_head_{0}_{1}", modelInRoleVO.RoleId, "light")]) as Texture2D;
        grayHead = (YbhsResourceInAssetsBundle.Images[String.Format("role_head_{0}_{1}",modelInRoleVO.RoleId, "gray")]) as Texture2D;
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
        // 回收资源
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        // The clearing runs only once, and both Dispose() and the finalizer pass through here. The
        // flag is set afterwards in either case.
        if (!this.isDisposed)
        {
            if (Diposing)
            {

            }

            // Only references are dropped here, and the GameObjects are not destroyed.
            // modelInRoleVO is kept, so IsSelected and RoleID still work after disposal, while the
            // show, hide and texture methods would dereference the nulled fields.
            headPlane = null;
            lightHead = null;
            grayHead = null;
            selectedImagePlane = null;

            GameResource = null;
        }

        isDisposed = true;
    }
    ~YbhsRoleHeadVO()
    {
        // Reached only when Dispose() was not called, because Dispose() suppresses finalization.
        Dispose(false);
    }
    #endregion

    #region YbhsRoleHeadVO 方法

    /// <summary>
    /// 展示头像模型
    /// </summary>
    public void ShowHeadPlane()
    {
        headPlane.active = true;
    }

    /// <summary>
    /// 隐藏头像模型
    /// </summary>
    public void HideHeadPlane()
    {
        this.headPlane.active = false;

        //如果选择遮罩显示，则隐藏选择遮罩
        if (this.selectedImagePlane.active)
        {
            this.selectedImagePlane.active = false;
        }
    }

    /// <summary>
    /// 根据角色对象是否被选择更新头像模型 
    /// </summary>
    /// <param name="isSelected">角色对象是否被选择</param>
    public void UpdateHeadPlaneTexture(bool isSelected)
    {
        // Reading material gives this renderer its own material instance in Unity, so the texture
        // swap affects only this portrait.
        MeshRenderer mr = headPlane.GetComponent<MeshRenderer>();
        // Selecting draws the gray texture and shows the mask, and deselecting draws the light
        // texture and hides the mask. When selecting while the current player is ready or seated,
        // neither texture nor mask changes. Deselecting always applies.
        if (isSelected)
        {
            //如果玩家已经准备则不处理。
            if (GlobalClass.CurrentPlayer.IsReady || GlobalClass.CurrentPlayer.UserState == PlayerState.USER_SITTING)
            {
                return;
            }
            mr.material.mainTexture = this.grayHead;
            //显示选择遮罩
            this.selectedImagePlane.active = true;
        }
        else
        {
            mr.material.mainTexture = this.lightHead;
            //隐藏选择遮罩
            this.selectedImagePlane.active = false;
        }
    }


    /// <summary>
    /// 设置头像为灰色材质
    /// </summary>
    public void GrayHeadTexture()
    {
        MeshRenderer mr = headPlane.GetComponent<MeshRenderer>();
        mr.material.mainTexture = this.grayHead;
    }


    /// <summary>
    /// 设置头像为高亮材质
    /// </summary>
    public void LightHeadTexture()
    {
        MeshRenderer mr = headPlane.GetComponent<MeshRenderer>();
        mr.material.mainTexture = this.lightHead;
    }


    /// <summary>
    /// 显示选择遮罩
    /// </summary>
    public void DisplaySelectedTip()
    {
        this.selectedImagePlane.active = true;
    }
    
    /// <summary>
    /// 隐藏选择遮罩
    /// </summary>
    public void HideSelectedTip()
    {
        this.selectedImagePlane.active = false;
    }
    
    /// <summary>
    /// 返回MouseEvent组件
    /// 用来处理角色头像对象的鼠标事件
    /// </summary>
    /// <returns>MouseEvent组件</returns>
    public MouseEvent GetMouseEventComponent()
    {
        MouseEvent me = null;

        // Returns null both after Dispose has cleared headPlane and when the plane has no
        // MouseEvent component, so callers must check the result.
        if (this.headPlane != null)
        {
            me = headPlane.GetComponent<MouseEvent>();
        }

        return me;
    }
    #endregion

    #region YbhsRoleHeadVO 属性

    /// <summary>
    /// 头像没有选择时的颜色
    /// </summary>
    public Texture2D GrayHead
    {
        get { return grayHead; }
        // A replaced texture takes effect only on the next GrayHeadTexture, LightHeadTexture or
        // UpdateHeadPlaneTexture call, and the material currently shown is not touched.
        set { grayHead = value; }
    }

    /// <summary>
    /// 头像选择时的颜色
    /// </summary>
    public Texture2D LightHead
    {
        get { return lightHead; }
        set { lightHead = value; }
    }

    /// <summary> 
    /// 该头像对象是否已经被选择
    /// </summary>
    public bool IsSelected
    {
        get
        {
            // The value is stored on the wrapped role model and this class keeps no copy. Setting
            // it does not change the texture or the mask.
            return modelInRoleVO.IsSelected;
        }
        set
        { 
            modelInRoleVO.IsSelected = value;
        }
    }
    /// <summary>
    /// 该角色ID
    /// </summary>
    public int RoleID 
    {
        get {
            return modelInRoleVO.RoleId;
        }
    }
    #endregion
}
