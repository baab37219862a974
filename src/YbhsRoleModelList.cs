/*
 * Keeps two role tables keyed by integer: role-selection entries keyed by role ID and in-scene
 * entries keyed by seat number. The constructor creates empty dictionaries, and Init fills them
 * when the player enters. Dispose removes and disposes every entry, then sets both tables to null.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 掼蛋游戏数据类
/// </summary>
public class YbhsRoleModelList : IDisposable
{
    #region 数据成员

    /// <summary>
    /// 角色列表数据，在RoleSelectFrame中引用
    /// </summary>
    public Dictionary<int, YbhsRoleModelInRoleVO> RolesDataInRoleSelectFrame;

    /// <summary>
    /// 人物列表数据，在scenes中引用
    /// </summary>
    public Dictionary<int, YbhsRoleModelInScenes> RolesDataInScenes;

    /// <summary>
    /// 已经释放标记 true已经释放 false尚未释放
    /// </summary>
    bool isDisposed;

    #endregion


    #region 构造析构方法

    /// <summary>
    /// 构造方法
    /// </summary>
    public YbhsRoleModelList()
    {
        isDisposed = false;

        RolesDataInRoleSelectFrame = new Dictionary<int, YbhsRoleModelInRoleVO>();
        RolesDataInScenes = new Dictionary<int, YbhsRoleModelInScenes>();
    }

    #endregion

    #region 操作方法

    /// <summary>
    /// 当玩家进入游戏的时候，初始化游戏数据
    /// </summary>
    public void Init()
    {
        // Keys 0 to 4, each equal to the role ID its entry holds; Dictionary.Add throws on a
        // duplicate key, so Init must run only once per list.
        for (int i = 0; i < 5; i++)
        {
            //由于英豪的总数比玩家数目多，所以英豪ID初始化用的是英豪的总数，不是座位数
            RolesDataInRoleSelectFrame.Add(i, new YbhsRoleModelInRoleVO(i));
        }

        // Keys 0 to 3, one per seat, each entry given its own seat index.
        for (int i = 0; i < 4; i++)
        {
            //在scenes界面显示的玩家数目，所以用的是座位数
            RolesDataInScenes.Add(i, new YbhsRoleModelInScenes(i));
        }
    }

    /// <summary>
    /// 角色数据 玩家离开
    /// </summary>
    /// <param name="seat"></param>
    /// <returns></returns>
    public int UserLeave(int seat)
    {
        int result = -1;

        return result;
    }

    #endregion


    #region Dispose

    /// <summary>
    /// 获取已经释放标记
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    /// <summary>
    /// 释放对象
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 释放对象
    /// </summary>
    /// <param name="Diposing">用户标记</param>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
            if (RolesDataInRoleSelectFrame.Count > 0)
            {
                YbhsRoleModelInRoleVO roleVO = null;
                // Count is read once because each Remove shrinks it; with 5 entries, testing Count
                // in the loop would stop after removing keys 0, 1 and 2.
                int count = RolesDataInRoleSelectFrame.Count;
                for (int i = 0; i < count; i++)
                {
                    // Lookup by i assumes the keys run from 0 to Count-1 as Init creates them;
                    // each entry is removed from the table before it is disposed.
                    roleVO = RolesDataInRoleSelectFrame[i];
                    RolesDataInRoleSelectFrame.Remove(i);
                    roleVO.Dispose();
                }
                roleVO = null;
            }
            if (RolesDataInScenes.Count > 0)
            {
                YbhsRoleModelInScenes roleVO = null;
                int count = RolesDataInScenes.Count;
                for (int i = 0; i < count; i++)
                {
                    roleVO = RolesDataInScenes[i];
                    RolesDataInScenes.Remove(i);
                    roleVO.Dispose();
                }
            }
            // Both tables become null, so no member may touch them after disposal.
            RolesDataInRoleSelectFrame = null;
            RolesDataInScenes = null;
        }

        isDisposed = true;
    }

    /// <summary>
    /// 析构方法
    /// </summary>
    ~YbhsRoleModelList()
    {
        Dispose(false);
    }

    #endregion
}
