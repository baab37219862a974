/*
 * Holds the scene-level UI helpers for one game: countdown timer, settlement panel, tip banners
 * and role select frame, plus the background and a sound object, all built on one shared
 * JlhsResource. InitScenesVO creates the timer, panel and tips. The role select frame is only
 * supplied from outside through its property. Dispose passes disposal on to the four helpers.
 */
using System;
using UnityEngine;

public class JlhsScenesVO : IDisposable
{
    private JlhsResource GameResource;
    //role select frame
    private JlhsRolesSelectFrame scenesRolesSelectFrame;
    //timer count down
    private JlhsTimerVO scenesTimer;
    //check out frame
    private JlhsCheckOutFrame checkOutFrame;
    //tip vo group
    private JlhsScenesTipVO scenesTips;
    private GameObject backGround;
    private GameObject otherSound;

    private bool isDisposed;
    public JlhsScenesVO(JlhsResource GameResource)
    {
        isDisposed = false;
        this.GameResource = GameResource;
    }

    /// <summary>
    /// 初始化场景的各种对象
    /// </summary>
    public void InitScenesVO()
    {
        // Only the timer is fully initialised here; the settlement panel and tips still need their
        // own Init calls before use.
        scenesTimer = new JlhsTimerVO(GameResource);
        scenesTimer.InitTimer();
        checkOutFrame = new JlhsCheckOutFrame(GameResource);
        scenesTips = new JlhsScenesTipVO(GameResource);
        backGround = GameResource.ResourceInScenes.resTimeCountGroup["Ybhs_Backgroud"];
        otherSound = GameResource.ResourceInScenes.resSounds["OtherSound"];

    }

    public JlhsTimerVO ScenesTimer
    {
        get { return scenesTimer; }
        set { scenesTimer = value; }
    }

    public JlhsCheckOutFrame CheckOutFrame
    {
        get { return checkOutFrame; }
        set { checkOutFrame = value; }
    }

    public JlhsRolesSelectFrame ScenesRolesSelectFrame
    {
        get { return scenesRolesSelectFrame; }
        set { scenesRolesSelectFrame = value; }
    }

    public JlhsScenesTipVO ScenesTips
    {
        get { return scenesTips; }
        set { scenesTips = value; }
    }

    public GameObject BackGround
    {
        get { return backGround; }
        set { backGround = value; }
    }

    public GameObject OtherSound
    {
        get { return otherSound; }
    }

    #region dispose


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
            if (Diposing)
            { }
            // Called on the finalizer path too, so all four helpers must be non-null: InitScenesVO
            // has to have run and the role select frame must have been assigned.
            scenesRolesSelectFrame.Dispose();
            scenesTimer.Dispose();
            checkOutFrame.Dispose();
            scenesTips.Dispose();
            GameResource = null;

        }

        isDisposed = true;
    }

    ~JlhsScenesVO()
    {
        Dispose(false);
    }
    #endregion
}
