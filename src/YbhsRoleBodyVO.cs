/*
 * Shows one seat's character body as a textured plane, switching its texture and visibility by
 * role state. The constructor finds the seat's plane by seat direction and fills five cached pose
 * textures through LoadBodyTextures. UpdateBodyPlaneTexture only chooses among those cached
 * textures, so ChangeBody must run after the role or seat changes before the next update shows the
 * new role. ChangeBodyImage bypasses the cache for a single preview image. Clear and Dispose drop
 * the references, and the display methods need a new instance after that.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色的身体 VO 类
/// </summary>
public class YbhsRoleBodyVO : IDisposable
{
    #region 成员变量

    /// <summary>
    /// 引用资源管理器
    /// </summary>
    YbhsResource GameResource;

    /// <summary>
    /// 角色信息
    /// </summary>
    private YbhsRoleModelInScenes roleModelInScenes;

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
    /// Set at the end of Dispose(bool), so a second Dispose call or the finalizer skips the
    /// reference clearing.
    /// </summary>
    private bool isDisposed;

    #endregion

    #region 构造函数

    /// <summary>
    /// Caches the seat's body plane ("Role_Body_{direction}") and the five pose textures of the
    /// seat's role. ChangeBody reloads them after the role or direction changes.
    /// </summary>
    public YbhsRoleBodyVO(YbhsRoleModelInScenes roleModelInScenes, YbhsResource GameResource)
    {
        isDisposed = false;

        this.GameResource = GameResource;
        this.roleModelInScenes = roleModelInScenes;

        // The key is built from the integer value of the seat direction, so each seat gets its own
        // plane from the shared scene table.
        bodyPlane = GameResource.ResourceInScenes.resPlayerRoles
            [string.Format(YbhsDynamicResourceNameInScenes.RoleSelectFrame_BodyPlane, (int)(roleModelInScenes.SeatDirection))];

        // This runs after roleModelInScenes is assigned because LoadBodyTextures reads its RoleId
        // and SeatDirection.
        LoadBodyTextures();
    }

    #endregion

    /// <summary>
    /// 根据传入的状态 修改身体的 贴图
    /// </summary>
    public void UpdateBodyPlaneTexture(YbhsRoleStateEnum state)
    {
        // The colour is read once before the switch. Only SelectRole and SitDown write it back, so
        // the other states keep whatever alpha was set last.
        MeshRenderer mr = bodyPlane.GetComponent<MeshRenderer>();
        Color color = mr.material.color;

        switch (state)
        {
            case YbhsRoleStateEnum.NoState:
                // NoState only hides the plane and leaves its texture and alpha unchanged.
                bodyPlane.active = false;
                break;
            case YbhsRoleStateEnum.SelectRole:
                // Only the local seat is switched on; every seat gets the half-transparent sit-down
                // texture as the selection preview.
                if (roleModelInScenes.SeatDirection == GlobalClass.CurrentPlayer.DeskDirection)
                {
                    bodyPlane.active = true;
                }
                mr.material.mainTexture = bodySitDown;
                // An alpha of 0.5 dims the preview; SitDown sets it back to 1.
                color.a = 0.5f;
                mr.material.color = color;
                break;
            case YbhsRoleStateEnum.SitDown:
                bodyPlane.active = true;
                mr.material.mainTexture = bodySitDown;
                color.a = 1;
                mr.material.color = color;
                break;
            // Playing and the states after it change only the texture. If SelectRole was followed
            // directly by one of them, with no SitDown in between, the body stays half
            // transparent.
            case YbhsRoleStateEnum.Playing:
                bodyPlane.active = true;
                mr.material.mainTexture = bodyPlaying;
                break;
            case YbhsRoleStateEnum.Waitting:
                bodyPlane.active = true;
                mr.material.mainTexture = bodyWaitting;
                break;
            case YbhsRoleStateEnum.Happiness:
                bodyPlane.active = true;
                mr.material.mainTexture = bodyHappiness;
                break;
            case YbhsRoleStateEnum.Sad:
                bodyPlane.active = true;
                mr.material.mainTexture = bodySad;
                break;
            // A state not listed here changes nothing, not even visibility.
            default:
                break;
        }
    }

    /// <summary>
    /// 根据当前的角色与座位方向更改 角色的身体贴图（贴图在下次 UpdateBodyPlaneTexture 时显示）
    /// </summary>
    public void ChangeBody()
    {
        // Hiding the plane first means the new role stays invisible until UpdateBodyPlaneTexture
        // switches the plane on with one of the reloaded textures.
        bodyPlane.active = false;
        LoadBodyTextures();
    }

    /// <summary>
    /// 直接显示某个角色的坐下图（选角预览），不改变缓存的贴图
    /// </summary>
    public void ChangeBodyImage(int roleId)
    {
        MeshRenderer mr = bodyPlane.GetComponent<MeshRenderer>();
        // Uses the same back/facade choice as LoadBodyTextures but the given roleId. It writes
        // straight to the material without touching the cached textures or the plane's visibility.
        string direction = GetDirection((YbhsRoleSeatIDEnum)(roleModelInScenes.SeatDirection));

        mr.material.mainTexture = YbhsResourceInAssetsBundle.Images
            [string.Format(YbhsDynamicResourceNameInAssersBundle.Role_Body_SitDown, roleId, direction)] as Texture;
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        // The null check lets Clear run more than once. After it bodyPlane is null, so
        // UpdateBodyPlaneTexture, ChangeBody and ChangeBodyImage would throw on this instance.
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

    private void LoadBodyTextures()
    {
        // Each of the five keys is filled with the model's current RoleId and this direction. "as
        // Texture2D" yields null for an entry that is not a Texture2D.
        string direction = GetDirection((YbhsRoleSeatIDEnum)(roleModelInScenes.SeatDirection));

        bodySitDown = YbhsResourceInAssetsBundle.Images
            [string.Format(YbhsDynamicResourceNameInAssersBundle.Role_Body_SitDown, roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyWaitting = YbhsResourceInAssetsBundle.Images
            [string.Format(YbhsDynamicResourceNameInAssersBundle.Role_Body_Waitting, roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyPlaying = YbhsResourceInAssetsBundle.Images
            [string.Format(YbhsDynamicResourceNameInAssersBundle.Role_Body_Playing, roleModelInScenes.RoleId, direction)] as Texture2D;

        bodyHappiness = YbhsResourceInAssetsBundle.Images
            [string.Format(YbhsDynamicResourceNameInAssersBundle.Role_Body_Happiness, roleModelInScenes.RoleId, direction)] as Texture2D;

        bodySad = YbhsResourceInAssetsBundle.Images
            [string.Format(YbhsDynamicResourceNameInAssersBundle.Role_Body_Sad, roleModelInScenes.RoleId, direction)] as Texture2D;
    }

    /// <summary>
    /// The two seats nearest the camera (RightDown, LeftDown) are seen from the back; the far two
    /// from the front.
    /// </summary>
    private string GetDirection(YbhsRoleSeatIDEnum seat)
    {
        string direction = string.Empty;

        if (seat == YbhsRoleSeatIDEnum.LeftDown || seat == YbhsRoleSeatIDEnum.RightDown)
        {
            direction = "back";
        }
        else
        {
            direction = "facade";
        }

        return direction;
    }

    #region 析构函数与 Dispose 方法

    public void Dispose()
    {
        Dispose(true);
        // Suppressing finalization after an explicit Dispose keeps the destructor from running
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
            // themselves are not deactivated or destroyed here.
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

    ~YbhsRoleBodyVO()
    {
        Dispose(false);
    }

    #endregion
}
