/*
 * Runs the shuffle phase of a round. The first Execution after construction or InitGameData clears
 * the judge's game-over flag, hides each seat's ready bubble and marks the local player and all
 * seated users as playing. The shuffle animation and sound then start once, with a three-second
 * timer registered on the main object. EnterNextPhase answers that timer by removing the animation
 * and handing control to the deal state.
 */
using UnityEngine;
using System;

public class JlhsGameStateShuffling : IDisposable , IYbhsGameState
{
	private JlhsGameStateManager GameStateManager;
	//洗牌動畫
	private GameObject ShufflingPrefab;
	//是否已經產生洗牌
	private bool isPlayShufflingPrefab;
	//紀錄目前步驟
	private int currectStatus;
	//洗牌音效
	private GameObject ShufflingSound;
	
	//清除資源旗標
	private bool isDisposed;
	
	public JlhsGameStateShuffling(JlhsGameStateManager GameStateManager)
	{
		this.isDisposed = false;
		this.GameStateManager = GameStateManager;
		this.isPlayShufflingPrefab = false;
		
		//載入場景物件
		this.ShufflingPrefab = UnityEngine.Object.Instantiate(YbhsResourceInAssetsBundle.Prefabs["Shuffling"] as GameObject) as GameObject;
		this.ShufflingPrefab.active = false;
		
		this.ShufflingSound = this.GameStateManager.main.GameResource.ResourceInScenes.resSounds["Shuffling"];
		this.ShufflingSound.active = false;
		this.ShufflingSound.audio.volume = 1f;
		
		this.currectStatus = -1;
	}
	
	#region IYbhsGameState Members

	public void Execution()
	{
		if( this.currectStatus == -1 )
		{
			this.currectStatus = 0;
			this.GameStateManager.GameJudge.GameOver = false;
			
			// EnterNextPhase destroys and nulls the animation after each shuffle, so rounds after
			// the first rebuild it here.
			if( this.ShufflingPrefab == null )
			{
				//載入場景物件
				this.ShufflingPrefab = UnityEngine.Object.Instantiate( YbhsResourceInAssetsBundle.Prefabs["Shuffling"] as GameObject ) as GameObject;
				this.ShufflingPrefab.active = false;
			}
			
			for( int i=0; i<4 ; ++i )
			{
				this.GameStateManager.main.GameView.RolesVO.RolesVO[i].HideBubbleTipReady();
			}
			
			GlobalClass.CurrentPlayer.UserState	= PlayerState.USER_PLAY_GAME;
			
			foreach( UserInfo info in GlobalClass.CurrenDeskInfo.UserList )
			{
				if( info == null )
					continue;
				
				info.UserState = PlayerState.USER_PLAY_GAME;
			}
		}
					
		this.GameStateManager.main.GameView.RolesVO.RolesVO[ (int)GlobalClass.CurrentPlayer.DeskDirection ].RoleButtonVO.HideButtonReady();
		
		this.GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
		
		

		if( !this.isPlayShufflingPrefab )
		{
			//打開洗牌動畫
			this.ShufflingPrefab.active = true;
			//洗牌動畫已打開
			this.isPlayShufflingPrefab = true;
			//打開音效	
			this.ShufflingSound.active = true;
			//播放洗牌
			this.ShufflingSound.audio.Play();
			
			//下一個狀態是發牌
			//註冊三秒時間事件
			this.GameStateManager.main.OnTimerInvokeEvent += EnterNextPhase;
			this.GameStateManager.main.TimerInvoke( 3f );
		}
	}

	public void OnEnd()
	{
	}

	/// <summary>
	/// 洗牌到三秒後就停止洗牌動畫並進入發牌狀態
	/// </summary>
	/// <param name="sender"></param>
	public void EnterNextPhase( GameObject sender )
	{
		this.GameStateManager.main.OnTimerInvokeEvent -= EnterNextPhase;
		
		// The field is cleared before DestroyImmediate so no reference to the destroyed object is
		// kept; the sound object is only stopped and deactivated, so it can be reused.
		GameObject removeObject = this.ShufflingPrefab;
		this.ShufflingPrefab = null;
		GameObject.DestroyImmediate( removeObject );
		removeObject = null;
		
		//關閉音效
		this.ShufflingSound.audio.Stop();
		this.ShufflingSound.active = false;
		
		//進入發牌
		this.GameStateManager.StateCurrect = this.GameStateManager.StateDeal;
		this.GameStateManager.Execution();
	}

	public void InitGameData()
	{
		this.isPlayShufflingPrefab = false;
		this.currectStatus = -1;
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
	/// References are dropped at most once, yet isDisposed is set on every call.
	/// </summary>
	protected  void Dispose( bool Diposing)
	{
		if( !this.isDisposed )
		{
			if( Diposing )
			{
			}
			this.GameStateManager = null;
			this.ShufflingSound = null;
		}
		this.isDisposed = true;
	}

	#endregion

	~JlhsGameStateShuffling()
	{
		Dispose( false );
	}
}
