/*
 * Drives the play phase of a four-seat card round: each Execution call reads
 * GameJudge.PlayingState and updates seat views, buttons and the shared countdown timer to match.
 * The first Execution after construction or InitGameData (statePlayer is -1) caches the button
 * delegates and sound object and subscribes the timer and right-click handlers; RemoveTimerEvent,
 * reached through OnEnd, removes them. A play by CurrentPlayer's seat goes from a button,
 * right-click, timer expiry or TimerInvoke callback through ChuPai, which checks it with
 * CompareCardType and CompareMaxPoint, sends it with RequestOutCard and draws it with
 * OutPutMyCards. isFirstClickTiShi and each seat's CountOverTime carry state between these
 * callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements the state interface through InitGameData, Execution and OnEnd, plus IDisposable;
/// every handler below reaches the view and judge through GameStateManager, so none may run once
/// Dispose has cleared that field.
/// </summary>
public class JlhsGameStateStartRound : IDisposable, IYbhsGameState {

	/// <summary>
	/// Set by Dispose(bool) and never cleared, so the clearing block there runs at most once; read
	/// through IsDisposed.
	/// </summary>
	private bool isDisposed;
	/// <summary>
	/// While true, the next TiShiChuPai call that is not a first click starts from the judge's last
	/// play rather than from the current OutCardsTishi selection. OutPutMyCards and
	/// OutPutCardsOther set it back to true after each play.
	/// </summary>
	private bool isFirstClickTiShi = true;
	
	/// <summary>
	/// Looked up by name again on every play whose GetCountRenTen count is 2, just before its
	/// animation is played.
	/// </summary>
	private GameObject MainCameraObject;
	
	private JlhsGameStateManager GameStateManager;
	
	/// <summary>
	/// -1 means the one-time setup in Execution is still pending; Execution sets it to 0 after
	/// subscribing, and InitGameData puts it back to -1 so the next Execution subscribes again.
	/// </summary>
	private int statePlayer;
	
	/// <summary>
	/// Created once, on the first setup pass, so every button gets the same delegate instances;
	/// Dispose clears three of them.
	/// </summary>
	private ButtonAction.BtnEvents OnClickChuPaiBtnEvents;
	private ButtonAction.BtnEvents OnClickTishiBtnEvents;
	private ButtonAction.BtnEvents OnClickBuChuBtnEvents;
	private ButtonAction.BtnEvents OnClickCancelTuoGuanBtnEvents;
	
	/// <summary>
	/// Scene sound object whose audio clip PlayOutCardSound swaps before each play; cached together
	/// with the delegates on the first setup pass.
	/// </summary>
	private GameObject OutCardSound;

	/// <summary>
	/// statePlayer starts at -1 so the first Execution call does the setup.
	/// </summary>
	public JlhsGameStateStartRound (JlhsGameStateManager GameStateManager) {
		this.isDisposed = false;
		this.GameStateManager = GameStateManager;
		this.statePlayer = -1;
	}
	
	/// <summary>
	/// Only re-arms the setup; delegates and the sound object stay cached because their null check
	/// still fails.
	/// </summary>
	public void InitGameData () {
		statePlayer = -1;
	}

	/// <summary>
	/// Runs once per state update, so every branch below must tolerate being repeated; the IsStart
	/// and OnClicked checks keep those repeats from restarting the timer or binding buttons twice.
	/// </summary>
	public void Execution () {
		
		// In NOState nothing runs, not even the one-time setup, so statePlayer keeps its value
		// until a real state arrives.
		if(JlhsPlayingState.NOState == GameStateManager.GameJudge.PlayingState) {
			return;
		}
		
		// On game over the handlers are removed but the method carries on; if statePlayer is still
		// -1 on this same call, the setup block below adds them back.
		if(GameStateManager.GameJudge.GameOver) {
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent -= OnStartTimerHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent -= OnStopTimerHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= OnAutoStopTimerHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= OnTimerUpHandler;
			GameStateManager.main.GameView.ScenesVO.BackGround.GetComponent<MouseEvent>().MouseRightClick -= OnMouseRightClickHandler;
		}
		
		// Setup runs only while statePlayer is -1, which caps the timer and right-click
		// subscriptions at one each per setup pass.
		if(-1 == statePlayer) {
			statePlayer = 0;
			
			// While this is true, ChuPai runs the CanOutCardExceptHongTaoSix / IsContainHongTaoSix
			// check; the first Execution in ChuPai state clears it.
			GameStateManager.GameJudge.IsTheFirstOutCard = true;
			
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);
			
			// OnClickChuPaiBtnEvents stands in for all four delegates and the sound, since all of
			// them are set together here.
			if(null == OnClickChuPaiBtnEvents) {
				OnClickChuPaiBtnEvents = OnChuPaiButtonHandler;
				OnClickTishiBtnEvents = OnClickTiShiButtonHandler;
				OnClickBuChuBtnEvents = OnBuChuButtonHandler;
				OnClickCancelTuoGuanBtnEvents = OnCancelTuoGuanButtonHandler;
				
				OutCardSound = GameStateManager.main.GameResource.ResourceInScenes.resSounds["ShowCard"];
				OutCardSound.audio.volume = 1.0f;
			}
			
			// The timer must be configured and subscribed before DisplayTimer; OnTimerUpHandler
			// then redraws LeftTime on every timer-up event.
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.Interval = 1.0f;
            
			// Each += here must be matched by the -= calls in RemoveTimerEvent and in the
			// game-over block, or a later setup pass leaves the handlers registered twice.
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent += OnStartTimerHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent += OnStopTimerHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent += OnAutoStopTimerHandler;
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent += OnTimerUpHandler;
			GameStateManager.main.GameView.ScenesVO.BackGround.GetComponent<MouseEvent>().MouseRightClick += OnMouseRightClickHandler;
		
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveToCenter();
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
		}
		
		if(JlhsPlayingState.WaitForChuPai == GameStateManager.GameJudge.PlayingState) {
			
			// TotalTime is reloaded from the configured OutCardsTime on every WaitForChuPai pass,
			// so each turn gets the full countdown.
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime = GameStateManager.main.GameModel.GaneCinfigData.OutCardsTime;
			
			// Seats in SitDown are skipped; OutPutMyCards and OutPutCardsOther put a seat in
			// SitDown once it has no cards left. The seat at CurrectPlayingStation becomes Playing
			// and every other seat Waitting.
			for(int i = 0; i < 4; i++) {
				if(GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState == JlhsRoleStateEnum.SitDown) {
					continue;
				}
				if(i == GameStateManager.CurrectPlayingStation) {
					GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].CurrectState = JlhsRoleStateEnum.Playing;
				} else {
					GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = JlhsRoleStateEnum.Waitting;
				}
			}

			// A new turn after at least one play (LastPlayingStation above -1) resets LastCardType
			// to NoCardType, so the next play is compared against no previous type.
			if(GameStateManager.IsNewTurn && GameStateManager.LastPlayingStation > -1) {
				GameStateManager.GameJudge.LastCardType = EnumJlhsCardType.NoCardType;
				
				// When the turn comes back to the seat that made the last play, all four seats'
				// out-card displays are cleared. Otherwise only the last player's display is
				// cleared, and only when that seat's GetLastCardCount is 0.
				if(GameStateManager.LastPlayingStation == GameStateManager.CurrectPlayingStation) {
					for(int i = 0; i < 4; i++) {
						if(!GameStateManager.main.GameView.RolesVO.RolesVO[i].OutCardListIsNull()) {
							GameStateManager.main.GameView.RolesVO.RolesVO[i].ClearOutCardList();
							GameStateManager.main.GameView.RolesVO.RolesVO[i].HideOutCard();
						}
					}
				} else {
					if(0 == GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.LastPlayingStation].GetLastCardCount()) {
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.LastPlayingStation].ClearOutCardList();
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.LastPlayingStation].HideOutCard();
					}
				}
				
				// Pass tips on all four seats are hidden for the new turn.
				for(int i = 0; i < 4; i++) {
					GameStateManager.main.GameView.RolesVO.RolesVO[i].DisplayFontTipPass(false);
				}
			}

			// CurrentPlayer's seat is acting, either by itself under IsTuoGuan or through the
			// buttons.
			if(GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection) {
				
				// The seat's previous out cards are cleared here; this empty CurrectOutCardList is
				// what lets ChuPai and ShowMessageNoCardBidThen go on this turn.
				if(!GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].OutCardListIsNull()) {
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ClearOutCardList();
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].HideOutCard();
				}
				
				// Under IsTuoGuan, a tip and the cancel button are shown, and OnAutoPutCardHandler
				// is subscribed and scheduled to run 2.0 seconds later through TimerInvoke. The
				// handler unsubscribes itself when it fires.
				if(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan) {
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipHosting(true);
				
					DisplayCancelTuoGuanButton();
					// The click delegate is bound only when ButtonAction.OnClicked is null, so
					// repeated Execution passes do not stack it.
					if(null == GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonCancelTuoGuan.GetComponent<ButtonAction>().OnClicked) {
						Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonCancelTuoGuan, OnClickCancelTuoGuanBtnEvents, true);
					}
					
					GameStateManager.main.OnTimerInvokeEvent += OnAutoPutCardHandler;
					GameStateManager.main.TimerInvoke(2.0f);
					
				} else {
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipPass(false);
		
					Common.FlashWindow();
					
					Debug.Log("===============================================出牌");
					
					// DisplayChuPaiButtons shows the gray BuChu variant instead of the active one
					// while IsNewTurn is set.
					DisplayChuPaiButtons();
					if(null == GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonChuPai.GetComponent<ButtonAction>().OnClicked) {
						Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonChuPai, OnClickChuPaiBtnEvents, true);
					}
					if(null == GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonTishi.GetComponent<ButtonAction>().OnClicked) {
						Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonTishi, OnClickTishiBtnEvents, true);
					}
					if(null == GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonBuChu.GetComponent<ButtonAction>().OnClicked) {
						Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonBuChu, OnClickBuChuBtnEvents, true);
					}
					
					// isMoveUp is false, so selected cards are not raised; on a first click with
					// no result, ShowMessageNoCardBidThen runs instead of GiveUpChuPai.
					TiShiChuPai(false, false, string.Empty);
					
					// Copies the judge state onto the seat after the buttons and the TiShiChuPai
					// call are done.
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RecordGameJudgeData(GameStateManager.GameJudge);
				}
				
			} else {
				// Another seat is acting; clearing IsNewTurn here means CurrentPlayer's next turn
				// shows the active BuChu button unless the flag is set again.
				if(GameStateManager.IsNewTurn) {
					GameStateManager.IsNewTurn = false;
				}
				
				// The IsStart guard keeps repeated Execution passes from restarting the countdown
				// mid-turn.
				if(!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
					GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
				}
			
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].DisplayFontTipPass(false);
				
				// The acting seat's previous out cards are cleared before its new play arrives.
				if(!GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].OutCardListIsNull()) {
					GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].ClearOutCardList();
					GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].HideOutCard();
				}
			}

			// Both branches end with the timer running and visible for whichever seat is acting.
			if(!GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
				GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
			}
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
			
		} else if(JlhsPlayingState.ChuPai == GameStateManager.GameJudge.PlayingState) {
			
			// The first ChuPai state ends the first-play rule that ChuPai enforces.
			if(GameStateManager.GameJudge.IsTheFirstOutCard) {
				GameStateManager.GameJudge.IsTheFirstOutCard = false;
			}
			
			// The timer pointer of the seat that just played is hidden.
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection);
			
			// CurrentPlayer's own play, as echoed back into CurrectChuPaiData.
			if(GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection == (int)GlobalClass.CurrentPlayer.DeskDirection) {
				
				HideChuPaiButtons();
				
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].DisplayFontTipPass(false);
				
				// When IsVisable is false, GetCountRenTen returns a count and fills the string by
				// ref. A count of 1 on a seat with CountLiangPai 0 shows a SingleRedTen prefab of
				// that string; a count of 1 on a seat that already has one replaces it with
				// DoubleRedTen and a fixed card string; a count of 2 shows DoubleRedTen with the
				// returned string.
				if(!GameStateManager.GameJudge.IsVisable) {
					string tmpRenTenCards1 = string.Empty;
					int tmpRenTenCount1 = GameStateManager.GameJudge.CurrectChuPaiData.GetCountRenTen(ref tmpRenTenCards1);
					
					if(1 == tmpRenTenCount1) {
						if(0 == GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CountLiangPai) {
							// Removes the last comma in the string; String.Remove throws if
							// LastIndexOf finds no comma and returns -1, so GetCountRenTen must
							// return a string that contains one.
							tmpRenTenCards1 = tmpRenTenCards1.Remove(tmpRenTenCards1.LastIndexOf(','),1);
							GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.SingleRedTen, tmpRenTenCards1);
						} else {
							GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].ClearLiangCardPrefab();
							tmpRenTenCards1 = "310,110";
							GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.DoubleRedTen, tmpRenTenCards1);
						}
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].PlayLiangCardPrefab();
					} else if(2 == tmpRenTenCount1) {
						tmpRenTenCards1 = tmpRenTenCards1.Remove(tmpRenTenCards1.LastIndexOf(','),1);
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.DoubleRedTen, tmpRenTenCards1);
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].PlayLiangCardPrefab();
					}
				}
				
				// The played cards are removed from the hand and drawn as out cards before the
				// OutCardType check below.
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RemoveOutCardVOFromCardList(GameStateManager.GameJudge.CurrectChuPaiData);
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DrawOutCards(GameStateManager.GameJudge.CurrectChuPaiData);
				
				// ChuPai sets OutCardType to 0 just before OutPutMyCards. When it is 0 here, the
				// type is recorded from CurrectOutCardList, LastPlayingStation is set to this seat
				// and the voice is played with IsTheFirst. IsTheFirst is then cleared, so only the
				// first such play passes true.
				if(0 == GameStateManager.GameJudge.OutCardType) {
					GameStateManager.GameJudge.RecordOutCardType(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectOutCardList);
					
					GameStateManager.LastPlayingStation = (int)GlobalClass.CurrentPlayer.DeskDirection;
					
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].HumanSound.PlaySoundWhenChuPai(GameStateManager.GameJudge.LastCardType, GameStateManager.GameJudge.LastOutCardCount, GameStateManager.GameJudge.LastMaxPoint, GameStateManager.IsTheFirst);
					
					if(GameStateManager.IsTheFirst) {
						GameStateManager.IsTheFirst = false;
					} 
					
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RemoveOutCardVOFromCardList(GameStateManager.GameJudge.CurrectChuPaiData);
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DrawOutCards(GameStateManager.GameJudge.CurrectChuPaiData);
					
					// The out cards are placed at this seat's entry in OutCardPositionList, then
					// the hand is moved to the middle and back to the side.
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOutCards(GameStateManager.GameJudge.OutCardPositionList[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection]);
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
				}
				
				// Once CurrentPlayer's seat has played, IsNewTurn is cleared and
				// DisplayChuPaiButtons stops graying BuChu.
				if(GameStateManager.IsNewTurn) {
					GameStateManager.IsNewTurn = false;
				} 
				
				string tmpRenTenCards = string.Empty;
				int tmpRenTenCount = GameStateManager.GameJudge.CurrectChuPaiData.GetCountRenTen(ref tmpRenTenCards);
				
				// A GetCountRenTen count of 2 plays "hongshi_show" on the object named "Main
				// Camera"; the same check runs for other seats below.
				if(2 == tmpRenTenCount) {
					MainCameraObject = GameObject.Find("Main Camera");
					MainCameraObject.animation.Play("hongshi_show");
				}
				
			} else {
				
				string tmpRenTenCards = string.Empty;
				int tmpRenTenCount = GameStateManager.GameJudge.CurrectChuPaiData.GetCountRenTen(ref tmpRenTenCards);
				
				if(2 == tmpRenTenCount) {					
					MainCameraObject = GameObject.Find("Main Camera");
					MainCameraObject.animation.Play("hongshi_show");
				}
				
				// Another seat played: its pass tip is hidden and its reveal prefab is handled as
				// in the branch above.
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].DisplayFontTipPass(false);
				
				if(!GameStateManager.GameJudge.IsVisable) {
					string tmpRenTenCards1 = string.Empty;
					int tmpRenTenCount1 = GameStateManager.GameJudge.CurrectChuPaiData.GetCountRenTen(ref tmpRenTenCards1);
					
					if(1 == tmpRenTenCount1) {
						if(0 == GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CountLiangPai) {
							tmpRenTenCards1 = tmpRenTenCards1.Remove(tmpRenTenCards1.LastIndexOf(','),1);
							GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.SingleRedTen, tmpRenTenCards1);
						} else {
							GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].ClearLiangCardPrefab();
							tmpRenTenCards1 = "310,110";
							GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.DoubleRedTen, tmpRenTenCards1);
						}
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].PlayLiangCardPrefab();
					} else if(2 == tmpRenTenCount1) {
						tmpRenTenCards1 = tmpRenTenCards1.Remove(tmpRenTenCards1.LastIndexOf(','),1);
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.DoubleRedTen, tmpRenTenCards1);
						GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].PlayLiangCardPrefab();
					}
				}
				
				// The seat's CurrectOutCardList is drawn and then sorted before OutPutCardsOther
				// records its type from it.
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].DrawOutCards(GameStateManager.GameJudge.CurrectChuPaiData);
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CurrectOutCardList.Sort();
				
				if(0 == GameStateManager.GameJudge.OutCardType) {
					OutPutCardsOther();
				}
			}
			
		} else if(JlhsPlayingState.Pass == GameStateManager.GameJudge.PlayingState) {	
			// The buttons are hidden only when the passing seat is CurrentPlayer's; the pass tip
			// and sound play for whichever seat passed.
			if(GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection) {
				HideChuPaiButtons();
			}
			
			GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].DisplayFontTipPass(true);
			GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].HumanSound.PlayPassSound();
		}
		
	}

	/// <summary>
	/// Stops the timer and unsubscribes the handlers but leaves statePlayer alone, so Execution
	/// subscribes again only after InitGameData resets it.
	/// </summary>
	public void OnEnd () {	
		RemoveTimerEvent();	
	}
	
	/// <summary>
	/// Any manual button press sets CountOverTime to 0, so OnAutoStopTimerHandler counts only
	/// back-to-back timeouts.
	/// </summary>
	private void OnChuPaiButtonHandler() {
		int count = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime;
		count = 0;
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime = count;
					
		ChuPai();
	}
	
	/// <summary>
	/// Validates the raised cards (GetOutCardWill) and either submits them or shows the
	/// illegal-rule tip for one second.
	/// </summary>
	private void ChuPai() {		
		// Returns without effect while the seat still holds out cards for this turn; Execution
		// clears them at the start of CurrentPlayer's turn.
		if((null != GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectOutCardList) && (GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectOutCardList.Count > 0)) {
			return;
		}
		
		// Under IsTuoGuan with nothing selected, the selection is cleared and OnRequestCancel is
		// called instead of submitting.
		if(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan) {
			if(0 == GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].GetOutCardWill().Count) {
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ClearOutCardsTishi();
				GameStateManager.main.OnRequestCancel();
				return;
			}
		}
		
		// On the first play, a hand for which CanOutCardExceptHongTaoSix is false must satisfy
		// IsContainHongTaoSix; otherwise the cards drop back and the tip shows.
		if(GameStateManager.GameJudge.IsTheFirstOutCard) {
			bool canOutCardVoExceptHongTaoSix = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CanOutCardExceptHongTaoSix();
			if(!canOutCardVoExceptHongTaoSix) {
				bool tmpResult = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsContainHongTaoSix();
				if(!tmpResult) {
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveAllCardsDown();
					GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ClearOutCardsTishi();
					ShowMessageIllegalCardRule();
					return;
				}
			}
		}
		
		// CompareCardType above 0 submits at once. 0 falls through to CompareMaxPoint, which must
		// also be above 0. A negative result is illegal; for example, a result of -1 goes to the
		// last branch and nothing is sent.
		int tmpChupaiResult = GameStateManager.GameJudge.CompareCardType(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].GetOutCardWill());
		if(tmpChupaiResult > 0) {
			RequestOutCard();
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection);
			HideChuPaiButtons();
			GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].DisplayFontTipPass(false);
			
			// OutCardType 0 tells the Execution echo for this seat to record the type, voice and
			// layout.
			GameStateManager.GameJudge.OutCardType = 0;
			OutPutMyCards();
			
		} else if(tmpChupaiResult == 0) {
			int tmpMaxPoint = GameStateManager.GameJudge.CompareMaxPoint(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].GetOutCardWill());
			
			if(tmpMaxPoint > 0) {
				// On this path the running timer is stopped before the request is sent.
				if(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
					GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
				}
				RequestOutCard();
				GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection);
				HideChuPaiButtons();
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].DisplayFontTipPass(false);
				
				GameStateManager.GameJudge.OutCardType = 0;
				OutPutMyCards();
			} else {
				// Equal type but no greater max point: the raised cards drop back, the
				// OutCardsTishi selection is cleared and the tip shows.
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveAllCardsDown();
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ClearOutCardsTishi();
				ShowMessageIllegalCardRule();
			}
	
		} else {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveAllCardsDown();
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ClearOutCardsTishi();
			ShowMessageIllegalCardRule();
		}
		
	}
	
	/// <summary>
	/// Reads GetOutCardWill before clearing the selection, so the ids reflect what was raised. Each
	/// id is followed by a comma, so ids 12 and 35 give "12,35,", and an empty selection gives an
	/// empty string.
	/// </summary>
	private void RequestOutCard() {
		List<JlhsCardVO> data = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].GetOutCardWill();
		string cardsId = string.Empty;
		
		foreach(var single in data) {
			cardsId += single.cardData.Id + ",";
		}
		
		data = null;
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ClearOutCardsTishi();
		GameStateManager.main.OnRequestOutCard(cardsId);
		
		// The same ids, prefixed with DeskIndex and "|", are loaded into CurrectChuPaiData so the
		// seat direction and cards are set before OutPutMyCards reads them.
		GameStateManager.GameJudge.CurrectChuPaiData.InitChuPaiDataList((int)GlobalClass.CurrentPlayer.DeskIndex + "|" + cardsId);
	}
	
	/// <summary>
	/// The handler is subscribed before TimerInvoke is called; it removes itself when it fires, so
	/// the tip hides after 1.0 second and the subscription does not pile up.
	/// </summary>
	private void ShowMessageIllegalCardRule() {
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipIllegalCardRule(true);
		
		GameStateManager.main.OnTimerInvokeEvent += HideMessageIllegalCardRule;
		GameStateManager.main.TimerInvoke(1.0f);
		
	}
	
	private void HideMessageIllegalCardRule(GameObject sender) {
		
		GameStateManager.main.OnTimerInvokeEvent -= HideMessageIllegalCardRule;
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipIllegalCardRule(false);
	}
	
	/// <summary>
	/// Skipped while the seat already holds out cards; otherwise it shows the NoCardBig tip for 1.0
	/// second by the same self-removing pattern.
	/// </summary>
	private void ShowMessageNoCardBidThen() {
		if((null != GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectOutCardList) && (GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectOutCardList.Count > 0)) {
			return;
		}
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipNoCardBig(true);
		
		GameStateManager.main.OnTimerInvokeEvent += HideMessageNoCardBidThen;
		GameStateManager.main.TimerInvoke(1.0f);
		
	}
	
	private void HideMessageNoCardBidThen(GameObject sender) {
		
		GameStateManager.main.OnTimerInvokeEvent -= HideMessageNoCardBidThen;
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipNoCardBig(false);
	}
	
	/// <summary>
	/// isMoveUp is true, so a found result raises the cards, and a first click with no result calls
	/// GiveUpChuPai.
	/// </summary>
	private void OnClickTiShiButtonHandler() {
		int count = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime;
		count = 0;
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime = count;
		
		TiShiChuPai(true, false, string.Empty);
	}
	
	/// <summary>
	/// A right click submits the raised cards only in WaitForChuPai and only on CurrentPlayer's
	/// turn.
	/// </summary>
	private void OnMouseRightClickHandler(GameObject sender) {
		if(JlhsPlayingState.WaitForChuPai == GameStateManager.GameJudge.PlayingState) {
			if(GameStateManager.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection) {
				return;
			}
			ChuPai();
		}
	}

	/// <summary>
	/// On a first click, Tishi searches against the judge's last type, max point and count. On
	/// later clicks, the values come from the judge on the first one after a play and from the
	/// current OutCardsTishi selection after that.
	/// </summary>
	private void TiShiChuPai(bool isMoveUp, bool isContain, string cardIdContain) {
		bool tishiResult = false;
		
		if(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].isTheFistClickTishiButton()) {
			// A first click re-arms isFirstClickTiShi, so the next click again starts from the
			// judge's values.
			isFirstClickTiShi = true;
			
			tishiResult = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].Tishi(GameStateManager.GameJudge.LastCardType, GameStateManager.GameJudge.LastMaxPoint, GameStateManager.GameJudge.LastOutCardCount, isMoveUp, isContain, cardIdContain);
			
			if(!tishiResult) {
				if(isMoveUp) {
					GiveUpChuPai();
				} else {
					ShowMessageNoCardBidThen();
				}
			}
			
		} else {
			EnumJlhsCardType tishiCardType;
			int maxPoint;
			int outCount;
			
			if(isFirstClickTiShi) {
				tishiCardType = GameStateManager.GameJudge.LastCardType;
				maxPoint = GameStateManager.GameJudge.LastMaxPoint;
				outCount = GameStateManager.GameJudge.LastOutCardCount;
				isFirstClickTiShi = false;
			} else {
				tishiCardType = GameStateManager.GameJudge.AnalyzeCardStyleWithOutCardWill(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].OutCardsTishi);
				// A selection analysed as SingleRenTen falls back to the judge's values instead of
				// its own max point and count.
				if(EnumJlhsCardType.SingleRenTen == tishiCardType) {
					tishiCardType = GameStateManager.GameJudge.LastCardType;
					maxPoint = GameStateManager.GameJudge.LastMaxPoint;
					outCount = GameStateManager.GameJudge.LastOutCardCount;
				} else {
					maxPoint = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].GetMaxPointAtOutCardsTishi();
					outCount = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].OutCardsTishi.Count;
				}
			}
			
			// A DoubleRedTen selection likewise searches with the judge's last values.
			if(EnumJlhsCardType.DoubleRedTen != tishiCardType) {
				tishiResult = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].Tishi(tishiCardType, maxPoint, outCount, isMoveUp, isContain, cardIdContain);
			} else {
				tishiResult = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].Tishi(GameStateManager.GameJudge.LastCardType, GameStateManager.GameJudge.LastMaxPoint, GameStateManager.GameJudge.LastOutCardCount, isMoveUp, isContain, cardIdContain);
			}
			
			// A failed search clears OutCardsTishi and calls again; only this branch recurses, so
			// the recursion stops once Tishi succeeds or isTheFistClickTishiButton reports a first
			// click.
			if(!tishiResult) {
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].OutCardsTishi.Clear();
				TiShiChuPai(isMoveUp, isContain, cardIdContain);
			}
		}
		
	}
	
	/// <summary>
	/// Resets the timeout counter like the other buttons, then gives up the turn.
	/// </summary>
	private void OnBuChuButtonHandler() {
		int count = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime;
		count = 0;
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime = count;
		
		GiveUpChuPai();
	}
	
	/// <summary>
	/// Hides the buttons, lowers raised cards, stops a running timer and clears the selection
	/// before calling OnRequestPass.
	/// </summary>
	private void GiveUpChuPai() {
		HideChuPaiButtons();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveAllCardsDown();
		if(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
		}
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ClearOutCardsTishi();
		GameStateManager.main.OnRequestPass();
	}
	
	/// <summary>
	/// Clears IsTuoGuan and the timeout counter, so two more timeouts are needed before
	/// OnAutoStopTimerHandler sets it again.
	/// </summary>
	private void OnCancelTuoGuanButtonHandler() {
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan = false;
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime = 0;
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipHosting(false);
		HideCancelTuoGuanButtons();
	}
	
	private void HideChuPaiButtons() {	
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonChuPai();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonTishi();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonBuChu();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonBuChuGray();
	}
	
	/// <summary>
	/// While IsNewTurn is set, only the gray BuChu is shown.
	/// </summary>
	private void DisplayChuPaiButtons() {
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonChuPai();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonTishi();
		if(!GameStateManager.IsNewTurn) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonBuChu();	
		} else {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonBuChuGray();
		}
	}
	
	private void HideCancelTuoGuanButtons() {
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonCancelTuoGuan();
	}
	
	private void DisplayCancelTuoGuanButton() {
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonCancelTuoGuan();
	}
	
	/// <summary>
	/// Runs when the timer starts: mini info is refreshed and the pointer shown for the seat at
	/// CurrectPlayingStation.
	/// </summary>
	private void OnStartTimerHandler() {
		GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].FlushMiniInfo();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimerPoint(GameStateManager.CurrectPlayingStation);
	}
	
	/// <summary>
	/// LeftTime is passed to the display on every timer-up event.
	/// </summary>
	private void OnTimerUpHandler() {
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.UpdateTimeCount(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.LeftTime);
	}
	
	/// <summary>
	/// Stops the mini info refresh and hides the pointer of CurrectPlayingStation.
	/// </summary>
	private void OnStopTimerHandler() {
		GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].StopFlushMiniInfo();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
	}
	
	/// <summary>
	/// Runs when the countdown runs out. Besides the display cleanup, it acts only in WaitForChuPai
	/// on CurrentPlayer's turn; in any other state nothing after the cleanup runs.
	/// </summary>
	private void OnAutoStopTimerHandler() {
		
		GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.CurrectPlayingStation].StopFlushMiniInfo();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
			
		if(JlhsPlayingState.WaitForChuPai == GameStateManager.GameJudge.PlayingState && GameStateManager.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection) {
			return;
		}
		
		// CountOverTime goes up by one per timeout: the first timeout gives 0 to 1, and the second
		// gives 1 to 2, which reaches the threshold of 2 and sets IsTuoGuan with its tip and
		// cancel button.
		if(JlhsPlayingState.WaitForChuPai == GameStateManager.GameJudge.PlayingState && GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection) {
			int count = GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime;
			count++;
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime = count;

			if(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CountOverTime >= 2) {
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsTuoGuan = true;
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveAllCardsDown();
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipHosting(true);
			
				DisplayCancelTuoGuanButton();
				if(null == GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonCancelTuoGuan.GetComponent<ButtonAction>().OnClicked) {
					Common.SetButtonEnable(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonCancelTuoGuan, OnClickCancelTuoGuanBtnEvents, true);
				}
				
				
				// On a new turn the seat must play, so TiShiChuPai(true) raises a found result and
				// ChuPai submits it. Otherwise the seat gives up the turn; this is the same in
				// both branches.
				if(GameStateManager.IsNewTurn) {
					TiShiChuPai(true, false, string.Empty);
					ChuPai();
					Debug.Log("超时托管出牌！！！！！！！！！！！");
				} else {
					GiveUpChuPai();
				}
				
			} else {
				if(GameStateManager.IsNewTurn) {
					TiShiChuPai(true, false, string.Empty);
					ChuPai();
					Debug.Log("超时出牌！！！！！！！！！！！");
				} else {
					GiveUpChuPai();
				}
			}
			

		}
	}
	
	/// <summary>
	/// Unsubscribes first so the callback runs once per TimerInvoke, then plays on a new turn or
	/// gives up the turn otherwise, as on a timeout.
	/// </summary>
	private void OnAutoPutCardHandler(GameObject sender) {
		GameStateManager.main.OnTimerInvokeEvent -= OnAutoPutCardHandler;
		if(GameStateManager.IsNewTurn) {
			TiShiChuPai(true, false, string.Empty);
			ChuPai();
		} else {
			GiveUpChuPai();
		}
	}
	
	/// <summary>
	/// Needs CurrectChuPaiData already set by RequestOutCard, since it removes and draws those
	/// cards and places them by that data's SeatDirection.
	/// </summary>
	private void OutPutMyCards() {
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RemoveOutCardVOFromCardList(GameStateManager.GameJudge.CurrectChuPaiData);
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DrawOutCards(GameStateManager.GameJudge.CurrectChuPaiData);
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOutCards(GameStateManager.GameJudge.OutCardPositionList[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection]);
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].SortCards();
		
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
		GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
		
		PlayOutCardSound();
		
		// A new play restarts the TiShiChuPai cycle from the judge's values.
		isFirstClickTiShi = true;
		
		// A seat with no cards left goes to SitDown, which the seat loop in Execution then skips.
		if(GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].IsOutAllCards()) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CurrectState = JlhsRoleStateEnum.SitDown;
		}
	}
	
	private void OutPutCardsOther() {
		// Records the type from the seat's sorted CurrectOutCardList, then plays the voice only if
		// OutCardType is still 0 afterwards.
		GameStateManager.GameJudge.RecordOutCardType(GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CurrectOutCardList);
		
		isFirstClickTiShi = true;
		
		if(0 == GameStateManager.GameJudge.OutCardType) {
			GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].HumanSound.PlaySoundWhenChuPai(GameStateManager.GameJudge.LastCardType, GameStateManager.GameJudge.LastOutCardCount, GameStateManager.GameJudge.LastMaxPoint, GameStateManager.IsTheFirst);
			
			if(GameStateManager.IsTheFirst) {
				GameStateManager.IsTheFirst = false;
			} 
		}
		
		GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].ShowOutCards(GameStateManager.GameJudge.OutCardPositionList[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection]);
		
		// LastPlayingStation is what Execution compares against CurrectPlayingStation on the next
		// new turn to decide whose displays to clear.
		GameStateManager.LastPlayingStation = GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection;
		
		PlayOutCardSound();
		
		// A seat with a GetLastCardCount of 0 goes to SitDown.
		if(0 == GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].GetLastCardCount()) {
			Debug.Log(GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].GetLastCardCount());
			GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.CurrectChuPaiData.SeatDirection].CurrectState = JlhsRoleStateEnum.SitDown;
		}
	}
	
	private void PlayOutCardSound() {
		// Random.value * 100 % 2 cast to int gives 0 or 1; for example 0.437 becomes 43.7, then
		// 1.7, then 1, which picks "ShowCard_1".
		int outCardCount = (int)(UnityEngine.Random.value * 100.0f % 2.0f);
		if(1 == outCardCount) {
			OutCardSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["ShowCard_1"] as AudioClip;
		} else {
			OutCardSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["ShowCard_2"] as AudioClip;
		}
		OutCardSound.audio.Play();
	}
	
	/// <summary>
	/// Stops a running timer before removing the four timer handlers and the right-click handler.
	/// </summary>
	private void RemoveTimerEvent() {
		if(GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart) {
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
		}
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent -= OnStartTimerHandler;
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= OnTimerUpHandler;
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent -= OnStopTimerHandler;
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= OnAutoStopTimerHandler;
		GameStateManager.main.GameView.ScenesVO.BackGround.GetComponent<MouseEvent>().MouseRightClick -= OnMouseRightClickHandler;
	}
	
	/// <summary>
	/// Reports whether Dispose has run.
	/// </summary>
	public bool IsDisposed {
		get { return this.isDisposed; }
	}

	/// <summary>
	/// Explicit disposal; SuppressFinalize then skips the finalizer because the cleanup is already
	/// done.
	/// </summary>
	public void Dispose () {
		Dispose (true);
		GC.SuppressFinalize (this);
	}

	/// <summary>
	/// The delegate fields are cleared only when disposing; GameStateManager and OutCardSound are
	/// cleared on both paths. isDisposed is set outside the check, so a second call does nothing
	/// more.
	/// </summary>
	protected void Dispose (bool Diposing) {
		if (!isDisposed) {
			if (Diposing) {
				OnClickChuPaiBtnEvents = null;
				OnClickTishiBtnEvents = null;
				OnClickBuChuBtnEvents = null;
			}

			GameStateManager = null;
			
			OutCardSound = null;
		}

		isDisposed = true;
	}
	
	/// <summary>
	/// Runs only if Dispose was never called, and then skips the delegate clearing.
	/// </summary>
	~JlhsGameStateStartRound() {
		Dispose (false);
	}
}
