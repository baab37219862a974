/*
 * Runs the bidding phase, in which players may show or pull cards, each time the state manager
 * calls Execution. The currectStatus field steps through the phase. It is -1 before the phase, and
 * 0 on the first call that sees WaitForBidCard: that call ends the deal and sort states, sets up
 * the scene countdown and subscribes four timer handlers. It becomes 1 once the first bid round is
 * counted, and 2 after the local player clicks a button. While it is 1 or 2, each call shows the
 * local player's buttons on their turn or a waiting tip otherwise. When the judge's PlayingState
 * becomes JiuPai or LiangPai, the timer handlers are removed and the manager switches to the
 * matching state and runs it at once. Four or more cancels end the phase with status 3.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Depends on GameStateManager for the judge, the seat whose turn it is and access to main and the
/// view.
/// </summary>
public class JlhsGameStateBidCard : IDisposable, IYbhsGameState
{
    /// <summary>
    /// 游戏状态管理类
    /// </summary>
    private JlhsGameStateManager GameStateManager;
    /// <summary>
    /// 是否显示按钮
    /// </summary>
    private bool isShowButton;
    /// <summary>
    /// 当前亮牌或揪牌的状态   -1=未开始；0=游戏刚开始；1=还剩最后一个玩家；2=最后操作玩家的选择完成；3=超过三次的取消操作
    /// </summary>
    private int currectStatus;

    //是否已释放
    private bool isDisposed;
    /// <summary>
    /// Starts with buttons allowed, while InitGameData starts each later round with them blocked
    /// until a seat is set.
    /// </summary>
    public JlhsGameStateBidCard(JlhsGameStateManager GameStateManager)
    {
        this.GameStateManager = GameStateManager;
        isShowButton = true;
        currectStatus = -1;
    }

    public void InitGameData()
    {
        isShowButton = false;
        currectStatus = -1;
    }

    public void Execution()
    {
        // Any seat of 0 or more turns the flag back on. The early return therefore only stops a
        // call while no seat is set and the flag was cleared by InitGameData or a click.
        if (GameStateManager.CurrectPlayingStation > -1)
        {
            isShowButton = true;
        }
        if (!isShowButton) return;

        //游戏刚开始
        if (currectStatus == -1 && GameStateManager.GameJudge.PlayingState == JlhsPlayingState.WaitForBidCard)
        {
            // Status 0 is set on the first call only, because status returns to -1 only through
            // InitGameData. This keeps the four timer handlers below from being subscribed more
            // than once per round.
            currectStatus = 0;
            GameStateManager.StateDeal.OnEnd();
            GameStateManager.StateSortOut.OnEnd();

            //定时器参数,回合计时
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime
    = GameStateManager.main.GameModel.GaneCinfigData.FirstBidCardTime;
            // The countdown ticks once per second from FirstBidCardTime. Later rounds switch the
            // countdown to SecondBidCardTime below.
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveToCenter();
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.Interval = 1.0f; //间隔1秒执行一次回合

            //定时器开始启动事件
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent +=
                new YbhsTimer.EventHandler(OnStartTimerHandler);

            // RemoveTimerEvent must run before this state is left, or these handlers keep firing
            // for later timer use.
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent +=
                new YbhsTimer.EventHandler(OnTimerUpHandler);
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent +=
                new YbhsTimer.EventHandler(OnStopTimerHandler);
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent +=
                new YbhsTimer.EventHandler(OnAutoStopTimerHandler);
        }

        // Once the judge has counted its first bid round, status moves to 1, which opens the turn
        // branches below. From round 2 on, every call resets the total time to SecondBidCardTime.
        if (GameStateManager.GameJudge.JiaoPaiTime == 1 && currectStatus == 0)
        {
            currectStatus = 1;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
        }
        else if (GameStateManager.GameJudge.JiaoPaiTime > 1)
        {
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime
                = GameStateManager.main.GameModel.GaneCinfigData.SecondBidCardTime;
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
        }

        //当有人叫牌后，得到当前叫牌人的座位方向CurrectPlayingStation ，且是自己叫牌 。turn
        if (GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection
            && currectStatus == 1
                && GameStateManager.GameJudge.PlayingState == JlhsPlayingState.WaitForBidCard)
        {
            //设置自己状态
            for (int i = 0; i < 4; i++)
            {
                // Seats are 0 to 3; only the local seat is marked Playing.
                if (i == (int)GlobalClass.CurrentPlayer.DeskDirection)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectState = JlhsRoleStateEnum.Playing;
                }
                else
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = JlhsRoleStateEnum.Waitting;
                }
            }
            //显示等待亮牌或揪牌 的提示
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);
            // Showing is checked before pulling, so a player who could do both is offered only the
            // show button.
            bool isCanLiangCard = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CanLiangPai();
            bool isCanJiuCard = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CanJiuPai();


            //是否激活放弃按钮 0=默认；1=显示亮牌或揪牌；
            int isActiveFangQi = 0;
            if (isCanLiangCard)
            {
                Common.FlashWindow();
                Common.Log("吉林红十====================================亮牌");
                //显示亮牌按钮
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonLiangPai();
                ButtonAction.BtnEvents clickHandler = new ButtonAction.BtnEvents(OnClickLiangPaiButtonHandler);
                Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonLiangPai,
                    clickHandler, true);
                isActiveFangQi = 1;
            }
            else if (isCanJiuCard)
            {
                Common.FlashWindow();
                Common.Log("吉林红十====================================揪牌");
                //显示揪牌按钮
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonJiuPai();
                ButtonAction.BtnEvents clickHandler = new ButtonAction.BtnEvents(OnClickJiuPaiButtonHandler);
                Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonJiuPai,
                 clickHandler, true);
                isActiveFangQi = 1;
            }
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonFangQi(isActiveFangQi);
            ButtonAction.BtnEvents chuPaiClickHandler = new ButtonAction.BtnEvents(OnClickFangQiButtonHandler);
            Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi, chuPaiClickHandler, true);

            //启动定时器
            if (!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                // Started only if not already running, so repeated Execution calls during one turn
                // do not restart the countdown.
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
            }
        }
        else if ((GameStateManager.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection)
                    && (currectStatus == 1 || currectStatus == 2)
                      && GameStateManager.GameJudge.PlayingState == JlhsPlayingState.WaitForBidCard)
        {
            //显示当前玩家状态
            for (int i = 0; i < 4; i++)
            {
                // In this branch another seat is acting, so that seat is marked Playing while the
                // local buttons and their handlers are removed and a waiting tip is shown.
                if (i == GameStateManager.CurrectPlayingStation)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].CurrectState = JlhsRoleStateEnum.Playing;
                }
                else
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = JlhsRoleStateEnum.Waitting;
                }
            }
            //启动定时器
            if (!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
            }


            HideAllButton();
            RemoveButtonEvent();

            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(true);
        }
        else if (GameStateManager.GameJudge.PlayingState == JlhsPlayingState.JiuPai)
        {
            // A pull has happened: the timer is stopped and unsubscribed, then the manager's
            // current state is replaced and run at once, so the pull state handles the rest of
            // this frame's update.
            RemoveTimerEvent();
            HideAllButton();

            GameStateManager.GameJudge.IsVisable = true;
            //游戏已有人揪牌
            GameStateManager.StateCurrect = GameStateManager.StateJiuCard;
            GameStateManager.Execution();
        }
        else if (GameStateManager.GameJudge.PlayingState == JlhsPlayingState.LiangPai)
        {
            RemoveTimerEvent();
            HideAllButton();

            GameStateManager.GameJudge.IsVisable = true;
            //游戏已有人亮牌
            GameStateManager.StateCurrect = GameStateManager.StateLiangCard;
            GameStateManager.Execution();
        }
        else if (GameStateManager.CountCancel > 3)
        {
            // Reached only when no earlier branch matched, so a show or pull state wins over the
            // cancel count. With four or more cancels the phase closes and status 3 keeps the turn
            // branches from matching again.
            for (int i = 0; i < 4; i++)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = JlhsRoleStateEnum.Waitting;
            }
            currectStatus = 3;
            HideAllButton();
            RemoveButtonEvent();
            //隐藏自己提示
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipIllegalCardRule(false);
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);
            RemoveTimerEvent();
        }
    }

    public void OnEnd()
    {
        // Clears the button and timer handlers and hides every bid button, so nothing from this
        // state reacts after the manager moves on.
        RemoveButtonEvent();
        RemoveTimerEvent();
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
        HideAllButton();
    }

    /// <summary>
    /// 点击了亮牌按钮
    /// </summary>
    private void OnClickLiangPaiButtonHandler()
    {
        // Status 2 keeps the others-turn branch active once the turn passes, and clearing
        // isShowButton and the handlers stops a second click from sending a second request.
        currectStatus = 2;
        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            //停止倒计时
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        HideAllButton();
        isShowButton = false;
        RemoveButtonEvent();
        GameStateManager.main.OnRequestLiangCard();
    }

    /// <summary>
    /// 点击了揪牌按钮
    /// </summary>
    private void OnClickJiuPaiButtonHandler()
    {
        //*********点击后请求加判断********
        List<JlhsCardVO> cardVOs = GameStateManager.main.
            GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].GetOutCardWill();

        // The local player's selected cards must form a Boom or a Cannon to be used for a pull.
        EnumJlhsCardType cardType = GameStateManager.GameJudge.AnalyzeCardStyleWithOutCardWill(cardVOs);
        if (cardType == EnumJlhsCardType.Boom || cardType == EnumJlhsCardType.Cannon)
        {
            currectStatus = 2;
            if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
            {
                //停止倒计时
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
            }
            HideAllButton();
            isShowButton = false;
            RemoveButtonEvent();
            //发送按键请求与数据给主界面处理
            string newCardIDStr = string.Empty;
            // Builds a comma-separated ID list with a trailing comma; selected cards with IDs 5, 9
            // and 12 give "5,9,12,".
            for (int i = 0; i < cardVOs.Count; i++)
            {
                newCardIDStr = newCardIDStr + cardVOs[i].cardData.Id + ",";
            }

            foreach (JlhsCardVO cardVO in cardVOs)
            {
                // The selected cards are moved back down before the request is sent.
                cardVO.MoveDownCardVO();
            }

            GameStateManager.main.OnRequestQiuCard(newCardIDStr);
        }
        else
        {
            // An invalid selection shows the illegal-card tip for 0.5 seconds. Status, buttons and
            // the countdown stay unchanged, so the player can choose again.
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipIllegalCardRule(true);
            GameStateManager.main.OnTimerInvokeEvent +=
                new JlhsMain.TimerInvokeEventHandler(HideFontTipIllegalCardRule);
            GameStateManager.main.TimerInvoke(0.5f);
        }
    }

    /// <summary>
    /// 按取消按钮
    /// </summary>
    private void OnClickFangQiButtonHandler()
    {
        // Also called when the local player's countdown runs out, so a timeout is sent as a cancel
        // request.
        currectStatus = 2;
        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            //停止倒计时
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectState = JlhsRoleStateEnum.Waitting;
        HideAllButton();
        RemoveButtonEvent();
        GameStateManager.main.OnRequestCancel();
    }

    /// <summary>
    /// 隐藏所有按钮
    /// </summary>
    private void HideAllButton()
    {
        // Acts only on the local seat's buttons, including the gray variants of show and pull.
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonLiangPai();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonLiangPaiGray();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonJiuPai();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonJiuPaiGray();
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonFangQi();
    }

    /// <summary>
    /// 去除物体上的按键监听事件
    /// </summary>
    private void RemoveButtonEvent()
    {
        // Setting OnClicked to null drops every subscriber on these buttons, not only this class's
        // handlers. Each button must carry a ButtonAction component, or GetComponent returns null
        // and this throws.
        if (GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonLiangPai.GetComponent<ButtonAction>().OnClicked != null)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonLiangPai.GetComponent<ButtonAction>().OnClicked = null;
        }
        if (GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonJiuPai.GetComponent<ButtonAction>().OnClicked != null)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonJiuPai.GetComponent<ButtonAction>().OnClicked = null;
        }
        if (GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi.GetComponent<ButtonAction>().OnClicked != null)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi.GetComponent<ButtonAction>().OnClicked = null;
        }
    }

    /// <summary>
    /// 隐藏非法出牌的字体提示,GuiManager ChuPaiState
    /// </summary>
    /// <param name="sender"></param>
    private void HideFontTipIllegalCardRule(GameObject sender)
    {
        // A one-shot handler, so it unsubscribes itself before hiding the tip; the sender argument
        // is not used.
        GameStateManager.main.OnTimerInvokeEvent -=
              new JlhsMain.TimerInvokeEventHandler(HideFontTipIllegalCardRule);
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipIllegalCardRule(false);
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    private void OnStartTimerHandler()
    {
        // Uses CurrectPlayingStation as an index, so a seat from 0 to 3 must be set before the
        // countdown starts.
        GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].FlushMiniInfo();
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimerPoint(GameStateManager.CurrectPlayingStation);
    }

    /// <summary>
    /// 更新倒计时
    /// </summary>
    private void OnTimerUpHandler()
    {
        // Called on each one-second tick to show the time left.
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.UpdateTimeCount(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.LeftTime);
    }

    /// <summary>
    /// 手动停止倒计时
    /// </summary>
    private void OnStopTimerHandler()
    {
        // Without a seat there is no role or timer point to update.
        if (GameStateManager.CurrectPlayingStation < 0)
        {
            return;
        }
        GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].StopFlushMiniInfo();
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
    }

    /// <summary>
    /// 自动停止倒计时
    /// </summary>
    private void OnAutoStopTimerHandler()
    {
        if (GameStateManager.CurrectPlayingStation < 0)
        {
            return;
        }
        GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].StopFlushMiniInfo();
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
        // Every client hides the expired seat's timer point, but only the client whose own turn
        // timed out sends the cancel.
        if (GameStateManager.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection)
        {
            return;
        }
        OnClickFangQiButtonHandler();
    }

    /// <summary>
    /// 去掉定时器事件
    /// </summary>
    private void RemoveTimerEvent()
    {
        // The countdown is stopped before its handlers are removed. Removing with a new delegate
        // works because delegates for the same method and instance compare equal, and removing one
        // that was not subscribed has no effect.
        if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
        {
            //停止倒计时
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
        }
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent -=
            new YbhsTimer.EventHandler(OnStartTimerHandler);

        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -=
            new YbhsTimer.EventHandler(OnTimerUpHandler);
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent -=
            new YbhsTimer.EventHandler(OnStopTimerHandler);
        GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -=
            new YbhsTimer.EventHandler(OnAutoStopTimerHandler);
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

    //保护类型方法不允许实例用户调用
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
                //清理托管资源
            }

            // Only the manager reference is held, so clearing it is the whole release.
            GameStateManager = null;
        }
        isDisposed = true;
    }

    /// <summary>
    /// The finalizer passes false; since the Diposing branch is empty, it clears the same
    /// reference.
    /// </summary>
    ~JlhsGameStateBidCard()
    {
        ///必须为false
        Dispose(false);
    }
}
