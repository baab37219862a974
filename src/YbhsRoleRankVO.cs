/*
 * Binds one seat's rank plane from resRanks by direction and starts it hidden. On DisplayGameRank
 * it swaps in the rank texture from the asset bundle images and then shows the plane. Clear hides
 * the plane and drops the reference.
 */
using System;
using UnityEngine;

/// <summary>
/// Shows one seat's finishing-rank image ("Role_Rank_{direction}", texture "role_rank_{rank}").
/// </summary>
public class YbhsRoleRankVO : IDisposable {

    // 资源
    private YbhsResource GameResource;

    // 玩家名次
    private GameObject rankPlane = null;

    // 是否已经卸载
    private bool isDisposed = false;

    /// <summary>
    /// 构造函数
    /// </summary>
    public YbhsRoleRankVO(int seatDirection, YbhsResource GameResource) {
        this.isDisposed = false;
        this.GameResource = GameResource;
        this.rankPlane = this.GameResource.ResourceInScenes.resRanks[string.Format(YbhsDynamicResourceNameInScenes.Role_Rank, seatDirection)];
        // The rank is hidden at construction, so nothing shows until DisplayGameRank is called.
        this.HideRankVO();
    }

    /// <summary>
    /// 清空玩家RANK
    /// </summary>
    public void Clear() {
        if (this.rankPlane.active) {
            this.rankPlane.active = false;
        }
        // After this, DisplayGameRank and HideRankVO would hit a null reference, so a new instance
        // is needed for the seat.
        this.rankPlane = null;
    }

    /// <summary>
    /// 显示GameRank：rank 2 loads "role_rank_2"
    /// </summary>
    public void DisplayGameRank(int rank) {
        (this.rankPlane.GetComponent<MeshRenderer>()).material.mainTexture = YbhsResourceInAssetsBundle.Images[string.Format(YbhsDynamicResourceNameInAssersBundle.Role_Rank, rank.ToString())] as Texture2D;
        // The texture is replaced before the plane is shown, and calling this again with another
        // rank just swaps the texture.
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

    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing) {
        if (!this.isDisposed) {
            if (Diposing) {
            }
            // Only the reference is dropped here, and Clear does the hiding.
            this.rankPlane = null;
            this.GameResource = null;
        }
        this.isDisposed = true;
    }

    ~YbhsRoleRankVO() {
        Dispose(false);
    }

    #endregion 回收相关
}
