/*
 * Drives the character-pick screen: five head views are built from the role data, and hover and
 * click handlers are wired onto the heads not yet taken. The first click on a free head is sent to
 * the server as the pick. Hovering moves the blue sweep over a head and previews that role's body
 * on the local player's seat. UpdateFrame records a taken role, HideFrame and ReInit hide and
 * restore the screen, and Dispose drops the held references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 第二步选人界面
/// </summary>
public class JlhsRolesSelectFrame : IDisposable
{
    /// <summary>
    /// 游戏场景内资源
    /// </summary>
    private JlhsResource GameResource;

    /// <summary>
    /// 白色框架
    /// </summary>
    private GameObject outFrame;

    /// <summary>
    /// 蓝色扫光
    /// </summary>
    private GameObject innerFlash;

    /// <summary>
    /// 所有角色
    /// </summary>
    List<JlhsRoleHeadVO> roleHeads;

    /// <summary>
    /// 游戏状态
    /// </summary>
    private JlhsGameStateManager GameStateManager;

    /// <summary>
    /// 鼠标交互事件 
    /// </summary>
    private MouseEvent mouseEvent;

    /// <summary>
    /// 是否已经选中角色
    /// </summary>
    private bool isSelectRole;

    /// <summary>
    /// Set by Dispose and reported by IsDisposed; ReInit clears it again.
    /// </summary>
    private bool isDisposed = false;

    /// <summary>
    /// 第二步选人界面
    /// </summary>
    public JlhsRolesSelectFrame(JlhsGameStateManager GameStateManager, JlhsResource GameResource)
    {
        isDisposed = false;
        this.GameResource = GameResource;
        this.GameStateManager = GameStateManager;

        // Both objects are fetched by key from the shared scene resources rather than created
        // here, so HideFrame and ReInit only toggle their visibility.
        this.outFrame = GameResource.ResourceInScenes.resRoleSelects["Role_Select_Out_Frame"];
        this.innerFlash = GameResource.ResourceInScenes.resRoleSelects["Role_Select_Inner_Flash"];

        this.roleHeads = new List<JlhsRoleHeadVO>();
        JlhsRoleHeadVO roleHead = null;
        // Exactly five heads are built, from entries 0 to 4 of the role data. The mouse handlers
        // index this list by the last digit of the hovered object's name, so position i must
        // belong to the head whose name ends in i.
        for (int i = 0; i < 5; i++)
        {
            roleHead = new JlhsRoleHeadVO(GameStateManager.main.GameModel.RoleInfo.RolesDataInRoleSelectFrame[i], GameResource);
            roleHeads.Add(roleHead);
        }

        this.outFrame.active = true;
        this.isSelectRole = false;
    }

    /// <summary>
    /// Resets the two flags and shows the frame and heads again that HideFrame hid, so a later
    /// ShowFrame reuses the screen.
    /// </summary>
    public void ReInit()
    {
        this.isDisposed = false;
        this.isSelectRole = false;
        this.outFrame.active = true;
        foreach (JlhsRoleHeadVO roleHead in this.roleHeads)
        {
            roleHead.ShowHeadPlane();
        }
    }

    /// <summary>
    /// 显示界面，已选中的角色移除鼠标事件，其他角色添加鼠标事件
    /// </summary>
    public void ShowFrame()
    {
        // Selected heads lose both handlers and free heads gain them, so calling this again after
        // UpdateFrame marks a role taken stops that head from reacting. The mouseEvent field is
        // only scratch and ends up holding the last head's component.
        foreach (JlhsRoleHeadVO roleHead in this.roleHeads)
        {
            if (roleHead.IsSelected)
            {
                this.mouseEvent = roleHead.GetMouseEventComponent();
                // A new delegate for the same method and instance compares equal to the one added
                // earlier, so this removes that subscription.
                this.mouseEvent.MouseUp -= new MouseEvent.EventHandler(OnMouseUpHandler);
                this.mouseEvent.MouseEnter -= new MouseEvent.EventHandler(OnMouseEnterHandler);
            }
            else
            {
                this.mouseEvent = roleHead.GetMouseEventComponent();
                this.mouseEvent.MouseUp += new MouseEvent.EventHandler(OnMouseUpHandler);
                this.mouseEvent.MouseEnter += new MouseEvent.EventHandler(OnMouseEnterHandler);
            }
        }
    }

    /// <summary>
    /// 点选人界面
    /// </summary>
    private void AddHeadPlanesMouseEvent()
    {
        foreach (JlhsRoleHeadVO roleHead in roleHeads)
        {
            if (!roleHead.IsSelected)
            {
                this.mouseEvent = roleHead.GetMouseEventComponent();
                this.mouseEvent.MouseUp += new MouseEvent.EventHandler(OnMouseUpHandler);
                this.mouseEvent.MouseEnter += new MouseEvent.EventHandler(OnMouseEnterHandler);
            }
        }
    }

    /// <summary>
    /// 移除所有角色头像的鼠标事件
    /// </summary>
    public void RemoveMouseEvent()
    {
        foreach (JlhsRoleHeadVO roleHead in roleHeads)
        {
            this.mouseEvent = roleHead.GetMouseEventComponent();
            this.mouseEvent.MouseUp -= new MouseEvent.EventHandler(OnMouseUpHandler);
            this.mouseEvent.MouseEnter -= new MouseEvent.EventHandler(OnMouseEnterHandler);
        }
    }

    void OnMouseEnterHandler(GameObject gameObject)
    {
        // Only the x coordinate of the sweep follows the head; its y and z keep their scene
        // values.
        this.innerFlash.active = true;

        Vector3 flashPos = innerFlash.transform.position;
        flashPos.x = gameObject.transform.position.x;
        innerFlash.transform.position = flashPos;

        // Once a role is picked, hovering only moves the sweep. Example: for a head whose name
        // ends in 3, nameId is 3, and if head 3 is free, the role view at seat DeskDirection
        // changes to body image 3.
        if (!this.isSelectRole)
        {
            int nameId = -1;
            //得到该角色在角色数据列表中的位置
            int roleAtList = (int)GlobalClass.CurrentPlayer.DeskIndex;
            //当前桌面坐标
            int roleInDesk = (int)GlobalClass.CurrentPlayer.DeskDirection;
            //GameObject的名字最后一个数字0-4
            int nameSize = gameObject.name.Length;
            // A name that does not end in a digit fails TryParse and skips the preview.
            if(int.TryParse(gameObject.name.Substring(nameSize-1,1),out nameId))
            {

                if (roleHeads[nameId].IsSelected)
                {
                    return;
                }

                //更换小头像身体图片
                this.GameStateManager.main.GameView.RolesVO.RolesVO[roleInDesk].ChangeBodyImage(nameId);
            }
        }
    }

    private void OnMouseUpHandler(GameObject gameObject)
    {
        if (this.isSelectRole)
        {
            return;
        }

        int nameId = -1;
        //GameObject的名字最后一个数字0-4
        int nameSize = gameObject.name.Length;
        // When parsing fails, the && stops before roleHeads is indexed, and the code falls through
        // to set the flag.
        if (int.TryParse(gameObject.name.Substring(nameSize - 1, 1), out nameId) && this.roleHeads[nameId].IsSelected)
        {
            return;
        }
        // A taken head is ignored; otherwise the flag is set before sending, so only the first
        // click on a free head is sent, even if it fails to parse. Only ReInit clears it.
        this.isSelectRole = true;
        if (int.TryParse(gameObject.name.Substring(nameSize - 1, 1), out nameId))
        {
            //向服务器发送选人请求
            JlhsMain.ybhsServer.SentChooseRole(nameId);
        }
    }

    void OnMouseExitHandler(GameObject gameObject)
    {

    }

    /// <summary>
    /// 更新选人界面(确认角色后)
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="isSelected"></param>
    public void UpdateFrame(int roleId, bool isSelected)
    {
        // roleId indexes the five-head list, so it must be 0 to 4. The IsSelected value set here
        // is what ShowFrame, AddHeadPlanesMouseEvent and both mouse handlers check.
        roleHeads[roleId].IsSelected = isSelected;
        roleHeads[roleId].UpdateHeadPlaneTexture(isSelected);
    }

    /// <summary>
    /// 隐藏界面(第三步开始抢牌时用)
    /// </summary>
    public void HideFrame()
    {
        // The sweep is hidden too. ReInit brings back the frame and heads but not the sweep, which
        // reappears on the next hover.
        this.outFrame.active = false;
        this.innerFlash.active = false;

        foreach (JlhsRoleHeadVO roleHead in roleHeads)
        {
            roleHead.HideHeadPlane();
            roleHead.HideSelectedTip();
        }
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
    /// Both the explicit path and the finalizer path null the four references. The Disposing branch
    /// adds nothing, and roleHeads is kept. isDisposed is set even when already true, so repeat
    /// calls do nothing more.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!this.isDisposed)
        {
            if (Diposing)
            {
            }
            this.GameResource = null;
            this.outFrame = null;
            this.innerFlash = null;
            this.GameStateManager = null;
        }
        this.isDisposed = true;
    }

    #region IDisposable Members
    /// <summary>
    /// Runs only if Dispose was never called, because Dispose suppresses finalization.
    /// </summary>
    ~JlhsRolesSelectFrame() // the finalize
    {
        Dispose(false);
    }
    #endregion IDisposable Members

    #endregion
}
