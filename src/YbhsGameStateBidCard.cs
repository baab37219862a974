/*
 * Runs the bidding step for four seats as a state object that the manager drives by calling
 * Execution again and again. The first call in WaitForBidCard ends the deal and sort-out states,
 * sets up the shared scene timer and subscribes to its events. Later calls read the manager's
 * current seat, the judge's bid count and its playing state. From these they show bid buttons to
 * the local player, show a waiting tip while another seat bids, or hand control to the JiuCard or
 * LiangCard state. The integer currectStatus tracks progress: -1 not set up, 0 timer set, 1 timer
 * shown, 2 local player answered, 3 after more than three cancels. Button clicks send the player's
 * choice through the manager's main object.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class YbhsGameStateBidCard : IDisposable, IYbhsGameState
{
	private YbhsGameStateManager GameStateManager;
	/// <summary>
	/// Gate for Execution: while false, nothing runs. InitGameData and the LiangPai and JiuPai
	/// clicks clear it, and Execution sets it again whenever the manager reports a seat index above
	/// -1.
	/// </summary>
	private bool isShowButton = true;
	/// <summary>
	/// InitGameData resets this to -1, so each new round runs the timer setup block again.
	/// </summary>
	private int currectStatus = -1;
	
	public YbhsGameStateBidCard(YbhsGameStateManager GameStateManager)
	{
		this.GameStateManager = GameStateManager;
		
	}
	
	/// <summary>
	/// Unlike the field default, isShowButton starts false here, so Execution stays idle until a
	/// playing seat is known.
	/// </summary>
	public void InitGameData()
	{
		this.isShowButton = false;
		this.currectStatus = -1;
	}
	
	public void Execution()
	{
		// This re-arms the gate even after a click cleared it, so a later call with a valid seat
		// goes on to the checks below.
		if(GameStateManager.CurrectPlayingStation > -1) {
			isShowButton = true;
		}
		
		if(!isShowButton)
		{
			return;	
		}
		
		// Runs once per round because status moves from -1 to 0 here, so the four timer handlers
		// are subscribed once; RemoveTimerEvent is what unsubscribes them.
		if(currectStatus == -1 && GameStateManager.GameJudge.PlayingState == YbhsPlayingState.WaitForBidCard) 
		{			
			currectStatus = 0;
			
			// Closes the deal and sort-out states before the timer is taken over for bidding; the
			// deal state's OnEnd does nothing.
			GameStateManager.StateDeal.OnEnd();
			GameStateManager.StateSortOut.OnEnd();
			
			// The first bid uses FirstBidCardTime; the branch below switches TotalTime to
			// SecondBidCardTime once the judge's bid count passes 1.
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime = GameStateManager.main.GameModel.GaneCinfigData.FirstBidCardTime;			
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveToCenter();
			
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.Interval = 1f;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent += OnStartTimerHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent += OnTimerUpHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent += OnStopTimerHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent += OnAutoStopTimerHandler;
		} 
			
		// Status moves from 0 to 1 only on the first bid. For later bids the timer is shown again
		// on every call with the second time limit, and status is left unchanged.
		if(GameStateManager.GameJudge.JiaoPaiTime == 1 && currectStatus == 0) {
			
			currectStatus = 1;
			
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
			
		} else if(GameStateManager.GameJudge.JiaoPaiTime > 1) {
			
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime = GameStateManager.main.GameModel.GaneCinfigData.SecondBidCardTime;			
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
		}
		
		// Local player's turn; this needs status 1 (timer shown) and a judge still waiting for a
		// bid.
		if(GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection && currectStatus == 1 
			&& GameStateManager.GameJudge.PlayingState == YbhsPlayingState.WaitForBidCard) 
		{
			for(int i = 0; i < 4; i ++) {
				if(i == (int)GlobalClass.CurrentPlayer.DeskDirection) {
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectState = YbhsRoleStateEnum.Playing;
				} else {
					GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = YbhsRoleStateEnum.Waitting;
				}
			}
			
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);
			
			// Started only when not running, so repeated Execution calls during one turn do not
			// call StartTiming again.
			if(!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
				GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
			}
			
			bool isCanLiangPai = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CanLiangPai();
			bool isCanJiuPai = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CanJiuPai();
			
			// count tells DisplayButtonFangQi whether one other button sits beside it: 1 when
			// LiangPai or JiuPai is offered, 0 when FangQi stands alone.
			int count = 0;
			// LiangPai takes priority when both are possible, so at most one of the two is
			// offered.
			if(isCanLiangPai) {
				
				Common.FlashWindow();
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonLiangPai();
				ButtonAction.BtnEvents BtnDelegateLiangPai = new ButtonAction.BtnEvents(OnClickLiangPaiButtonHandler);
				Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonLiangPai, BtnDelegateLiangPai, true);
				
				count = 1;
				
			} else if(isCanJiuPai) {
				
				Common.FlashWindow();
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonJiuPai();
				ButtonAction.BtnEvents BtnDelegateJiuPai = new ButtonAction.BtnEvents(OnClickJiuPaiButtonHandler);
				Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonJiuPai, BtnDelegateJiuPai, true);
				
				count = 1;
				
			}
			
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonFangQi(count);
			ButtonAction.BtnEvents BtnDelegateFangQi = new ButtonAction.BtnEvents(OnClickFangQiButtonHandler);
			Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi, BtnDelegateFangQi, true);
			
		} else {
			
			// Another seat's turn, with status 1 or 2: the local player's buttons are hidden and
			// detached, and the waiting tip is shown.
			if(GameStateManager.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection 
				&& (currectStatus == 1 || currectStatus == 2) && GameStateManager.GameJudge.PlayingState == YbhsPlayingState.WaitForBidCard) 
			{
				for(int i = 0; i < 4; i ++) {
					if(i == GameStateManager.CurrectPlayingStation) {	
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].CurrectState = YbhsRoleStateEnum.Playing;
					} else {
						GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = YbhsRoleStateEnum.Waitting;
					}
				}
				
				if(!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
					GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
				}
				
				HideAllButton();
				RemoveButtonEvent();
			
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(true);
				
			} else if(GameStateManager.GameJudge.PlayingState == YbhsPlayingState.JiuPai) {
				
				GameStateManager.GameJudge.IsVisable = true;
				
				RemoveTimerEvent();				
				HideAllButton();
				
				GameStateManager.StateCurrect = GameStateManager.StateJiuCard;
				
				GameStateManager.Execution();
				
			} else if(GameStateManager.GameJudge.PlayingState == YbhsPlayingState.LiangPai) {
				
				GameStateManager.GameJudge.IsVisable = true;
				
				RemoveTimerEvent();				
				HideAllButton();	
				
				GameStateManager.StateCurrect = GameStateManager.StateLiangCard;
				
				GameStateManager.Execution();
				
			} else if(GameStateManager.CountCancel > 3) {
				
				for(int i = 0; i < 4; i ++) {
					GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = YbhsRoleStateEnum.Waitting;
				}
				
				currectStatus = 3;
				
				HideAllButton();
				RemoveButtonEvent();
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipIllegalCardRule(false);
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);
				
				RemoveTimerEvent();
			}
		}		
	}
	
	/// <summary>
	/// Undoes what Execution set up: button handlers, the timer and its handlers, the current
	/// seat's timer marker and the buttons.
	/// </summary>
	public void OnEnd()
	{
		RemoveButtonEvent();
		RemoveTimerEvent();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
		
		HideAllButton();
	}
	
	/// <summary>
	/// Status 2 and a cleared isShowButton mark the answer as given. The timer is stopped and the
	/// buttons hidden and detached before OnRequestLiangCard sends the choice.
	/// </summary>
	private void OnClickLiangPaiButtonHandler()
	{			
		currectStatus = 2;
				
		if(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
		}
		
		HideAllButton();
		
		isShowButton = false;
			
		RemoveButtonEvent();
		
		GameStateManager.main.OnRequestLiangCard();
	}
	
	/// <summary>
	/// Checks the cards the player has picked; only the Boom, Cannon and Sisibi types are accepted
	/// for JiuPai.
	/// </summary>
	private void OnClickJiuPaiButtonHandler()
	{				
		List<YbhsCardVO> LstCardVo = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].GetOutCardWill();
		EnumYbhsCardType cardStyle = GameStateManager.GameJudge.AnalyzeCardStyleWithOutCardWill(LstCardVo);
		
		if(cardStyle == EnumYbhsCardType.Boom || cardStyle == EnumYbhsCardType.Cannon || cardStyle == EnumYbhsCardType.Sisibi) {
			
			currectStatus = 2;
			
			if(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
				GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
			}
			
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint((int)GlobalClass.CurrentPlayer.DeskDirection);
			
			HideAllButton();
			
			isShowButton = false;
				
			RemoveButtonEvent();
			
			// Builds a comma list with a trailing comma; for example, ids 12 and 40 give "12,40,".
			string str = string.Empty;
			for(int i = 0; i < LstCardVo.Count; i ++) {
				str += LstCardVo[i].cardData.Id + ",";
			}
			
			foreach(YbhsCardVO cardVo in LstCardVo) {
				cardVo.MoveDownCardVO();
			}
				
			GameStateManager.main.OnRequestQiuCard(str);
		} else {
			
			// Any other card type shows the illegal-card tip. HideFontTipIllegalCardRule hides it
			// when TimerInvoke(0.5f) fires and removes itself from the event when it runs.
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipIllegalCardRule(true);
			GameStateManager.main.OnTimerInvokeEvent += HideFontTipIllegalCardRule;
			GameStateManager.main.TimerInvoke(0.5f);
		}
	}
	
	/// <summary>
	/// Local player passes. OnAutoStopTimerHandler also calls this when time runs out on the local
	/// player's turn. Unlike the other two clicks, it leaves isShowButton set.
	/// </summary>
	private void OnClickFangQiButtonHandler()
	{	
		currectStatus = 2;
		
		if(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
		}
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectState = YbhsRoleStateEnum.Waitting;
		
		HideAllButton();
			
		RemoveButtonEvent();
		
		GameStateManager.main.OnRequestCancel();
	}
	
	/// <summary>
	/// Hides the normal and grey forms of LiangPai and JiuPai plus FangQi, for the local player
	/// only.
	/// </summary>
	private void HideAllButton()
	{
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonLiangPai();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonLiangPaiGray();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonJiuPai();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonJiuPaiGray();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonFangQi();
	}
	
	/// <summary>
	/// Setting OnClicked to null drops whatever handler SetButtonEnable attached to each of the
	/// three buttons.
	/// </summary>
	private void RemoveButtonEvent()
	{
		if(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonLiangPai.GetComponent<ButtonAction>().OnClicked != null) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonLiangPai.GetComponent<ButtonAction>().OnClicked = null;
		}
		if(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonJiuPai.GetComponent<ButtonAction>().OnClicked != null) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonJiuPai.GetComponent<ButtonAction>().OnClicked = null;
		}
		if(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi.GetComponent<ButtonAction>().OnClicked != null) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi.GetComponent<ButtonAction>().OnClicked = null;
		}
	}
	
	private void HideFontTipIllegalCardRule(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= HideFontTipIllegalCardRule;
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipIllegalCardRule(false);
	}
		
	private void OnStartTimerHandler()
	{
		GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].FlushMiniInfo();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimerPoint(GameStateManager.CurrectPlayingStation);
	}
	
	private void OnTimerUpHandler()
	{
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.UpdateTimeCount(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.LeftTime);
	}
	
	/// <summary>
	/// Both stop handlers return early on a negative seat, which would otherwise be used as an
	/// index into RolesVO.
	/// </summary>
	private void OnStopTimerHandler()
	{
		if(GameStateManager.CurrectPlayingStation < 0) 
			return;
		
		GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].StopFlushMiniInfo();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
	}
	
	/// <summary>
	/// Time ran out. The marker is cleared for whichever seat was due, but the pass is sent only
	/// when that seat is the local player's.
	/// </summary>
	private void OnAutoStopTimerHandler()
	{
		if(GameStateManager.CurrectPlayingStation < 0) 
			return;
		GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].StopFlushMiniInfo();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
		
		if(GameStateManager.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection) return;
		
		OnClickFangQiButtonHandler();
	}
	
	/// <summary>
	/// Stops the timer first, then removes the four handlers added in Execution's setup block;
	/// removing a handler that is not attached has no effect.
	/// </summary>
	private void RemoveTimerEvent()
	{
		if(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
		}
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent -= OnStartTimerHandler;
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= OnTimerUpHandler;
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent -= OnStopTimerHandler;
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= OnAutoStopTimerHandler;
	}
	
	public bool IsDisposed { 
		get { return isDisposed; }
	}
	
	/*============================================*/
	#region IDisposable members
	/*============================================*/
	private bool isDisposed = false;
	
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	
	/// <summary>
	/// The disposing block is empty, so Dispose(true) and the finalizer's Dispose(false) do the
	/// same work: drop the manager reference, then set isDisposed.
	/// </summary>
	protected void Dispose(bool Diposing)
	{
		if (!isDisposed)
		{
			if (Diposing)
			{
			}
			
			GameStateManager = null;
		} // if
		
		isDisposed = true;
	} // func
	
	~YbhsGameStateBidCard()
	{
		Dispose(false);	
	} // func
	#endregion	
	/*============================================*/	
}
