/*
 * Forwards ready, leave and choose-role requests to the JlhsMain it was built with. Dispose clears
 * that reference on either path, so any send after disposal throws NullReferenceException.
 */
using System;

public class JlhsServer : IDisposable
{
    private JlhsMain main;

    public JlhsServer(JlhsMain main)
    {
        this.main = main;
    }

    #region 向服务器发送消息

	/// <summary>
	/// 准备游戏
	/// </summary>
	public void SentReadyGame()
	{
        main.SendReadyGame();
	}

	/// <summary>
	/// 离开
	/// </summary>
	public void SentLeave()
	{
        main.SendLeave();
	}

    /// <summary>
    /// 选择角色
    /// </summary>
    /// <param name="roleId"></param>
    public void SentChooseRole(int roleId)
    {
        // Passes the role id through unchanged.
        main.OnRequestChooseRole(roleId);
    }

    #endregion


    #region 虚方法

    private bool isDisposed = false;

    public bool IsDisposed { get { return isDisposed; } }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected void Dispose(bool Diposing) // 析构是从 Dispose(false)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
            // main is cleared even on the finalizer path; the flag then blocks a second pass.
            main = null;
        }
        isDisposed = true;
    }
    ~JlhsServer()
    {
        Dispose(false);
    }
    #endregion
}
