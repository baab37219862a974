/*
 * Groups the scene-level helpers. InitScenesVO creates the steam, timer, settlement window and tip
 * objects over one shared YbhsResource. It shows the steam, initializes the timer, and looks up
 * the table background and a sound object. The settlement window and tips are only constructed
 * here, so their own Init methods still have to run before use. The role selection frame is not
 * created here and must be assigned through its property.
 */
using System;
using UnityEngine;

/// <summary>
/// Scenes相关的对象
/// </summary>
public class YbhsScenesVO : IDisposable
{
    private YbhsResource GameResource;
    private YbhsRolesSelectFrame scenesRolesSelectFrame;
    private YbhsLiziVO scenesLiziVO;
    private YbhsTimerVO scenesTimer;
    private YbhsCheckOutFrame checkOutFrame;
    private YbhsScenesTipVO scenesTips;

    /// <summary>
    /// 游戏桌子
    /// </summary>
    private GameObject backGround;

    /// <summary>
    /// 其它声音
    /// </summary>
    private GameObject otherSound;


    private bool isDisposed;

    public YbhsScenesVO(YbhsResource GameResource)
    {
        isDisposed = false;
        this.GameResource = GameResource;
    }

    public void InitScenesVO()
    {
        // ShowSteam reads the object InitSteam stored, so the two calls must stay in this order.
        this.scenesLiziVO = new YbhsLiziVO(this.GameResource);
        this.scenesLiziVO.InitSteam();
        this.scenesLiziVO.ShowSteam();
        this.scenesTimer = new YbhsTimerVO(GameResource);
        this.scenesTimer.InitTimer();
        this.checkOutFrame = new YbhsCheckOutFrame(GameResource);
        this.scenesTips = new YbhsScenesTipVO(GameResource);

        // The background comes from the same resSteamLizis table as the steam; the sound object
        // comes from resSounds.
        backGround = GameResource.ResourceInScenes.resSteamLizis["Ybhs_Backgroud"];
        otherSound = GameResource.ResourceInScenes.resSounds["OtherSound"];
    }

    public YbhsLiziVO ScenesLiziVO
    {
        get
        {
            return scenesLiziVO;
        }
        set
        {
            scenesLiziVO = value;
        }
    }

    public YbhsTimerVO ScenesTimer
    {
        get
        {
            return scenesTimer;
        }
        set
        {
            scenesTimer = value;
        }
    }

    public YbhsCheckOutFrame CheckOutFrame
    {
        get
        {
            return checkOutFrame;
        }
        set
        {
            checkOutFrame = value;
        }
    }

    public YbhsRolesSelectFrame ScenesRolesSelectFrame
    {
        get
        {
            return scenesRolesSelectFrame;
        }
        set
        {
            scenesRolesSelectFrame = value;
        }
    }

    public YbhsScenesTipVO ScenesTips
    {
        get
        {
            return scenesTips;
        }
        set
        {
            scenesTips = value;
        }
    }

    public GameObject BackGround
    {
        get
        {
            return backGround;
        }
    }

    public GameObject OtherSound
    {
        get
        {
            return otherSound;
        }
    }


    #region IDisposable 成员
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            // Calls Dispose on all five helpers, including the role selection frame, so every one
            // must have been set by then; it runs once because of isDisposed.
            scenesRolesSelectFrame.Dispose();
            scenesLiziVO.Dispose();
            scenesTimer.Dispose();
            checkOutFrame.Dispose();
            scenesTips.Dispose();
            GameResource = null;
        }
        isDisposed = true;
    }

    ~YbhsScenesVO()
    {
        Dispose(false);
    }
    #endregion
}
