/*
 * Implements the waiting-for-start game state that the state manager runs through Execution.
 * Construction clears the card display of all four seats. Each Execution hides the scene timer
 * and, once the judge reports the game over and a current station is set, sets the game status to
 * Waiting and, if that station's user is ready, plays its ready prefab and sets its role state to
 * SitDown. InitGameData and OnEnd do nothing, and disposal drops the manager reference.
 */
using System;

/// <summary>
/// 等待开始状态
/// </summary>
public class YbhsGameStateWaitStart : IDisposable, IYbhsGameState
{
    #region 数据成员

    /// <summary>
    /// 游戏状态管理器
    /// </summary>
    YbhsGameStateManager GameStateManager;

    /// <summary>
    /// 已经释放标记 true已经释放 false尚未释放
    /// </summary>
    bool isDisposed;

    #endregion


    #region 构造析构方法

    /// <summary>
    /// 构造方法
    /// </summary>
    public YbhsGameStateWaitStart(YbhsGameStateManager GameStateManager)
    {
        isDisposed = false;
        this.GameStateManager = GameStateManager;

        //隐藏全部人物的身份牌
        for (int i = 0; i < 4; i++)
        {
            // This runs inside the manager's constructor, which assigns main before creating its
            // states, so main.GameView must already exist at that point.
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideRemainCard();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearCurrectCardList();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideCurrectCardList();
        }
    }

    #endregion


    #region 接口实现

    /// <summary>
    /// 执行逻辑
    /// </summary>
    public void Execution()
    {
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();

        // CurrectPlayingStation is -1 after construction or ClearLastTurnData, so no seat is
        // touched until a station is assigned.
        if (GameStateManager.GameJudge.GameOver == true && GameStateManager.CurrectPlayingStation > -1)
        {
            GameStateManager.main.gameStatus = GameStatus.Waiting;

            //需要判断一下，自己是否还没有召唤准备，否则就她妈摆设了
            foreach (UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
            {
                // Null entries in the desk's user list are skipped so their DeskDirection is never
                // read.
                if (user == null)
                {
                    continue;
                }
                // Only the user at the station that just readied is marked.
                if (GameStateManager.CurrectPlayingStation != (int)user.DeskDirection)
                {
                    continue;
                }
                // A user who is not yet ready keeps their current role state; the check repeats
                // each time Execution runs.
                if (user.IsReady == true)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].PlayPrefabsReady();
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].CurrectState = YbhsRoleStateEnum.SitDown;
                }
            }
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitGameData()
    {

    }

    /// <summary>
    /// 状态结束
    /// </summary>
    public void OnEnd()
    {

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

            // Cleared on both the Dispose and finalizer paths; the state must not execute after
            // disposal.
            GameStateManager = null;
        }

        isDisposed = true;
    }

    /// <summary>
    /// 析构方法
    /// </summary>
    ~YbhsGameStateWaitStart()
    {
        Dispose(false);
    }

    #endregion
}
