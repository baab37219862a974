/*
 * Runs the role-selection window. The constructor takes the outer frame and inner flash from the
 * scene resources and builds five head objects from the model's role data in order, so a head's
 * list index equals its position. ShowFrame attaches hover and click handlers to unselected heads
 * and detaches them from selected ones. Hovering moves the flash to the head's x position and
 * previews that role on the local player's body. The first accepted click latches isSelectRole and
 * sends the choice to the server. UpdateFrame marks heads taken or free, and ReInit clears the
 * latch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YbhsRolesSelectFrame : IDisposable
{
    #region 资源定义

    //选牌窗体外框
    private GameObject outFrame;

    //选牌窗体内闪光
    private GameObject innerFlash;

    //选牌窗体上玩家的头像平面列表
    private List<YbhsRoleHeadVO> roleHeads;

    //资源管理器
    private YbhsResource GameResource;

    //游戏状态的管理器
    private YbhsGameStateManager GameStateManager;

    //头像面片的鼠标事件
    private MouseEvent mouseEvent;

    #endregion

    #region 状态变量

    /// <summary>
    /// Set by the first accepted click; while true, clicks are ignored and hovering no longer
    /// changes the body image. Only ReInit clears it.
    /// </summary>
    private bool isSelectRole;

    #endregion

    /// <summary>
    /// 构造函数：初始化所需要的资源对象
    /// </summary>
    public YbhsRolesSelectFrame(YbhsGameStateManager GameStateManager, YbhsResource GameResource)
    {
        isDisposed = false;

        //得到资源管理器的引用
        this.GameResource = GameResource;

        //得到游戏状态管理器的引用
        this.GameStateManager = GameStateManager;

        //找到选牌窗体的外框的GameObject对应的引用
        outFrame = GameResource.ResourceInScenes.resRoleSelects["Role_Select_Out_Frame"];

        //找到选牌窗体的内闪光对应的引用
        innerFlash = GameResource.ResourceInScenes.resRoleSelects["Role_Select_Inner_Flash"];

        //初始化选牌窗体上的玩家头像对应的值对象的数组
        this.roleHeads = new List<YbhsRoleHeadVO>();

        YbhsRoleHeadVO roleHead = null;

        // Reads entries 0 to 4 of the model's role data. The handlers later index this list with
        // the last digit of a head object's name, so those names must end in 0 to 4.
        for (int i = 0; i < 5; ++i)
        {
            //通过玩家在窗体上的信息，头像名称 给头像赋值
            roleHead = new YbhsRoleHeadVO(this.GameStateManager.main.GameModel.RoleInfo.RolesDataInRoleSelectFrame[i], this.GameResource);

            this.roleHeads.Add(roleHead);
        }

        //激活选牌窗体的外框
        this.outFrame.active = true;

        isSelectRole = false;
    }

    /// <summary>
    /// 第二局开始时的资源初始化
    /// </summary>
    public void ReInit()
    {
        isDisposed = false;

        isSelectRole = false;
    }

    /// <summary>
    /// 选牌窗体显示时，显示选牌窗体，添加事件，初始化玩家头像
    /// </summary>
    public void ShowFrame()
    {
        // Subscriptions accumulate: each call adds another handler pair to every unselected head,
        // so one click runs OnMouseUpHandler once per pair, though the latch lets only the first
        // send. mouseEvent is only scratch, overwritten for each head.
        foreach (YbhsRoleHeadVO rolehead in this.roleHeads)
        {
            if (rolehead.IsSelected)
            {
                //当某个玩家是选择状态时的头像上的鼠标事件
                this.mouseEvent = rolehead.GetMouseEventComponent();
                this.mouseEvent.MouseUp -= this.OnMouseUpHandler;
                this.mouseEvent.MouseEnter -= this.OnMouseEnterHandler;
            }
            else
            {
                this.mouseEvent = rolehead.GetMouseEventComponent();
                this.mouseEvent.MouseUp += this.OnMouseUpHandler;
                this.mouseEvent.MouseEnter += this.OnMouseEnterHandler;
            }
        }
    }

    private void AddHeadPlanesMouseEvent()
    {
        foreach (YbhsRoleHeadVO rolehead in this.roleHeads)
        {
            if (!rolehead.IsSelected)
            {
                this.mouseEvent = rolehead.GetMouseEventComponent();
                this.mouseEvent.MouseUp += this.OnMouseUpHandler;
                this.mouseEvent.MouseEnter += this.OnMouseEnterHandler;
            }
        }
    }

    /// <summary>
    /// Detaches from all five heads whatever their IsSelected state.
    /// </summary>
    public void RemoveMouseEvent()
    {
        foreach (YbhsRoleHeadVO rolehead in this.roleHeads)
        {
            this.mouseEvent = rolehead.GetMouseEventComponent();
            this.mouseEvent.MouseUp -= this.OnMouseUpHandler;
            this.mouseEvent.MouseEnter -= this.OnMouseEnterHandler;
        }
    }

    //选牌窗体的头像的鼠标进入
    private void OnMouseEnterHandler(GameObject gameObject)
    {
        this.innerFlash.active = true;

        // transform.position returns a copy, so x is changed on a local Vector3 and written back;
        // the flash keeps its own y and z.
        Vector3 position = this.innerFlash.transform.position;
        position.x = gameObject.transform.position.x;
        this.innerFlash.transform.position = position;

        if (!isSelectRole)
        {
            int index = -1;
            int deskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
            int deskDirection = (int)GlobalClass.CurrentPlayer.DeskDirection;

            // The name's last character is the head index, e.g. a name ending in 3 selects
            // roleHeads[3]. A name without a trailing digit skips the preview, and an empty name
            // makes Substring throw.
            if (int.TryParse(gameObject.name.Substring(gameObject.name.Length - 1, 1), out index))
            {
                // The flash has already moved onto a taken head, but its body preview is skipped.
                if (this.roleHeads[index].IsSelected)
                {
                    return;
                }

                GameStateManager.main.GameView.RolesVO.RolesVO[deskDirection].ChangeBodyImage(index);
            }
        }
    }

    //选牌窗体的头像的鼠标按下
    private void OnMouseUpHandler(GameObject gameObject)
    {
        if (isSelectRole)
        {
            return;
        }

        int index = -1;
        if (int.TryParse(gameObject.name.Substring(gameObject.name.Length - 1, 1), out index) && this.roleHeads[index].IsSelected)
        {
            return;
        }

        // A taken head is ignored; otherwise the latch is set before sending. A name without a
        // trailing digit still blocks later clicks and sends nothing.
        isSelectRole = true;

        if (int.TryParse(gameObject.name.Substring(gameObject.name.Length - 1, 1), out index))
        {
            //游戏逻辑
            YbhsMain.ybhsServer.SentChooseRole(index);
        }
    }

    //选牌窗体的头像的鼠标退出
    private void OnMouseExitHandler(GameObject gameObject)
    {
    }

    /// <summary>
    /// 更新选牌窗体中的玩家头像和状态,isSelected:True 头像出现遮罩
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="isSelected"></param>
    public void UpdateFrame(int roleId, bool isSelected)
    {
        // Changes only the flag and texture, not the subscriptions; the handlers check IsSelected
        // themselves, and ShowFrame reads it on its next call.
        this.roleHeads[roleId].IsSelected = isSelected;
        this.roleHeads[roleId].UpdateHeadPlaneTexture(isSelected);
    }

    /// <summary>
    /// 隐藏选牌窗体
    /// </summary>
    public void HideFrame()
    {
        // Hides the frame and every head but leaves mouse handlers attached.
        this.outFrame.active = false;
        this.innerFlash.active = false;

        foreach (YbhsRoleHeadVO rolehead in this.roleHeads)
        {
            rolehead.HideHeadPlane();
            rolehead.HideSelectedTip();
        }
    }

    #region 析构函数
    private bool isDisposed;
    public bool IsDisposed { get { return isDisposed; } }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The Dispose and finalizer paths clear the same references, and the head list is kept. ReInit
    /// later resets isDisposed but does not restore what was cleared here.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }

            //指向游戏资源的出初始化指向对象为空
            this.GameResource = null;

            //指向选牌窗体外框对象为空
            this.outFrame = null;

            //指向选牌窗体内闪光的对象为空
            this.innerFlash = null;

            //指向游戏状态管理器的对象为空
            this.GameStateManager = null;
        }
        isDisposed = true;
    }

    ~YbhsRolesSelectFrame()
    {

        Dispose(false);
    }
    #endregion
}
