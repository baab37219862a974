/*
 * Holds the two view objects of the game screen, the role list and the scene, which Init creates
 * from the main object's model and resources. The double-click methods reach the background
 * through main.GameView.ScenesVO, so that must already be initialized. A double-click on the
 * background moves the local player's cards down, and Dispose releases both views.
 */
using System;
using UnityEngine;

public class YbhsView : IDisposable
{

    #region 构造函数，传递主窗口类的对象的引用
    public YbhsView(YbhsMain main)
    {
        this.main = main;
        isDisposed = false;
    }
    #endregion

    //主窗口类的引用
    private YbhsMain main;

    #region 玩家列表

    /// <summary>
    /// 玩家列表
    /// </summary>
    public YbhsRoleListVO RolesVO;
    #endregion

    #region 场景
    /// <summary>
    /// 场景
    /// </summary>
    public YbhsScenesVO ScenesVO;
    #endregion

    #region 初始化方法集合
    public void Init()
    {
        //声明玩家列表
        RolesVO = new YbhsRoleListVO(main.GameModel, main.GameResource);

        //声明场景
        ScenesVO = new YbhsScenesVO(main.GameResource);
        ScenesVO.InitScenesVO();
    }
    #endregion

    #region 给背景添加双击进行发牌的动作处理
    public void AddMouseDoubleClickEvent()
    {
        main.GameView.ScenesVO.BackGround.GetComponent<MouseDoubleClickEvent>().MouseDoubleClick += this.OnMouseDoubleClickHandler;
    }
    public void RemoveMouseDoubelClickEvent()
    {
        main.GameView.ScenesVO.BackGround.GetComponent<MouseDoubleClickEvent>().MouseDoubleClick -= this.OnMouseDoubleClickHandler;
    }
    /// <summary>
    /// Uses the current player's DeskDirection as the index into RolesVO to pick the local player's
    /// view.
    /// </summary>
    private void OnMouseDoubleClickHandler(GameObject sender)
    {
        main.GameStateManager.main.GameView.RolesVO.RolesVO[(int)GlobalClass.CurrentPlayer.DeskDirection].MoveAllCardsDown();
    }
    #endregion

    #region 析构函数
    private bool isDisposed;
    public bool IsDisposed { get { return isDisposed; } }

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
            {
                // Both views are null if Init never ran; they are released only on an explicit Dispose.
                if (this.RolesVO != null) this.RolesVO.Dispose();
                if (this.ScenesVO != null) this.ScenesVO.Dispose();
            }

            // Cleared on both the Dispose and finalizer paths, so methods that go through main
            // cannot be used afterwards.
            this.main = null;
        }
        isDisposed = true;
    }

    ~YbhsView()
    {

        Dispose(false);
    }
    #endregion
}
