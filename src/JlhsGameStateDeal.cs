/*
 * Runs the dealing phase of a four-seat card round by replaying one dealer animation clip per pass
 * and counting passes from animation events. Execution does the setup once per round, while the
 * counter is -1: it records the first-hand direction, fetches the scene objects if they are
 * missing and subscribes five event handlers. It then plays the clip chosen by that direction.
 * Each seat handler stamps the current count on its seat. The handler chosen by the first-hand
 * direction also closes the pass and calls the manager again. After ten passes the handler hides
 * the models and hands control to the sort state.
 */
using System;
using UnityEngine;

/// <summary>
/// lastCardCount is -1 before setup, 1 to 10 while passes play (the number of the card being dealt)
/// and 11 once dealing is done. forehander is a direction from 0 to 3 that both names the clip and
/// decides which seat handler closes a pass.
/// </summary>
public class JlhsGameStateDeal : IYbhsGameState, IDisposable
{
    //玩家方位
    private int seatDirection = -1;

    //发牌者
    private GameObject Dealer;
    
    //洗牌上飞的纸
    private GameObject Card;
    
    //发牌时飞的纸
    private GameObject SendCard;

    //动画触发的事件，由此事件判断该发给哪个玩家
    private YbhsAnimationEvent DealerAnimationEvent;

    //发牌声音
    private GameObject DealSound;

    //发牌张数记录。为-1的时候牌还没发;为1的时候发第一张牌
    private int lastCardCount;

    //首牌方向
    private int forehander;

    //发牌动画名字
    private string animationName;

    //管理者
    JlhsGameStateManager GameStateManager;

    //释放标志
    private bool isDisposed;
    #region 方法

    /// <summary>
    /// The counter starts at -1 so that the first Execution runs setup; the scene objects stay null
    /// until then.
    /// </summary>
    public JlhsGameStateDeal(JlhsGameStateManager GameStateManager)
    {
        isDisposed = false;
        this.GameStateManager = GameStateManager;

        lastCardCount = -1;
        animationName = string.Empty;
    }

    /// <summary>
    /// 管理者调度后，执行的逻辑
    /// </summary>
    public void Execution()
    {
        // This block runs once per round, because it moves the counter off -1 straight away.
        // InitGameData sets it back to -1, so the handlers are subscribed again in every round.
        if (lastCardCount == -1)
        {
            lastCardCount = 1;

            //记录首牌
            this.forehander = (int)JlhsGameConfigData.GetPlayerDirection(GameStateManager.GameJudge.Forehander);

            //隐藏准备按钮
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();

            //初次加载游戏物体
            if (Dealer == null)
            {
                // The objects are looked up only while Dealer is null, so later rounds reuse them
                // until Dispose clears the references.
                Dealer = GameStateManager.main.GameResource.ResourceInScenes.resDealCard["UI_DealCard"];
                Card = GameStateManager.main.GameResource.ResourceInScenes.resDealCard["Card"];
                SendCard = GameStateManager.main.GameResource.ResourceInScenes.resDealCard["SendCard"];
                DealSound = GameStateManager.main.GameResource.ResourceInScenes.resSounds["Deal"];
                DealSound.audio.volume = 1;

                // The handlers are attached only if the dealer carries this component. Without it,
                // nothing in this class moves the counter past 1.
                DealerAnimationEvent = Dealer.GetComponent<YbhsAnimationEvent>();
            }

            //增加动画事件
            if (DealerAnimationEvent != null)
            {
                // Handlers are added as new delegate instances. Removing them later with fresh
                // instances still works, because delegates for the same method on the same object
                // compare equal.
                DealerAnimationEvent.DealOneCard += new YbhsAnimationEvent.EventHandler(OnDealOneCardHandler);
                DealerAnimationEvent.DealCardToSeatOne += new YbhsAnimationEvent.EventHandler(OnDealCardToSeatOneHandler);
                DealerAnimationEvent.DealCardToSeatTwo += new YbhsAnimationEvent.EventHandler(OnDealCardToSeatTwoHandler);
                DealerAnimationEvent.DealCardToSeatThree += new YbhsAnimationEvent.EventHandler(OnDealCardToSeatThreeHandler);
                DealerAnimationEvent.DealCardToSeatZero += new YbhsAnimationEvent.EventHandler(OnDealCardToSeatZeroHandler);
            }
        }

        //播放发牌动画
        if (lastCardCount > 0 && lastCardCount < 11)
        {
            //根据首牌方向确定使用哪种发牌动画
            //动画命名规则: SendCard_hs + 0~3
            this.animationName = "SendCard_hs" + this.forehander;

            //发牌动画
            Dealer.animation.clip = Dealer.animation.GetClip(animationName);

            //播放动画前要先显示发牌动画中用到的模型
            if (this.lastCardCount == 1)
            {
                // The models are shown and all four roles are set to waiting only on pass 1; later
                // passes just replay the clip.
                Card.active = true;
                SendCard.active = true;
                Dealer.active = true;

                //发牌期间所有人进入等待状态
                for (int a = 0; a < 4; a++)
                {
                    GameStateManager.main.GameView.RolesVO.RolesVO[a].CurrectState = JlhsRoleStateEnum.Waitting;
                }
            }

            // With forehander 2, for example, the clip "SendCard_hs2" plays. The range check above
            // means a call with a count of 11 or more plays nothing.
            Dealer.animation.Play(this.animationName);
        }
    }

    /// <summary>
    /// Prepares a new round. The counter returns to -1 so the next Execution repeats setup.
    /// forehander gets a provisional direction for seat index 0, which Execution replaces with the
    /// direction of the judge's first hand.
    /// </summary>
    public void InitGameData()
    {
        lastCardCount = -1;

        //记录首牌
        this.forehander = (int)JlhsGameConfigData.GetPlayerDirection(0);

        //发牌动画名字
        this.animationName = string.Empty;
    }

    public void OnEnd()
    {
        // Acts only if dealing stopped before the counter reached 11. After a full deal, the
        // finishing handler has already removed the handlers and hidden the models.
        if (lastCardCount < 11)
        {
            //该自己的玩家一次性显示所有手牌
            //玩家在发牌过程中频繁点击鼠标，可能会因为点击速度过快，导致lastCardCount计数不准确，
            //手牌未显示出来。该玩家的下一个状态是排序，在这个状态开始的时候需要显示所有的手牌。
            this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowCards();

            //取消动画事件
            DealerAnimationEvent.DealCardToSeatZero -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatZeroHandler);
            // Removing a handler that is not subscribed has no effect in C#, so these lines do not
            // depend on how many passes ran.
            DealerAnimationEvent.DealCardToSeatOne -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatOneHandler);
            DealerAnimationEvent.DealCardToSeatTwo -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatTwoHandler);
            DealerAnimationEvent.DealCardToSeatThree -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatThreeHandler);
            DealerAnimationEvent.DealOneCard -= new YbhsAnimationEvent.EventHandler(OnDealOneCardHandler);

            // This path deactivates the dealer and all its children, and leaves Card and SendCard
            // to that call rather than setting them directly.
            Dealer.animation.Stop();

            //隐藏发牌模型
            Dealer.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// All four seat handlers share one pattern. Each maps its fixed seat index through
    /// GetPlayerDirection, stores the current count on that role and, if that role is the local
    /// player, reveals card index count-1. For example, during pass 3 the count is 3, so
    /// ShowOneCard(2) runs.
    /// </summary>
    private void OnDealCardToSeatZeroHandler(GameObject sender)
    {
        this.seatDirection = (int)JlhsGameConfigData.GetPlayerDirection(0);
        GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].SetLastCardCount(this.lastCardCount);

        //判断是否是自己，是的话显示那一张牌
        if (GlobalClass.CurrentPlayer.DeskDirection == (DeskDircetion)this.seatDirection)
        {
            this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOneCard(this.lastCardCount - 1);
        }

        // Only one handler closes a pass: SeatZero when forehander is 1, SeatOne at 2, SeatTwo at
        // 3 and SeatThree at 0. Events for the other seats leave the counter unchanged.
        if (this.forehander == 1)
        {
            // The clip is stopped before the manager call, so that Execution can play it from the
            // start for the next pass.
            Dealer.animation.Stop(this.animationName);

            // The counter goes 1 to 2, 2 to 3 and so on. On the tenth pass it goes from 10 to 11,
            // which takes the finish branch.
            lastCardCount++;

            //牌都发完了
            if (this.lastCardCount == 11)
            {
                //隐藏发牌模型
                Card.active = false;
                // The finish branch hides the three models and removes all five handlers, so no
                // later animation event reaches this state. It then makes the sort state current
                // and runs it.
                SendCard.active = false;
                Dealer.active = false;

                //取消动画事件
                DealerAnimationEvent.DealCardToSeatZero -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatZeroHandler);
                DealerAnimationEvent.DealCardToSeatOne -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatOneHandler);
                DealerAnimationEvent.DealCardToSeatTwo -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatTwoHandler);
                DealerAnimationEvent.DealCardToSeatThree -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatThreeHandler);
                DealerAnimationEvent.DealOneCard -= new YbhsAnimationEvent.EventHandler(OnDealOneCardHandler);

                //进入排序状态
                this.GameStateManager.StateCurrect = this.GameStateManager.StateSortOut;
                this.GameStateManager.Execution();
                // Returning here skips the continue call below, so this state's Execution is not
                // entered again after dealing ends.
                return;
            }


            //继续执行当前状态的逻辑
            GameStateManager.Execution();
        }
    }

    /// <summary>
    /// Runs on every DealOneCard event. The sound object is activated first, because an AudioSource
    /// on an inactive GameObject does not play.
    /// </summary>
    public void OnDealOneCardHandler(GameObject sender)
    {
        DealSound.active = true;
        DealSound.audio.Play();
    }

    /// <summary>
    /// Same pattern as the SeatZero handler, for seat index 1; it closes the pass when forehander
    /// is 2.
    /// </summary>
    private void OnDealCardToSeatOneHandler(GameObject sender)
    {
        this.seatDirection = (int)JlhsGameConfigData.GetPlayerDirection(1);
        GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].SetLastCardCount(this.lastCardCount);

        //判断是否是自己，是的话显示那一张牌
        if (GlobalClass.CurrentPlayer.DeskDirection == (DeskDircetion)this.seatDirection)
        {
            this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOneCard(this.lastCardCount - 1);
        }

        if (this.forehander == 2)
        {
            Dealer.animation.Stop(this.animationName);

            lastCardCount++;

            //牌都发完了
            if (this.lastCardCount == 11)
            {
                //隐藏发牌模型
                Card.active = false;
                SendCard.active = false;
                Dealer.active = false;

                //取消动画事件
                DealerAnimationEvent.DealCardToSeatZero -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatZeroHandler);
                DealerAnimationEvent.DealCardToSeatOne -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatOneHandler);
                DealerAnimationEvent.DealCardToSeatTwo -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatTwoHandler);
                DealerAnimationEvent.DealCardToSeatThree -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatThreeHandler);
                DealerAnimationEvent.DealOneCard -= new YbhsAnimationEvent.EventHandler(OnDealOneCardHandler);

                //进入排序状态
                this.GameStateManager.StateCurrect = this.GameStateManager.StateSortOut;
                this.GameStateManager.Execution();
                return;
            }

            //继续执行当前状态的逻辑
            GameStateManager.Execution();
        }
    }

    /// <summary>
    /// Same pattern for seat index 2; it closes the pass when forehander is 3.
    /// </summary>
    private void OnDealCardToSeatTwoHandler(GameObject sender)
    {
        this.seatDirection = (int)JlhsGameConfigData.GetPlayerDirection(2);
        GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].SetLastCardCount(this.lastCardCount);

        //判断是否是自己，是的话显示那一张牌
        if (GlobalClass.CurrentPlayer.DeskDirection == (DeskDircetion)this.seatDirection)
        {
            this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOneCard(this.lastCardCount - 1);
        }

        if (this.forehander == 3)
        {
            Dealer.animation.Stop(this.animationName);

            lastCardCount++;

            //牌都发完了
            if (this.lastCardCount == 11)
            {
                //隐藏发牌模型
                Card.active = false;
                SendCard.active = false;
                Dealer.active = false;

                //取消动画事件
                DealerAnimationEvent.DealCardToSeatZero -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatZeroHandler);
                DealerAnimationEvent.DealCardToSeatOne -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatOneHandler);
                DealerAnimationEvent.DealCardToSeatTwo -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatTwoHandler);
                DealerAnimationEvent.DealCardToSeatThree -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatThreeHandler);
                DealerAnimationEvent.DealOneCard -= new YbhsAnimationEvent.EventHandler(OnDealOneCardHandler);

                //进入排序状态
                this.GameStateManager.StateCurrect = this.GameStateManager.StateSortOut;
                this.GameStateManager.Execution();
                return;
            }

            //继续执行当前状态的逻辑
            GameStateManager.Execution();
        }
    }

    /// <summary>
    /// Same pattern for seat index 3; it closes the pass when forehander is 0, and its tenth pass
    /// also ends the deal.
    /// </summary>
    private void OnDealCardToSeatThreeHandler(GameObject sender)
    {
        this.seatDirection = (int)JlhsGameConfigData.GetPlayerDirection(3);
        GameStateManager.main.GameView.RolesVO.RolesVO[seatDirection].SetLastCardCount(this.lastCardCount);

        //判断是否是自己，是的话显示那一张牌
        if (GlobalClass.CurrentPlayer.DeskDirection == (DeskDircetion)this.seatDirection)
        {
            this.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowOneCard(this.lastCardCount - 1);
        }

        if (this.forehander == 0)
        {
            Dealer.animation.Stop(this.animationName);

            lastCardCount++;

            //牌都发完了
            if (this.lastCardCount == 11)
            {
                //隐藏发牌模型
                Card.active = false;
                SendCard.active = false;
                Dealer.active = false;

                //取消动画事件
                DealerAnimationEvent.DealCardToSeatZero -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatZeroHandler);
                DealerAnimationEvent.DealCardToSeatOne -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatOneHandler);
                DealerAnimationEvent.DealCardToSeatTwo -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatTwoHandler);
                DealerAnimationEvent.DealCardToSeatThree -= new YbhsAnimationEvent.EventHandler(OnDealCardToSeatThreeHandler);
                DealerAnimationEvent.DealOneCard -= new YbhsAnimationEvent.EventHandler(OnDealOneCardHandler);

                //进入排序状态
                this.GameStateManager.StateCurrect = this.GameStateManager.StateSortOut;
                this.GameStateManager.Execution();
                return;
            }

            //继续执行当前状态的逻辑
            GameStateManager.Execution();
        }
    }

    /// <summary>
    /// 是否已释放自身占用的资源
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    public void Dispose()
    {
        // Suppressing finalization after the explicit cleanup keeps the finalizer from running the
        // cleanup a second time.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        // References are cleared only on the first call. isDisposed is set in every case, so later
        // calls change nothing, and the bool argument does not alter what is cleared.
        if (!isDisposed)
        {
            this.GameStateManager = null;
            this.Dealer = null;
            this.Card = null;
            this.SendCard = null;
            this.DealerAnimationEvent = null;
            this.DealSound = null;
        }


        isDisposed = true;
    }

    ~JlhsGameStateDeal()
    {
        // The finalizer path runs the same cleanup with false.
        Dispose(false);
    }
    #endregion
}
