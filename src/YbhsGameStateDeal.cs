/*
 * Plays the dealing animation in thirteen rounds and then hands over to the sort-out state. The
 * first Execution call reads the forehand seat, fetches the dealer, card and sound objects once,
 * and subscribes to the dealer's animation events. Each later call plays one round of the clip
 * chosen by the forehand. The animation's per-seat events update each seat's card count and reveal
 * the local player's new card. The seat event that closes a round stops the clip, advances
 * lastCardCount and calls the manager's Execution again to start the next round.
 */
using System;

using UnityEngine;

public class YbhsGameStateDeal : IDisposable, IYbhsGameState
{
	private GameObject Dealer;
	private GameObject Card;
	private GameObject SendCard;
	private YbhsAnimationEvent DealerAnimationEvent;	
	private GameObject DealSound;
	
	/// <summary>
	/// Round counter: -1 not started, 1 to 13 the round being dealt, 14 finished. It is also the
	/// card count shown for each seat.
	/// </summary>
	private int lastCardCount = -1;
	/// <summary>
	/// Forehand seat direction; it picks the animation clip and decides which seat event closes a
	/// round.
	/// </summary>
	private int forehander;
	private string animationName;
	private int seatDirection = -1;
	
	private YbhsGameStateManager GameStateManager;
	
	public YbhsGameStateDeal(YbhsGameStateManager GameStateManager)
	{
		isDisposed = false;
		this.GameStateManager = GameStateManager;
		this.lastCardCount = -1;
		this.animationName = string.Empty;
	}
	
	public void Execution()
	{
		// First call after construction or InitGameData; moving lastCardCount to 1 makes this
		// block run once per deal.
		if(lastCardCount == -1)		
		{
			lastCardCount = 1;
			
			forehander = ((int)YbhsGameConfigData.GetPlayerDirection(GameStateManager.GameJudge.Forehander));
				
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();
			
			// Resources are looked up once and kept across deals; handlers are added on every deal
			// and removed when the counter reaches 14.
			if(Dealer == null) {
				
				Dealer = GameStateManager.main.GameResource.ResourceInScenes.resDealCard["UI_DealCard"];
				Card = GameStateManager.main.GameResource.ResourceInScenes.resDealCard["Card"];
				SendCard = GameStateManager.main.GameResource.ResourceInScenes.resDealCard["SendCard"];
				
				DealSound = GameStateManager.main.GameResource.ResourceInScenes.resSounds["Deal"];
				DealSound.audio.volume = 1;
				
				DealerAnimationEvent = Dealer.GetComponent<YbhsAnimationEvent>();			
			}
			
			if(DealerAnimationEvent != null) {
				DealerAnimationEvent.DealOneCard += OnDealOneCardHandler;

				DealerAnimationEvent.DealCardToSeatOne += OnDealCardToSeatOneHandler;
				DealerAnimationEvent.DealCardToSeatTwo += OnDealCardToSeatTwoHandler;
				DealerAnimationEvent.DealCardToSeatThree += OnDealCardToSeatThreeHandler;
				DealerAnimationEvent.DealCardToSeatZero += OnDealCardToSeatZeroHandler;
			}
		}
		
		// One round is played per call while the counter is 1 to 13; at -1 or 14 nothing is
		// played.
		if(lastCardCount > 0 && lastCardCount < 14) {
			
			// The clip name ends with the forehand value, so forehand 2 gives "SendCard_hs2".
			animationName = "SendCard_hs" + forehander;
			Dealer.animation.clip = Dealer.animation.GetClip(animationName);
						
			if(lastCardCount == 1) {
				Card.active = true;
				SendCard.active = true;
				Dealer.active = true;
				
				for(int i = 0; i < 4; i ++) {
					GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = YbhsRoleStateEnum.Waitting;
				}
			}
			
			Dealer.animation.Play(animationName);
		}
	}
	
	/// <summary>
	/// Resets for the next deal; forehander holds a default until the next first Execution reads
	/// the judge's forehand.
	/// </summary>
	public void InitGameData()
	{
		lastCardCount = -1;
		forehander = ((int)YbhsGameConfigData.GetPlayerDirection(0));
		animationName = string.Empty;
	}
	
	/// <summary>
	/// Nothing to release here; the deal handlers are removed when the last round ends.
	/// </summary>
	public void OnEnd()
	{
		
	}
	
	/// <summary>
	/// Each seat handler shows lastCardCount as that seat's card count. For the local player it
	/// reveals card index lastCardCount - 1, so round 1 reveals index 0.
	/// </summary>
	private void OnDealCardToSeatZeroHandler(GameObject sender)
	{
		seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(0);
		
		GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].SetLastCardCount(lastCardCount);
		if((int)GlobalClass.CurrentPlayer.DeskDirection == seatDirection) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOneCard(lastCardCount - 1);
		}
		
		// A round closes in the handler of the seat just before the forehand: seat zero when
		// forehand is 1, seat one for 2, seat two for 3, seat three for 0.
		if(forehander == 1) { 
			Dealer.animation.Stop(animationName);				
			++lastCardCount;
			
			// After round 13 the counter reaches 14: the objects are hidden, all five handlers
			// removed and control moved to sort-out. The check below then fails, so Execution is
			// not called twice.
			if(lastCardCount == 14) {
				Card.active = false;
				SendCard.active = false;
				Dealer.active = false;
				
				DealerAnimationEvent.DealCardToSeatZero -= OnDealCardToSeatZeroHandler;
				DealerAnimationEvent.DealCardToSeatOne -= OnDealCardToSeatOneHandler;
				DealerAnimationEvent.DealCardToSeatTwo -= OnDealCardToSeatTwoHandler;
				DealerAnimationEvent.DealCardToSeatThree -= OnDealCardToSeatThreeHandler;			
				DealerAnimationEvent.DealOneCard -= OnDealOneCardHandler;
				
				GameStateManager.StateCurrect = GameStateManager.StateSortOut;
				GameStateManager.Execution();
			}
			
			// Otherwise the manager's Execution reaches this state again and plays the next round.
			if(lastCardCount < 14) GameStateManager.Execution();
		}	
	}
	
	/// <summary>
	/// Raised by the animation for each card; reactivates the sound object and plays it.
	/// </summary>
	public void OnDealOneCardHandler(GameObject sender)
	{		
		DealSound.active = true;
		DealSound.audio.Play();
	}
	
	/// <summary>
	/// Same steps as the seat zero handler; closes a round when forehand is 2.
	/// </summary>
	private void OnDealCardToSeatOneHandler(GameObject sender)
	{
		seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(1);
		
		GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].SetLastCardCount(lastCardCount);
		if((int)GlobalClass.CurrentPlayer.DeskDirection == seatDirection) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOneCard(lastCardCount - 1);
		}
		
		if(forehander == 2) { 
			Dealer.animation.Stop(animationName);				
			++lastCardCount;
			
			if(lastCardCount == 14) {
				Card.active = false;
				SendCard.active = false;
				Dealer.active = false;
				
				DealerAnimationEvent.DealCardToSeatZero -= OnDealCardToSeatZeroHandler;
				DealerAnimationEvent.DealCardToSeatOne -= OnDealCardToSeatOneHandler;
				DealerAnimationEvent.DealCardToSeatTwo -= OnDealCardToSeatTwoHandler;
				DealerAnimationEvent.DealCardToSeatThree -= OnDealCardToSeatThreeHandler;
				DealerAnimationEvent.DealOneCard -= OnDealOneCardHandler;
				
				GameStateManager.StateCurrect = GameStateManager.StateSortOut;
				GameStateManager.Execution();
			}
			
			if(lastCardCount < 14) GameStateManager.Execution();
		}
	}
	
	/// <summary>
	/// Same steps for seat two; closes a round when forehand is 3.
	/// </summary>
	private void OnDealCardToSeatTwoHandler(GameObject sender)
	{
		seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(2);
		
		GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].SetLastCardCount(lastCardCount);
		if((int)GlobalClass.CurrentPlayer.DeskDirection == seatDirection) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOneCard(lastCardCount - 1);
		}
		
		if(forehander == 3) { 
			Dealer.animation.Stop(animationName);				
			++lastCardCount;
			
			if(lastCardCount == 14) {
				Card.active = false;
				SendCard.active = false;
				Dealer.active = false;
				
				DealerAnimationEvent.DealCardToSeatZero -= OnDealCardToSeatZeroHandler;
				DealerAnimationEvent.DealCardToSeatOne -= OnDealCardToSeatOneHandler;
				DealerAnimationEvent.DealCardToSeatTwo -= OnDealCardToSeatTwoHandler;
				DealerAnimationEvent.DealCardToSeatThree -= OnDealCardToSeatThreeHandler;
				DealerAnimationEvent.DealOneCard -= OnDealOneCardHandler;
				
				GameStateManager.StateCurrect = GameStateManager.StateSortOut;
				GameStateManager.Execution();
			}
			
			if(lastCardCount < 14) GameStateManager.Execution();
		}
	}
	
	/// <summary>
	/// Same steps for seat three; closes a round when forehand is 0.
	/// </summary>
	private void OnDealCardToSeatThreeHandler(GameObject sender)
	{	
		seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(3);
		
		GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].SetLastCardCount(lastCardCount);
		if((int)GlobalClass.CurrentPlayer.DeskDirection == seatDirection) {
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOneCard(lastCardCount - 1);
		}
		
		if(forehander == 0) { 
			Dealer.animation.Stop(animationName);				
			++lastCardCount;
			
			if(lastCardCount == 14) {
				Card.active = false;
				SendCard.active = false;
				Dealer.active = false;
				
				DealerAnimationEvent.DealCardToSeatZero -= OnDealCardToSeatZeroHandler;
				DealerAnimationEvent.DealCardToSeatOne -= OnDealCardToSeatOneHandler;
				DealerAnimationEvent.DealCardToSeatTwo -= OnDealCardToSeatTwoHandler;
				DealerAnimationEvent.DealCardToSeatThree -= OnDealCardToSeatThreeHandler;
				DealerAnimationEvent.DealOneCard -= OnDealOneCardHandler;
				
				GameStateManager.StateCurrect = GameStateManager.StateSortOut;
				GameStateManager.Execution();
			}
			
			if(lastCardCount < 14) GameStateManager.Execution();
		}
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
	/// Both dispose paths drop the manager and resource references and mark the state disposed,
	/// since the disposing block is empty.
	/// </summary>
	protected void Dispose(bool Diposing)
	{
		if (!isDisposed)
		{
			if (Diposing)
			{
			}
			
			GameStateManager = null;
			Dealer = null;
			Card = null;
			SendCard = null;
			DealerAnimationEvent = null;
			DealSound = null;		
		} // if
		
		isDisposed = true;
	} // func
	
	~YbhsGameStateDeal()
	{
		Dispose(false);	
	} // func
	#endregion	
	/*============================================*/
}
