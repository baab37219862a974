/*
 * Shows the role selection frame with a countdown of GaneCinfigData.SelectedRoleTime seconds, and
 * leaves as soon as the local player's flags allow. The first Execution creates the frame if the
 * view has none, restarts the scene timer and hooks its tick and expiry handlers; every call,
 * including the first, then checks IsReady and IsGaming. A ready player not yet in a game goes to
 * StateWaitStart, and a player in a game goes to StateShuffling; both paths hide the timer, call
 * OnEnd and run the manager at once. If the countdown runs out, the player is auto-kicked.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏状态/等待选择角色/state
/// </summary>
public class JlhsGameStateSelectRole : IDisposable, IYbhsGameState
{
    /// <summary>
    /// Owning state manager; Dispose sets it to null.
    /// </summary>
    private JlhsGameStateManager GameStateManager;  //主游戏控制状态机
    /// <summary>
    /// -1 until the first Execution has done the setup; nothing in this class sets it back to -1.
    /// </summary>
    private int currectStatus;                      //当前状态
    private bool isDisposed;                        //释放全局变量

    public JlhsGameStateSelectRole(JlhsGameStateManager GameStateManager)
    {
        isDisposed = false;
        this.GameStateManager = GameStateManager;
        currectStatus = -1;
    }
    /// <summary>
    /// 游戏逻辑实现
    /// </summary>
    public void Execution()
    {
        if (currectStatus == -1)
        {
            currectStatus = 0;
            // The frame is created only when the view has none, and is reused after that.
            if (GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame == null)
            {
                GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame = new JlhsRolesSelectFrame(GameStateManager, GameStateManager.main.GameResource);
            }
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveDown();
            // A timer left running is stopped first, so the new total and handlers apply to a
            // fresh start.
            if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();  //停止计时
            }
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime = GameStateManager.main.GameModel.GaneCinfigData.SelectedRoleTime;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.Interval = 1f;
            // Both handlers are removed again in RemoveTimerEvent, which the exits and OnEnd each
            // call.
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent += new YbhsTimer.EventHandler(OnTimeUpHandler);
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent += new YbhsTimer.EventHandler(OnAutoStopTimerHandler);
            if (!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
            }
        }
        // Only one exit runs: a player in a running game goes to StateShuffling, a ready one to
        // StateWaitStart.
        if (GlobalClass.CurrentPlayer.IsReady && !GlobalClass.CurrentPlayer.IsGaming)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.HideFrame();             //已经选择了,则隐藏选择角色的机制
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
            RemoveTimerEvent();
            GameStateManager.StateCurrect = GameStateManager.StateWaitStart;
            // OnEnd hides the frame again, removes its mouse events, refreshes the local role info
            // and removes the timer handlers a second time.
            OnEnd();
            // Runs the newly selected state in this same call.
            GameStateManager.Execution();
        }
        else if (GlobalClass.CurrentPlayer.IsGaming)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
            RemoveTimerEvent();
            // In this branch the frame is hidden by OnEnd rather than before the switch.
            GameStateManager.StateCurrect = GameStateManager.StateShuffling;
            OnEnd();
            GameStateManager.Execution();
        }
    }
    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    public void InitGameData()
    {
    }
    /// <summary>
    /// 清理本状态数据
    /// </summary>
    public void OnEnd()
    {
        // Uses the frame created by the first Execution, so OnEnd needs Execution to have run at
        // least once.
        GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.HideFrame();             //已经选择了,则隐藏选择角色的机制
        GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.RemoveMouseEvent();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].UpdateRoleInfo();
        RemoveTimerEvent();         //删除计时器
    }
    /// <summary>
    /// 时间触发时的回调函数
    /// </summary>
    private void OnTimeUpHandler()
    {
        // Each tick shows the timer's LeftTime.
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.UpdateTimeCount(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.LeftTime);
    }
    /// <summary>
    /// 计时器结束后的回调函数
    /// </summary>
    private void OnAutoStopTimerHandler()
    {
        // Unhooks the handlers before the kick request so the expiry does not repeat it.
        RemoveTimerEvent();         //删除计时器
        GlobalClass.KickUserTip = 2;
        //请求踢出玩家
        GameStateManager.main.AutoKickUser();
    }
    /// <summary>
    /// 删除计时器
    /// </summary>
    private void RemoveTimerEvent()
    {
        // Stops the timer only if it is running, because several paths call this method.
        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= new YbhsTimer.EventHandler(OnTimeUpHandler);
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= new YbhsTimer.EventHandler(OnAutoStopTimerHandler);
    }
    /// <summary>
    /// 获取disposed状态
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
        // Runs the shared cleanup, then suppresses finalization.
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected void Dispose(bool Diposing)
    {
        // Repeat calls and the finalizer skip the cleanup once isDisposed is set.
        if (!isDisposed)
        {
            if (Diposing)
            {

            }
            GameStateManager = null;

        }
        isDisposed = true;
    }
    ~JlhsGameStateSelectRole()
    {
        // The finalizer path passes false but still clears the manager.
        Dispose(false);
    }
}
