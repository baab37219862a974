/*
 * Binds one seat's panel objects, looked up by seat direction, and fills them from the desk user
 * list or, for the local seat, from the current player. InitRoleMiniInfoVO runs in the constructor
 * and again on every UpdateMiniInfo. Each run rewrites the name, badge, level texture, coin text
 * and coin icon position. The mouse handlers only set static flags that other code reads to show a
 * details popup. The timer icon is a separate object taken from resTimeCountGroup. Clear hides
 * everything and drops the references, so no display method may run afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// Drives one seat's info panel on the table: name, VIP badge, level, coins and turn-timer icon.
/// Created when a player takes the seat; Clear when the seat empties.
/// </summary>
public class YbhsRoleMiniInfoVO : IDisposable {
    // 资源
    private YbhsResource GameResource;
    private YbhsRoleModelInScenes roleModelInScenes = null;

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
    public YbhsRoleMiniInfoVO(YbhsRoleModelInScenes roleModelInScenes, YbhsResource GameResource) {

        this.isDisposed = false;
        this.GameResource = GameResource;
        this.roleModelInScenes = roleModelInScenes;

        // The direction is cast to int so it can be formatted into each resource name.
        int direction = (int)roleModelInScenes.SeatDirection;
        this.rolePlayerInfoPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format(YbhsDynamicResourceNameInScenes.RoleMiniInfo_InfoPlane, direction)];
        this.roleBlueDiamondPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format(YbhsDynamicResourceNameInScenes.RoleMiniInfo_BlueDiamond, direction)];
        this.roleNickNamePlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format(YbhsDynamicResourceNameInScenes.RoleMiniInfo_NickName, direction)];
        this.roleLevelPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format(YbhsDynamicResourceNameInScenes.RoleMiniInfo_Level, direction)];

        this.roleMoneyIconPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format(YbhsDynamicResourceNameInScenes.RoleMiniInfo_MoneyIcon, direction)];
        this.roleMoneyNumPlane = this.GameResource.ResourceInScenes.resPlayerUIs[string.Format(YbhsDynamicResourceNameInScenes.RoleMiniInfo_MoneyNum, direction)];

        // The timer icon comes from resTimeCountGroup, not from resPlayerUIs like the rest of the
        // panel.
        this.roleTimerFlashIconPlane = this.GameResource.ResourceInScenes.resTimeCountGroup[string.Format(YbhsDynamicResourceNameInScenes.RoleMiniInfo_TimerFlash, direction)];

        // Hover details are wired only for other players' panels, never for the local seat.
        if (roleModelInScenes.SeatDirection != GlobalClass.CurrentPlayer.DeskDirection) {
            // The handlers are attached only here, so repeated UpdateMiniInfo calls never stack
            // them.
            this.rolePlayerInfoPlane.GetComponent<MouseEvent>().MouseEnter += new MouseEvent.EventHandler(OnMouseEnterEventHandler);
            this.rolePlayerInfoPlane.GetComponent<MouseEvent>().MouseExit += new MouseEvent.EventHandler(OnMouseExitEventHandler);
        }

        this.InitRoleMiniInfoVO();
    }

    /// <summary>
    /// 初始化玩家头像组件
    /// </summary>
    private void InitRoleMiniInfoVO() {
        // The panel is switched back on by every refresh, not only by the first one.
        this.rolePlayerInfoPlane.active = true; //玩家信息板

        string playerName = string.Empty; // 玩家昵称
        int playerWalletmoney = 0; // 玩家金币
        float moneyPos = 0f; // 玩家金币-金额位置

        // Null entries are skipped, and if several users match the seat, the last one wins. If
        // none matches on another player's seat, the name stays empty, the coins stay 0, and the
        // badge keeps its earlier state.
        foreach (UserInfo roleInfo in GlobalClass.CurrenDeskInfo.UserList) {
            if (roleInfo == null)
                continue;
            if (roleInfo.DeskDirection == roleModelInScenes.SeatDirection) {
                this.roleBlueDiamondPlane.active = roleInfo.IsVIP > 0 ? true : false; //玩家蓝钻
                playerName = roleInfo.NickName;
                playerWalletmoney = roleInfo.WalletMoney;
            }
        }

        // For the local seat, CurrentPlayer's values override the desk list.
        if (roleModelInScenes.SeatDirection == GlobalClass.CurrentPlayer.DeskDirection) {
            this.roleBlueDiamondPlane.active = GlobalClass.CurrentPlayer.IsVIP > 0 ? true : false; //玩家蓝钻
            playerName = GlobalClass.CurrentPlayer.NickName;
            playerWalletmoney = GlobalClass.CurrentPlayer.WalletMoney;
        }

        this.roleNickNamePlane.GetComponent<TextMesh>().text = playerName;
        this.roleNickNamePlane.active = true;
        // The name colour follows the badge as finally set, so it is red exactly when the badge is
        // showing.
        this.roleNickNamePlane.renderer.material.color = this.roleBlueDiamondPlane.active ? Color.red : Color.white;

        // 等级
        (this.roleLevelPlane.GetComponent<MeshRenderer>()).material.mainTexture = YbhsResourceInAssetsBundle.Images[string.Format(YbhsDynamicResourceNameInAssersBundle.Role_Level, this.roleModelInScenes.Level)] as Texture2D;
        this.roleLevelPlane.active = true;

        // 金额
        this.roleMoneyIconPlane.active = true;
        this.roleMoneyNumPlane.GetComponent<TextMesh>().text = playerWalletmoney.ToString();
        this.roleMoneyNumPlane.active = true;

        // The coin icon sits left of the number, further for longer numbers: 1234 gives 0.375.
        moneyPos = (playerWalletmoney.ToString().Length + 1) * 0.075f;

        // Only x moves, measured from the number's x, while y and z are kept. For example, 0 coins
        // gives ("0".Length + 1) * 0.075 = 0.15 to the left.
        this.roleMoneyIconPlane.transform.position = new Vector3(this.roleMoneyNumPlane.transform.position.x - moneyPos, this.roleMoneyIconPlane.transform.position.y, this.roleMoneyIconPlane.transform.position.z);

        // 计时闪烁图标
        this.roleTimerFlashIconPlane.active = false;
    }

    /// <summary>
    /// 更新玩家MiniInfo面板信息
    /// </summary>
    public void UpdateMiniInfo() {
        this.InitRoleMiniInfoVO();
    }

    /// <summary>
    /// 闪烁计时提示Icon
    /// </summary>
    public void FlashTimerTipIcon() {
        // The object is activated before Play, because Unity does not run animations on an
        // inactive object.
        this.roleTimerFlashIconPlane.active = true;
        this.roleTimerFlashIconPlane.animation.Play("TimeCount_Animation");
    }

    /// <summary>
    /// 显示计时提示Icon
    /// </summary>
    public void DisplayTimerTipIcon() {
        // This shows the icon without starting the clip, so it stays still.
        this.roleTimerFlashIconPlane.active = true;
    }

    /// <summary>
    /// 停止闪烁计时提示Icon
    /// </summary>
    public void StopTimerTipIcon() {
        // The clip is stopped and the icon hidden together, so a later DisplayTimerTipIcon shows a
        // still icon.
        this.roleTimerFlashIconPlane.animation.Stop();
        this.roleTimerFlashIconPlane.active = false;
    }

    /// <summary>
    /// 清空玩家面板
    /// </summary>
    public void Clear() {
        // Delegates compare by target and method, so removing a new delegate detaches the one
        // added in the constructor. On the local seat nothing was added, and this removal has no
        // effect.
        this.rolePlayerInfoPlane.GetComponent<MouseEvent>().MouseEnter -= new MouseEvent.EventHandler(OnMouseEnterEventHandler);
        this.rolePlayerInfoPlane.GetComponent<MouseEvent>().MouseExit -= new MouseEvent.EventHandler(OnMouseExitEventHandler);

        this.rolePlayerInfoPlane.active = false;
        this.rolePlayerInfoPlane = null;

        this.roleBlueDiamondPlane.active = false;
        this.roleBlueDiamondPlane = null;

        // The text is emptied as well as hidden, because the scene object is shared through the
        // resource table and outlives this view.
        this.roleNickNamePlane.GetComponent<TextMesh>().text = string.Empty;
        this.roleNickNamePlane.active = false;
        this.roleNickNamePlane = null;

        this.roleLevelPlane.active = false;
        this.roleLevelPlane = null;

        this.roleMoneyIconPlane.active = false;
        this.roleMoneyIconPlane = null;
        this.roleMoneyNumPlane.active = false;
        this.roleMoneyNumPlane = null;

        this.roleTimerFlashIconPlane.active = false;
        this.roleTimerFlashIconPlane = null;
    }

    /// <summary>
    /// 显示玩家详细信息（YbhsMain 按名字 "PlayerInfo_{方向}" 找到对应玩家）
    /// </summary>
    private void OnMouseEnterEventHandler(GameObject e) {
        // These fields are static and shared by every seat, so the panel entered last decides what
        // is shown.
        YbhsCardConstant.MouserEnterObjName = e.name;
        YbhsCardConstant.isShowPlayerInfo = true;
    }

    /// <summary>
    /// 隐藏玩家详细信息
    /// </summary>
    private void OnMouseExitEventHandler(GameObject e) {
        // Only the flag is cleared, and the stored name stays until the next enter.
        YbhsCardConstant.isShowPlayerInfo = false;
    }

    #region 回收相关
    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing) {
        if (!this.isDisposed) {
            if (Diposing) {
            }
            // Only references are dropped here. Hiding the objects and detaching the handlers are
            // done by Clear.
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
        this.isDisposed = true;
    }

    ~YbhsRoleMiniInfoVO() {
        Dispose(false);
    }

    #endregion
}
