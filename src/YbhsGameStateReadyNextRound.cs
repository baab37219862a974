/*
 * Runs the wait between rounds. The first Execution marks the local player not ready and sitting,
 * binds the ready button to OnClickReadyButtonHandler, and sets up the shared scene timer with
 * ReadyTime, a 1.0 interval and tick and auto-stop handlers. At step 0 each Execution starts the
 * countdown while the local player is not ready and plays the ready animation for each ready
 * player whose direction has a role view. A ready click stops the timer, clears the table views
 * and the cached round data on main, and sends the ready message; a timeout kicks the user. The
 * step-1 branch plays the ready animations once and, two seconds later, EnterNextPhase hands the
 * manager to StateWaitStart.
 */
using System;
using UnityEngine;


/// <summary>
/// 准备游戏状态
/// </summary>
public class YbhsGameStateReadyNextRound : IDisposable, IYbhsGameState
{
    private YbhsGameStateManager GameStateManager;
    /// <summary>
    /// Step: -1 runs setup, 0 waits for readiness, 1 runs the hand-off once and then becomes 2;
    /// OnEnd puts it back to -1.
    /// </summary>
    private int statePlayer;
    /// <summary>
    /// Holds the delegate handed to Common.SetButtonEnable so Dispose can drop it.
    /// </summary>
    private ButtonAction.BtnEvents OnClickReadyBtnEvents;

    private bool isDisposed;

    public YbhsGameStateReadyNextRound(YbhsGameStateManager GameStateManager)
    {
        this.isDisposed = false;
        this.GameStateManager = GameStateManager;
        this.statePlayer = -1;
    }

    public void Execution()
    {
        if (statePlayer == -1)
        {
            // Moved to 0 first so setup runs once, and the step-0 block below also runs in this
            // same call.
            statePlayer = 0;

            GlobalClass.CurrentPlayer.IsReady = false;//代表自己是否已经准备
            GlobalClass.CurrentPlayer.UserState = PlayerState.USER_SITTING;

            //显示准备按钮
            OnClickReadyBtnEvents = OnClickReadyButtonHandler;
            Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonReady, OnClickReadyBtnEvents, true);//准备按钮可响应

            GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveRightDown();

            //设置倒计时时间
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime = GameStateManager.main.GameModel.GaneCinfigData.ReadyTime;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.Interval = 1.0f;
            // The handlers are added here and removed only by RemoveTimerEvent, so each setup
            // needs a matching OnEnd, ready click, auto-stop or EnterNextPhase, or the next setup
            // attaches them a second time and each tick calls them twice.
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent += OnTimerUpHandler;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent += OnAutoStopTimerHandler;

            //显示倒计时
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();

            //清除准备状态
            GameStateManager.ClearReadyState();

            //设置自己的准备状态
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonReady();
        }

        if (statePlayer == 0)
        {
            // Starting only while not ready and not already running keeps repeated Execution calls
            // from restarting the countdown.
            if (!GlobalClass.CurrentPlayer.IsReady)
            {
                if (!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                {
                    GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
                }
            }
            else
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].PlayPrefabsReady();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectState = YbhsRoleStateEnum.SitDown;

            }

            // Other players are found by DeskIndex, skipping empty seats and the local player, and
            // drawn by DeskDirection; a direction missing from RolesVO is only logged.
            for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
            {
                if (GlobalClass.CurrenDeskInfo.UserList[i] == null)
                    continue;

                if (GlobalClass.CurrenDeskInfo.UserList[i].DeskIndex == GlobalClass.CurrentPlayer.DeskIndex)
                {
                    continue;
                }

                if (GlobalClass.CurrenDeskInfo.UserList[i].IsReady)
                {

                    if (!GameStateManager.main.GameView.RolesVO.RolesVO.ContainsKey((int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection))
                        Debug.Log("玩家方向有问题1：" + GlobalClass.CurrenDeskInfo.UserList[i].NickName +
                                  "____方向：" + GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection);
                    else
                    {
                        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection].PlayPrefabsReady();
                        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection].CurrectState = YbhsRoleStateEnum.SitDown;
                    }
                }
            }
        }

        if (statePlayer == 1)
        {
            // Moved to 2 at once so the hand-off, including the 2-second TimerInvoke, is scheduled
            // a single time.
            statePlayer = 2;
            GameStateManager.ClearLastTurnData();

            GameStateManager.main.GameView.RolesVO.RolesVO[(int) GlobalClass.CurrentPlayer.DeskDirection]
                .PlayPrefabsReady();
            Debug.Log("当前玩家的准备动画");
            GameStateManager.main.GameView.RolesVO.RolesVO[(int) GlobalClass.CurrentPlayer.DeskDirection]
                .CurrectState = YbhsRoleStateEnum.SitDown;

            // EnterNextPhase removes itself from OnTimerInvokeEvent when it fires, so this is a
            // one-shot callback.
            GameStateManager.main.OnTimerInvokeEvent += EnterNextPhase;
            GameStateManager.main.TimerInvoke(2f);

            for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
            {
                if (GlobalClass.CurrenDeskInfo.UserList[i] == null)
                    continue;

                if (GlobalClass.CurrenDeskInfo.UserList[i].DeskIndex == GlobalClass.CurrentPlayer.DeskIndex)
                    continue;

                if (GlobalClass.CurrenDeskInfo.UserList[i].IsReady)
                {
                    if (!GameStateManager.main.GameView.RolesVO.RolesVO.ContainsKey((int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection))
                        Debug.Log("玩家方向有问题2：" + GlobalClass.CurrenDeskInfo.UserList[i].NickName + 
                            "____方向：" + GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection);
                    else
                    {
                        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection].PlayPrefabsReady();
                        Debug.Log((GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection) + "的准备动画2");
                        GameStateManager.main.GameView.RolesVO.RolesVO[(int) GlobalClass.CurrenDeskInfo.UserList[i].DeskDirection].CurrectState = YbhsRoleStateEnum.SitDown;//准备玩家准备好后状态发生了改变
                    }
                }
            }
        }
    }

    public void InitGameData()
    {
        
    }

    public void OnEnd()
    {
        // Back to -1 so the next entry runs the full setup again.
        statePlayer = -1;
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();
        RemoveTimerEvent();
    }

    /// <summary>
    /// NoMoneyQuitRoom is called with the room name before anything else. The countdown is then
    /// stopped and its handlers unhooked, so OnAutoStopTimerHandler and its kick can no longer run.
    /// After that the timer and ready button are hidden, the card views on all four roles and the
    /// checkout frame are cleared, and the ready message is sent.
    /// </summary>
    private void OnClickReadyButtonHandler()
    {
        //有金币才能进行游戏
        GameStateManager.main.NoMoneyQuitRoom("YanBianHongShiRoom");

        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart == true)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }

        RemoveTimerEvent();
        //隐藏倒计时
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();

        //隐藏准备按钮
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();
        for (int i = 0; i < 4; i++)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideRemainCard();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearCurrectCardList();
            GameStateManager.main.GameView.RolesVO.RolesVO[i].HideCurrectCardList();
        }

        GameStateManager.main.GameView.ScenesVO.CheckOutFrame.Hide();
        GameStateManager.main.GameView.ScenesVO.CheckOutFrame.InitGameData();
        GameStateManager.main.SendReadyGame();
        
        //判断重置所有数据
        GameStateManager.main.CurrentJiaoPlayerCache = -1;
        // Reset after SendReadyGame: the player caches go to -1 and the result caches to null, so
        // the next round starts with none of the finished round's cached values.
        GameStateManager.main.QiuCardResultCache = null;
        GameStateManager.main.LiangCardResultCache = null;
        GameStateManager.main.DinPaiPlayerCache = -1;
        GameStateManager.main.TouXiangPlayerCache = -1;

        GameStateManager.main.CurrentChuPaiPlayerCache = -1;

        // The cached role choices, joins and ready data are emptied too; ClearLastTurnData runs
        // last, after DestroyPingJu_Ani.
        GameStateManager.main.UserChooseRoleDataList.Clear();
        GameStateManager.main.UserJoinCacheList.Clear();
        GameStateManager.main.UserReadyDataList.Clear();
        GameStateManager.main.DestroyPingJu_Ani();
        GameStateManager.ClearLastTurnData();

    }

    #region 倒计时计时监听时间
    private void OnTimerUpHandler()
    {
        // Copies the timer's LeftTime into the shown count on each tick.
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.UpdateTimeCount(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.LeftTime);
    }

    /// <summary>
    /// Runs when the countdown ends on its own: the handlers are detached first, then KickUserTip
    /// is set to 2 and main.AutoKickUser is called.
    /// </summary>
    private void OnAutoStopTimerHandler()
    {
        RemoveTimerEvent();
        GlobalClass.KickUserTip = 2;
        GameStateManager.main.AutoKickUser();
    }

    /// <summary>
    /// Stops the shared timer if it runs and detaches both handlers; in C# removing a handler that
    /// is not attached does nothing, so several paths can call this in any order.
    /// </summary>
    private void RemoveTimerEvent()
    {
        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart == true)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= OnTimerUpHandler;
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= OnAutoStopTimerHandler;
    }

    private void EnterNextPhase(GameObject sender)
    {
        // Unsubscribed first so the shared OnTimerInvokeEvent does not call this again.
        GameStateManager.main.OnTimerInvokeEvent -= EnterNextPhase;
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int) GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();

        RemoveTimerEvent();

        GameStateManager.ClearLastTurnData();
        // StateCurrect is switched before GameStateManager.Execution, so StateWaitStart starts
        // within this same callback.
        GameStateManager.StateCurrect = GameStateManager.StateWaitStart;

        GameStateManager.Execution();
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
                // Only the managed path clears the button delegate; both paths drop the manager
                // reference below.
                OnClickReadyBtnEvents = null;
            }
            // Release unmanaged resources.  If disposing is false,
            // only the following code is executed.

            this.GameStateManager = null;
        }
        this.isDisposed = true;
    }

    ~YbhsGameStateReadyNextRound()
    {
        Dispose(false);
    }

    #endregion
}
