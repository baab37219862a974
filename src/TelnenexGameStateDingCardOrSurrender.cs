/*
 * Runs one polled game-state phase in which the local player's seat may be offered DingPai,
 * surrender and FangQi buttons under the scene's shared countdown timer. Execution is called
 * repeatedly, and statePlayer moves it through three stages: -1 builds the timer and buttons, 0
 * starts the timer once and then watches seat flags and the judge, and 1 tears down the timer
 * handlers, buttons and wait tip. Button and timer handlers stop the timer, drop its handlers and
 * pass the choice to main's request methods. Results come back only through shared state such as
 * HasDingPai, CountCancel and GameJudge, which Execution reads on later calls. InitGameData must
 * reset the stage before the state is reused, and OnEnd cleans up when the state is left early.
 */
using System;
using UnityEngine;
using TelnenexGameStateManager = YbhsGameStateManager;
using ITelnenexGameState = IYbhsGameState;
using TelnenexTimer = YbhsTimer;
using TelnenexResourceInAssetsBundle = YbhsResourceInAssetsBundle;

		public class TelnenexGameStateDingCardOrSurrender : IDisposable, ITelnenexGameState
		{
                private TelnenexGameStateManager GameStateManager;
		/// <summary>
		/// Stage of this phase: -1 means setup has not run yet, 0 means timing and waiting, and 1
		/// means finished. It is set to -1 by both the constructor and InitGameData.
		/// </summary>
		private int statePlayer;
		/// <summary>
		/// These delegates are handed to Common.SetButtonEnable when the buttons are shown, and
		/// Dispose clears them.
		/// </summary>
		private ButtonAction.BtnEvents OnClickDingPaiBtnEvents;
		private ButtonAction.BtnEvents OnClickSurrenderBtnEvents;
		private ButtonAction.BtnEvents OnClickFangQiBtnEvents;
                /// <summary>
                /// Index (0 to 3) of the seat whose HasDingPai flag was consumed in stage 0, or -1
                /// while no seat has been seen.
                /// </summary>
                private int dingPaiSeat;
				
				private bool isDisposed;
				/// <summary>
				/// Execution runs many times in stage 0, so this flag keeps StartTiming and
				/// DisplayTimer to a single call per round.
				/// </summary>
				private bool timerStarted;

			public TelnenexGameStateDingCardOrSurrender(TelnenexGameStateManager GameStateManager)
			{
				this.isDisposed = false;
				this.GameStateManager = GameStateManager;
				this.statePlayer = -1;
				this.dingPaiSeat = -1;
				this.OnClickDingPaiBtnEvents = null;
				this.OnClickSurrenderBtnEvents = null;
				this.OnClickFangQiBtnEvents = null;
			}
	
			/// <summary>
			/// Resets the stage to -1 so the next Execution runs setup again. CountCancel is not
			/// cleared here; the setup block sets it to 0.
			/// </summary>
			public void InitGameData()
			{
				this.statePlayer = -1;
				this.timerStarted = false;
                        this.dingPaiSeat = -1;               
			}

			public void Execution()
			{
				// This runs before the setup check. On a call where statePlayer is still -1, the
				// setup block below subscribes the four timer handlers again after this removal.
				if (this.GameStateManager.GameJudge.GameOver)
				{
						this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent -= new TelnenexTimer.EventHandler(this.OnStartTimerHandler);
                          	this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent -= new TelnenexTimer.EventHandler(this.OnStopTimerHandler);
						this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= new TelnenexTimer.EventHandler(this.OnAutoStopTimerHandler);
						this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= new TelnenexTimer.EventHandler(this.OnTimerUpHandler);
				}
				// Runs only once per round, because statePlayer becomes 0 straight away. The timer
				// ticks every 1 second for the configured DingCardOrSurrenderTime.
				if (statePlayer == -1)//初始化
				{
					statePlayer = 0;
					GameStateManager.CountCancel = 0;
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.Interval = 1f;
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.TotalTime = this.GameStateManager.main.GameModel.GaneCinfigData.DingCardOrSurrenderTime;
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideAllTimerPoint();
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent += new TelnenexTimer.EventHandler(this.OnStartTimerHandler);
                          	this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent += new TelnenexTimer.EventHandler(this.OnStopTimerHandler);
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent += new TelnenexTimer.EventHandler(this.OnAutoStopTimerHandler);
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent += new TelnenexTimer.EventHandler(this.OnTimerUpHandler);
					
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveToCenter();
					
					// Both abilities are read from the local player's seat, which is indexed by
					// casting DeskDirection to int.
					bool canDingPai = this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CanDingPai;
					bool canSurrender = this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CanSurrender;
					// Counts the buttons shown before FangQi, so DisplayButtonFangQi can choose
					// its slot. With DingPai only, tipCount is 1; with surrender as well, it is 2.
					int tipCount = 0;
					if (canDingPai)
					{
	                              Common.FlashWindow();//客户端跳动
                                        this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonDingPai();
						this.OnClickDingPaiBtnEvents = new ButtonAction.BtnEvents(this.OnClickDingPaiButtonHandler);
						Common.SetButtonEnable(this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonDingPai, this.OnClickDingPaiBtnEvents, true);
						tipCount++;
						if (canSurrender)
						{
	                                    this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonTouXiang();
							this.OnClickSurrenderBtnEvents = new ButtonAction.BtnEvents(this.OnClickSurrenderButtonHandler);
							Common.SetButtonEnable(this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonTouXiang, this.OnClickSurrenderBtnEvents, true);
							tipCount++;
						}
	                              this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.DisplayButtonFangQi(tipCount); //放弃按钮有2个位置 一种是作为第1个按钮时候 一种是作为第2个
						this.OnClickFangQiBtnEvents = new ButtonAction.BtnEvents(this.OnClickFangQiButtonHandler);
						Common.SetButtonEnable(this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi, this.OnClickFangQiBtnEvents, true);
					}
					else
					{  
						// A seat that cannot DingPai gets no buttons at all, only the wait tip, so
						// FangQi is never offered here.
						this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForDingCard(true);
					}
				}
				if (statePlayer == 0)
				{
					if(!this.timerStarted)
					{	
						this.timerStarted = true;
						this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StartTiming();
						this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
					}
					// Scans seats 0 to 3 in order, and the first seat with HasDingPai wins because
					// of the break. Clearing the flag stops later calls from replaying its sounds.
					// Setting statePlayer to 1 makes the teardown block below run on this same
					// call.
					for(int i = 0; i < 4; i++){
						if (GameStateManager.main.GameView.RolesVO.RolesVO[i].HasDingPai)
						{							
							if(this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
							{	
								this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
							}
							this.RemoveTimerEvent();							
							statePlayer = 1;
							RemoveAllButton();							
							
							GameStateManager.main.GameView.RolesVO.RolesVO[i].HumanSound.PlayDingCardSound();//描述打鼎动作的声音
							GameStateManager.main.GameView.RolesVO.RolesVO[i].PlayDingPaiPrefab();//放置鼎牌声音在此函数里
							
							// The clip is looked up by name in the shared Sounds table. The "as"
							// cast gives null when the entry is not an AudioClip.
							GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = TelnenexResourceInAssetsBundle.Sounds["DingPai"] as AudioClip;
							GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
							GameStateManager.main.GameView.RolesVO.RolesVO[i].HasDingPai = false;
							this.dingPaiSeat = i;
							break;
						}
					}
					// Surrender has been resolved when GameOver is set and SurrenderSeat is 0 or
					// more. GameOver is then reset to false, so these surrender effects and the
					// unsubscribe at the top of Execution do not repeat on the next call.
					if(this.GameStateManager.GameJudge.GameOver && this.GameStateManager.GameJudge.SurrenderSeat > -1){
						statePlayer = 1;
						if(this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
						{	
							this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
						}
						this.RemoveTimerEvent();				
						RemoveAllButton();
						
						GameStateManager.main.GameView.RolesVO.RolesVO[this.GameStateManager.GameJudge.SurrenderSeat].HumanSound.PlaySurrenderSound();
						GameStateManager.main.GameView.ScenesVO.ScenesTips.InitSurrender();
						GameStateManager.main.GameView.ScenesVO.ScenesTips.playSurrenderPrefabs();	
	                              GameStateManager.GameJudge.GameOver = false;
	                              GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForDingCard(false);                              
					}
				}
				// This check runs on every call. For example, with CountDingPai equal to 3, a
				// CountCancel of 1 or 2 shows the wait tip, and a CountCancel of 3 ends the phase.
				// If CountDingPai is 0, the 0 == 0 case sets stage 1 on the very first call, right
				// after setup.
				if (GameStateManager.CountCancel > 0 && GameStateManager.CountCancel < GameStateManager.GameJudge.CountDingPai)
				{
					this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForDingCard(true);
				}
				else if (GameStateManager.CountCancel == GameStateManager.GameJudge.CountDingPai)
				{
					this.statePlayer = 1;
				}
				// The teardown repeats on every later call while statePlayer stays 1. It stops the
				// timer only when it is running, and it hides whatever buttons and tip remain.
				if (statePlayer == 1)
				{
					if (this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
					{
						this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
					}
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent -= new TelnenexTimer.EventHandler(this.OnStartTimerHandler);
                         		this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= new TelnenexTimer.EventHandler(this.OnTimerUpHandler);
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent -= new TelnenexTimer.EventHandler(this.OnStopTimerHandler);
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= new TelnenexTimer.EventHandler(this.OnAutoStopTimerHandler);
                                   this.RemoveAllButton();
                              this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForDingCard(false);                              
				}
			}

			/// <summary>
			/// Does not change statePlayer or timerStarted, so InitGameData is still needed before
			/// the state runs again.
			/// </summary>
			public void OnEnd()//用于强制从该状态跳开,从而设置一些预备值.
			{
				this.RemoveAllButton();
				this.RemoveTimerEvent();
                        this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForDingCard(false);
			}

			/// <summary>
			/// The timer is stopped and its handlers removed before the request is sent. Without
			/// this, a later auto-stop could still fire OnAutoStopTimerHandler and send a FangQi
			/// cancel. The buttons stay visible until Execution sees HasDingPai or the phase ends.
			/// </summary>
			private void OnClickDingPaiButtonHandler()
			{
				if (this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
				{
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
				}
				this.RemoveTimerEvent();
				this.GameStateManager.main.OnRequestDingCard();
			}


			/// <summary>
			/// Same teardown as DingPai, but the timer display is also hidden, because the
			/// surrender outcome only arrives later through GameJudge.
			/// </summary>
			private void OnClickSurrenderButtonHandler()
			{
				if (this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
				{
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
				}
				this.RemoveTimerEvent();
				this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
				this.GameStateManager.main.OnRequestSurrender();
			}

			/// <summary>
			/// The buttons are removed first so a second click cannot send another request. This
			/// handler also serves as the timeout action in OnAutoStopTimerHandler.
			/// </summary>
			private void OnClickFangQiButtonHandler()
			{
				RemoveAllButton();
				this.RemoveTimerEvent();
				this.GameStateManager.main.OnRequestCancel();
			}

			/// <summary>
			/// Hides both the normal and Gray versions of each button. It then clears OnClicked on
			/// each button's ButtonAction, so the hidden buttons no longer point at this state's
			/// handlers.
			/// </summary>
			private void RemoveAllButton()
			{
				this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonDingPai();
				this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonDingPaiGray();
				this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonTouXiang();
				this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonTouXiangGray();
				this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonFangQi();
				if (this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonDingPai.GetComponent<ButtonAction>().OnClicked != null)
				{
					this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonDingPai.GetComponent<ButtonAction>().OnClicked = null;
				}
				if (this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonTouXiang.GetComponent<ButtonAction>().OnClicked != null)
				{
					this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonTouXiang.GetComponent<ButtonAction>().OnClicked = null;
				}
				if (this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi.GetComponent<ButtonAction>().OnClicked != null)
				{
					this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.ButtonFangQi.GetComponent<ButtonAction>().OnClicked = null;
				}
			}
			
			/// <summary>
			/// When timing starts, the seat's FlushMiniInfo is turned on and the timer points are
			/// cleared.
			/// </summary>
			private void OnStartTimerHandler()
			{
				this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].FlushMiniInfo();
                          this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideAllTimerPoint();
			}

                     /// <summary>
                     /// On each tick, the displayed count is set from the timer's LeftTime.
                     /// </summary>
                     private void OnTimerUpHandler()
                     {
                          this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.UpdateTimeCount(this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.LeftTime);
                     }

                     /// <summary>
                     /// Undoes the start handler: it stops FlushMiniInfo and clears the timer
                     /// points.
                     /// </summary>
                     private void OnStopTimerHandler()
                     {
                          this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].StopFlushMiniInfo();
                          this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideAllTimerPoint();
                     }

			/// <summary>
			/// Runs when the countdown ends on its own. Buttons and the mini info are cleared for
			/// every seat. Only a seat that was offered DingPai also sends a FangQi cancel, so a
			/// timeout counts as declining.
			/// </summary>
			private void OnAutoStopTimerHandler()
			{
               	this.RemoveAllButton();
                          this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].StopFlushMiniInfo();
                          this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideAllTimerPoint();

                         bool canDingPai = this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].CanDingPai;
                         if (canDingPai)
                         {
			          this.OnClickFangQiButtonHandler();
                         }
			}

			/// <summary>
			/// Shared by the click handlers, the stage 0 exits and OnEnd. It stops a running timer,
			/// then unsubscribes all four handlers so later timer events no longer reach this
			/// state.
			/// </summary>
			private void RemoveTimerEvent()
			{
				if (this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
				{
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
				}
				this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStartTimerEvent -= new TelnenexTimer.EventHandler(this.OnStartTimerHandler);
                          this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnTimerUpEvent -= new TelnenexTimer.EventHandler(this.OnTimerUpHandler);
                          this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnStopTimerEvent -= new TelnenexTimer.EventHandler(this.OnStopTimerHandler);
                          this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.OnAutoStopTimerEvent -= new TelnenexTimer.EventHandler(this.OnAutoStopTimerHandler);
			}

			public bool IsDisposed
			{
				get
				{
					return isDisposed;
				}
			}

			/// <summary>
			/// Frees resources through the dispose path and suppresses the finalizer, since the
			/// work is already done.
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// The delegate fields are cleared only on an explicit Dispose. GameStateManager is
			/// dropped on both paths, and isDisposed makes repeated calls do nothing.
			/// </summary>
			protected void Dispose(bool Diposing)
			{
				if(!this.isDisposed)
				{
					if (Diposing) {
						this.OnClickDingPaiBtnEvents = null;
						this.OnClickSurrenderBtnEvents = null;
						this.OnClickFangQiBtnEvents = null;
					}
					this.GameStateManager = null;
				}
				this.isDisposed = true;
			}

			/// <summary>
			/// The finalizer passes false, so only the GameStateManager reference is released.
			/// </summary>
			~TelnenexGameStateDingCardOrSurrender()
			{
				this.Dispose(false);
			}
}
