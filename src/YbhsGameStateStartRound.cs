using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Play state (server phase 3). The server drives it: 116 names the seat to play
/// (WaitForChuPai), 118 carries a play (ChuPai), 119/122 open a cha/gou chance on the last single
/// card (WaitForChaPai/WaitForGouPai), 136 a pass (Pass). The local play is checked by
/// YbhsGameJudge before it is sent and drawn when the server's result comes back.
/// statePlayer is -1 until the first Execution after construction or InitGameData wires the timer.
/// </summary>
public class YbhsGameStateStartRound : IDisposable, IYbhsGameState
{
	private bool isDisposed;
	private bool isFirstClickTiShi = true;

	private YbhsGameStateManager GameStateManager;

	private int statePlayer;

	private ButtonAction.BtnEvents OnClickChuPaiBtnEvents;
	private ButtonAction.BtnEvents OnClickTishiBtnEvents;
	private ButtonAction.BtnEvents OnClickBuChuBtnEvents;
	private ButtonAction.BtnEvents OnClickCancelTuoGuanBtnEvents;
	private ButtonAction.BtnEvents OnClickChaPaiBtnEvents;
	private ButtonAction.BtnEvents OnClickGouPaiBtnEvents;
	private ButtonAction.BtnEvents OnClickFangQiBtnEvents;

	/// <summary>
	/// True while the local cha/gou buttons are on screen.
	/// </summary>
	private bool isChaOrGouOffered;

	/// <summary>
	/// The cha/gou chance the table is in (ChaPai, GouPai), or 0: a play arriving then is a cha
	/// or a gou. The judge records a cha as a pair, so the phase tells which bubble to show.
	/// </summary>
	private YbhsRoleBubbleCircleEnum chaOrGouPhase;

	private GameObject OutCardSound;

	public YbhsGameStateStartRound(YbhsGameStateManager GameStateManager)
	{
		this.isDisposed = false;
		this.GameStateManager = GameStateManager;
		this.statePlayer = -1;
		this.isChaOrGouOffered = false;
	}

	public void InitGameData()
	{
		statePlayer = -1;
		isFirstClickTiShi = true;
		isChaOrGouOffered = false;
		chaOrGouPhase = 0;
	}

	private YbhsRoleVO MyRole
	{
		get { return GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection]; }
	}

	private YbhsRoleVO Role(int seatDirection)
	{
		return GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection];
	}

	private YbhsTimer Timer
	{
		get { return GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent; }
	}

	public void Execution()
	{
		if (YbhsPlayingState.NOState == GameStateManager.GameJudge.PlayingState)
		{
			return;
		}

		// On game over (a surrender) the handlers are removed.
		if (GameStateManager.GameJudge.GameOver)
		{
			RemoveTimerEvent();
		}

		if (-1 == statePlayer)
		{
			statePlayer = 0;

			MyRole.DisplayFontTipWaitForLiangCardOrQiuCard(false);
			MyRole.DisplayFontTipWaitForDingCard(false);

			// The delegates are created once; a button's OnClicked is bound only while null.
			if (null == OnClickChuPaiBtnEvents)
			{
				OnClickChuPaiBtnEvents = OnChuPaiButtonHandler;
				OnClickTishiBtnEvents = OnClickTiShiButtonHandler;
				OnClickBuChuBtnEvents = OnBuChuButtonHandler;
				OnClickCancelTuoGuanBtnEvents = OnCancelTuoGuanButtonHandler;
				OnClickChaPaiBtnEvents = OnChaPaiButtonHandler;
				OnClickGouPaiBtnEvents = OnGouPaiButtonHandler;
				OnClickFangQiBtnEvents = OnFangQiButtonHandler;

				if (GameStateManager.main.GameResource.ResourceInScenes.resSounds.ContainsKey("ShowCard"))
				{
					OutCardSound = GameStateManager.main.GameResource.ResourceInScenes.resSounds["ShowCard"];
				}
				else
				{
					OutCardSound = GameStateManager.main.GameView.ScenesVO.OtherSound;
				}
			}

			Timer.Interval = 1.0f;
			Timer.OnStartTimerEvent += OnStartTimerHandler;
			Timer.OnStopTimerEvent += OnStopTimerHandler;
			Timer.OnAutoStopTimerEvent += OnAutoStopTimerHandler;
			Timer.OnTimerUpEvent += OnTimerUpHandler;
			GameStateManager.main.GameView.ScenesVO.BackGround.GetComponent<MouseEvent>().MouseRightClick += OnMouseRightClickHandler;

			GameStateManager.main.GameView.ScenesVO.ScenesTimer.MoveToCenter();
		}

		switch (GameStateManager.GameJudge.PlayingState)
		{
			case YbhsPlayingState.WaitForChuPai:
				WaitForChuPai();
				break;
			case YbhsPlayingState.ChuPai:
				ShowChuPai();
				break;
			case YbhsPlayingState.WaitForChaPai:
				WaitForChaOrGou(true);
				break;
			case YbhsPlayingState.WaitForGouPai:
				WaitForChaOrGou(false);
				break;
			case YbhsPlayingState.Pass:
				if (GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection)
				{
					HideChuPaiButtons();
				}
				Role(GameStateManager.CurrectPlayingStation).DisplayFontTipPass(true);
				Role(GameStateManager.CurrectPlayingStation).HumanSound.PlayPassSound();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// OnEnd stops the timer and removes every handler and button this state added.
	/// </summary>
	public void OnEnd()
	{
		RemoveTimerEvent();
		HideChuPaiButtons();
		HideChaOrGouButtons();
		HideCancelTuoGuanButtons();
	}

	#region 等待出牌
	private void WaitForChuPai()
	{
		HideChaOrGouButtons();
		chaOrGouPhase = 0;
		Timer.TotalTime = GameStateManager.main.GameModel.GaneCinfigData.OutCardsTime;

		for (int i = 0; i < 4; i++)
		{
			// Seats that have played out their hand stay in SitDown.
			if (Role(i).CurrectState == YbhsRoleStateEnum.SitDown)
			{
				continue;
			}
			Role(i).CurrectState = (i == GameStateManager.CurrectPlayingStation) ? YbhsRoleStateEnum.Playing : YbhsRoleStateEnum.Waitting;
		}

		// A new turn: any type may lead, the tables are cleared.
		if (GameStateManager.IsNewTurn && GameStateManager.LastPlayingStation > -1)
		{
			GameStateManager.GameJudge.LastCardType = EnumYbhsCardType.NoCardType;
			for (int i = 0; i < 4; i++)
			{
				if (!Role(i).OutCardListIsNull())
				{
					Role(i).ClearOutCardList();
					Role(i).HideOutCard();
				}
				Role(i).DisplayFontTipPass(false);
				Role(i).DisplayBubbleTipChaCard(false, YbhsRoleBubbleCircleEnum.ChaPai);
			}
		}

		// The seat about to play loses its previous play from the table.
		Role(GameStateManager.CurrectPlayingStation).DisplayFontTipPass(false);
		if (!Role(GameStateManager.CurrectPlayingStation).OutCardListIsNull())
		{
			Role(GameStateManager.CurrectPlayingStation).ClearOutCardList();
			Role(GameStateManager.CurrectPlayingStation).HideOutCard();
		}

		if (GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection)
		{
			if (MyRole.IsTuoGuan)
			{
				MyRole.DisplayFontTipHosting(true);
				DisplayCancelTuoGuanButton();

				// On trustee the local seat acts 2 seconds after its turn starts.
				GameStateManager.main.OnTimerInvokeEvent += OnAutoPutCardHandler;
				GameStateManager.main.TimerInvoke(2.0f);
			}
			else
			{
				Common.FlashWindow();
				DisplayChuPaiButtons();

				// The opening hint does not raise cards; a hand with nothing bigger shows the tip.
				TiShiChuPai(false, false, string.Empty);
				MyRole.RecordGameJudgeData(GameStateManager.GameJudge);
			}
		}
		else if (GameStateManager.IsNewTurn)
		{
			// Another seat holds the lead, so the new-turn flag no longer applies locally.
			GameStateManager.IsNewTurn = false;
		}

		if (!Timer.IsStart)
		{
			Timer.StartTiming();
		}
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
	}
	#endregion

	#region 显示出牌
	/// <summary>
	/// A play confirmed by the server (OutCardResult). OutCardType 0 is a normal play; any other
	/// value means the play was not taken, and a local player gets the illegal-play tip.
	/// </summary>
	private void ShowChuPai()
	{
		YbhsChuPaiData chuPaiData = GameStateManager.GameJudge.CurrectChuPaiData;
		int seat = chuPaiData.SeatDirection;
		bool isMine = seat == (int)GlobalClass.CurrentPlayer.DeskDirection;

		GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(seat);
		HideChaOrGouButtons();

		if (isMine)
		{
			HideChuPaiButtons();
			GameStateManager.BRequestOutCard = false;
		}

		if (0 != GameStateManager.GameJudge.OutCardType)
		{
			if (isMine)
			{
				MyRole.MoveAllCardsDown();
				ShowMessageIllegalCardRule();
			}
			return;
		}

		Role(seat).DisplayFontTipPass(false);
		ShowRedTen(chuPaiData);

		if (isMine)
		{
			MyRole.RemoveOutCardVOFromCardList(chuPaiData);
		}
		Role(seat).DrawOutCards(chuPaiData);
		Role(seat).CurrectOutCardList.Sort();

		GameStateManager.GameJudge.RecordOutCardType(Role(seat).CurrectOutCardList);
		GameStateManager.LastPlayingStation = seat;
		isFirstClickTiShi = true;

		Role(seat).HumanSound.PlaySoundWhenChuPai(GameStateManager.GameJudge.LastCardType, GameStateManager.GameJudge.LastOutCardCount, GameStateManager.GameJudge.LastMaxPoint, GameStateManager.IsTheFirst);
		if (GameStateManager.IsTheFirst)
		{
			GameStateManager.IsTheFirst = false;
		}
		if (GameStateManager.IsNewTurn)
		{
			GameStateManager.IsNewTurn = false;
		}

		if (chaOrGouPhase != 0)
		{
			Role(seat).DisplayBubbleTipChaCard(true, chaOrGouPhase);
			chaOrGouPhase = 0;
		}

		Role(seat).ShowOutCards(GameStateManager.GameJudge.OutCardPositionList[seat]);

		if (isMine)
		{
			MyRole.SortCards();
			MyRole.MoveCardsToMiddle();
			MyRole.MoveCardsToSide();
			if (MyRole.IsOutAllCards())
			{
				MyRole.CurrectState = YbhsRoleStateEnum.SitDown;
			}
		}
		else if (0 == Role(seat).GetLastCardCount())
		{
			Role(seat).CurrectState = YbhsRoleStateEnum.SitDown;
		}

		PlayOutCardSound();
	}

	/// <summary>
	/// A red ten played before anyone has shown one is revealed with the liang effect.
	/// </summary>
	private void ShowRedTen(YbhsChuPaiData chuPaiData)
	{
		if (GameStateManager.GameJudge.IsVisable)
		{
			return;
		}
		string redTenCards = string.Empty;
		int redTenCount = chuPaiData.GetCountRenTen(ref redTenCards);
		if (redTenCount == 0)
		{
			return;
		}
		redTenCards = redTenCards.Remove(redTenCards.LastIndexOf(','), 1);
		YbhsRoleVO role = Role(chuPaiData.SeatDirection);
		role.ClearLiangCardPrefab();
		if (redTenCount == 1 && role.CountLiangPai == 0)
		{
			role.InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen, redTenCards);
		}
		else
		{
			role.InitLiangCardPrefab(EnumYbhsBidCardType.DoubleRedTen, redTenCount == 2 ? redTenCards : "310,110");
		}
		role.PlayLiangCardPrefab();
	}
	#endregion

	#region 叉牌 勾牌
	/// <summary>
	/// The last single card may be cha'd with a pair of the same point, and a cha gou'd with the
	/// fourth card. The local player is offered the button only when the hand holds the cards and
	/// the last play was not its own.
	/// </summary>
	private void WaitForChaOrGou(bool isCha)
	{
		HideChuPaiButtons();
		chaOrGouPhase = isCha ? YbhsRoleBubbleCircleEnum.ChaPai : YbhsRoleBubbleCircleEnum.GouPai;
		Timer.TotalTime = isCha ? GameStateManager.main.GameModel.GaneCinfigData.ChaCardTime : GameStateManager.main.GameModel.GaneCinfigData.GouCardTime;

		HideChaOrGouButtons();
		if (GameStateManager.LastPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection && MyRole.CurrectState != YbhsRoleStateEnum.SitDown)
		{
			EnumYbhsCardPoint point = (EnumYbhsCardPoint)GameStateManager.GameJudge.LastMaxPoint;
			int count = isCha ? MyRole.GetChaCardVO(point).Count : MyRole.GetGouCardVO(point).Count;
			if ((isCha && count >= 2) || (!isCha && count >= 1))
			{
				Common.FlashWindow();
				isChaOrGouOffered = true;
				if (isCha)
				{
					MyRole.RoleButtonVO.DisplayButtonChaPai();
					Common.SetButtonEnable(MyRole.RoleButtonVO.ButtonChaPai, OnClickChaPaiBtnEvents, true);
				}
				else
				{
					MyRole.RoleButtonVO.DisplayButtonGouPai();
					Common.SetButtonEnable(MyRole.RoleButtonVO.ButtonGouPai, OnClickGouPaiBtnEvents, true);
				}
				MyRole.RoleButtonVO.DisplayButtonFangQi(1);
				Common.SetButtonEnable(MyRole.RoleButtonVO.ButtonFangQi, OnClickFangQiBtnEvents, true);
			}
		}

		if (!Timer.IsStart)
		{
			Timer.StartTiming();
		}
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimer();
	}

	private void OnChaPaiButtonHandler()
	{
		SendChaOrGou(MyRole.GetChaCardVO((EnumYbhsCardPoint)GameStateManager.GameJudge.LastMaxPoint), 2);
	}

	private void OnGouPaiButtonHandler()
	{
		SendChaOrGou(MyRole.GetGouCardVO((EnumYbhsCardPoint)GameStateManager.GameJudge.LastMaxPoint), 1);
	}

	private void SendChaOrGou(List<YbhsCardVO> cards, int count)
	{
		HideChaOrGouButtons();
		if (Timer.IsStart)
		{
			Timer.StopTiming();
		}
		string cardsId = string.Empty;
		for (int i = 0; i < count && i < cards.Count; i++)
		{
			cardsId += cards[i].cardData.Id + ",";
		}
		GameStateManager.BRequestOutCard = true;
		GameStateManager.main.OnRequestOutCard(cardsId);
	}

	/// <summary>
	/// 放弃叉牌或勾牌
	/// </summary>
	private void OnFangQiButtonHandler()
	{
		HideChaOrGouButtons();
		GameStateManager.main.OnRequestCancel();
	}

	private void HideChaOrGouButtons()
	{
		if (MyRole.RoleButtonVO == null)
		{
			return;
		}
		MyRole.RoleButtonVO.HideButtonChaPai();
		MyRole.RoleButtonVO.HideButtonGouPai();
		MyRole.RoleButtonVO.HideButtonFangQi();
		ClearOnClicked(MyRole.RoleButtonVO.ButtonChaPai);
		ClearOnClicked(MyRole.RoleButtonVO.ButtonGouPai);
		ClearOnClicked(MyRole.RoleButtonVO.ButtonFangQi);
		isChaOrGouOffered = false;
	}
	#endregion

	#region 出牌
	private void OnChuPaiButtonHandler()
	{
		MyRole.CountOverTime = 0;
		ChuPai();
	}

	/// <summary>
	/// Checks the raised cards with the judge: a higher type (1), or the same type (0) with a
	/// higher top point, is sent; anything else is refused with the illegal-play tip.
	/// </summary>
	private void ChuPai()
	{
		// One request per turn: the flag clears when the server's result comes back.
		if (GameStateManager.BRequestOutCard)
		{
			return;
		}

		List<YbhsCardVO> outCardWill = MyRole.GetOutCardWill();

		// On trustee with nothing selected (the hint found nothing) the turn is passed.
		if (MyRole.IsTuoGuan && 0 == outCardWill.Count)
		{
			MyRole.ClearOutCardsTishi();
			GiveUpChuPai();
			return;
		}

		int typeResult = GameStateManager.GameJudge.CompareCardType(outCardWill);
		if (typeResult > 0 || (typeResult == 0 && GameStateManager.GameJudge.CompareMaxPoint(outCardWill) > 0))
		{
			if (Timer.IsStart)
			{
				Timer.StopTiming();
			}
			RequestOutCard(outCardWill);
			GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint((int)GlobalClass.CurrentPlayer.DeskDirection);
			HideChuPaiButtons();
			MyRole.DisplayFontTipPass(false);
		}
		else
		{
			MyRole.MoveAllCardsDown();
			MyRole.ClearOutCardsTishi();
			ShowMessageIllegalCardRule();
		}
	}

	private void RequestOutCard(List<YbhsCardVO> data)
	{
		// Ids joined with a trailing comma: ids 12 and 34 give "12,34,".
		string cardsId = string.Empty;
		foreach (var single in data)
		{
			cardsId += single.cardData.Id + ",";
		}

		MyRole.ClearOutCardsTishi();
		GameStateManager.BRequestOutCard = true;
		GameStateManager.main.OnRequestOutCard(cardsId);
	}

	private void OnBuChuButtonHandler()
	{
		MyRole.CountOverTime = 0;
		GiveUpChuPai();
	}

	/// <summary>
	/// Hide buttons, lower raised cards, stop the timer, clear hints, then send the pass. Leading a
	/// new turn cannot be passed.
	/// </summary>
	private void GiveUpChuPai()
	{
		if (GameStateManager.IsNewTurn || GameStateManager.GameJudge.LastCardType == EnumYbhsCardType.NoCardType)
		{
			return;
		}
		HideChuPaiButtons();
		MyRole.MoveAllCardsDown();
		if (Timer.IsStart)
		{
			Timer.StopTiming();
		}
		MyRole.ClearOutCardsTishi();
		GameStateManager.main.OnRequestPass();
	}

	private void OnCancelTuoGuanButtonHandler()
	{
		MyRole.IsTuoGuan = false;
		MyRole.CountOverTime = 0;
		MyRole.DisplayFontTipHosting(false);
		HideCancelTuoGuanButtons();
	}

	private void OnClickTiShiButtonHandler()
	{
		MyRole.CountOverTime = 0;
		TiShiChuPai(true, false, string.Empty);
	}

	/// <summary>
	/// A right click on the background submits the selection on the local turn.
	/// </summary>
	private void OnMouseRightClickHandler(GameObject sender)
	{
		if (YbhsPlayingState.WaitForChuPai == GameStateManager.GameJudge.PlayingState
			&& GameStateManager.CurrectPlayingStation == (int)GlobalClass.CurrentPlayer.DeskDirection)
		{
			ChuPai();
		}
	}

	/// <summary>
	/// isMoveUp true raises the suggested cards, and a failed first hint turns into a pass; with
	/// false a failed first hint only shows the no-bigger-card tip. Later clicks search past the
	/// current suggestion.
	/// </summary>
	private void TiShiChuPai(bool isMoveUp, bool isContain, string cardIdContain)
	{
		if (MyRole.isTheFistClickTishiButton())
		{
			isFirstClickTiShi = true;

			bool tishiResult = MyRole.Tishi(GameStateManager.GameJudge.LastCardType, GameStateManager.GameJudge.LastMaxPoint, GameStateManager.GameJudge.LastOutCardCount, isMoveUp, isContain, cardIdContain);

			if (!tishiResult)
			{
				if (isMoveUp)
				{
					GiveUpChuPai();
				}
				else
				{
					ShowMessageNoCardBidThen();
				}
			}
		}
		else
		{
			EnumYbhsCardType tishiCardType;
			int maxPoint;
			int outCount;

			if (isFirstClickTiShi)
			{
				tishiCardType = GameStateManager.GameJudge.LastCardType;
				maxPoint = GameStateManager.GameJudge.LastMaxPoint;
				outCount = GameStateManager.GameJudge.LastOutCardCount;
				isFirstClickTiShi = false;
			}
			else
			{
				tishiCardType = GameStateManager.GameJudge.AnalyzeCardStyleWithOutCardWill(MyRole.OutCardsTishi);
				maxPoint = MyRole.GetMaxPointAtOutCardsTishi();
				outCount = MyRole.OutCardsTishi.Count;
			}

			bool tishiResult = MyRole.Tishi(tishiCardType, maxPoint, outCount, isMoveUp, isContain, cardIdContain);

			// After a failed search the suggestions are emptied and the search starts again from
			// the last play (the first-click branch ends the recursion).
			if (!tishiResult)
			{
				MyRole.OutCardsTishi.Clear();
				TiShiChuPai(isMoveUp, isContain, cardIdContain);
			}
		}
	}
	#endregion

	#region 提示
	private void ShowMessageIllegalCardRule()
	{
		MyRole.DisplayFontTipIllegalCardRule(true);
		GameStateManager.main.OnTimerInvokeEvent += HideMessageIllegalCardRule;
		GameStateManager.main.TimerInvoke(1.0f);
	}

	private void HideMessageIllegalCardRule(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= HideMessageIllegalCardRule;
		MyRole.DisplayFontTipIllegalCardRule(false);
	}

	private void ShowMessageNoCardBidThen()
	{
		MyRole.DisplayFontTipNoCardBig(true);
		GameStateManager.main.OnTimerInvokeEvent += HideMessageNoCardBidThen;
		GameStateManager.main.TimerInvoke(1.0f);
	}

	private void HideMessageNoCardBidThen(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= HideMessageNoCardBidThen;
		MyRole.DisplayFontTipNoCardBig(false);
	}
	#endregion

	#region 按钮
	private void HideChuPaiButtons()
	{
		if (MyRole.RoleButtonVO == null)
		{
			return;
		}
		MyRole.RoleButtonVO.HideButtonChuPai();
		MyRole.RoleButtonVO.HideButtonTishi();
		MyRole.RoleButtonVO.HideButtonBuChu();
		MyRole.RoleButtonVO.HideButtonBuChuGray();
		ClearOnClicked(MyRole.RoleButtonVO.ButtonChuPai);
		ClearOnClicked(MyRole.RoleButtonVO.ButtonTishi);
		ClearOnClicked(MyRole.RoleButtonVO.ButtonBuChu);
	}

	/// <summary>
	/// While leading a new turn the pass button shows in its grey form and is not bound.
	/// </summary>
	private void DisplayChuPaiButtons()
	{
		MyRole.RoleButtonVO.DisplayButtonChuPai();
		Common.SetButtonEnable(MyRole.RoleButtonVO.ButtonChuPai, OnClickChuPaiBtnEvents, true);
		MyRole.RoleButtonVO.DisplayButtonTishi();
		Common.SetButtonEnable(MyRole.RoleButtonVO.ButtonTishi, OnClickTishiBtnEvents, true);
		if (!GameStateManager.IsNewTurn && GameStateManager.GameJudge.LastCardType != EnumYbhsCardType.NoCardType)
		{
			MyRole.RoleButtonVO.DisplayButtonBuChu();
			Common.SetButtonEnable(MyRole.RoleButtonVO.ButtonBuChu, OnClickBuChuBtnEvents, true);
		}
		else
		{
			MyRole.RoleButtonVO.DisplayButtonBuChuGray();
		}
	}

	private void HideCancelTuoGuanButtons()
	{
		if (MyRole.RoleButtonVO == null)
		{
			return;
		}
		MyRole.RoleButtonVO.HideButtonCancelTuoGuan();
	}

	private void DisplayCancelTuoGuanButton()
	{
		MyRole.RoleButtonVO.DisplayButtonCancelTuoGuan();
		Common.SetButtonEnable(MyRole.RoleButtonVO.ButtonCancelTuoGuan, OnClickCancelTuoGuanBtnEvents, true);
	}

	private void ClearOnClicked(GameObject button)
	{
		if (button == null)
		{
			return;
		}
		ButtonAction action = button.GetComponent<ButtonAction>();
		if (action != null && action.OnClicked != null)
		{
			action.OnClicked = null;
		}
	}
	#endregion

	#region 计时器
	private void OnStartTimerHandler()
	{
		if (GameStateManager.CurrectPlayingStation < 0)
		{
			return;
		}
		Role(GameStateManager.CurrectPlayingStation).FlushMiniInfo();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.DisplayTimerPoint(GameStateManager.CurrectPlayingStation);
	}

	private void OnTimerUpHandler()
	{
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.UpdateTimeCount(Timer.LeftTime);
	}

	private void OnStopTimerHandler()
	{
		if (GameStateManager.CurrectPlayingStation < 0)
		{
			return;
		}
		Role(GameStateManager.CurrectPlayingStation).StopFlushMiniInfo();
		GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimerPoint(GameStateManager.CurrectPlayingStation);
	}

	/// <summary>
	/// Timeout: a cha/gou chance is given up; on the local turn the first timeout plays (leading)
	/// or passes once, the second in a row also switches on trustee.
	/// </summary>
	private void OnAutoStopTimerHandler()
	{
		OnStopTimerHandler();

		if (isChaOrGouOffered)
		{
			OnFangQiButtonHandler();
			return;
		}

		if (YbhsPlayingState.WaitForChuPai != GameStateManager.GameJudge.PlayingState
			|| GameStateManager.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection)
		{
			return;
		}

		MyRole.CountOverTime = MyRole.CountOverTime + 1;
		if (MyRole.CountOverTime >= 2 && !MyRole.IsTuoGuan)
		{
			MyRole.IsTuoGuan = true;
			MyRole.MoveAllCardsDown();
			MyRole.DisplayFontTipHosting(true);
			DisplayCancelTuoGuanButton();
		}
		AutoPutCard();
	}

	private void OnAutoPutCardHandler(GameObject sender)
	{
		GameStateManager.main.OnTimerInvokeEvent -= OnAutoPutCardHandler;
		AutoPutCard();
	}

	/// <summary>
	/// Leading a new turn the hint raises the smallest play and sends it; otherwise the turn is
	/// passed.
	/// </summary>
	private void AutoPutCard()
	{
		if (GameStateManager.CurrectPlayingStation != (int)GlobalClass.CurrentPlayer.DeskDirection)
		{
			return;
		}
		if (GameStateManager.IsNewTurn || GameStateManager.GameJudge.LastCardType == EnumYbhsCardType.NoCardType)
		{
			MyRole.MoveAllCardsDown();
			MyRole.ClearOutCardsTishi();
			TiShiChuPai(true, false, string.Empty);
			ChuPai();
		}
		else
		{
			GiveUpChuPai();
		}
	}

	private void PlayOutCardSound()
	{
		if (OutCardSound == null || OutCardSound.audio == null)
		{
			return;
		}
		int outCardCount = (int)(UnityEngine.Random.value * 100.0f % 2.0f);
		OutCardSound.audio.clip = YbhsResourceInAssetsBundle.Sounds[1 == outCardCount ? "ShowCard_1" : "ShowCard_2"] as AudioClip;
		OutCardSound.audio.Play();
	}

	/// <summary>
	/// The timer is stopped before its handlers are removed, so its stop event still reaches this
	/// state.
	/// </summary>
	private void RemoveTimerEvent()
	{
		if (Timer.IsStart)
		{
			Timer.StopTiming();
		}
		Timer.OnStartTimerEvent -= OnStartTimerHandler;
		Timer.OnTimerUpEvent -= OnTimerUpHandler;
		Timer.OnStopTimerEvent -= OnStopTimerHandler;
		Timer.OnAutoStopTimerEvent -= OnAutoStopTimerHandler;
		GameStateManager.main.GameView.ScenesVO.BackGround.GetComponent<MouseEvent>().MouseRightClick -= OnMouseRightClickHandler;
	}
	#endregion

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose(bool Diposing)
	{
		if (!isDisposed)
		{
			if (Diposing)
			{
				OnClickChuPaiBtnEvents = null;
				OnClickTishiBtnEvents = null;
				OnClickBuChuBtnEvents = null;
				OnClickCancelTuoGuanBtnEvents = null;
				OnClickChaPaiBtnEvents = null;
				OnClickGouPaiBtnEvents = null;
				OnClickFangQiBtnEvents = null;
			}

			GameStateManager = null;
			OutCardSound = null;
		}

		isDisposed = true;
	}

	~YbhsGameStateStartRound()
	{
		Dispose(false);
	}
}
