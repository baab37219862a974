using UnityEngine;

/// <summary>
/// 全局设置与常用颜色：sound volumes and switches set in the game settings windows, the display
/// quality, and the tints/emission the mahjong and card scripts put on tiles and cards. The
/// settings are plain static fields (the settings windows write them); colours and the tile
/// scale are fixed.
/// </summary>
public static class ConstString
{
    #region 声音与显示设置
    /// <summary>音效音量 0-1。</summary>
    public static float Effectvolume = 0.6f;
    /// <summary>背景音乐音量 0-1。</summary>
    public static float Bgvolume = 0.1f;
    /// <summary>人声音量 0-1。</summary>
    public static float Humanvolume = 0.6f;
    /// <summary>是否播放人声（报牌）。</summary>
    public static bool HumanSound = true;
    /// <summary>是否显示 3D 手。</summary>
    public static bool ThreeDhand = true;
    /// <summary>画面质量。</summary>
    public static ShowQualityEnum ShowQuality = ShowQualityEnum.Good;
    /// <summary>花图：人声开关，1 开 0 关。</summary>
    public static int HTRensheng = 1;
    /// <summary>花图：特效音开关，1 开 0 关。</summary>
    public static int HTTexiaoyin = 1;
    #endregion

    #region 麻将牌 / 扑克牌的颜色
    /// <summary>麻将牌的正常颜色与自发光。</summary>
    public static readonly Color MjNormalColor = new Color(1f, 1f, 1f, 1f);
    public static readonly float MjNormalEmission = 0f;
    /// <summary>扣听时手牌变暗的颜色与自发光。</summary>
    public static readonly Color KouTingColor = new Color(0.55f, 0.55f, 0.55f, 1f);
    public static readonly float KouTingEmission = 0.2f;
    /// <summary>拦牌（可吃碰杠的牌）的提示色。</summary>
    public static readonly Color LanPaiColor = new Color(1f, 0.85f, 0.4f, 1f);
    /// <summary>与选中牌相同的牌的提示色。</summary>
    public static readonly Color SameMjColor = new Color(0.6f, 0.8f, 1f, 1f);
    /// <summary>与选中牌相邻的牌的提示色。</summary>
    public static readonly Color NearMjColor = new Color(0.7f, 1f, 0.7f, 1f);
    /// <summary>鼠标移到牌上时的颜色。</summary>
    public static readonly Color CardMouseEnterColor = new Color(1f, 1f, 0.6f, 1f);
    /// <summary>手牌的正常缩放。</summary>
    public static readonly Vector3 Scale = new Vector3(1f, 1f, 1f);
    #endregion
}
