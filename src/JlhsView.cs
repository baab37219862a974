/*
 * Holds the role list view and the scene view, both created from main's model and resources in
 * Init. It also handles a double-click on the scene background, which pulls all of the local
 * player's cards back down. Init must run first, because the double-click methods reach the
 * background through main's GameView.
 */
using System;
using UnityEngine;

public class JlhsView : IDisposable
{
    private JlhsMain main;

    public JlhsRoleListVO RolesVO;

    public JlhsScenesVO ScenesVO;

    private bool isDisposed;

    public JlhsView(JlhsMain main)
    {
        this.main = main;

        this.isDisposed = false;
    }

    public void Init()
    {
        RolesVO = new JlhsRoleListVO(main.GameModel, main.GameResource);

        ScenesVO = new JlhsScenesVO(main.GameResource);
        ScenesVO.InitScenesVO();
    }

    /// <summary>
    /// Each call adds one more subscription; RemoveMouseDoubleClickEvent removes one, matched by
    /// method and instance.
    /// </summary>
    public void AddMouseDoubleClickEvent()
    {
        this.main.GameView.ScenesVO.BackGround.GetComponent<MouseDoubleClickEvent>().MouseDoubleClick += new MouseDoubleClickEvent.EventHandler(OnMouseDoubleClickHandler);
    }

    public void RemoveMouseDoubleClickEvent()
    {
        this.main.GameView.ScenesVO.BackGround.GetComponent<MouseDoubleClickEvent>().MouseDoubleClick -= new MouseDoubleClickEvent.EventHandler(OnMouseDoubleClickHandler);
    }

    /// <summary>
    /// 回到第一步出牌界面,把出了的牌收回来
    /// </summary>
    private void OnMouseDoubleClickHandler(GameObject sender)
    {
        //全部收回，不管是不是在出牌状态和被选中
        this.main.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveAllCardsDown();

    }

    #region IDisposable Members
    public bool IsDisposed
    {
        get
        {
            return this.isDisposed;
        }
    }
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);//抑制相关对象的终结操作,可以调用
    }
    /// <summary>
    /// main is dropped on both the explicit and the finalizer path. isDisposed is set even if
    /// already true, so later calls skip the release.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {
                // Both views are null if Init never ran; they are released only on an explicit Dispose.
                if (this.RolesVO != null) this.RolesVO.Dispose();
                if (this.ScenesVO != null) this.ScenesVO.Dispose();
            }
            this.main = null;
        }
        this.isDisposed = true;
    }

    #region IDisposable Members
    ~JlhsView() // the finalize
    {
        Dispose(false);
    }
    #endregion IDisposable Members
    #endregion
}
