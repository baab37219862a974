/*
 * Runs the wait between rounds. The local player is marked not ready and shown a ready button and
 * a countdown of GaneCinfigData.ReadyTime seconds, and on each pass other players already marked
 * ready get their ready animation. Clicking the button clears the table and checkout frame, sends
 * the ready message and sets statePlayer to 1; the next Execution plays the local ready animation
 * and schedules EnterNextPhase two seconds later, which switches the manager to StateWaitStart and
 * runs it. If the countdown expires first, the player is auto-kicked. OnEnd puts the counter back
 * to -1 and removes the timer handlers.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏状态/准备下一局
/// </summary>
public class JlhsGameStateReadyNextRound : IDisposable, IYbhsGameState
{
    /// <summary>
    /// Owning state manager; every handler reaches the view and main object through it, and Dispose
    /// sets it to null.
    /// </summary>
    private JlhsGameStateManager GameStateManager;  //主游戏控制状态机   
    /// <summary>
    /// -1 setup, 0 waiting for the click, 1 set by the click handler, 2 waiting for EnterNextPhase.
    /// </summary>
    private int statePlayer;                        //游戏控制状态
    private bool isDisposed;                        //释放全局变量

    /// <summary>
    /// Kept as a field so the delegate handed to SetButtonEnable can be cleared in Dispose.
    /// </summary>
    private ButtonAction.BtnEvents OnClickReadyBtnEvents;

    public JlhsGameStateReadyNextRound(JlhsGameStateManager GameStateManager)
    {
        isDisposed = false;
        this.GameStateManager = GameStateManager;
        statePlayer = -1;
    }
    /// <summary>
    /// 游戏逻辑实现
    /// </summary>
    public void Execution()
    {
        if (statePlayer == -1)
        {
            statePlayer = 0;
            // Readiness is reset so the check at state 0 starts the countdown.
            GlobalClass.CurrentPlayer.IsReady = false;
            GlobalClass.CurrentPlayer.UserState = PlayerState.USER_SITTING;
            OnClickReadyBtnEvents = new ButtonAction.BtnEvents(OnClickReadyButtonHandler);
            Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonReady, OnClickReadyBtnEvents, true);
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveRightDown();
            // The countdown length comes from the game config and ticks once per second.
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime = GameStateManager.main.GameModel.GaneCinfigData.ReadyTime;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.Interval = 1f;
            // Both handlers are removed again in RemoveTimerEvent.
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent += new YbhsTimer.EventHandler(OnTimerUpHandler);
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent += new YbhsTimer.EventHandler(OnAutoStopTimerHandler);
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonReady();  //显示准备按钮
        }
        if (statePlayer == 0)
        {
            // Checked on every pass, so the countdown starts once and is not restarted while
            // running or after the player is ready.
            if (!GlobalClass.CurrentPlayer.IsReady && !GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
            }
            // Other users reporting ready get the ready animation and the SitDown state; empty
            // slots and the local player, matched by DeskIndex, are skipped. This repeats on every
            // pass.
            for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
            {
                if (GlobalClass.CurrenDeskInfo.UserList[i] == null)
                    continue;
                if (GlobalClass.CurrenDeskInfo.UserList[i].DeskIndex == GlobalClass.CurrentPlayer.DeskIndex)
                    continue;
                if (GlobalClass.CurrenDeskInfo.UserList[i].IsReady)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection].PlayPrefabsReady();  //播放准备的预设动画
                    GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection].CurrectState = JlhsRoleStateEnum.SitDown;
                }
            }
        }
        if (statePlayer == 1)
        {
            // Moved to 2 first, so this block runs once per click.
            statePlayer = 2;
            // FirstTiShi is reset and the previous round's data is cleared before the local ready
            // animation plays.
            GlobalClass.FirstTiShi = 0;
            //清理逻辑数据
            GameStateManager.ClearLastTurnData();
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].PlayPrefabsReady();  //播放准备的预设动画
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectState = JlhsRoleStateEnum.SitDown;
            // EnterNextPhase leaves this state two seconds after the click is handled.
            GameStateManager.main.OnTimerInvokeEvent += new JlhsMain.TimerInvokeEventHandler(EnterNextPhase);
            GameStateManager.main.TimerInvoke(2f);
            // The same pass over other ready users as at state 0, so players who became ready in
            // the meantime still show it.
            for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
            {
                if (GlobalClass.CurrenDeskInfo.UserList[i] == null)
                    continue;
                if (GlobalClass.CurrenDeskInfo.UserList[i].DeskIndex == GlobalClass.CurrentPlayer.DeskIndex)
                    continue;
                if (GlobalClass.CurrenDeskInfo.UserList[i].IsReady)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection].PlayPrefabsReady();  //播放准备的预设动画
                    GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection].CurrectState = JlhsRoleStateEnum.SitDown;
                }
            }
        }
    }
    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    public void InitGameData()
    {

    }
    /// <summary>
    /// 状态释放时调用
    /// </summary>
    public void OnEnd()
    {
        // Resetting to -1 here, not in InitGameData, makes the next entry into this state redo the
        // setup.
        statePlayer = -1;
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();  //隐藏准备按钮
        RemoveTimerEvent();
    }
    private void OnClickReadyButtonHandler()
    {
        // 退出金币判断
        GameStateManager.main.NoMoneyQuitRoom("JiLinHongShiRoom");

        // Set before the cleanup below; the next Execution pass acts on it.
        statePlayer = 1;
        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        // Stops the countdown and unhooks its handlers, so the timeout kick can no longer fire
        // after the click.
        RemoveTimerEvent();
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();  //隐藏准备按钮

        // Each of the four seats has its remaining-card and current-card displays cleared and
        // hidden.
        for (int i = 0; i < 4; i++)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideRemainCard();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearCurrectCardList();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideCurrectCardList();
        }
        //隐藏结算界面
        GameStateManager.main.GameView.ScenesVO.CheckOutFrame.Hide();
        GameStateManager.main.GameView.ScenesVO.CheckOutFrame.InitGameData();
        //发送准备事件
        GameStateManager.main.SendReadyGame();
    }
    /// <summary>
    /// 时间触发时的回调函数
    /// </summary>
    private void OnTimerUpHandler()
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
        RemoveTimerEvent();
        GlobalClass.KickUserTip = 2;
        GameStateManager.main.AutoKickUser();
    }
    /// <summary>
    /// 删除计时器
    /// </summary>
    private void RemoveTimerEvent()
    {
        // Called from several paths, so it stops the timer only if it is running and then removes
        // both handlers.
        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= new YbhsTimer.EventHandler(OnTimerUpHandler);
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= new YbhsTimer.EventHandler(OnAutoStopTimerHandler);
    }
    private void EnterNextPhase(GameObject sender)
    {
        // Unsubscribes so the delayed call runs once.
        GameStateManager.main.OnTimerInvokeEvent -= new JlhsMain.TimerInvokeEventHandler(EnterNextPhase);
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();  //隐藏准备按钮
        RemoveTimerEvent();
        // Round data is cleared again here, after the two-second wait.
        GameStateManager.ClearLastTurnData();
        // Switches the manager's current state and runs it at once instead of waiting for the next
        // pass.
        GameStateManager.StateCurrect = GameStateManager.StateWaitStart;
        GameStateManager.Execution();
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
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
                // Drops the button delegate only on the Dispose path.
                OnClickReadyBtnEvents = null;
            }
            // The manager reference is cleared on both the Dispose and finalizer paths; isDisposed
            // stops a second run.
            GameStateManager = null;
        }
        isDisposed = true;
    }
    ~JlhsGameStateReadyNextRound()
    {
        // The finalizer path passes false, which skips clearing the button delegate.
        Dispose(false);
    }
}
