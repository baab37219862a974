/*
 * Drives one seated role's body image. The constructor picks the body plane by seat number and
 * caches five pose textures, each keyed by the role id plus a back or facade suffix.
 * UpdateBodyPlaneTexture then shows or hides that plane and puts the cached texture for a role
 * state on its material. ChangeBody reloads the textures for the current seat, while
 * ChangeBodyImage paints another role's sit-down image directly. Clear and Dispose drop the
 * references, after which the texture and change methods cannot be called because they dereference
 * bodyPlane.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色的身体 VO 类
/// </summary>
public class JlhsRoleBodyVO : IDisposable
{
    #region 成员变量………………………………………………………………………………………………………

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    JlhsResource GameResource;

    /// <summary>
    /// 角色信息
    /// </summary>
    private JlhsRoleModelInScenes roleModelInScenes;

    /// <summary>
    /// 角色身体的 Plane 容器
    /// </summary>
    private GameObject bodyPlane;

    /// <summary>
    /// 身体的贴图-坐下
    /// </summary>
    private Texture2D bodySitDown;

    /// <summary>
    /// 身体的贴图-玩牌
    /// </summary>
    private Texture2D bodyPlaying;

    /// <summary>
    /// 身体的贴图-等待
    /// </summary>
    private Texture2D bodyWaitting;

    /// <summary>
    /// 身体的贴图-高兴
    /// </summary>
    private Texture2D bodyHappiness;

    /// <summary>
    /// 身体的贴图-难过
    /// </summary>
    private Texture2D bodySad;



    /// <summary>
    /// Set by Dispose(bool) and read through IsDisposed; once true, later Dispose calls skip the
    /// reference clearing.
    /// </summary>
    private bool isDisposed;

    #endregion // 成员变量



    #region 构造函数群…………………………………………………………………………………………………

    /// <summary>
    /// Keys use the numeric seat and role id. For example, SeatDirection 2 and RoleId 3 give the
    /// plane Role_Body_2, and the texture role_body_sad_3_back if seat 2 maps to LeftDown or
    /// RightDown, otherwise role_body_sad_3_facade.
    /// </summary>
    public JlhsRoleBodyVO(JlhsRoleModelInScenes roleModelInScenes, JlhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;
        this.roleModelInScenes = roleModelInScenes;

        // Only the LeftDown and RightDown seats use the "back" images. Every other seat uses
        // "facade".
        string direction = GetDirection((JlhsRoleSeatIDEnum)(roleModelInScenes.SeatDirection));

        // The plane key uses only the seat number, so the plane is chosen per seat while the
        // textures below are chosen per role and facing.
        bodyPlane = GameResource.ResourceInScenes.resPlayerRoles
            [string.Format("Role_Body_{0}", (int)(roleModelInScenes.SeatDirection))];

        // The `as Texture2D` cast yields null when the stored asset is not a Texture2D, and that
        // null would later be assigned as the main texture.
        bodySitDown = YbhsResourceInAssetsBundle.Images
            [string.Format("Role_Body_SitDown_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyWaitting = YbhsResourceInAssetsBundle.Images
            [string.Format("role_body_waitting_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyPlaying = YbhsResourceInAssetsBundle.Images
            [string.Format("role_body_playing_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyHappiness = YbhsResourceInAssetsBundle.Images
            [string.Format("role_body_happiness_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;

        bodySad = YbhsResourceInAssetsBundle.Images
            [string.Format("role_body_sad_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;
    }

    #endregion // 构造函数群

    /// <summary>
    /// 根据传入的状态 修改身体的 贴图
    /// </summary>
    /// <param name="state">状态</param>
    public void UpdateBodyPlaneTexture(JlhsRoleStateEnum state)
    {
        // mr and color are read once before the switch. Color is a struct, so color is a copy that
        // reaches the material only when written back, as the SelectRole and SitDown cases do.
        MeshRenderer mr = bodyPlane.GetComponent<MeshRenderer>();
        Color color = bodyPlane.GetComponent<MeshRenderer>().material.color;

        switch (state)
        {
            // NoState only hides the plane; the texture and alpha from the previous state stay on
            // the material.
            case JlhsRoleStateEnum.NoState:
                bodyPlane.active = false;
                break;
            // The plane is activated only when this seat is the current player's own; for other
            // seats visibility is left as it was. The sit-down texture is still applied at alpha
            // 0.5 as a half-transparent preview.
            case JlhsRoleStateEnum.SelectRole:
                if (roleModelInScenes.SeatDirection == GlobalClass.CurrentPlayer.DeskDirection)
                {
                    bodyPlane.active = true;
                }
                
                mr.material.mainTexture = bodySitDown;
                color.a = 0.5f;
                bodyPlane.GetComponent<MeshRenderer>().material.color = color;
                break;
            // Applies the same sit-down texture as SelectRole but restores alpha to 1, turning the
            // preview solid.
            case JlhsRoleStateEnum.SitDown:
                {
                    bodyPlane.active = true;

                    mr.material.mainTexture = bodySitDown;
                    color.a = 1;
                    bodyPlane.GetComponent<MeshRenderer>().material.color = color;
                }
                break;
            // Playing and the later states change only the texture, not alpha, so the alpha from
            // the last SelectRole or SitDown call carries over.
            case JlhsRoleStateEnum.Playing:
                bodyPlane.active = true;
                mr.material.mainTexture = bodyPlaying;
                break;
            case JlhsRoleStateEnum.Waitting:
                bodyPlane.active = true;
                mr.material.mainTexture = bodyWaitting;
                break;
            case JlhsRoleStateEnum.Happiness:
                bodyPlane.active = true;
                mr.material.mainTexture = bodyHappiness;
                break;
            case JlhsRoleStateEnum.Sad:
                bodyPlane.active = true;
                mr.material.mainTexture = bodySad;
                break;
            // Any other state leaves the plane and its material untouched.
            default:
                break;
        }
    }

    /// <summary>
    /// 根据当前的座位方向更改 角色的身体贴图
    /// </summary>
    public void ChangeBody()
    {
        // The plane is hidden while the cached textures change and stays hidden until
        // UpdateBodyPlaneTexture activates it. bodyPlane is not looked up again, so it keeps the
        // object chosen by seat in the constructor.
        bodyPlane.active = false;

        string direction = GetDirection((JlhsRoleSeatIDEnum)(roleModelInScenes.SeatDirection));

        bodySitDown = YbhsResourceInAssetsBundle.Images
            [string.Format("Role_Body_SitDown_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyWaitting = YbhsResourceInAssetsBundle.Images
            [string.Format("role_body_waitting_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyPlaying = YbhsResourceInAssetsBundle.Images
            [string.Format("role_body_playing_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyHappiness = YbhsResourceInAssetsBundle.Images
            [string.Format("role_body_happiness_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;

        bodySad = YbhsResourceInAssetsBundle.Images
            [string.Format("role_body_sad_{0}_{1}", roleModelInScenes.RoleId, direction)] as Texture2D;
    }

    /// <summary>
    /// Writes the sit-down image of the given roleId straight to the material without touching the
    /// cached fields, so the next UpdateBodyPlaneTexture call replaces it with this role's own
    /// texture. The facing suffix still comes from roleModelInScenes' seat.
    /// </summary>
    public void ChangeBodyImage(int roleId)
    {
        MeshRenderer mr = bodyPlane.GetComponent<MeshRenderer>();
        string direction = GetDirection((JlhsRoleSeatIDEnum)(roleModelInScenes.SeatDirection));

        mr.material.mainTexture = YbhsResourceInAssetsBundle.Images
            [string.Format("Role_Body_SitDown_{0}_{1}", roleId, direction)] as Texture;
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        // The null check makes a second Clear a no-op. roleModelInScenes and GameResource are kept
        // here, unlike in Dispose.
        if (bodyPlane != null)
        {
            bodyPlane.active = false;
            bodyPlane = null;
            bodySitDown = null;
            bodyPlaying = null;
            bodyWaitting = null;
            bodyHappiness = null;
            bodySad = null;
        }
    }

    /// <summary>
    /// The returned suffix is the last part of every texture key built in the constructor,
    /// ChangeBody and ChangeBodyImage.
    /// </summary>
    private string GetDirection(JlhsRoleSeatIDEnum seat)
    {
        string direction = string.Empty;

        if (seat == JlhsRoleSeatIDEnum.LeftDown || seat == JlhsRoleSeatIDEnum.RightDown)
        {
            direction = "back";
        }
        else
        {
            direction = "facade";
        }

        return direction;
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
    /// The Diposing branch is empty, so the explicit and finalizer paths clear the same references.
    /// Only this object's references are dropped; the scene objects themselves are left alone.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {
            }

            bodyPlane = null;
            bodySitDown = null;
            bodyPlaying = null;
            bodyWaitting = null;
            bodyHappiness = null;
            bodySad = null;
            roleModelInScenes = null;
            GameResource = null;
        }

        this.isDisposed = true;
    }

    /// <summary>
    /// Runs only if Dispose() was never called, since Dispose() suppresses finalization.
    /// </summary>
    ~JlhsRoleBodyVO()
    {
        Dispose(false);
    }

    #endregion // end of IDisposable members
}
