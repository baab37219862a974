/*
 * Drives role selection. The first Execution creates ScenesRolesSelectFrame if it is missing and
 * restarts the shared scene timer with SelectedRoleTime, a 1.0 interval and tick and auto-stop
 * handlers. Each Execution then checks the local player: ready but not gaming hands off to
 * StateWaitStart, gaming hands off to StateShuffling, and otherwise the state keeps waiting.
 * Before each hand-off the timer is hidden and OnEnd hides the frame, removes its mouse events,
 * refreshes the local role info and unhooks the timer; only then does GameStateManager.Execution
 * run the new state.
 */
using System;
using UnityEngine;


//选角色
public class YbhsGameStateSelectRole : IDisposable, IYbhsGameState
{
    private YbhsGameStateManager GameStateManager;
    /// <summary>
    /// Only the constructor sets -1 and nothing here resets it, so the setup block runs once for
    /// the life of this instance.
    /// </summary>
    private int currectStatus;

    private bool isDisposed;

    public YbhsGameStateSelectRole(YbhsGameStateManager GameStateManager)
    {
        this.isDisposed = false;
        this.GameStateManager = GameStateManager;
        currectStatus = -1;
    }

    public void Execution()
    {

        if (currectStatus == -1)
        {
            currectStatus = 0;
            if (GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame == null)
            {
                GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame = new YbhsRolesSelectFrame(GameStateManager, GameStateManager.main.GameResource);
            }
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveDown();
            // The shared timer is stopped if running before TotalTime and Interval change, then
            // started fresh below.
            if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }

            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime = GameStateManager.main.GameModel.GaneCinfigData.SelectedRoleTime;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.Interval = 1.0F;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent += OnTimeUpHandler;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent += OnAutoStopTimerHandler;
            if (!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
            }
        }

        //可以直接准备
        if (GlobalClass.CurrentPlayer.IsReady && !GlobalClass.CurrentPlayer.IsGaming)
        {
            //做清除工作
            GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.HideFrame();
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
            RemoveTimerEvent();

            // StateCurrect is switched before OnEnd and the manager's Execution, so OnEnd's
            // cleanup of the shared timer finishes before the new state can configure it.
            GameStateManager.StateCurrect = GameStateManager.StateWaitStart;
            //进入下一个阶段
            OnEnd();
            GameStateManager.Execution();
        }

        //不能直接准备
        else if (GlobalClass.CurrentPlayer.IsGaming)
        {
            // Reached whenever IsGaming is true, whatever IsReady holds, since the first branch
            // needs IsGaming false.
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
            RemoveTimerEvent();
            GameStateManager.StateCurrect = GameStateManager.StateShuffling;//不能直接准备的话，直接进入发牌阶段
            //进入下一个阶段
            OnEnd();
            GameStateManager.Execution();
        }
    }

    public void InitGameData()
    {
        
    }

    /// <summary>
    /// Uses ScenesRolesSelectFrame, which exists once setup has run; Execution calls
    /// RemoveTimerEvent just before this, so the call here finds the handlers already gone and the
    /// timer stopped.
    /// </summary>
    public void OnEnd()
    {
        GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.HideFrame();
        GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.RemoveMouseEvent();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].UpdateRoleInfo();
        RemoveTimerEvent();
    }

    #region 倒计时计时监听时间
    private void OnTimeUpHandler()
    {
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.UpdateTimeCount(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.LeftTime);
    }

    /// <summary>
    /// When the selection countdown runs out, the handlers are detached, KickUserTip is set to 2
    /// and main.AutoKickUser is called.
    /// </summary>
    private void OnAutoStopTimerHandler()
    {
        RemoveTimerEvent();
        GlobalClass.KickUserTip = 2;
        GameStateManager.main.AutoKickUser();
    }

    private void RemoveTimerEvent()
    {
        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart == true)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= OnTimeUpHandler;
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= OnAutoStopTimerHandler;
    }
    #endregion

    #region IDisposable 成员

    public bool IsDisposed
    {
        get { return this.isDisposed; }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {

            }
            // Release unmanaged resources.  If disposing is false,
            // only the following code is executed.

            this.GameStateManager = null;
        }
        this.isDisposed = true;
    }

    ~YbhsGameStateSelectRole()
    {
        Dispose(false);
    }

    #endregion
}
