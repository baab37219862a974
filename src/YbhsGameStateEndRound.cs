/*
 * Plays the end-of-round sequence: it shows the settlement frame, sets each seat's result pose,
 * plays the result sounds, then hands control to the ready-next-round state. Execution sets up the
 * frame, then each step registers the next handler on main's OnTimerInvokeEvent and calls
 * TimerInvoke. The chain runs OnShowCheckOutFrame, OnHideTiePrefabs, EnterNextPhase, then
 * DelayEnterNextPhase, and each handler unsubscribes itself first. The steps share statePlayer as
 * a phase marker and read GameJudge.CheckOutDataList throughout. DelayEnterNextPhase also replays
 * the leave, join, role-choice and ready messages cached in main during settlement.
 */
using System;
using UnityEngine;

public class YbhsGameStateEndRound : System.IDisposable, IYbhsGameState
{
	/// <summary>
	/// Source of both main (views, timers, message caches) and GameJudge (settlement data). Dispose
	/// sets it to null.
	/// </summary>
	private YbhsGameStateManager GameStateManager;

	/// <summary>
	/// Phase marker: -1 means not started, 0 means the frame is set up and the first timer is
	/// pending, and 2 means the results are shown. Only DelayEnterNextPhase and InitGameData put it
	/// back to -1.
	/// </summary>
	private int statePlayer;

	/// <summary>
	/// Number of "W" results counted in OnShowCheckOutFrame; 0 selects the tie animation. Only the
	/// constructor and InitGameData reset it.
	/// </summary>
	private int totalWinner;

	private bool isDisposed;

	public YbhsGameStateEndRound(YbhsGameStateManager GameStateManager)
	{
		isDisposed = false;
		this.GameStateManager = GameStateManager;
		statePlayer = -1;
		totalWinner = 0;
	}

	public void InitGameData()
	{
		statePlayer = -1;
		totalWinner = 0;
	}

	/// <summary>
	/// The one-time setup runs only while statePlayer is -1. The chat summary below is built and
	/// posted on every call, whatever the phase.
	/// </summary>
	public void Execution()
	{
		if (statePlayer == -1)
		{
			statePlayer = 0;
			GameStateManager.main.RoomTaskInstance.UpdateTaskContent();
			GameStateManager.main.GameView.ScenesVO.CheckOutFrame.InitCheckOutFrameVO();
			GameStateManager.main.GameView.ScenesVO.CheckOutFrame.InitCheckOutFrameValue(GameStateManager.GameJudge.CheckOutDataList);
			GameStateManager.main.gameStatus = GameStatus.Ending;
			// i is a seat direction. The RemainCardData check and the data drawn both use the
			// entry whose SeatDirection equals i.
			for (int i = 0; i < 4; i++)
			{
				YbhsCheckOutData ybhsCheckOutData = null;
				// If several entries match, the last one wins. If none match, the seat is skipped.
				for (int j = 0; j < 4; j++)
				{
					if (GameStateManager.GameJudge.CheckOutDataList[j].SeatDirection == i)
					{
						ybhsCheckOutData = GameStateManager.GameJudge.CheckOutDataList[j];
					}
				}
				if (ybhsCheckOutData != null && ybhsCheckOutData.RemainCardData != null)
				{
					GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearOutCardList();
					GameStateManager.main.GameView.RolesVO.RolesVO[i].HideOutCard();
					// Seat 0 has its played cards cleared but gets no remaining-card display; only
					// seats 1–3 have their hands drawn.
					if (i != 0)
					{
						GameStateManager.main.GameView.RolesVO.RolesVO[i].DrawRemainCards(ybhsCheckOutData);
						GameStateManager.main.GameView.RolesVO.RolesVO[i].ShowRemainCards(GameStateManager.GameJudge.OutCardPositionList[i]);
					}
				}
			}
			// With a mission active, the prize tip gets a longer wait (4 rather than 0.5) before
			// the settlement frame appears. Either way OnShowCheckOutFrame is the next step.
			if (GameStateManager.main.RoomTaskInstance.Mission_Type != 0)
			{
				GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
				GameStateManager.main.RoomTaskInstance.TaskPrizeTip();
				GameStateManager.main.OnTimerInvokeEvent += OnShowCheckOutFrame;
				GameStateManager.main.TimerInvoke(4f);
			}
			else
			{
				GameStateManager.main.OnTimerInvokeEvent += OnShowCheckOutFrame;
				GameStateManager.main.TimerInvoke(0.5f);
			}
		}
		string text = string.Empty;
		if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
		{
			// Reads list indexes 0–3 directly, so outside match rooms CheckOutDataList must hold
			// at least four entries. The order shown is list order, not seat order.
			int money = GameStateManager.GameJudge.CheckOutDataList[0].Money;
			int money2 = GameStateManager.GameJudge.CheckOutDataList[1].Money;
			int money3 = GameStateManager.GameJudge.CheckOutDataList[2].Money;
			int money4 = GameStateManager.GameJudge.CheckOutDataList[3].Money;
			text = GameStateManager.GameJudge.CheckOutDataList[0].PlayerName + " : " + money + "   " + GameStateManager.GameJudge.CheckOutDataList[1].PlayerName + " : " + money2 + "   " + GameStateManager.GameJudge.CheckOutDataList[2].PlayerName + " : " + money3 + "   " + GameStateManager.GameJudge.CheckOutDataList[3].PlayerName + " : " + money4;
		}
		else
		{
			// In match rooms only the entry whose SeatIndex equals the local DeskIndex shows the
			// local nickname. Every other entry shows a fixed label followed by its SeatDirection.
			for (int k = 0; k < GameStateManager.GameJudge.CheckOutDataList.Count; k++)
			{
				if (GameStateManager.GameJudge.CheckOutDataList[k].SeatIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
				{
					text = text + GlobalClass.CurrentPlayer.NickName + " : " + GameStateManager.GameJudge.CheckOutDataList[k].Money + "  ";
				}
				else
				{
					text = text + "玩家" + GameStateManager.GameJudge.CheckOutDataList[k].SeatDirection + " : " + GameStateManager.GameJudge.CheckOutDataList[k].Money + "  ";
				}
			}
		}
		GameStateManager.main.PublicYBHS_Chat.AddPublicJiesuanMessage(text);
	}

	public void OnEnd()
	{
	}

	/// <summary>
	/// Runs once per round. It moves statePlayer from 0 to 1 and resets the table, then, in the
	/// same call, from 1 to 2 and schedules OnHideTiePrefabs. If statePlayer is neither 0 nor 1,
	/// only DestroyPingJu_Ani runs.
	/// </summary>
	private void OnShowCheckOutFrame(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= OnShowCheckOutFrame;
		if (statePlayer == 0)
		{
			statePlayer = 1;
			// Clears auto-play for the local seat, so no leftover timeout count or cancel button
			// carries into the next round.
			if (GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan)
			{
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan = false;
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime = 0;
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonCancelTuoGuan();
			}
			GameStateManager.main.GameView.RemoveMouseDoubelClickEvent();
			// Maps each result code to a pose on the seat given by the entry's SeatDirection: "D"
			// sits down, "L" looks sad and "W" looks happy and is counted. Any other code leaves
			// the pose unchanged.
			for (int i = 0; i < 4; i++)
			{
				if (GameStateManager.GameJudge.CheckOutDataList[i].GameResult == "D")
				{
					GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CheckOutDataList[i].SeatDirection].CurrectState = YbhsRoleStateEnum.SitDown;
				}
				else if (GameStateManager.GameJudge.CheckOutDataList[i].GameResult == "L")
				{
					GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CheckOutDataList[i].SeatDirection].CurrectState = YbhsRoleStateEnum.Sad;
				}
				else if (GameStateManager.GameJudge.CheckOutDataList[i].GameResult == "W")
				{
					GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CheckOutDataList[i].SeatDirection].CurrectState = YbhsRoleStateEnum.Happiness;
					totalWinner++;
				}
			}
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
			GameStateManager.main.GameView.ScenesVO.ScenesTips.HideSurrenderPrefabs();
			GameStateManager.main.GameView.ScenesVO.ScenesTips.HideTiePrefabs();
			// Hides and clears every per-seat prefab, tip, flag and button on all four seats.
			// RoleButtonVO is checked for null because some seats may not have one.
			for (int j = 0; j < 4; j++)
			{
				GameStateManager.main.GameView.RolesVO.RolesVO[j].HideLiangCardPrefab();
				GameStateManager.main.GameView.RolesVO.RolesVO[j].ClearLiangCardPrefab();
				GameStateManager.main.GameView.RolesVO.RolesVO[j].HideJiuCardPrefab();
				GameStateManager.main.GameView.RolesVO.RolesVO[j].ClearJiuCardPrefab();
				GameStateManager.main.GameView.RolesVO.RolesVO[j].HideDingPaiPrefab();
				GameStateManager.main.GameView.RolesVO.RolesVO[j].ClearOutCardList();
				GameStateManager.main.GameView.RolesVO.RolesVO[j].HideOutCard();
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayBubbleTipChaCard(false, YbhsRoleBubbleCircleEnum.ChaPai);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayBubbleTipLiangCard(false, YbhsRoleBubbleRectEnum.LiangPai);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayFontTipHosting(false);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayFontTipIllegalCardRule(false);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayFontTipNoCardBig(false);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayFontTipPass(false);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayFontTipWaitForDingCard(false);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayFontTipWaitForLiangCardOrQiuCard(false);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].DisplayGameRank(false, 1);
				GameStateManager.main.GameView.RolesVO.RolesVO[j].HideLastCardCount();
				GameStateManager.main.GameView.RolesVO.RolesVO[j].CanDingPai = false;
				GameStateManager.main.GameView.RolesVO.RolesVO[j].CanSurrender = false;
				GameStateManager.main.GameView.RolesVO.RolesVO[j].CountOverTime = 0;
				GameStateManager.main.GameView.RolesVO.RolesVO[j].HasDingPai = false;
				GameStateManager.main.GameView.RolesVO.RolesVO[j].HasSurrender = false;
				GameStateManager.main.GameView.RolesVO.RolesVO[j].IsTuoGuan = false;
				if (GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO != null)
				{
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonBuChu();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonBuChuGray();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonCancelTuoGuan();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonChaPai();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonChuPai();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonDingPai();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonDingPaiGray();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonFangQi();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonFangQiGray();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonGouPai();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonJiuPai();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonJiuPaiGray();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonLiangPai();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonLiangPaiGray();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonTishi();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonTouXiang();
					GameStateManager.main.GameView.RolesVO.RolesVO[j].RoleButtonVO.HideButtonTouXiangGray();
				}
			}
		}
		// Reached in the same call right after the block above sets statePlayer to 1.
		if (statePlayer == 1)
		{
			statePlayer = 2;
			// Example: results W, L, L, W give totalWinner 2, so nothing plays here. All D results
			// give 0, which plays the tie animation and sound.
			if (totalWinner == 0)
			{
				GameStateManager.main.GameView.ScenesVO.CheckOutFrame.PlayTiePrefabs();
				GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = (YbhsResourceInAssetsBundle.Sounds["Tie"] as AudioClip);
				GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
			}
			GameStateManager.main.OnTimerInvokeEvent += OnHideTiePrefabs;
			GameStateManager.main.TimerInvoke(1f);
		}
		// Runs on every call, whatever the phase.
		GameStateManager.main.DestroyPingJu_Ani();
	}

	/// <summary>
	/// Shows the settlement frame after the tie animation and plays the local result sound.
	/// MyGameResult is read after Display, which fills the frame from CheckOutDataList.
	/// </summary>
	private void OnHideTiePrefabs(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= OnHideTiePrefabs;
		GameStateManager.main.GameView.ScenesVO.CheckOutFrame.HideTiePrefabs();
		GameStateManager.main.GameView.ScenesVO.CheckOutFrame.Display(GameStateManager.GameJudge.CheckOutDataList);
		// Picks the clip by the sign of MyGameResult: 5 plays "Win", 0 plays "Tie" and -3 plays
		// "Lost".
		string text = "Tie";
		if (GameStateManager.main.GameView.ScenesVO.CheckOutFrame.MyGameResult > 0)
		{
			text = "Win";
		}
		else if (GameStateManager.main.GameView.ScenesVO.CheckOutFrame.MyGameResult == 0)
		{
			text = "Tie";
		}
		else if (GameStateManager.main.GameView.ScenesVO.CheckOutFrame.MyGameResult < 0)
		{
			text = "Lost";
		}
		GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = (YbhsResourceInAssetsBundle.Sounds[text] as AudioClip);
		GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
		GameStateManager.main.OnTimerInvokeEvent += EnterNextPhase;
		GameStateManager.main.TimerInvoke(1f);
	}

	/// <summary>
	/// Continues only if statePlayer is still 2. Otherwise the chain stops here. If a collapse
	/// message was received, the final step waits 4.5 rather than 0.1.
	/// </summary>
	private void EnterNextPhase(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= EnterNextPhase;
		if (statePlayer == 2)
		{
			GameStateManager.main.OnTimerInvokeEvent += DelayEnterNextPhase;
			if (GameStateManager.GameJudge.IsReceiveCollapseMessage)
			{
				GameStateManager.main.TimerInvoke(4.5f);
			}
			else
			{
				GameStateManager.main.TimerInvoke(0.1f);
			}
		}
	}

	/// <summary>
	/// Finishes the round: it refreshes role displays, switches to the ready-next-round state and
	/// applies the player messages cached during settlement. With mission type 0 and no collapse
	/// message, the timer waits before this step sum to 0.5 + 1 + 1 + 0.1 = 2.6.
	/// </summary>
	private void DelayEnterNextPhase(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= DelayEnterNextPhase;
		for (int i = 0; i < 4; i++)
		{
			GameStateManager.main.GameView.RolesVO.RolesVO[i].UpdateRoleInfo();
			GameStateManager.main.GameView.RolesVO.RolesVO[i].UpdateMiniInfo();
		}
		// Reset before the state switch, so this object starts again from the setup step next
		// round without needing InitGameData.
		statePlayer = -1;
		GameStateManager.main.RoomTaskInstance.DestroyMissionTip();
		GameStateManager.GameJudge.GameOver = true;
		// The manager's current state is swapped and run at once. gameStatus is set to Waiting
		// only after that call returns.
		GameStateManager.StateCurrect = GameStateManager.StateReadyNextRound;
		GameStateManager.Execution();
		GameStateManager.main.gameStatus = GameStatus.Waiting;
		if (GameStateManager.main.BisGamingTip())
		{
			GameStateManager.main.MatchTip_isGaming(false);
		}
		// Cached departures are applied first, each mapped from its station to a desk direction. A
		// seat already marked NoSeat is only dropped from the list.
		while (GameStateManager.main.UserLeaveList.Count > 0)
		{
			int deskDirection = (int)YbhsGameConfigData.GetPlayerDirection(GameStateManager.main.UserLeaveList[0].station);
			if (GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].Seat != YbhsRoleSeatIDEnum.NoSeat)
			{
				Debug.Log("结算清楚强退或短线的玩家--------");
				// The freed RoleId is kept so the role-select frame can be updated for that role
				// below.
				int num = GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].RoleId;
				GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].RoleId = -1;
				GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].Level = 1;
				GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].CurrectExp = 0;
				GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].Seat = YbhsRoleSeatIDEnum.NoSeat;
				GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].CurrectState = YbhsRoleStateEnum.NoState;
				GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].SeatDirection = (DeskDircetion)deskDirection;
				GameStateManager.main.UserLeaveDataClear(GameStateManager.main.UserLeaveList[0].station, 3);
				// If the local player has not chosen a role yet, the frame is refreshed with the
				// released role and shown again.
				if (!GlobalClass.CurrentPlayer.HasSelectedRole)
				{
					GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.UpdateFrame(num, false);
					GameStateManager.main.GameView.ScenesVO.ScenesRolesSelectFrame.ShowFrame();
				}
			}
			GameStateManager.main.UserLeaveList.Remove(GameStateManager.main.UserLeaveList[0]);
		}
		GameStateManager.main.UserLeaveList.Clear();
		// Joins are replayed in arrival order after all departures, so a seat vacated above is
		// already reset when a cached join is handled.
		while (GameStateManager.main.UserJoinCacheList.Count > 0)
		{
			Debug.Log("处理在结算阶段玩家进入消息！");
			GameStateManager.main.UserJoninHelp(GameStateManager.main.UserJoinCacheList[0]);
			GameStateManager.main.UserJoinCacheList.RemoveAt(0);
		}
		GameStateManager.main.UserJoinCacheList.Clear();
		while (GameStateManager.main.UserChooseRoleDataList.Count > 0)
		{
			Debug.Log("处理在结算阶段选择角色消息");
			GameStateManager.main.ChooseRoleHelp(GameStateManager.main.UserChooseRoleDataList[0]);
			GameStateManager.main.UserChooseRoleDataList.RemoveAt(0);
		}
		// ReadyHelp is called once, not per entry, and only when any ready data is cached.
		if (GameStateManager.main.UserReadyDataList.Count > 0)
		{
			Debug.Log("调用准备缓存动画----------------");
			GameStateManager.main.ReadyHelp();
		}
	}

	public bool IsDisposed
	{
		get
		{
			return isDisposed;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only the first call clears GameStateManager; isDisposed is set either way. The finalizer has
	/// the same effect as Dispose.
	/// </summary>
	protected void Dispose(bool Diposing)
	{
		if (!isDisposed)
		{
			GameStateManager = null;
		}
		isDisposed = true;
	}

	~YbhsGameStateEndRound()
	{
		Dispose(false);
	}
}
