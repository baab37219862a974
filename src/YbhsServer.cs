using System;

/// <summary>
/// 服务器类
/// </summary>
public class YbhsServer : IDisposable
{
    #region 数据成员

    /// <summary>
    /// 主程序类
    /// </summary>
    YbhsMain main;

    /// <summary>
    /// 已经释放标记 true已经释放 false尚未释放
    /// </summary>
    bool   isDisposed;

    #endregion


    #region 构造析构方法

    /// <summary>
    /// 构造方法
    /// </summary>
    public YbhsServer(YbhsMain main)
    {
        // Every send method forwards to main, so any call made after Dispose has cleared main
        // throws NullReferenceException.
        this.main = main;
    }


    #endregion


    #region 发送

    /// <summary>
    /// 发送玩家准备打牌请求
    /// </summary>
    public void SentReadyGame()
    {
        // This class builds no message itself; each send is a single call on main.
        main.SendReadyGame();
    }

    /// <summary>
    /// 发送玩家请求离开桌子
    /// </summary>
    public void SentLeave()
    {
        main.SendLeave();
    }

    /// <summary>
    /// 玩家选择角色信息
    /// </summary>
    public void SentChooseRole(int roleId)
    {
        main.OnRequestChooseRole(roleId);
    }


    #endregion


    #region 属性

    /// <summary>
    /// 获取已经释放标记
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    #endregion


    #region Dispose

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

            // Cleared on the finalizer path as well as on explicit Dispose.
            main = null;
        }

        isDisposed = true;
    }

    /// <summary>
    /// 析构方法
    /// </summary>
    ~YbhsServer()
    {
        Dispose(false);
    }

    #endregion
}
