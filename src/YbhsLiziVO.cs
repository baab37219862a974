/*
 * Holds the steam object found as Lizi_Steam in the scene's resSteamLizis table and switches it on
 * or off; InitSteam must run before ShowSteam or HideSteam.
 */
using System;
using UnityEngine;

public class YbhsLiziVO : IDisposable
{
    private YbhsResource GameResource;
    private GameObject steam;
    private bool isDisposed;

    public YbhsLiziVO(YbhsResource GameResource)
    {
        this.isDisposed = false;
        this.GameResource = GameResource;
    }

    public void InitSteam()
    {
        steam = GameResource.ResourceInScenes.resSteamLizis["Lizi_Steam"];
    }

    public void ShowSteam()
    {
        steam.active = true;
    }

    public void HideSteam()
    {
        steam.active = false;
    }

    #region IDisposable 成员
    /// <summary>
    /// 只读属性。返回释放状态。
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    /// <summary>
    /// 公共方法。释放
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 释放
    /// </summary>
    /// <param name="Diposing"></param>
    protected void Dispose(bool Diposing)
    {
        // Both disposal paths just drop the two references; the steam object is not destroyed.
        if (!isDisposed)
        {
            steam = null;
            GameResource = null;
        }
        isDisposed = true;
    }

    ~YbhsLiziVO()
    {
        Dispose(false);
    }
    #endregion
}
