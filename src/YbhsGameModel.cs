/*
 * Creates and owns a player's game config data and role list. The constructor builds both and
 * initialises the role list; Dispose releases the role list.
 */
using System;
using UnityEngine;



public class YbhsGameModel:IDisposable
{
    /// <summary>
    /// 玩家的角色信息
    /// </summary>
    public YbhsRoleModelList RoleInfo;

    /// <summary>
    /// 游戏配置信息
    /// </summary>
    public  YbhsGameConfigData GaneCinfigData;


    private bool isDisposed;

	/// <summary>
	/// 初始化玩家游戏数据
	/// </summary>
	public YbhsGameModel()
	{
        isDisposed = false;
        GaneCinfigData = new YbhsGameConfigData();
        RoleInfo = new YbhsRoleModelList();
        RoleInfo.Init();
	}

    public bool IsDisposed
    {
        get { return isDisposed; }
    }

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
            }
            // Runs inside the !isDisposed check, so RoleInfo is disposed only on the first Dispose
            // call.
            RoleInfo.Dispose();
        }
        isDisposed = true;
    }
}
