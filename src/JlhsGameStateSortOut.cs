/*
 * Plays the sorting animation for the local player's hand, then replays server messages that were
 * queued on JlhsMain while it ran. The first Execution starts the waitForSortOut coroutine. The
 * coroutine moves the cards to the middle, sorts them and moves them back, enables dragging and
 * double-click, and sets all four roles to waiting. It then drains the queued phase, bid, Liang
 * and Jiu messages. controllerNo is the step counter shared by Execution, the coroutine and
 * InitGameData.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class JlhsGameStateSortOut : IDisposable , IYbhsGameState
{
	private JlhsGameStateManager GameStateManager;
	//控制進入遊戲開始和回合開始的流程，不然會重複呼叫
	private int controllerNo;
	//清除資源旗標
	private bool isDisposed;
	
	public JlhsGameStateSortOut( JlhsGameStateManager GameStateManager )
	{
		this.isDisposed = false;
		this.GameStateManager = GameStateManager;
		this.controllerNo = 0;
	}
	
	#region IYbhsGameState Members

	public void Execution()
	{
		if( this.controllerNo == 0 )
		{
			this.controllerNo = 1;
			this.GameStateManager.main.StartCoroutine( waitForSortOut() );
		}
		// Only once the coroutine has reached 4 does a later Execution rearm the state; calls made
		// while it runs start nothing new.
		if( this.controllerNo == 4 )
		{
			this.controllerNo = 0;
		}
	}

	public void InitGameData()
	{
		this.controllerNo = 0;
	}

	public void OnEnd()
	{
		//這裡為補償動作,因為手指速度過快中間有幾張牌會停留在整理區,這裡是保險動作,先執行一次
		this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].SortCards();
		this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].MoveCardsToMiddle();
		this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].MoveCardsToSide();
	}
	
	/// <summary>
	/// 等待動畫做完處理
	/// 第一次到中間整理
	/// 第二次等待整理動畫後再歸回原位
	/// </summary>
	/// <returns></returns>
	private IEnumerator waitForSortOut()
	{
		this.controllerNo = 2;
		yield return new WaitForSeconds( 0.015f );
		// If InitGameData resets controllerNo during the wait, this move and the later side move
		// are skipped, though SortCards below still runs.
		if( this.controllerNo == 2 )
		{
			this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].MoveCardsToMiddle();
			this.controllerNo = 3;
		}
		yield return new WaitForSeconds( 0.3f );
		this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].SortCards();
		if( this.controllerNo == 3 )
		{
			this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].MoveCardsToSide();
			this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].MoveCardsToSide();
			this.controllerNo = 4;
			//用背景圖來實現拖曳效果
			//把卡片加入背景播放事件
			this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].AddCardsEvent();
			//增加滑鼠雙擊事件
			this.GameStateManager.main.GameView.AddMouseDoubleClickEvent();
			for( int i = 0; i < 4; ++i )
			{
				this.GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = JlhsRoleStateEnum.Waitting;
			}
			
			//如果換階段訊息先到,就先處理換階段的狀況
			while( JlhsMain.PhaseGotoMessageList.Count > 0 )
			{
				//如果換階段反而比較早到,
				if( this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart )
				{
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
				}
				
				this.GameStateManager.GameStateFromServer = JlhsMain.PhaseGotoMessageList[0].phaseID;
				this.GameStateManager.StateCurrect.OnEnd();
				
				if( this.GameStateManager.GameStateFromServer == 1 )
				{
					this.GameStateManager.StateCurrect = this.GameStateManager.StateBidCard;
				}
				else if( this.GameStateManager.GameStateFromServer == 3 )//結算狀態
				{
					this.GameStateManager.StateBidCard.OnEnd();
					this.GameStateManager.StateCurrect = this.GameStateManager.StateStartRound;
				}
				this.GameStateManager.Execution();
				
				JlhsMain.PhaseGotoMessageList.RemoveAt( 0 );
			}
			JlhsMain.PhaseGotoMessageList.Clear();
			
			while( JlhsMain.BidCardResponseDataList.Count > 0 )
			{
				//如果換階段反而比較早到,
				if( this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart )
				{
					this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
				}
				// Each queued bid response is replayed as a bid turn: the judge waits for a bid,
				// the bid time is recorded and the acting seat comes from the response's station
				// before the manager runs.
				this.GameStateManager.GameJudge.PlayingState = JlhsPlayingState.WaitForBidCard;
				this.GameStateManager.GameJudge.RecordJiaoPaiTime();
				this.GameStateManager.CurrectPlayingStation = (int)JlhsGameConfigData.GetPlayerDirection( JlhsMain.BidCardResponseDataList[ 0 ].station );
				this.GameStateManager.Execution();
				JlhsMain.BidCardResponseDataList.RemoveAt( 0 );
			}
			JlhsMain.BidCardResponseDataList.Clear();
			
			//在叫牌後
			//如果亮牌訊息先到,就先處理換階段的狀況
			if( JlhsMain.LiangResponseDataList.Count > 0 )
			{
				this.GameStateManager.GameJudge.RecordLiangCardResult( JlhsMain.LiangResponseDataList[0].liangCardResult );
				this.GameStateManager.GameJudge.PlayingState = JlhsPlayingState.LiangPai;
				
				this.GameStateManager.StateBidCard.OnEnd();
				this.GameStateManager.GameJudge.IsVisable = true;
				this.GameStateManager.StateCurrect = this.GameStateManager.StateLiangCard;
				this.GameStateManager.Execution();
				JlhsMain.LiangResponseDataList.Clear();
			}
			
			// This is checked after the Liang block, so when both lists hold data the Liang state
			// runs first and the Jiu state follows in the same pass.
			if( JlhsMain.JiuResponseDataList.Count > 0 )
			{
				this.GameStateManager.GameJudge.PlayingState = JlhsPlayingState.JiuPai;
				this.GameStateManager.GameJudge.RecordLiangCardResult( JlhsMain.JiuResponseDataList[0].liangCardResult );
				this.GameStateManager.GameJudge.RecordJiuCardResult( JlhsMain.JiuResponseDataList[0].jiuCardResult );
				
				this.GameStateManager.StateBidCard.OnEnd();
				this.GameStateManager.GameJudge.IsVisable = true;
				this.GameStateManager.StateCurrect = this.GameStateManager.StateJiuCard;
				this.GameStateManager.Execution();
				JlhsMain.JiuResponseDataList.Clear();
			}
		}
	}
	
	#endregion
	#region IYbhsGameObject Members

	public bool IsDisposed
	{
		get
		{
			return this.isDisposed;
		}
	}

	public void Dispose()
	{
		this.Dispose( true );
		GC.SuppressFinalize( this );
	}

	/// <summary>
	/// The manager reference is dropped at most once, while isDisposed is set on every call.
	/// </summary>
	protected  void Dispose( bool Diposing )
	{
		if( !this.isDisposed )
		{
			if( Diposing )
			{
			}
			
			this.GameStateManager = null;
		}
		this.isDisposed = true;
	}

	#endregion	
	~JlhsGameStateSortOut()
	{
		Dispose( false );
	}
}
