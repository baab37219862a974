/*
 * Shows one player's declared three or four cards, then the shown red-ten cards of one or two
 * players, and sets which seats may take the next actions. Execution does the setup and the
 * declaring player's animation, then schedules PlayLingCardAnimation after a timer. That callback
 * plays the red-ten animation and returns statePlayer to -1. statePlayer carries the phase between
 * the two methods, and isTimerPending keeps repeated Execution calls from scheduling the callback
 * more than once. All data comes from GameJudge.JiuPaiData and GameJudge.LiangPaiDataList.
 */
using System;
using UnityEngine;

public class YbhsGameStateJiuCard : System.IDisposable, IYbhsGameState
{
	private YbhsGameStateManager GameStateManager;

	/// <summary>
	/// Phases: -1 means not set up, 1 means the animation is playing and the timer is pending, and
	/// 2 is the interim set in PlayLingCardAnimation. 3 turns straight back into -1.
	/// </summary>
	private int statePlayer;

	private bool isDisposed;

	/// <summary>
	/// Set when PlayLingCardAnimation is subscribed and cleared when it runs, so at most one such
	/// callback is pending.
	/// </summary>
	private bool isTimerPending;

	public YbhsGameStateJiuCard(YbhsGameStateManager GameStateManager)
	{
		isDisposed = false;
		this.GameStateManager = GameStateManager;
		statePlayer = -1;
	}

	public void InitGameData()
	{
		statePlayer = -1;
	}

	public void OnEnd()
	{
	}

	public void Execution()
	{
		if (statePlayer == -1)
		{
			GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);
			// Three cards use the Cannon style and four use the Boom style. Any other count builds
			// no prefab, though PlayJiuCardPrefab below still runs.
			if (GameStateManager.GameJudge.JiuPaiData.CardCount == 3)
			{
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].InitJiuCardPrefab(EnumYbhsBidCardType.JiuCardCannon, GameStateManager.GameJudge.JiuPaiData.Cards);
			}
			else if (GameStateManager.GameJudge.JiuPaiData.CardCount == 4)
			{
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].InitJiuCardPrefab(EnumYbhsBidCardType.JiuCardBoom, GameStateManager.GameJudge.JiuPaiData.Cards);
			}
			// For the local player the cards are bound and the hand is laid out again, first to
			// the middle and then to the side.
			if (GameStateManager.GameJudge.JiuPaiData.SeatDirection == (int)GlobalClass.CurrentPlayer.DeskDirection)
			{
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].BindJiuCards(GameStateManager.GameJudge.JiuPaiData.Cards);
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
			}
			// One entry shows a double red ten and lets that seat both set the card and surrender,
			// with CountDingPai 1. Two entries each show a single red ten and only get CanDingPai,
			// with CountDingPai 2.
			if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1)
			{
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.DoubleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanDingPai = true;
				GameStateManager.GameJudge.CountDingPai = 1;
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanSurrender = true;
			}
			else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2)
			{
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanDingPai = true;
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[1].Cards);
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].CanDingPai = true;
				GameStateManager.GameJudge.CountDingPai = 2;
			}
			// Setting 0 lets the block below run in the same call.
			statePlayer = 0;
		}
		if (statePlayer == 0)
		{
			statePlayer = 1;
			GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].DisplayBubbleTipChaCard(true, YbhsRoleBubbleCircleEnum.JiuPai);
			GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].HumanSound.PlayJiuCardSound();
			GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].PlayJiuCardPrefab();
			GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = (YbhsResourceInAssetsBundle.Sounds["JiuPai"] as AudioClip);
			GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
			if (GameStateManager.GameJudge.JiuPaiData.SeatDirection == (int)GlobalClass.CurrentPlayer.DeskDirection)
			{
				// The local hand is sorted before it is laid out again.
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].SortCards();
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
				GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
			}
		}
		// Runs while statePlayer is 1 and no callback is pending, so one callback is scheduled.
		if (statePlayer == 1 && !isTimerPending)
		{
			isTimerPending = true;
			GameStateManager.main.OnTimerInvokeEvent += PlayLingCardAnimation;
			GameStateManager.main.TimerInvoke(1f);
		}
	}

	private void PlayLingCardAnimation(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= PlayLingCardAnimation;
		isTimerPending = false;
		GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].DisplayBubbleTipChaCard(false, YbhsRoleBubbleCircleEnum.JiuPai);
		// After the first run statePlayer is -1, so only the bubble tip is hidden if this handler
		// is called again.
		if (statePlayer == 1)
		{
			statePlayer = 2;
			// With any entry count other than 1 or 2, statePlayer stays at 2. Later Execution
			// calls then match no phase until InitGameData resets it.
			if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1 && statePlayer == 2)
			{
				GameStateManager.main.OnTimerInvokeEvent -= PlayLingCardAnimation;
				statePlayer = 3;
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
				GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = (YbhsResourceInAssetsBundle.Sounds["LiangDoubleRedTen"] as AudioClip);
				GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
			}
			else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2 && statePlayer == 2)
			{
				statePlayer = 3;
				GameStateManager.main.OnTimerInvokeEvent -= PlayLingCardAnimation;
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
				GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].PlayLiangCardPrefab();
				GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = (YbhsResourceInAssetsBundle.Sounds["LiangSingleRedTen"] as AudioClip);
				GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
			}
			if (statePlayer == 3)
			{
				statePlayer = -1;
			}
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

	~YbhsGameStateJiuCard()
	{
		Dispose(false);
	}
}
