/*
 * Plays the reveal of the LiangPaiDataList entries as a small step machine driven by repeated
 * Execution calls. The first call hides the local player's waiting tip and builds the card
 * prefabs: DoubleRedTen for a single entry, or SingleRedTen for each of two. It also marks every
 * other role CanDingPai and counts those roles into GameJudge.CountDingPai. The same call then
 * plays the first entry's bubbles, voice, prefab and scene sound, and schedules HideBubble one
 * second later through main.TimerInvoke. HideBubble clears the first bubble and, with two entries,
 * plays the second prefab; InitGameData must run before the state is reused.
 */
using System;
using UnityEngine;

/// <summary>
/// 两张红10时候的动画
/// </summary>
public class YbhsGameStateLiangCard : IDisposable, IYbhsGameState
{
    private YbhsGameStateManager GameStateManager;
    /// <summary>
    /// Step counter: -1 means not yet set up, 0 means prefabs built, and 2 means playback was
    /// started; 1 is kept only when the list has neither one nor two entries, and only the
    /// constructor and InitGameData bring it back to -1.
    /// </summary>
    private int statePlayer;

    private bool isDisposed;

    public YbhsGameStateLiangCard(YbhsGameStateManager GameStateManager)
    {
        this.isDisposed = false;
        this.GameStateManager = GameStateManager;
        this.statePlayer = -1;
    }

    public void InitGameData()
    {
        statePlayer = -1;
    }
    public void OnEnd()
    {
       
    }

    /// <summary>
    /// The step blocks are separate ifs, not else-ifs, so one call at -1 both sets up and starts
    /// playback; calls made after statePlayer reaches 2 do nothing.
    /// </summary>
    public void Execution()
    {
        if (statePlayer == -1)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].DisplayFontTipWaitForLiangCardOrQiuCard(false);

            // Any count other than one or two builds no prefab and marks no role, yet statePlayer
            // still moves to 0 below.
            if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.DoubleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);

                // Reset before counting so a replayed round does not add to the last total; with
                // one entry and four roles on distinct seats, the loop skips one seat and
                // CountDingPai ends at 3.
                GameStateManager.GameJudge.CountDingPai = 0;
                for (int i = 0; i < 4;i++ )
                {
                    // RolesVO is walked by index 0..3 but compared by each role's SeatDirection,
                    // so the skipped role is found by seat rather than by index.
                    if (
                        (int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection ==
                            GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection)
                    {
                        continue;
                    }


                    GameStateManager.main.GameView.RolesVO.RolesVO[i].CanDingPai = true;
                    GameStateManager.GameJudge.CountDingPai++;
                }
            }
            else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[0].Cards);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].InitLiangCardPrefab(EnumYbhsBidCardType.SingleRedTen, GameStateManager.GameJudge.LiangPaiDataList[1].Cards);

                // With two entries on two distinct seats both are skipped, so CountDingPai ends at
                // 2.
                GameStateManager.GameJudge.CountDingPai = 0;
                for (int i = 0; i < 4; i++)
                {
                    if ((int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection ==
                            GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection ||
                        (int)GameStateManager.main.GameView.RolesVO.RolesVO[i].SeatDirection ==
                            GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection)
                    {
                        continue;
                    }

                    GameStateManager.main.GameView.RolesVO.RolesVO[i].CanDingPai = true;
                    GameStateManager.GameJudge.CountDingPai++;
                }
            }
            
            statePlayer = 0;
        }

        if (statePlayer == 0)
        {
            // Set to 1 and tested at once, so the branch chosen below depends only on the list
            // count; if neither branch matches, statePlayer stays 1 and later calls skip both
            // blocks.
            statePlayer = 1;
            if (GameStateManager.GameJudge.LiangPaiDataList.Count == 1 && statePlayer == 1)
            {
              
                statePlayer = 2;
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipLiangCard(true, YbhsRoleBubbleRectEnum.LiangPai);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipChaCard(true, YbhsRoleBubbleCircleEnum.LiangPai);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].HumanSound.PlayLiangCardSound();
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();

                // The clip is looked up by key and cast with as, so an asset that is not an
                // AudioClip leaves the clip null.
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["LiangDoubleRedTen"] as AudioClip;
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();

                // HideBubble removes itself from OnTimerInvokeEvent, so this subscription pairs
                // with the single TimerInvoke(1f) below.
                GameStateManager.main.OnTimerInvokeEvent += HideBubble;
                GameStateManager.main.TimerInvoke(1f);
            }
            else if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2 && statePlayer == 1)
            {
               
                // With two entries only the first is played now; the second entry's prefab and
                // sound wait for HideBubble, leaving a one-second gap between them.
                statePlayer = 2;
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipChaCard(true, YbhsRoleBubbleCircleEnum.LiangPai);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipLiangCard(true, YbhsRoleBubbleRectEnum.LiangPai);
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].HumanSound.PlayLiangCardSound();
                GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].PlayLiangCardPrefab();

                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["LiangSingleRedTen"] as AudioClip;
                GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();

                //如果是两张单10
                GameStateManager.main.OnTimerInvokeEvent += HideBubble;
                GameStateManager.main.TimerInvoke(1f);
            }
        }

    }

    private void HideBubble(GameObject sender)
    {
        // Removed first so the handler runs once per TimerInvoke, since the event lives on the
        // shared main object.
        GameStateManager.main.OnTimerInvokeEvent -= HideBubble;

        // LiangPaiDataList is read again here, so it must still hold the same entries when the
        // timer fires a second later.
        GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[0].SeatDirection].DisplayBubbleTipChaCard(false, YbhsRoleBubbleCircleEnum.LiangPai);
        if (GameStateManager.GameJudge.LiangPaiDataList.Count == 2)
        {
            GameStateManager.main.GameView.RolesVO.RolesVO[GameStateManager.GameJudge.LiangPaiDataList[1].SeatDirection].PlayLiangCardPrefab();

            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.clip = YbhsResourceInAssetsBundle.Sounds["LiangSingleRedTen"] as AudioClip;
            GameStateManager.main.GameView.ScenesVO.OtherSound.audio.Play();
        }
    }

    #region IDisposable 成员

    public bool IsDisposed
    {
        get { return this.isDisposed; }
    }

    public void Dispose()
    {
        this.Dispose(true);
        // Finalization is skipped because Dispose(true) has already dropped the manager reference.
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {

            }

            // Release unmanaged resources.  If disposing is false,
            // only the following code is executed.

            this.GameStateManager = null;
        }
        // Set outside the check, so repeated Dispose calls change nothing more; Execution and
        // HideBubble need GameStateManager, so neither may run after this.
        this.isDisposed = true;
    }

    ~YbhsGameStateLiangCard()
    {
        Dispose(false);
    }

    #endregion
}
