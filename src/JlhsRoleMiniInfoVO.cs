/*
 * Drives the table-side info panel for one seated player. The constructor picks that seat's scene
 * objects by seat direction, then fills in nickname, VIP marker, level badge and money, and places
 * the coin icon beside the amount. Player data comes from the shared desk user list, with the
 * current player's own record applied last. On other players' panels, hover handlers set static
 * flags in JlhsCardConstant. The timer methods show or animate a per-seat flash icon; Clear hides
 * the objects and drops them, while Dispose only drops references.
 */
using System;
using UnityEngine;

public class JlhsRoleMiniInfoVO : IDisposable {
    // 资源
    private JlhsResource GameResource;
    private JlhsRoleModelInScenes roleModelInScenes = null;

    // 玩家静态面板
    private GameObject rolePlayerInfoPlane = null;
    // 玩家蓝钻
    private GameObject roleBlueDiamondPlane = null;
    // 玩家昵称
    private GameObject roleNickNamePlane = null;
    // 玩家等级
    private GameObject roleLevelPlane = null;

    // 玩家头像中“金币”及数量
    private GameObject roleMoneyIconPlane = null;
    private GameObject roleMoneyNumPlane = null;

    // 倒计时闪烁ICON
    private GameObject roleTimerFlashIconPlane = null;
    // 是否已经卸载
    private bool isDisposed = false;
    /// <summary>
    /// 构造函数
    /// </summary>
    public JlhsRoleMiniInfoVO(JlhsRoleModelInScenes roleModelInScenes, JlhsResource GameResource) {

        this.isDisposed = false;
        this.GameResource = GameResource;
        this.roleModelInScenes = roleModelInScenes;


        // Every lookup key ends in the integer value of the seat direction, so direction 2 selects
        // "PlayerInfo_2", "UI_Name_2" and so on; each seat owns its own set of prebuilt scene
        // objects.
        this.rolePlayerInfoPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format("PlayerInfo_{0}", (int)roleModelInScenes.SeatDirection)];
        this.roleBlueDiamondPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format("UI_BlueDiamond_{0}", (int)roleModelInScenes.SeatDirection)];
        this.roleNickNamePlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format("UI_Name_{0}", (int)roleModelInScenes.SeatDirection)];
        this.roleLevelPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format("UI_Level_{0}", (int)roleModelInScenes.SeatDirection)];

        this.roleMoneyIconPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format("UI_Money_Icon_{0}", (int)roleModelInScenes.SeatDirection)];
        this.roleMoneyNumPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format("UI_Money_Count_{0}", (int)roleModelInScenes.SeatDirection)];

        // The flash icon comes from the timer group collection rather than the player UI
        // collection, but it is keyed by the same seat direction.
        this.roleTimerFlashIconPlane = this.GameResource.ResourceInScenes.resTimeCountGroup[string.Format("Timer_Flash_{0}", (int)roleModelInScenes.SeatDirection)];

        // Runs the full fill-in at once, so the panel is visible and populated as soon as
        // construction returns.
        this.InitRoleMiniInfoVO();
    }

    /// <summary>
    /// 初始化玩家头像组件
    /// </summary>
    private void InitRoleMiniInfoVO() {
        this.rolePlayerInfoPlane.active = true; //玩家信息板
        // Hover handlers are attached only to panels of seats other than the current player's, so
        // hovering over one's own panel sets no flags.
        if ( roleModelInScenes.SeatDirection != GlobalClass.CurrentPlayer.DeskDirection) {
            this.rolePlayerInfoPlane.GetComponent<MouseEvent>().MouseEnter += new MouseEvent.EventHandler(OnMouseEnterEventHandler);
            this.rolePlayerInfoPlane.GetComponent<MouseEvent>().MouseExit += new MouseEvent.EventHandler(OnMouseExitEventHandler);
        }

        string playerName = string.Empty; // 玩家昵称
        int playerWalletmoney = 0; // 玩家金币  
        float moneyPos = 0f; // 玩家金币-金额位置    

        // Null entries are skipped; if no entry matches the seat, the name stays empty, the money
        // stays 0 and the blue diamond keeps whatever state it already had.
        foreach (UserInfo roleInfo in GlobalClass.CurrenDeskInfo.UserList) {
            if (roleInfo == null)
                continue;
            // Seat is cast to DeskPosition to match the list's index type; if several entries
            // match, the last one wins.
            if (roleInfo.DeskIndex == (DeskPosition)roleModelInScenes.Seat) {
                this.roleBlueDiamondPlane.active = roleInfo.IsVIP > 0 ? true : false; //玩家蓝钻
                playerName = roleInfo.NickName;
                playerWalletmoney = roleInfo.WalletMoney;
            }
        }

        // vip_flag为1时，会再次显示蓝钻
        if ((int)roleModelInScenes.Seat == (int)GlobalClass.CurrentPlayer.DeskIndex) {
            // This block runs after the loop, so for the current player's own seat the live
            // CurrentPlayer values override anything taken from the desk list.
            this.roleBlueDiamondPlane.active = GlobalClass.CurrentPlayer.IsVIP > 0 ? true : false; //玩家蓝钻
            playerName = GlobalClass.CurrentPlayer.NickName;
            playerWalletmoney = GlobalClass.CurrentPlayer.WalletMoney;
        }

        this.roleNickNamePlane.GetComponent<TextMesh>().text = playerName;
        this.roleNickNamePlane.active = true;
        // The nickname turns red when the blue diamond is showing and white otherwise, so it must
        // run after both VIP assignments above.
        this.roleNickNamePlane.renderer.material.color = this.roleBlueDiamondPlane.active ? Color.red : Color.white;

        // 等级
        (this.roleLevelPlane.GetComponent<MeshRenderer>()).material.mainTexture = YbhsResourceInAssetsBundle.Images[string.Format("role_level_{0}", this.roleModelInScenes.Level)] as Texture2D;
        this.roleLevelPlane.active = true;

        // 金额
        this.roleMoneyIconPlane.active = true;
        this.roleMoneyNumPlane.GetComponent<TextMesh>().text = playerWalletmoney.ToString();
        this.roleMoneyNumPlane.active = true;

        // The offset grows with the digit count plus one slot for the icon: a balance of 1234
        // gives (4 + 1) × 0.075 = 0.375, and a negative balance counts its minus sign as a
        // character.
        moneyPos = (playerWalletmoney.ToString().Length + 1) * 0.075f;

        // Only x changes; the icon is placed that far left of the amount text while keeping its
        // own y and z.
        this.roleMoneyIconPlane.transform.position = new Vector3(this.roleMoneyNumPlane.transform.position.x - moneyPos, this.roleMoneyIconPlane.transform.position.y, this.roleMoneyIconPlane.transform.position.z);

        // 计时闪烁图标
        this.roleTimerFlashIconPlane.active = false;
    }

    /// <summary>
    /// 更新玩家MiniInfo面板信息
    /// </summary>
    public void UpdateMiniInfo() {
        // 玩家信息更新
        this.InitRoleMiniInfoVO();

        // 玩家等级刷新
        (this.roleLevelPlane.GetComponent<MeshRenderer>()).material.mainTexture = YbhsResourceInAssetsBundle.Images[string.Format("role_level_{0}", this.roleModelInScenes.Level)] as Texture2D;
    }

    /// <summary>
    /// 闪烁计时提示Icon
    /// </summary>
    public void FlashTimerTipIcon() {
        // The object is activated before Play so that the animation runs on a visible object.
        this.roleTimerFlashIconPlane.active = true;
        this.roleTimerFlashIconPlane.animation.Play("TimeCount_Animation");
    }

    /// <summary>
    /// 显示计时提示Icon
    /// </summary>
    public void DisplayTimerTipIcon() {
        // Shows the icon as a static marker, with no animation.
        this.roleTimerFlashIconPlane.active = true;
    }

    /// <summary>
    /// 停止闪烁计时提示Icon
    /// </summary>
    public void StopTimerTipIcon() {
        // The animation is stopped before the object is hidden, so the next flash starts fresh
        // from Play.
        this.roleTimerFlashIconPlane.animation.Stop();
        this.roleTimerFlashIconPlane.active = false;
    }

    /// <summary>
    /// 清空玩家面板
    /// </summary>
    public void Clear() {
        // The handlers are removed even for the current player's seat, where none were added; in
        // C#, removing a delegate that was never subscribed has no effect.
        this.rolePlayerInfoPlane.GetComponent<MouseEvent>().MouseEnter -= new MouseEvent.EventHandler(OnMouseEnterEventHandler);
        this.rolePlayerInfoPlane.GetComponent<MouseEvent>().MouseExit -= new MouseEvent.EventHandler(OnMouseExitEventHandler);

        // Each object is deactivated before its reference is dropped, because the scene object
        // outlives this instance.
        this.rolePlayerInfoPlane.active = false;
        this.rolePlayerInfoPlane = null;

        this.roleBlueDiamondPlane.active = false;
        this.roleBlueDiamondPlane = null;

        this.roleNickNamePlane.GetComponent<TextMesh>().text = string.Empty;
        this.roleNickNamePlane.active = false;
        this.roleNickNamePlane = null;

        this.roleLevelPlane.active = false;
        this.roleLevelPlane = null;



        this.roleMoneyIconPlane.active = false;
        this.roleMoneyIconPlane = null;
        this.roleMoneyNumPlane.active = false;
        this.roleMoneyNumPlane = null;
        this.roleMoneyNumPlane = null;

        this.roleTimerFlashIconPlane.active = false;
        this.roleTimerFlashIconPlane = null;
    }

    /// <summary>
    /// 显示MiniInfoVO
    /// </summary>
    private void OnMouseEnterEventHandler(GameObject e) {
        // The hovered object's name is recorded together with the show flag; the exit handler
        // clears only the flag, so the name stays until the next enter.
        JlhsCardConstant.MouserEnterObjName = e.name;
        JlhsCardConstant.isShowPlayerInfo = true;
    }
    /// <summary>
    /// 隐藏MiniInfoVO
    /// </summary>
    private void OnMouseExitEventHandler(GameObject e) {
        JlhsCardConstant.isShowPlayerInfo = false;
    }
    #region 回收相关
    // 是回收对象
    public bool IsDisposed {
        get { return isDisposed; }
    }

    // 实现IDispose接口
    public void Dispose() {
        Dispose(true);
        // After a manual dispose the finalizer is skipped, so the cleanup does not run again from
        // the garbage collector.
        GC.SuppressFinalize(this);
    }

    // 实现IDispose接口
    protected void Dispose(bool Diposing) {
        // Both branches do the same work: only references are nulled, and scene objects are
        // neither hidden nor unsubscribed. Clear does that.
        if (!this.isDisposed) {
            if (Diposing) {
                // 此处释放从智能对象托管类库引用
            }
            this.rolePlayerInfoPlane = null;
            this.roleBlueDiamondPlane = null;
            this.roleNickNamePlane = null;
            this.roleMoneyIconPlane = null;
            this.roleLevelPlane = null;
            this.roleMoneyNumPlane = null;
            this.roleTimerFlashIconPlane = null;

            this.roleModelInScenes = null;
            this.GameResource = null;
        }
        // This is set outside the guard, so it is true after the first call whichever path ran.
        this.isDisposed = true;
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    ~JlhsRoleMiniInfoVO() {
        // The finalizer passes false, which only skips the empty managed-cleanup block.
        Dispose(false);
    }

    #endregion
}
