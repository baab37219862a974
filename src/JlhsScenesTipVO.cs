/*
 * Shows and hides two scene banners, surrender and tie, each made of a root object plus left,
 * right, light and text parts looked up by name in the timer resource group. InitSurrender or
 * InitTie must run before that banner can be shown. Until then its root is null, and play and hide
 * return without acting. Only the root is null-checked, so the other four parts are assumed to be
 * found together with it.
 */
using System;
using UnityEngine;

public class JlhsScenesTipVO : IDisposable
{
    private JlhsResource GameResource;
    private GameObject surrender;
    private GameObject surrender_left;
    private GameObject surrender_right;
    private GameObject surrender_light;
    private GameObject surrender_tex;

    private GameObject tie;
    private GameObject tie_left;
    private GameObject tie_right;
    private GameObject tie_light;
    private GameObject tie_tex;
    private bool isDisposed;


    public JlhsScenesTipVO(JlhsResource GameResource)
    {
        isDisposed = false;
        this.GameResource = GameResource;
    }

    /// <summary>
    /// Caches the five surrender parts and starts them hidden.
    /// </summary>
    public void InitSurrender() 
    {
        surrender = GameResource.ResourceInScenes.resTimeCountGroup["Surrender"];
        surrender_left = GameResource.ResourceInScenes.resTimeCountGroup["surrender_left"];
        surrender_right = GameResource.ResourceInScenes.resTimeCountGroup["surrender_right"];
        surrender_light = GameResource.ResourceInScenes.resTimeCountGroup["surrender_light"];
        surrender_tex = GameResource.ResourceInScenes.resTimeCountGroup["surrender_tex"];
        HideSurrenderPrefabs();
    }

    public void InitTie() 
    {
        // Same "tie" object that JlhsCheckOutFrame also shows and hides.
        tie = GameResource.ResourceInScenes.resTimeCountGroup["tie"];
        tie_left = GameResource.ResourceInScenes.resTimeCountGroup["tie_left"];
        tie_right = GameResource.ResourceInScenes.resTimeCountGroup["tie_right"];
        tie_light = GameResource.ResourceInScenes.resTimeCountGroup["tie_light"];
        tie_tex = GameResource.ResourceInScenes.resTimeCountGroup["tie_tex"];
        HideTiePrefabs();
    }

    public void playSurrenderPrefabs() 
    {
        if (surrender == null)
            return;

        surrender.active = true;
        surrender_left.active = true;
        surrender_right.active = true;
        surrender_light.active = true;
        surrender_tex.active = true;
        // Plays the named clip on the root after all five parts are active.
        surrender.animation.Play("surrender_animation");
    }

    public void HideSurrenderPrefabs() 
    {
        if (surrender == null)
            return;
        surrender.active = false;
        surrender_left.active = false;
        surrender_right.active = false;
        surrender_light.active = false;
        surrender_tex.active = false;
    }

    public void playTiePrefabs()
    {
        if (tie == null)
            return;
        tie.active = true;
        tie_left.active = true;
        tie_right.active = true;
        tie_light.active = true;
        tie_tex.active = true;
        // Unlike surrender, this plays the default clip on the text part, not a named clip on the
        // root.
        tie_tex.animation.Play();
    }

    public void HideTiePrefabs()
    {
        if (tie == null)
            return;
        tie.active = false;
        tie_left.active = false;
        tie_right.active = false;
        tie_light.active = false;
        tie_tex.active = false;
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

    /// <summary>
    /// On either path it only drops references; the banner objects stay in the scene.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            { }
            surrender = null;
            surrender_left = null;
            surrender_right = null;
            surrender_light = null;
            surrender_tex = null;

            tie = null;
            tie_left = null;
            tie_right = null;
            tie_light = null;
            tie_tex = null;

            GameResource = null;

        }

        isDisposed = true;
    }

    ~JlhsScenesTipVO()
    {
        Dispose(false);
    }
    #endregion
}
