/*
 * Controls two table effects, surrender and tie, each a root object plus left, right, light and
 * text parts from resTimeCountGroup. InitSurrender and InitTie fetch a group and hide it. The play
 * methods activate all five parts and start an animation; the hide methods deactivate them. While
 * a group's root is still null its play and hide calls are ignored, so calls before the matching
 * Init do nothing.
 */
using System;
using UnityEngine;


public class YbhsScenesTipVO : IDisposable
{
    private YbhsResource GameResource;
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

    public YbhsScenesTipVO(YbhsResource GameResource)
    {
        isDisposed = false;
        this.GameResource = GameResource;
    }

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
        // The tie root uses the same key that YbhsCheckOutFrame reads for its tie object.
        tie = GameResource.ResourceInScenes.resTimeCountGroup["tie"];
        tie_left = GameResource.ResourceInScenes.resTimeCountGroup["tie_left"];
        tie_right = GameResource.ResourceInScenes.resTimeCountGroup["tie_right"];
        tie_light = GameResource.ResourceInScenes.resTimeCountGroup["tie_light"];
        tie_tex = GameResource.ResourceInScenes.resTimeCountGroup["tie_tex"];
        HideTiePrefabs();
    }

    /// <summary>
    /// 设置投降背景效果
    /// </summary>
    public void playSurrenderPrefabs()
    {
        // Only the root is checked; the four parts are expected to have been fetched with it by
        // InitSurrender.
        if (surrender == null)
        {
            return;
        }
        surrender.active = true;
        surrender_left.active = true;
        surrender_right.active = true;
        surrender_light.active = true;
        surrender_tex.active = true;
        // The surrender effect plays the named surrender_animation clip on its root, whereas the
        // tie effect plays the default clip of tie_tex.
        surrender.animation.Play("surrender_animation");
    }

    public void HideSurrenderPrefabs()
    {
        if (surrender == null)
        {
            return;
        }
        surrender.active = false;
        surrender_left.active = false;
        surrender_right.active = false;
        surrender_light.active = false;
        surrender_tex.active = false;
    }

    public void playTiePrefabs()
    {
        if (tie == null)
        {
            return;
        }
        tie.active = true;
        tie_left.active = true;
        tie_right.active = true;
        tie_light.active = true;
        tie_tex.active = true;
        tie_tex.animation.Play();
    }

    public void HideTiePrefabs()
    {
        if (tie == null)
        {
            return;
        }
        tie.active = false;
        tie_left.active = false;
        tie_right.active = false;
        tie_light.active = false;
        tie_tex.active = false;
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
        // Both disposal paths only drop references; the effect objects stay in the scene.
        if (!isDisposed)
        {
            this.surrender = null;
            this.surrender_left = null;
            this.surrender_right = null;
            this.surrender_light = null;
            this.surrender_tex = null;
            this.tie = null;
            this.tie_left = null;
            this.tie_right = null;
            this.tie_light = null;
            this.tie_tex = null;
            GameResource = null;
        }
        isDisposed = true;
    }

    ~YbhsScenesTipVO()
    {
        Dispose(false);
    }
    #endregion

}
