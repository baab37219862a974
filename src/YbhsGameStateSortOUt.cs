/*
 * Runs the card-sorting phase for the local player, then replays any server messages that were
 * cached while the sort was in progress. Execution starts the waitForSortOut coroutine on the
 * manager's main MonoBehaviour, and the shared counter controllerNo tracks that run so repeated
 * Execution calls do not start it twice. The coroutine moves the local player's cards to the
 * middle, sorts them, moves them back out, hooks up card and double-click input, and marks the
 * four roles as waiting. It then checks each cache on GameStateManager.main in a fixed order. For
 * each one that is set, it switches StateCurrect, calls GameStateManager.Execution and resets that
 * cache to its empty value (0, -1 or null).
 */
using UnityEngine;
using System.Collections;

public class YbhsGameStateSortOut : System.IDisposable, IYbhsGameState
{
    /// <summary>
    /// Owning manager that supplies the main object, the view, the judge and the other states;
    /// Dispose sets it to null.
    /// </summary>
    private YbhsGameStateManager GameStateManager;
    private bool isDisposed;

    //流程阶段反馈值
    private int controllerNo;

    public YbhsGameStateSortOut(YbhsGameStateManager GameStateManager)
    {
        isDisposed = false;
        this.GameStateManager = GameStateManager;
        controllerNo = 0;
    }
    /// <summary>
    /// controllerNo moves through 0 (idle), 1 (coroutine requested), 2 (waiting before the move to
    /// the middle), 3 (cards in the middle) and 4 (done). Only a call that sees 0 starts the
    /// coroutine, and calls that see 1 to 3 do nothing. A call that sees 4 sets it back to 0
    /// without starting a run, so the call after that begins a fresh sort.
    /// </summary>
    public void Execution()
    {
        if (controllerNo == 0)
        {
            controllerNo = 1;
            GameStateManager.main.StartCoroutine(waitForSortOut());
        }
        if (controllerNo == 4)
        {
            controllerNo = 0;
        }
    }

    /// <summary>
    /// Putting controllerNo back to 0 lets the next Execution call start a new sort. A run already
    /// in progress keeps going, but its guarded steps only proceed if controllerNo still holds the
    /// value they expect.
    /// </summary>
    public void InitGameData()
    {
        controllerNo = 0;
    }

    /// <summary>
    /// Nothing is torn down when the manager leaves this state.
    /// </summary>
    public void OnEnd()
    {

    }

    IEnumerator waitForSortOut()
    {
        
        controllerNo = 2;
        yield return new WaitForSeconds(0.015f);
        // The move to the middle happens only if controllerNo was not changed during the wait, for
        // example by InitGameData.
        if (controllerNo == 2)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
            controllerNo = 3;
        }
        yield return new WaitForSeconds(0.3f);
        //开始整牌
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].SortCards();
        if (controllerNo == 3)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
            // Reaching 4 lets the next Execution call return this phase to idle.
            controllerNo = 4;

            //添加按键事件
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].AddCardsEvent();
            GameStateManager.main.GameView.AddMouseDoubleClickEvent();

            //设置角色状态为等待
            for (int i = 0; i < 4; i++)
            {
                // Indexes 0 to 3 set every seat, not just the local one, to waiting.
                GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = YbhsRoleStateEnum.Waitting;
            }

            //如果之前有发送转阶段消息则单独处理
            if (GameStateManager.main.CurrentPhaseGotoCache != 0)
            {
                // Reached only when a phase change was cached; 0 means none arrived during the
                // sort.
                Debug.Log("整牌阶段——后期处理转阶段消息：" + GameStateManager.main.CurrentPhaseGotoCache);
                if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                {
                    GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
                }
                GameStateManager.GameStateFromServer = GameStateManager.main.CurrentPhaseGotoCache;
                // The outgoing state is ended first. When the jump goes to ding/surrender or round
                // start, the skipped bid state (and, for round start, the ding/surrender state)
                // are ended as well.
                GameStateManager.StateCurrect.OnEnd();
                if (GameStateManager.GameStateFromServer == (int)YbhsGameStateFromServerEnum.LiangCardOrJiuCard)
                {
                    GameStateManager.StateCurrect = GameStateManager.StateBidCard;
                }
                else if (GameStateManager.GameStateFromServer == (int)YbhsGameStateFromServerEnum.DingCardOrSurrender)
                {
                    GameStateManager.StateBidCard.OnEnd();
                    GameStateManager.StateCurrect = GameStateManager.StateDingCardOrSurrender;
                }
                else if (GameStateManager.GameStateFromServer == (int)YbhsGameStateFromServerEnum.RoundStart)
                {
                    GameStateManager.StateBidCard.OnEnd();
                    GameStateManager.StateDingCardOrSurrender.OnEnd();
                    GameStateManager.StateCurrect = GameStateManager.StateStartRound;
                }
                // The new state runs once before the cache is cleared.
                GameStateManager.Execution();
                GameStateManager.main.CurrentPhaseGotoCache = 0;
            }

            //如果之前有发送叫牌消息则单独处理
            if (GameStateManager.main.CurrentJiaoPlayerCache != -1 && GameStateManager.StateCurrect == GameStateManager.StateBidCard)
            {
                // A cached bidding player is replayed only if StateCurrect is StateBidCard, which
                // the phase block above may have just set. That is why the phase block must run
                // before this one.
                Debug.Log("整牌阶段——后期处理叫牌消息，叫牌玩家为：" + GameStateManager.main.CurrentJiaoPlayerCache);
                if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                {
                    GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
                }
                GameStateManager.GameJudge.PlayingState = YbhsPlayingState.WaitForBidCard;
                GameStateManager.GameJudge.RecordJiaoPaiTime();
                // The cached player id is turned into a seat direction, which becomes the seat
                // expected to act.
                GameStateManager.CurrectPlayingStation = (int)YbhsGameConfigData.GetPlayerDirection(GameStateManager.main.CurrentJiaoPlayerCache);
                GameStateManager.Execution();
                GameStateManager.main.CurrentJiaoPlayerCache = -1;
            }

            //如果之前有发送亮牌消息则单独处理
            if (GameStateManager.main.LiangCardResultCache != null)
            {
                // Liang and jiu results exclude each other here. If both caches are set, only the
                // liang result is replayed and the jiu cache stays set.
                Debug.Log("整牌阶段——接收到亮牌结果");


                // Value is read only after the null check above, so the nullable cache cannot
                // throw here.
                GameStateManager.GameJudge.RecordLiangCardResult(GameStateManager.main.LiangCardResultCache.Value.liangCardResult);
                GameStateManager.GameJudge.PlayingState = YbhsPlayingState.LiangPai;



                GameStateManager.StateBidCard.OnEnd();
                GameStateManager.GameJudge.IsVisable = true;
                GameStateManager.StateCurrect = GameStateManager.StateLiangCard;
                GameStateManager.Execution();
                GameStateManager.main.LiangCardResultCache = null;
            }
            //如果之前有发送揪牌消息单独处理
            else if (GameStateManager.main.QiuCardResultCache != null)
            {
                Debug.Log("整牌阶段——接收到揪牌结果：");

                GameStateManager.GameJudge.PlayingState = YbhsPlayingState.JiuPai;
                // Both the liang and the jiu parts of the cached result are recorded on the judge.
                GameStateManager.GameJudge.RecordLiangCardResult(GameStateManager.main.QiuCardResultCache.Value.liangCardResult);
                GameStateManager.GameJudge.RecordJiuCardResult(GameStateManager.main.QiuCardResultCache.Value.jiuCardResult);


                GameStateManager.StateBidCard.OnEnd();
                GameStateManager.GameJudge.IsVisable = true;
                GameStateManager.StateCurrect = GameStateManager.StateJiuCard;
                GameStateManager.Execution();
                GameStateManager.main.QiuCardResultCache = null;


            }
            //如果之前有发送顶牌消息则单独处理
            if (GameStateManager.main.DinPaiPlayerCache != -1)
            {
                Debug.Log("整牌阶段--接收到顶牌结果");
                // The seat direction worked out from the cached player decides which role loses
                // CanDingPai and gains HasDingPai.
                int seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(GameStateManager.main.DinPaiPlayerCache);
                if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                {
                    GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
                }
                GameStateManager.main.GameStateManager.CurrectPlayingStation = seatDirection;
                GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].CanDingPai = false;
                GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].HasDingPai = true;
                GameStateManager.StateCurrect = GameStateManager.StateDingCardOrSurrender;
                GameStateManager.Execution();
                GameStateManager.main.DinPaiPlayerCache = -1;
            }
            //如果之前有投降消息则单独处理
            if (GameStateManager.main.TouXiangPlayerCache != -1)
            {
                Debug.Log("整牌阶段--接收到投降结果");
                if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                {
                    GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
                }
                // Surrender ends the game: the timer is hidden and its events removed, the judge
                // records the surrendering seat and sets GameOver, and then the ding/surrender
                // state runs.
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.HideTimer();
                GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.RemoveEvent();
                int seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(GameStateManager.main.TouXiangPlayerCache);
                GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].CanSurrender = false;
                GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].HasSurrender = true;
                GameStateManager.GameJudge.SurrenderSeat = seatDirection;
                GameStateManager.GameJudge.GameOver = true;
                GameStateManager.StateCurrect = GameStateManager.StateDingCardOrSurrender;
                GameStateManager.Execution();
                GameStateManager.main.TouXiangPlayerCache = -1;
            }

            //如果之前有出牌消息则单独处理
            if (GameStateManager.main.CurrentChuPaiPlayerCache != -1)
            {
                Debug.Log("整牌阶段--接收到出牌消息" + GameStateManager.main.CurrentChuPaiPlayerCache);
                //如果发送出牌倒计时消息，那么就停止整牌倒计时
                if (GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.IsStart)
                {

                    GameStateManager.main.GameView.ScenesVO.ScenesTimer.TimerComponent.StopTiming();
                   

                }
                // Replaying a play message jumps straight to the round state, with the cached
                // player as the current seat and the judge waiting for a card.
                GameStateManager.CurrectPlayingStation = (int)YbhsGameConfigData.GetPlayerDirection(GameStateManager.main.CurrentChuPaiPlayerCache);
                GameStateManager.GameJudge.PlayingState = YbhsPlayingState.WaitForChuPai;
                GameStateManager.StateCurrect = GameStateManager.StateStartRound;
                GameStateManager.Execution();
                GameStateManager.main.CurrentChuPaiPlayerCache = -1;
            }
        }
 
    }
#region 资源管理
    public bool IsDisposed
    {
        get
        {
            return isDisposed;        
        }
    }
    /// <summary>
    /// Runs cleanup and stops the finalizer from calling it again.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Both paths only drop the manager reference; the managed branch releases nothing extra.
    /// isDisposed is set on every call, so later calls change nothing.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
                
            }
            GameStateManager = null;
        }
        isDisposed = true;
    }
    /// <summary>
    /// Called by the garbage collector only when Dispose was never called.
    /// </summary>
    ~YbhsGameStateSortOut()
    {
        Dispose(false);
    }
#endregion 
}
