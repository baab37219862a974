/*
 * Base player record with protected fields for identity, seat, state, level, experience, wealth
 * and match counters, which subclasses expose through their own properties. Disposal frees nothing
 * and only sets the flag.
 */
using System;

public class JlhsRoleModel : IDisposable
{
    /// <summary>
    /// Set by subclasses; a table seat with no bound player holds -1.
    /// </summary>
    protected int roleId;

    //玩家座位索引
    protected JlhsRoleSeatIDEnum seatIndex;
    //方向
    protected DeskDircetion seatDirection;
    //游戏状态
    protected JlhsRoleStateEnum currectStatus;
   
    //玩家等级
    protected int level;
    //当前经验
    protected int currectExp;
    //总经验值
    protected int totalExp;

    //玩家财富
    protected int walletMoney;
    protected float shenqibi;

    protected int counterWin;
    protected int counterLost;
    protected int counterTie;
    protected int counterEscape;

    protected bool isVIP = false;

    #region 方法
    public JlhsRoleModel()
    {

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
    /// <summary>
    /// Non-virtual, so subclasses cannot extend disposal by overriding it; both paths only mark the
    /// object disposed.
    /// </summary>
    protected void Dispose(bool Diposing) // 析构是从 Dispose(false)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
        }
        isDisposed = true;
    }
    ~JlhsRoleModel()
    {
        Dispose(false);
    }
    #endregion
}
