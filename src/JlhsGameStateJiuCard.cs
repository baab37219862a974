/*
 * Plays the table effects for a 九牌 declaration held in JiuPaiData, followed by the 明牌 reveals held
 * in LiangPaiDataList. Execution steps statePlayer forward: from -1 it builds the 九牌 and 明牌
 * prefabs and sets CanDingPai, CanSurrender and GameJudge.CountDingPai; at 0 it plays the 九牌
 * bubbles, voice, effect and scene sound; at 1 it registers PlayLingCardAnimation on the main
 * timer for one second. That callback hides the sound bubble, plays the 明牌 prefabs and clip, and
 * puts statePlayer back to -1. All data is read from GameStateManager.GameJudge, and all display
 * goes through GameView.RolesVO indexed by seat direction.
 */
using System;
using UnityEngine;

/// <summary>
/// 九牌/状态
/// </summary>
public class JlhsGameStateJiuCard : IDisposable, IYbhsGameState
{
    /// <summary>
    /// Owning state manager; every method reaches GameJudge and GameView through it, and Dispose
    /// sets it to null.
    /// </summary>
    private JlhsGameStateManager GameStateManager;  //主游戏控制状态机
    /// <summary>
    /// Step counter for Execution: -1 setup, 0 first effects, 1 waiting on the timer; 2 and 3 exist
    /// only inside the callback before it returns to -1.
    /// </summary>
    private int statePlayer;                        //游戏控制状态
    private bool isDisposed;                        //释放全局变量
    /// <summary>
    /// True from subscribing PlayLingCardAnimation until it fires, so repeated Execution calls at
    /// state 1 add only one handler and one timer request.
    /// </summary>
    private bool isTimerPending;                    //延时回调是否等待中

    public JlhsGameStateJiuCard(JlhsGameStateManager GameStateManager)
    {
        isDisposed = false;
        this.GameStateManager = GameStateManager;
        // -1 makes the first Execution call run the setup branch.
        statePlayer = -1;
    }

    /// <summary>
    /// 游戏逻辑实现
    /// </summary>
    public void Execution()
    {
        if (statePlayer == -1)
        {
            // Hides the local player's tip that waits for 明牌 or 九牌 before any effect is built.
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);

            //九牌
            if (GameStateManager.GameJudge.JiuPaiData.CardCount == 3)
            {
                // Three cards build the JiuCardCannon prefab and four build JiuCardBoom; any other
                // count builds no prefab, but the bubbles and sounds at state 0 still play.
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].InitJiuCardPrefab(EnumJlhsBidCardType.JiuCardCannon, GameStateManager.GameJudge.JiuPaiData.Cards);
            }
            else if (GameStateManager.GameJudge.JiuPaiData.CardCount == 4)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].InitJiuCardPrefab(EnumJlhsBidCardType.JiuCardBoom, GameStateManager.GameJudge.JiuPaiData.Cards);
            }
            // Only when the declaring seat is the local player are the 九牌 cards bound to the hand,
            // then moved to the middle and back to the side; other seats get only the prefab.
            if (GameStateManager.GameJudge.JiuPaiData.SeatDirection == (int)GlobalClass.CurrentPlayer.DeskDirection)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].BindJiuCards(GameStateManager.GameJudge.JiuPaiData.Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
            }
            //明牌
            if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1)
            {
                // One 明牌 entry is built as DoubleRedTen, and that same seat gets CanDingPai and
                // CanSurrender, with CountDingPai set to 1.
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.DoubleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanDingPai = true;
                GameStateManager.GameJudge.CountDingPai = 1;
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanSurrender = true;
            }
            else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2)
            {
                // Two entries are each built as SingleRedTen; both seats get CanDingPai,
                // CountDingPai becomes 2, and neither gets CanSurrender. With no entries, none of
                // these flags change.
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].CanDingPai = true;
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[1].Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].CanDingPai = true;
                GameStateManager.GameJudge.CountDingPai = 2;
            }
            // Setting 0 here lets the same call fall through into the effects block below.
            statePlayer = 0;
        }
        if (statePlayer == 0)
        {
            // Moved to 1 before the effects so this block runs once per pass through the state.
            statePlayer = 1;
            GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].DisplayBubbleTipLiangCard(true, JlhsRoleBubbleRectEnum.JiuPai);   //显示九牌气泡
            GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].DisplayBubbleTipChaCard(true, JlhsRoleBubbleCircleEnum.JiuPai);  //显示九牌声音气泡
            GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].HumanSound.PlayJiuCardSound();  //播放九牌声音
            GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].PlayJiuCardPrefab();              //播放九牌特效
            // The scene-wide OtherSound plays the 九牌 clip from the asset bundle sound table,
            // alongside the seat's own voice line.
            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["JiuPai"] as AudioClip;
            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();  //播放九牌的声音
            // For the local declarer, the hand is moved to the middle and side twice more and then
            // sorted, after the moves made in the setup block.
            if (GameStateManager.GameJudge.JiuPaiData.SeatDirection == (int)GlobalClass.CurrentPlayer.DeskDirection)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToMiddle();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveCardsToSide();
                GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].SortCards();
            }
        }
        // Runs in the same call as state 0, so the one-second wait starts right after the effects.
        if (statePlayer == 1 && !isTimerPending)
        {
            isTimerPending = true;
            GameStateManager.main.OnTimerInvokeEvent += new JlhsMain.TimerInvokeEventHandler(PlayLingCardAnimation);
            // The main object raises OnTimerInvokeEvent after the delay, and PlayLingCardAnimation
            // handles it.
            GameStateManager.main.TimerInvoke(1);
        }
    }

    /// <summary>
    /// 明牌动画
    /// </summary>
    /// <param name="sender"></param>
    private void PlayLingCardAnimation(GameObject sender)
    {
        // Removing a new delegate built over the same method and target drops the handler added in
        // Execution, because delegate equality compares those two.
        GameStateManager.main.OnTimerInvokeEvent -= new JlhsMain.TimerInvokeEventHandler(PlayLingCardAnimation);
        // Clearing the flag lets a later pass at state 1 schedule the wait again.
        isTimerPending = false;
        GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.JiuPaiData.SeatDirection].DisplayBubbleTipChaCard(false, JlhsRoleBubbleCircleEnum.JiuPai);  //隐藏九牌声音气泡
        // The 明牌 part runs only if the state is still 1 when the timer fires.
        if (statePlayer == 1)
        {
            statePlayer = 2;
            if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1 && statePlayer == 2)
            {
                GameStateManager.main.OnTimerInvokeEvent -= new JlhsMain.TimerInvokeEventHandler(PlayLingCardAnimation);
                statePlayer = 3;
                // A single 明牌 entry plays its prefab with the DoubleRedTen clip.
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["LiangDoubleRedTen"] as AudioClip;
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();  //播放明牌的声音
            }
            else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2 && statePlayer == 2)
            {
                statePlayer = 3;
                GameStateManager.main.OnTimerInvokeEvent -= new JlhsMain.TimerInvokeEventHandler(PlayLingCardAnimation);
                // Two entries play the first prefab, then the SingleRedTen clip, then the second
                // prefab, all in the same call.
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["LiangSingleRedTen"] as AudioClip;
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();  //播放明牌的声音
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].PlayLiangCardPrefab();
            }
            // Both branches end at 3, which is put back to -1, the same value InitGameData sets;
            // with no 明牌 entries the state stays at 2.
            if (statePlayer == 3)
            {
                statePlayer = -1;
            }
        }
    }

    /// <summary>
    /// 状态释放时调用
    /// </summary>
    public void OnEnd()
    {

    }
    public void InitGameData()
    {
        // Resets the counter so the next Execution runs the setup again.
        statePlayer = -1;
    }
    /// <summary>
    /// 获取disposed状态
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }
    /// <summary>
    /// 释放对象
    /// </summary>
    public void Dispose()
    {
        // Runs the shared cleanup and tells the GC that the finalizer no longer needs to run.
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected void Dispose(bool Diposing)
    {
        // isDisposed makes repeat calls and the finalizer skip the cleanup.
        if (!isDisposed)
        {
            if (Diposing)
            {

            }
            // Cleared on both the Dispose and finalizer paths; after this, the methods above
            // cannot reach the manager.
            GameStateManager = null;
        }
        isDisposed = true;
    }
    ~JlhsGameStateJiuCard()
    {
        // The finalizer passes false, which skips the empty managed block but still clears the
        // manager.
        Dispose(false);
    }
}
