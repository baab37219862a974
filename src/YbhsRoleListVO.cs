/*
 * Builds one YbhsRoleVO for each seat key in the game model's scene role data and owns them. It
 * hands every role view the same resource manager and configuration, and exposes them by that key
 * through RolesVO. Disposing this list disposes every role view it holds.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 用来创建RoleVO对象的类：每个场景座位（方向 0-3）一个 YbhsRoleVO
/// </summary>
public class YbhsRoleListVO : IDisposable
{
    private Dictionary<int, YbhsRoleVO> rolesVO;

    private YbhsGameModel GameModel;
    private YbhsResource GameResource;

    private bool isDisposed;

    /// <summary>
    /// 构造函数
    /// </summary>
    public YbhsRoleListVO(YbhsGameModel GameModel, YbhsResource GameResource)
    {
        this.GameModel = GameModel;
        this.GameResource = GameResource;
        rolesVO = new Dictionary<int, YbhsRoleVO>();
        InitRolesVO();
    }

    /// <summary>
    /// 创建人物VO
    /// </summary>
    private void InitRolesVO()
    {
        YbhsRoleVO roleVO = null;
        // The keys come from a dictionary, so Add never meets a duplicate. The result reflects
        // only the seats present at construction.
        foreach (var item in GameModel.RoleInfo.RolesDataInScenes.Keys)
        {
            roleVO = new YbhsRoleVO(GameModel.RoleInfo.RolesDataInScenes[item], GameResource, GameModel.GaneCinfigData);
            rolesVO.Add(item, roleVO);
        }
        roleVO = null;
    }

    public Dictionary<int, YbhsRoleVO> RolesVO
    {
        get { return rolesVO; }
        set { rolesVO = value; }
    }

    #region IDisposable 成员

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
                // The child views are disposed only on an explicit Dispose. The finalizer path
                // skips them, because they may already have been finalized.
                foreach (YbhsRoleVO roleVO in rolesVO.Values)
                {
                    roleVO.Dispose();
                }
            }
            rolesVO.Clear();
            rolesVO = null;
            GameModel = null;
            GameResource = null;
        }
        isDisposed = true;
    }

    ~YbhsRoleListVO()
    {
        Dispose(false);
    }

    #endregion
}
