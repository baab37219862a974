/*
 * Runs the end-of-round sequence as a chain of timer callbacks, using statePlayer as a gate: -1
 * idle, 0 after setup, 1 after results are shown, 2 after the tie check. Execution ends the
 * start-round state, fills the check-out frame from the judge's CheckOutDataList, lays out the
 * remaining cards and starts a 1 s timer. Each callback subscribes the next one to main's
 * OnTimerInvokeEvent and restarts the timer, and most callbacks remove themselves when they fire.
 * The chain ends by refreshing role info, switching to the ready-next-round state and freeing the
 * seats of players who left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// totalWinner counts the "W" results of the round. It is reset only by the constructor and
/// InitGameData.
/// </summary>
public class JlhsGameStateEndRound : IYbhsGameState, IDisposable
{
    //管理者
    JlhsGameStateManager GameStateManager;

    //状态控制
    private int statePlayer;

    //获胜者的数量
    private int totalWinner;

    //释放标志
    private bool isDisposed;

    #region 方法

    /// <summary>
    /// Starts idle (-1) with no winners counted, so the first Execution performs setup.
    /// </summary>
    public JlhsGameStateEndRound(JlhsGameStateManager GameStateManager)
    {
        isDisposed = false;
        this.GameStateManager = GameStateManager;

        this.statePlayer = -1;
        this.totalWinner = 0;
    }

    public void InitGameData()
    {
        // Resets the gate and the winner count. DelayEnterNextPhase resets only statePlayer, so
        // clearing totalWinner between rounds depends on this method.
        this.statePlayer = -1;
        this.totalWinner = 0;
    }

    /// <summary>
    /// 管理者调度后，执行的逻辑
    /// </summary>
    public void Execution()
    {
        // Setup runs only while statePlayer is -1. The chat line after this block is posted on
        // every call of Execution.
        if (this.statePlayer == -1)
        {
            // Ends the start-round state before the check-out frame is initialised and filled from
            // the judge's list.
            GameStateManager.StateStartRound.OnEnd();

            this.statePlayer = 0;

            GameStateManager.main.GameView.ScenesVO.CheckOutFrame.InitCheckOutFrameVO();
            GameStateManager.main.GameView.ScenesVO.CheckOutFrame.InitCheckOutFrameValue(GameStateManager.GameJudge.CheckOutDataList);

            GameStateManager.main.gameStatus = GameStatus.Ending;

            //输出所有玩家剩余手牌
            for (int a = 0; a < 4; a++)
            {
                // For seat a, the inner loop scans all four entries for a matching SeatDirection.
                // If several entries match, the last one found wins.
                JlhsCheckOutData CheckOutData = null;

                //计算方向相同
                for (int b = 0; b < 4; b++)
                {
                    if (GameStateManager.GameJudge.CheckOutDataList[b].SeatDirection == a)
                    {
                        CheckOutData = GameStateManager.GameJudge.CheckOutDataList[b];
                    }
                }

                // A seat without an entry, or whose remaining cards are null, is skipped entirely.
                if (CheckOutData != null && CheckOutData.RemainCardData != null)
                {
                    //输出玩家剩余手牌的时候，清空出牌集合
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].ClearOutCardList();

                    //输出玩家剩余手牌的时候，隐藏出牌
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].HideOutCard();

                    // Seat index 0 is skipped here. Every other seat with data gets its remaining
                    // cards drawn and then shown at its entry in OutCardPositionList.
                    if (a != 0)
                    {
                        //缓存剩下的牌，并设定位置
                        GameStateManager.main.GameView.RolesVO.RolesVO[a].DrawRemainCards(CheckOutData);
                        GameStateManager.main.GameView.RolesVO.RolesVO[a].ShowRemainCards(GameStateManager.GameJudge.OutCardPositionList[a]);
                    }
                }
            }

            //延迟1.0秒
            GameStateManager.main.OnTimerInvokeEvent += new JlhsMain.TimerInvokeEventHandler(OnShowCheckOutFrame);
            // The handler is attached before the timer starts, so the 1 s callback reaches
            // OnShowCheckOutFrame.
            GameStateManager.main.TimerInvoke(1.0f);
        }
        // Builds "name : money" for entries 0 to 3, separated by three spaces, for example "A :
        // 120   B : -40   C : -40   D : -40". The list must hold at least four entries.
        string str_PublicInfo = GameStateManager.GameJudge.CheckOutDataList[0].PlayerName + " : " + GameStateManager.GameJudge.CheckOutDataList[0].Money.ToString() + "   "
                            + GameStateManager.GameJudge.CheckOutDataList[1].PlayerName + " : " + GameStateManager.GameJudge.CheckOutDataList[1].Money.ToString() + "   "
                            + GameStateManager.GameJudge.CheckOutDataList[2].PlayerName + " : " + GameStateManager.GameJudge.CheckOutDataList[2].Money.ToString() + "   "
                            + GameStateManager.GameJudge.CheckOutDataList[3].PlayerName + " : " + GameStateManager.GameJudge.CheckOutDataList[3].Money.ToString();

        GameStateManager.main.PublicYBHS_Chat.AddPublicJiesuanMessage(str_PublicInfo);
    }

    public void OnEnd()
    {

    }

    //显示结算
    private void OnShowCheckOutFrame(GameObject sender)
    {
        // Moves statePlayer from 0 to 1. Because the second block below tests for 1, both blocks
        // run in this same call. A later firing while statePlayer is 2 does nothing.
        if (this.statePlayer == 0)
        {
            this.statePlayer = 1;

            //如果此玩家在游戏结束之前处于托管状态，则取消托管
            if (GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan = false;
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime = 0;
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonCancelTuoGuan();
            }

            GameStateManager.main.GameView.RemoveMouseDoubleClickEvent();  //清理鼠标双击事件

            //根据服务器输赢数据，显示不同行为
            for (int a = 0; a < 4; a++)
            {
                // The result codes map to role states: "D" to sitting, "L" to sad and "W" to
                // happy. Only "W" adds to totalWinner, and any other code leaves the role state as
                // it was.
                if (GameStateManager.GameJudge.CheckOutDataList[a].GameResult == "D")
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[(int)GameStateManager.GameJudge.CheckOutDataList[a].SeatDirection].CurrectState = JlhsRoleStateEnum.SitDown;
                }
                else if (GameStateManager.GameJudge.CheckOutDataList[a].GameResult == "L")
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[(int)GameStateManager.GameJudge.CheckOutDataList[a].SeatDirection].CurrectState = JlhsRoleStateEnum.Sad;
                }
                else if (GameStateManager.GameJudge.CheckOutDataList[a].GameResult == "W")
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[(int)GameStateManager.GameJudge.CheckOutDataList[a].SeatDirection].CurrectState = JlhsRoleStateEnum.Happiness;

                    //统计单局赢牌人数
                    this.totalWinner++;
                }
            }

            //隐藏计时器
            GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();

            //隐藏投降提示
            GameStateManager.main.GameView.ScenesVO.ScenesTips.HideSurrenderPrefabs();
            //隐藏流局提示
            GameStateManager.main.GameView.ScenesVO.ScenesTips.HideTiePrefabs();

            //清理亮牌、揪牌状态
            for (int a = 0; a < 4; a++)
            {
                // Every seat, not only those with results, gets its shown and caught card prefabs
                // hidden and cleared, its tips switched off and its per-round flags reset.
                GameStateManager.main.GameView.RolesVO.RolesVO[a].HideLiangCardPrefab();
                GameStateManager.main.GameView.RolesVO.RolesVO[a].ClearLiangCardPrefab();
                GameStateManager.main.GameView.RolesVO.RolesVO[a].HideJiuCardPrefab();
                GameStateManager.main.GameView.RolesVO.RolesVO[a].ClearJiuCardPrefab();

                //清理出牌、托管、提示、过
                GameStateManager.main.GameView.RolesVO.RolesVO[a].ClearOutCardList();
                GameStateManager.main.GameView.RolesVO.RolesVO[a].HideOutCard();
                GameStateManager.main.GameView.RolesVO.RolesVO[a].DisplayBubbleTipLiangCard(false, JlhsRoleBubbleRectEnum.LiangPai);
                GameStateManager.main.GameView.RolesVO.RolesVO[a].DisplayFontTipHosting(false);
                GameStateManager.main.GameView.RolesVO.RolesVO[a].DisplayFontTipIllegalCardRule(false);
                GameStateManager.main.GameView.RolesVO.RolesVO[a].DisplayFontTipNoCardBig(false);
                GameStateManager.main.GameView.RolesVO.RolesVO[a].DisplayFontTipPass(false);
                GameStateManager.main.GameView.RolesVO.RolesVO[a].DisplayFontTipWaitForLiangCardOrQiuCard(false);

                //隐藏游戏排名、剩余牌数量提示
                GameStateManager.main.GameView.RolesVO.RolesVO[a].DisplayGameRank(false, 1);
                GameStateManager.main.GameView.RolesVO.RolesVO[a].HideLastCardCount();

                GameStateManager.main.GameView.RolesVO.RolesVO[a].CanDingPai = false;
                GameStateManager.main.GameView.RolesVO.RolesVO[a].CanSurrender = false;
                GameStateManager.main.GameView.RolesVO.RolesVO[a].CountOverTime = 0;
                GameStateManager.main.GameView.RolesVO.RolesVO[a].HasDingPai = false;
                GameStateManager.main.GameView.RolesVO.RolesVO[a].HasSurrender = false;
                GameStateManager.main.GameView.RolesVO.RolesVO[a].IsTuoGuan = false;

                // The button hides are skipped for a role that has no button component.
                if (GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO != null)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonBuChu();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonBuChuGray();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonCancelTuoGuan();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonChuPai();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonFangQi();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonJiuPai();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonJiuPaiGray();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonLiangPai();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonLiangPaiGray();
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].RoleButtonVO.HideButtonTishi();
                }
            }
        }

        if (this.statePlayer == 1)
        {
            // Advances to 2 before the tie check, which makes EnterNextPhase's gate pass later in
            // the chain.
            this.statePlayer = 2;

            // No "W" results means a tie effect and the "Tie" clip. For example, results D, L, D,
            // L leave totalWinner at 0.
            if (this.totalWinner == 0)
            {
                GameStateManager.main.GameView.ScenesVO.CheckOutFrame.PlayTiePrefabs();
                //流局声音
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["Tie"] as AudioClip;
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
            }

            // The next step, OnHideTiePrefabs, fires after 2 s, whether or not the tie effect
            // played.
            GameStateManager.main.OnTimerInvokeEvent += new JlhsMain.TimerInvokeEventHandler(OnHideTiePrefabs);
            //延迟2.0秒
            GameStateManager.main.TimerInvoke(2.0f);
        }
    }

    /// <summary>
    /// 显示结算面板
    /// </summary>
    /// <param name="sender"></param>
    private void OnHideTiePrefabs(GameObject sender)
    {
        // The handler removes itself before scheduling the next step, so the next timer firing
        // does not run it again.
        GameStateManager.main.OnTimerInvokeEvent -= new JlhsMain.TimerInvokeEventHandler(OnHideTiePrefabs);

        GameStateManager.main.GameView.ScenesVO.CheckOutFrame.HideTiePrefabs();
        GameStateManager.main.GameView.ScenesVO.CheckOutFrame.Display(GameStateManager.GameJudge.CheckOutDataList);

        //显示输赢声音
        string str_WinOrLost = "Tie";
        // The sign of MyGameResult picks the clip: 50 gives "Win", 0 gives "Tie" and -30 gives
        // "Lost". The initial value "Tie" also covers any case none of the tests match.
        if (GameStateManager.main.GameView.ScenesVO.CheckOutFrame.MyGameResult > 0)
        {
            str_WinOrLost = "Win";
        }
        else if (GameStateManager.main.GameView.ScenesVO.CheckOutFrame.MyGameResult == 0)
        {
            str_WinOrLost = "Tie";
        }
        else if (GameStateManager.main.GameView.ScenesVO.CheckOutFrame.MyGameResult < 0)
        {
            str_WinOrLost = "Lost";
        }
        GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds[str_WinOrLost] as AudioClip;
        GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();

        // After 1 s, EnterNextPhase chooses the final delay.
        GameStateManager.main.OnTimerInvokeEvent += new JlhsMain.TimerInvokeEventHandler(EnterNextPhase);
        GameStateManager.main.TimerInvoke(1.0f);
    }

    private void EnterNextPhase(GameObject sender)
    {
        GameStateManager.main.OnTimerInvokeEvent -= new JlhsMain.TimerInvokeEventHandler(EnterNextPhase);

        // Continues only while statePlayer is 2. It waits 4.5 s when the judge has flagged a
        // collapse message, and 0.1 s otherwise.
        if (this.statePlayer == 2)
        {
            GameStateManager.main.OnTimerInvokeEvent += new JlhsMain.TimerInvokeEventHandler(DelayEnterNextPhase);
			if (GameStateManager.GameJudge.IsReceiveCollapseMessage)
			{
				GameStateManager.main.TimerInvoke (4.5f);
			} 
			else 
			{
				GameStateManager.main.TimerInvoke (0.1f);
			}
        }
    }

    private void DelayEnterNextPhase(GameObject sender)
    {
        // Removes itself first, then refreshes the coin and mini info of all four roles before the
        // state switch.
        GameStateManager.main.OnTimerInvokeEvent -= new JlhsMain.TimerInvokeEventHandler(DelayEnterNextPhase);

        for (int a = 0; a < 4; a++)
        {
            //更新玩家卡片信息--金币
            GameStateManager.main.GameView.RolesVO.RolesVO[a].UpdateRoleInfo();
            GameStateManager.main.GameView.RolesVO.RolesVO[a].UpdateMiniInfo();
        }

        // Back to -1, so the next Execution of this state performs setup again.
        this.statePlayer = -1;

        //进入准备阶段
        GameStateManager.GameJudge.GameOver = true;
        // The ready-next-round state is made current and run before the seats of leaving players
        // are cleared below.
        GameStateManager.StateCurrect = GameStateManager.StateReadyNextRound;
        GameStateManager.Execution();

        //判断是否有离开玩家
        while (JlhsMain.UserLeaveList.Count > 0)
        {
            // Maps the leaving player's station to a local seat index. A seat that is already
            // NoSeat is not reset, but its list entry is still removed.
            int seatIndex = (int)JlhsGameConfigData.GetPlayerDirection(JlhsMain.UserLeaveList[0].station);
            if (GameStateManager.main.GameView.RolesVO.RolesVO[seatIndex].Seat != JlhsRoleSeatIDEnum.NoSeat)
            {
                int PreRoleId = GameStateManager.main.GameView.RolesVO.RolesVO[seatIndex].RoleId;
                // Resets the role to empty-seat values and points SeatDirection at its own index.
                // The old RoleId is kept for the selection frame.
                GameStateManager.main.GameView.RolesVO.RolesVO[seatIndex].RoleId = -1;
                GameStateManager.main.GameView.RolesVO.RolesVO[seatIndex].Level = 1;
                GameStateManager.main.GameView.RolesVO.RolesVO[seatIndex].CurrectExp = 0;
                GameStateManager.main.GameView.RolesVO.RolesVO[seatIndex].Seat = JlhsRoleSeatIDEnum.NoSeat;
                GameStateManager.main.GameView.RolesVO.RolesVO[seatIndex].CurrectState = JlhsRoleStateEnum.NoState;
                GameStateManager.main.GameView.RolesVO.RolesVO[seatIndex].SeatDirection = (DeskDircetion)seatIndex;

                GameStateManager.main.UserLeaveDataClear(JlhsMain.UserLeaveList[0].station, 3);

                // If the local player has not picked a role yet, the departed role id is passed to
                // the selection frame with false, and the frame is shown.
                if (!GlobalClass.CurrentPlayer.HasSelectedRole)
                {
                    GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(PreRoleId, false);
                    GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
                }
            }

            // Removing the head on each pass ensures the loop ends. The Clear that follows runs on
            // a list that is already empty.
            JlhsMain.UserLeaveList.Remove(JlhsMain.UserLeaveList[0]);
        }
        JlhsMain.UserLeaveList.Clear();
    }

    /// <summary>
    /// 是否已释放自身占用的资源
    /// </summary>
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
        // Drops only the manager reference, on the first call. isDisposed is set either way, so
        // repeated calls do nothing more.
        if (!isDisposed)
        {
            this.GameStateManager = null;
        }


        isDisposed = true;
    }

    ~JlhsGameStateEndRound()
    {
        // The finalizer runs the same cleanup with false.
        Dispose(false);
    }
    #endregion
}
