/*
 * Fills and toggles the current player's information panel. The constructor fetches eleven named
 * objects from the scene's self-information collection, sets a brown text colour and populates
 * them at once. InitRoleInfo writes the portrait, nickname, money, VIP badge, level icon,
 * experience progress, game counts and win percentage. It reads most values from the global
 * current player, and the level and experience from the role model. UpdateRoleInfo repeats this
 * and then swaps in the role portrait. Show and Hide toggle all objects together, and Clear and
 * Dispose only drop references.
 */
using UnityEngine;
using System;

/// <summary>
/// 对象:角色头像信息模型类
/// 描述：游戏角色详细信息，玩家可以在游戏出牌中和手牌时查看自身角色的信息
/// </summary>

public class YbhsRoleInfoVO:IDisposable
{
    #region YbhsRoleInfoVO 成员
    /// <summary>
    /// 场景资源管理类
    /// </summary>
    private YbhsResource GameResource;

    /// <summary>
    /// 游戏配置信息管理类
    /// </summary>
    private YbhsGameConfigData GameConfigData;

    /// <summary>
    /// 角色模型
    /// </summary>
    private YbhsRoleModelInScenes roleModelInScenes;

    /// <summary>
    /// 角色头像信息模型
    /// </summary>
    private GameObject roleHeadPlane;

    /// <summary>
    /// 角色Vip模型
    /// </summary>
    private GameObject roleBlueDiamondPlane;

    /// <summary>
    /// 角色昵称信息模型
    /// </summary>
    private GameObject roleNickNamePlane;

    /// <summary>
    /// 角色金币信息模型
    /// </summary>
    private GameObject roleMoneyPlane;

    /// <summary>
    /// 角色等级信息模型
    /// </summary>
    private GameObject roleLevelPlane;

    /// <summary>
    /// 角色经验信息模型
    /// </summary>
    private GameObject roleNeedExpPlane;

    /// <summary>
    /// 角色胜利次数信息模型
    /// </summary>
    private GameObject roleWinNumPlane;

    /// <summary>
    /// 角色平手次数信息模型
    /// </summary>
    private GameObject roleDrawNumPlane;

    /// <summary>
    /// 角色失败次数信息模型
    /// </summary>
    private GameObject roleLoseNumPlane;

    /// <summary>
    ///  角色赢的几率信息模型
    /// </summary>
    private GameObject roleWinProbabilityPlane;

    /// <summary>
    /// 角色逃跑次数
    /// </summary>
    private GameObject roleEscapeNumPlane;

    /// <summary>
    /// 字体颜色
    /// </summary>
    private Color FontColor;

    /// <summary>
    /// 判断对象是否已经被释放
    /// </summary>
    private bool isDisposed;

    #endregion

    #region YbhsRoleInfoVO 构造
    /// <summary>
    /// 构造以恶搞玩家角色的信息对象
    /// </summary>
    /// <param name="roleModelInScenes">角色模型类</param>
    /// <param name="GameResource">场景资源管理类</param>
    /// <param name="GameConfigData">游戏配置数据类</param>
    public YbhsRoleInfoVO(YbhsRoleModelInScenes roleModelInScenes, YbhsResource GameResource, YbhsGameConfigData GameConfigData)
    {
        isDisposed = false;

        this.GameResource = GameResource;
        this.GameConfigData = GameConfigData;
        this.roleModelInScenes = roleModelInScenes;
        roleHeadPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_Head"];
        roleBlueDiamondPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_BlueDiamond"];
        roleNickNamePlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_NickName"];
        roleMoneyPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_Money"];
        roleLevelPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_Level"];
        roleNeedExpPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_NeedExp"];
        roleWinNumPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_WinNum"];
        roleDrawNumPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_DrawNum"];
        roleLoseNumPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_LoseNum"];
        roleWinProbabilityPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_WinProbability"];
        roleEscapeNumPlane = GameResource.ResourceInScenes.resSelfInformations["Role_Information_EscapeNum"];
        // The colour is RGB given as fractions of 255, with alpha 1. It must be set before
        // InitRoleInfo, which applies it to every text object.
        FontColor = new Color(99.0f / 255, 52.0f / 255, 24.0f / 255);
        InitRoleInfo();
    }

    #endregion

    #region YbhsRoleInfoVO 方法
    /// <summary>
    /// 初始化角色信息
    /// </summary>
    private void InitRoleInfo()
    {
        //头像
        MeshRenderer head = roleHeadPlane.GetComponent<MeshRenderer>();
        // The panel starts with the player's own head texture, which UpdateRoleInfo later
        // overwrites with the role portrait.
        head.material.mainTexture = GlobalClass.CurrentPlayer.Head;
        //头像信息
        roleNickNamePlane.renderer.material.color = FontColor;
        roleNickNamePlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
        roleMoneyPlane.renderer.material.color = FontColor;
        roleMoneyPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString();
        Debug.Log("更新当前玩家信息——————");
        // The badge is shown for any IsVIP above zero, but only 1, 2 and 3 choose a material or
        // effect. Other positive values keep whatever material the object already has.
        roleBlueDiamondPlane.active = GlobalClass.CurrentPlayer.IsVIP > 0 ? true : false;
        if (roleBlueDiamondPlane.active)
        {
            if (GlobalClass.CurrentPlayer.IsVIP == 1)
            {
                roleBlueDiamondPlane.renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip1"] as Material;

            }
            else if (GlobalClass.CurrentPlayer.IsVIP == 2)
            {
                AnimationClip ani = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                // The Animation and UVScroller_DecalTex components are added only when missing, so
                // repeated calls through UpdateRoleInfo reuse them. The clip is registered under
                // the same name each time and restarted.
                if (roleBlueDiamondPlane.GetComponent<Animation>() == null)
                {
                    roleBlueDiamondPlane.AddComponent<Animation>();
                }
                roleBlueDiamondPlane.animation.AddClip(ani, "button_animation_new");
                roleBlueDiamondPlane.animation.clip = ani;
                roleBlueDiamondPlane.animation.Play("button_animation_new");

                UVScroller_DecalTex uvScr = roleBlueDiamondPlane.GetComponent<UVScroller_DecalTex>() != null ? roleBlueDiamondPlane.GetComponent<UVScroller_DecalTex>() : roleBlueDiamondPlane.AddComponent<UVScroller_DecalTex>();
                uvScr.scrollSpeed = 0.01f;
                uvScr.OldSpeed = 0.01f;

                roleBlueDiamondPlane.renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip2"] as Material;
            }
            else if (GlobalClass.CurrentPlayer.IsVIP == 3)
            {
                AnimationClip ani = AssetsLoader.CoomonRes.Spare1["button_animation_new"] as AnimationClip;
                // Level 3 sets the vip3 material first, then adds the same animation and scroller
                // as level 2.
                roleBlueDiamondPlane.renderer.sharedMaterial = AssetsLoader.CoomonRes.Materials["vip3"] as Material;
                if (roleBlueDiamondPlane.GetComponent<Animation>() == null)
                {
                    roleBlueDiamondPlane.AddComponent<Animation>();
                }
                roleBlueDiamondPlane.animation.AddClip(ani, "button_animation_new");
                roleBlueDiamondPlane.animation.clip = ani;
                roleBlueDiamondPlane.animation.Play("button_animation_new");

                UVScroller_DecalTex uvScr = roleBlueDiamondPlane.GetComponent<UVScroller_DecalTex>() != null ? roleBlueDiamondPlane.GetComponent<UVScroller_DecalTex>() : roleBlueDiamondPlane.AddComponent<UVScroller_DecalTex>();
                uvScr.scrollSpeed = 0.01f;
                uvScr.OldSpeed = 0.01f;
            }

        }

        MeshRenderer level = roleLevelPlane.GetComponent<MeshRenderer>();
        // The icon key is "level" plus the role model's level, so level 5 reads "level5" from the
        // common image table.
        level.material.mainTexture = AssetsLoader.CoomonRes.images[String.Format("level{0}", roleModelInScenes.Level)] as Texture2D;

        //玩家升级所需经验条件
        roleNeedExpPlane.renderer.material.color = FontColor;
        // Shown as "( current / needed )", so 120 exp at a level needing 300 reads "( 120 / 300
        // )". The needed value comes from the game config for the current level.
        roleNeedExpPlane.GetComponent<TextMesh>().text = "( " + roleModelInScenes.CurrectExp + " / " + GameConfigData.GetNextExpNeed(roleModelInScenes.Level) +" )";
        roleWinNumPlane.renderer.material.color = FontColor;
        roleWinNumPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.WinCount.ToString();
        roleDrawNumPlane.renderer.material.color = FontColor;
        // MidCount is the value shown in the draw slot.
        roleDrawNumPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.MidCount.ToString();
        roleLoseNumPlane.renderer.material.color = FontColor;
        roleLoseNumPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.LoseCount.ToString();
        roleWinProbabilityPlane.renderer.material.color = FontColor;

        // Win rate is wins over all finished games, escapes included. Zero wins short-circuits to
        // 0, which also avoids dividing by zero when no games were played. For example, 3 wins, 1
        // loss, 0 draws and 0 escapes gives 0.75.
        float per = GlobalClass.CurrentPlayer.WinCount == 0 ? 0 : (float)GlobalClass.CurrentPlayer.WinCount / (float)(GlobalClass.CurrentPlayer.WinCount + GlobalClass.CurrentPlayer.EscapeCount + GlobalClass.CurrentPlayer.LoseCount + GlobalClass.CurrentPlayer.MidCount);
        // A rate above zero but below 0.0001 is lifted to 0.01, so the label reads 1% rather than
        // 0%.
        if (per > 0 && per < 0.0001)
        {
            per = 0.01f;
        }

        // Rates between 0.99 and 1 are capped at 0.99, so only a record with wins and nothing else
        // displays 100%.
        if (per > 0.99 && per < 1)
        {
            per = 0.99f;
        }

        // per*100 is rounded to a whole number before the % sign is appended, so 0.75 gives "75%"
        // and 0.333 gives "33%".
        roleWinProbabilityPlane.GetComponent<TextMesh>().text = Math.Round(per * 100).ToString() + "%";

        roleEscapeNumPlane.renderer.material.color = FontColor;
        roleEscapeNumPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.EscapeCount.ToString();

        
    }

    /// <summary>
    /// 更新角色头像信息
    /// </summary>
    public void UpdateRoleInfo()
    {
        //更新信息
        InitRoleInfo();
        //更新头像
        MeshRenderer head = roleHeadPlane.GetComponent<MeshRenderer>();
        // This must follow InitRoleInfo, which first sets the player's own head and refreshes the
        // other fields. The role's light portrait from the asset-bundle images then replaces that
        // head.
        head.material.mainTexture = YbhsResourceInAssetsBundle.Images[String.Format("role_head_{0}_{1}", roleModelInScenes.RoleId, "light")] as Texture2D;
      
    }

    /// <summary>
    /// 清理角色头像信息模型
    /// </summary>
    public void Clear()
    {
        // Only the plane references are dropped, and the role model, resource and config are kept.
        // After Clear, Show, Hide and UpdateRoleInfo would dereference null fields.
        roleHeadPlane = null;
        roleBlueDiamondPlane = null;
        roleNickNamePlane = null;
        roleMoneyPlane = null;
        roleLevelPlane = null;
        roleNeedExpPlane = null;
        roleWinNumPlane = null;
        roleDrawNumPlane = null;
        roleLoseNumPlane = null;
        roleWinProbabilityPlane = null;
        roleEscapeNumPlane = null;
    }

    /// <summary>
    /// 展示角色头像信息模型
    /// </summary>
    public void ShowRoleInfo()
    {
        // The badge follows the VIP state again instead of being forced on, matching InitRoleInfo.
        roleBlueDiamondPlane.active = GlobalClass.CurrentPlayer.IsVIP > 0 ? true : false;
        roleHeadPlane.active = true;
        roleNickNamePlane.active = true;
        roleMoneyPlane.active = true;
        roleLevelPlane.active = true;
        roleNeedExpPlane.active = true;
        roleWinNumPlane.active = true;
        roleDrawNumPlane.active = true;
        roleLoseNumPlane.active = true;
        roleWinProbabilityPlane.active = true;
        roleEscapeNumPlane.active = true;
    }

    /// <summary>
    /// 隐藏角色头像信息模型
    /// </summary>
    public void HideRoleInfo()
    {
        roleBlueDiamondPlane.active = false;
        roleHeadPlane.active = false;
        roleNickNamePlane.active = false;
        roleMoneyPlane.active = false;
        roleLevelPlane.active = false;
        roleNeedExpPlane.active = false;
        roleWinNumPlane.active = false;
        roleDrawNumPlane.active = false;
        roleLoseNumPlane.active = false;
        roleWinProbabilityPlane.active = false;
        roleEscapeNumPlane.active = false;
    }
    #endregion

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
        // The reference clearing runs once. As with Clear, the GameObjects themselves are left in
        // the scene.
        if (!this.isDisposed)
        {
            if (Diposing)
            {
            }
            roleHeadPlane = null;
            roleBlueDiamondPlane = null;
            roleNickNamePlane = null;
            roleMoneyPlane = null;
            roleLevelPlane = null;
            roleNeedExpPlane = null;
            roleWinNumPlane = null;
            roleDrawNumPlane = null;
            roleLoseNumPlane = null;
            roleModelInScenes = null;
            roleWinProbabilityPlane = null;
            roleEscapeNumPlane = null;
            GameResource = null;
        }
        isDisposed = true;
    }
    ~YbhsRoleInfoVO()
    {
        // Reached only when Dispose() was not called, since Dispose() suppresses finalization.
        Dispose(false);
    }

    #endregion
}
