/*
 * Plays the 明牌 reveal when one or two players show red tens, without a 九牌. The setup step builds
 * the reveal prefabs and gives CanDingPai to every role whose seat is not a revealer, counting
 * those roles in GameJudge.CountDingPai. The next step shows the first revealer's bubbles, voice,
 * prefab and scene sound, then registers HideBubble on the main timer for one second. HideBubble
 * clears the sound bubble and, when there are two revealers, plays the second prefab, so the two
 * reveals are one second apart.
 */
using System;
using UnityEngine;

/// <summary>
/// 明牌/状态
/// </summary>
public class JlhsGameStateLiangCard : IDisposable, IYbhsGameState
{
    /// <summary>
    /// Owning state manager that gives access to GameJudge and GameView; Dispose sets it to null.
    /// </summary>
    private JlhsGameStateManager GameStateManager;  //主游戏控制状态机
    private int statePlayer;                        //游戏控制状态
    private bool isDisposed;                        //释放全局变量

    public JlhsGameStateLiangCard(JlhsGameStateManager GameStateManager)
    {
        isDisposed = false;
        this.GameStateManager = GameStateManager;
        // Starting at -1 makes the first Execution run the setup.
        statePlayer = -1;
    }

    /// <summary>
    /// 游戏逻辑实现
    /// </summary>
    public void Execution()
    {
        // statePlayer runs -1 (build prefabs and flags) and then 0 (start the reveal). State 2
        // stays until InitGameData resets it, and the delayed HideBubble finishes the reveal.
        if (statePlayer == -1)
        {
            // Hides the local player's waiting tip before the reveal is built.
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);
            //明牌
            if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1)
            {
                // A single revealer is built as DoubleRedTen.
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.DoubleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                // Recounted from zero. For example, with four roles on four distinct seats and the
                // revealer on seat 2, seats 0, 1 and 3 get CanDingPai and CountDingPai ends at 3.
                GameStateManager.GameJudge.CountDingPai = 0;
                for (int i = 0; i < 4; i++)
                {
                    // Compares each role's own SeatDirection, not the loop index, with the
                    // revealer's seat.
                    if ((int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection)
                        continue;
                    GameStateManager.main.GameView.RolesVO.RolesVO[i].CanDingPai = true;
                    GameStateManager.GameJudge.CountDingPai += 1;
                }
            }
            else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2)
            {
                // Two revealers are each built as SingleRedTen.
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].InitLiangCardPrefab(EnumJlhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[1].Cards);
                GameStateManager.GameJudge.CountDingPai = 0;
                for (int i = 0; i < 4; i++)
                {
                    // Both revealer seats are skipped, so four distinct seats give CountDingPai 2;
                    // unlike the 九牌 state, revealers here never get CanDingPai themselves.
                    if ((int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection || (int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection == GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection)
                        continue;
                    GameStateManager.main.GameView.RolesVO.RolesVO[i].CanDingPai = true;
                    GameStateManager.GameJudge.CountDingPai += 1;
                }
            }
            // Falls through into the reveal step in this same call.
            statePlayer = 0;
        }
        if (statePlayer == 0)
        {
            // If the list holds neither one nor two entries, the state stops at 1 and no timer is
            // set.
            statePlayer = 1;
            if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1 && statePlayer == 1)
            {
                statePlayer = 2;
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipLiangCard(true, JlhsRoleBubbleRectEnum.LiangPai);   //显示明牌气泡
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipChaCard(true, JlhsRoleBubbleCircleEnum.LiangPai);  //显示明牌声音气泡
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].HumanSound.PlayLiangCardSound();  //播放明牌声音
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();  //播放明牌动画
                // The single reveal uses the DoubleRedTen clip; two reveals use SingleRedTen in
                // the branch below.
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["LiangDoubleRedTen"] as AudioClip;
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();  //播放明牌的声音
                // HideBubble runs when the one-second TimerInvoke fires.
                GameStateManager.main.OnTimerInvokeEvent += new JlhsMain.TimerInvokeEventHandler(HideBubble);
                GameStateManager.main.TimerInvoke(1);
            }
            else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2 && statePlayer == 1)
            {
                statePlayer = 2;
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipLiangCard(true, JlhsRoleBubbleRectEnum.LiangPai);   //显示明牌气泡
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipChaCard(true, JlhsRoleBubbleCircleEnum.LiangPai);  //显示明牌声音气泡
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].HumanSound.PlayLiangCardSound();  //播放明牌声音
                // Only the first revealer plays now; the second waits for HideBubble.
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["LiangSingleRedTen"] as AudioClip;
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();  //播放明牌的声音
                GameStateManager.main.OnTimerInvokeEvent += new JlhsMain.TimerInvokeEventHandler(HideBubble);
                GameStateManager.main.TimerInvoke(1);
            }
        }
    }
    private void HideBubble(GameObject sender)
    {
        // Unsubscribes first, so the handler runs once for each scheduled wait.
        GameStateManager.main.OnTimerInvokeEvent -= new JlhsMain.TimerInvokeEventHandler(HideBubble);
        GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipChaCard(false, JlhsRoleBubbleCircleEnum.LiangPai);
        // The second revealer's clip and prefab play only after the one-second delay.
        if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2)
        {
            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["LiangSingleRedTen"] as AudioClip;
            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();  //播放明牌的声音
            GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].PlayLiangCardPrefab();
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
        // Resets the counter so the next Execution rebuilds the reveal.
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
        // Runs the shared cleanup, then suppresses finalization.
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected void Dispose(bool Diposing)
    {
        // Repeat calls and the finalizer skip the cleanup once isDisposed is set.
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
            // The manager reference is dropped on both the Dispose and finalizer paths.
            GameStateManager = null;
        }
        isDisposed = true;
    }
    ~JlhsGameStateLiangCard()
    {
        // The finalizer path passes false but still clears the manager.
        Dispose(false);
    }
}
