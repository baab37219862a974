/*
 * Plays the Shuffling prefab and sound, then moves the manager to StateSortOut. The constructor
 * creates the prefab and fetches the scene's Shuffling sound, leaving both inactive. The first
 * Execution after InitGameData clears GameJudge.GameOver, sets all four roles to SitDown, hides
 * the ready bubbles, and marks the local player and every seated user as playing. Each Execution
 * hides the ready button; once per round it also shows the prefab, plays the sound and schedules
 * EnterNextPhase three seconds later. EnterNextPhase destroys the prefab, stops the sound, shows
 * the local cards and sets a remaining count of 13 per direction.
 */
using System;
using UnityEngine;


//发牌
public class YbhsGameStateShuffling : IDisposable, IYbhsGameState
{
    private YbhsGameStateManager GameStateManager;
    private GameObject ShufflingPrefab;
    /// <summary>
    /// Keeps EnterNextPhase from being scheduled more than once; only InitGameData clears it.
    /// </summary>
    private bool isPlayShufflingPrefab;
    private int currectStatus;
    private GameObject ShufflingSound;

    private bool isDisposed;

    public YbhsGameStateShuffling(YbhsGameStateManager GameStateManager)
    {
        
        this.isDisposed = false;
        this.GameStateManager = GameStateManager;

        isPlayShufflingPrefab = false;
        //洗牌
        ShufflingPrefab = (GameObject)UnityEngine.Object.Instantiate(YbhsResourceInAssetsBundle.Prefabs["Shuffling"] as GameObject);
        // Created inactive so it stays hidden until Execution turns it on.
        ShufflingPrefab.active = false;

        // A scene resource rather than a new instance, so this class only deactivates and stops it
        // and never destroys it.
        ShufflingSound = GameStateManager.main.GameResource.ResourceInScenes.resSounds["Shuffling"];
        ShufflingSound.active = false;
        ShufflingSound.audio.volume = 1.0f;

        currectStatus = -1;
    }

    public void Execution()
    {
        if (currectStatus == -1)
        {
            currectStatus = 0;
            GameStateManager.GameJudge.GameOver = false;

            //改变玩家的状态为初始状态
            for (int i = 0; i < 4; i++)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[i].CurrectState = YbhsRoleStateEnum.SitDown;
            }

            //洗牌
            if (ShufflingPrefab == null)
            {
                // EnterNextPhase destroys and nulls the prefab, so a later round rebuilds it here.
                ShufflingPrefab = (GameObject)UnityEngine.Object.Instantiate(YbhsResourceInAssetsBundle.Prefabs["Shuffling"] as GameObject);
                ShufflingPrefab.active = false;
            }

            foreach (int key in GameStateManager.main.GameView.RolesVO.RolesVO.Keys)
            {
                GameStateManager.main.GameView.RolesVO.RolesVO[key].HideBubbleTipReady();
            }
            GlobalClass.CurrentPlayer.UserState = PlayerState.USER_PLAY_GAME;
            // Empty seats are null in UserList and are skipped.
            foreach (UserInfo userinfo in GlobalClass.CurrenDeskInfo.UserList)
            {
                if (userinfo == null)
                {
                    continue;
                }
                userinfo.UserState = PlayerState.USER_PLAY_GAME;
            }
        }
        // Runs on every Execution, not only the first.
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].RoleButtonVO.HideButtonReady();//隐藏准备按钮
        if (!this.isPlayShufflingPrefab)
        {
            ShufflingPrefab.active = true;
            isPlayShufflingPrefab = true;
            ShufflingSound.active = true;
            ShufflingSound.audio.Play();
            GameStateManager.main.OnTimerInvokeEvent += EnterNextPhase;
            // EnterNextPhase removes itself from OnTimerInvokeEvent when it fires three seconds
            // later.
            GameStateManager.main.TimerInvoke(3f);
        }
    }

    public void OnEnd()
    {
        
    }

    public void EnterNextPhase(GameObject sender)
    {
        GameStateManager.main.OnTimerInvokeEvent -= EnterNextPhase;

        // DestroyImmediate removes it at once, and the field is nulled so the next round's setup
        // builds a fresh one.
        UnityEngine.Object.DestroyImmediate(ShufflingPrefab);
        ShufflingPrefab = null;

        ShufflingSound.audio.Stop();
        ShufflingSound.active = false;

        ShowCards();//自己的牌现出来

        // Switched after ShowCards so the cards are already shown when GameStateManager.Execution
        // runs StateSortOut.
        GameStateManager.StateCurrect = GameStateManager.StateSortOut;
        //进入下一个阶段
        GameStateManager.Execution();
        
    }

    /// <summary>
    /// Both must be reset, or the next round skips setup and never schedules EnterNextPhase.
    /// </summary>
    public void InitGameData()
    {
        isPlayShufflingPrefab = false;
        currectStatus = -1;
    }

    private void ShowCards()
    {
        GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].ShowCards();

        //初始化没牌手玩家的牌
        int direction = (int)YbhsGameConfigData.GetPlayerDirection(0);
        // Indices 0 to 3 pass through YbhsGameConfigData.GetPlayerDirection, and each resulting
        // role, the local one included if it is among them, gets SetLastCardCount(13).
        GameStateManager.main.GameView.RolesVO.RolesVO[direction].SetLastCardCount(13);

        direction = (int)YbhsGameConfigData.GetPlayerDirection(1);
        GameStateManager.main.GameView.RolesVO.RolesVO[direction].SetLastCardCount(13);

        direction = (int)YbhsGameConfigData.GetPlayerDirection(2);
        GameStateManager.main.GameView.RolesVO.RolesVO[direction].SetLastCardCount(13);

        direction = (int)YbhsGameConfigData.GetPlayerDirection(3);
        GameStateManager.main.GameView.RolesVO.RolesVO[direction].SetLastCardCount(13);
    }
    #region IDisposable 成员

    public bool IsDisposed
    {
        get { return this.isDisposed; }
    }

    public void Dispose()
    {
        this.Dispose(true);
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
            // Only the reference is dropped; the sound object stays among the scene resources.
            this.ShufflingSound = null;
        }
        this.isDisposed = true;
    }

    ~YbhsGameStateShuffling()
    {
        Dispose(false);
    }

    #endregion
}
