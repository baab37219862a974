/*
 * Controls the rank badge shown at one seat. The constructor picks that seat's prebuilt object by
 * its direction number. The display method swaps in a rank texture and shows the badge, and the
 * hide and clear methods deactivate it.
 */
using System;
using UnityEngine;

public class JlhsRoleRankVO : IDisposable {

    // 资源
    private JlhsResource GameResource;

    // 玩家名次
    private GameObject rankPlane = null;

    // 是否已经卸载
    private bool isDisposed = false;

    /// <summary>
    /// 构造函数
    /// </summary>
    public JlhsRoleRankVO(int seatDirection, JlhsResource GameResource) {
        this.isDisposed = false;
        this.GameResource = GameResource;
        // A seat direction of 1 selects "Role_Rank_1", so each seat has a single badge object that
        // is reused across games.
        this.rankPlane = this.GameResource.ResourceInScenes.resRanks[string.Format("Role_Rank_{0}", seatDirection)];
    }

    /// <summary>
    /// 初始化RankVO
    /// </summary>
    public void InitRankVO() {
        // Initializing only hides the badge; no texture is set until a rank is displayed.
        this.HideRankVO();
    }

    /// <summary>
    /// 清空玩家RANK
    /// </summary>
    public void Clear() {
        if (this.rankPlane.active) {
            this.rankPlane.active = false;
        }

        // After Clear the reference is null, so any later Display or Hide call on this instance
        // will fail.
        this.rankPlane = null;
    }

    /// <summary>
    /// 显示GameRank
    /// </summary>
    public void DisplayGameRank(int rank) {
        (this.rankPlane.GetComponent<MeshRenderer>()).material.mainTexture = YbhsResourceInAssetsBundle.Images[string.Format("role_rank_{0}", rank.ToString())] as Texture2D;
        // The texture is assigned before activation, so rank 3 loads "role_rank_3" and only then
        // shows.
        this.rankPlane.active = true;
    }

    /// <summary>
    /// 隐藏当前名次
    /// </summary>
    public void HideRankVO() {
        if (this.rankPlane.active) {
            this.rankPlane.active = false;
        }
    }

    #region 回收相关

    // 是回收对象
    public bool IsDisposed {
        get { return isDisposed; }
    }
    // 实现IDispose接口
    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    // 实现IDispose接口
    protected void Dispose(bool Diposing) {
        if (!this.isDisposed) {
            if (Diposing) {
                // 此处释放从智能对象托管类库引用
            }
            // As in Dispose, only references are dropped here; the badge's visibility is left as
            // it is.
            this.rankPlane = null;
            this.GameResource = null;
        }
        this.isDisposed = true;
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    ~JlhsRoleRankVO() {
        Dispose(false);
    }

    #endregion 回收相关

}
