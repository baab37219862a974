/*
 * Builds scene views for the local player's profile panel and for two card-showing effects, plus a
 * table of per-role views. JlhsRoleInfoVO binds fixed panel objects once and fills them from the
 * current player's record and the role model. JlhsRoleJiuPaiVO and JlhsRoleLiangPaiVO pick an
 * animated main object, card-face objects and effects by bid type and seat, paint faces from a
 * comma-separated id list, then show, animate, hide and release them. JlhsRoleListVO creates one
 * JlhsRoleVO per role entry in the game model. Each class guards a one-time release of its
 * references with a disposed flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Profile panel: counts, name, money and head come from GlobalClass.CurrentPlayer, while level,
/// experience and the lit head image come from the role model given to the constructor.
/// </summary>
public class JlhsRoleInfoVO : IDisposable
{
	private JlhsResource GameResource;
	private JlhsGameConfigData GameConfigData;
	
	private JlhsRoleModelInScenes roleModelInScenes;
	
	/// <summary>
	/// Shared scene objects looked up by fixed keys; this class only toggles them and repaints
	/// their text or textures.
	/// </summary>
	private GameObject roleHeadPlane;
	private GameObject roleBlueDiamondPlane;
	private GameObject roleNickNamePlane;
	private GameObject roleMoneyPlane;
	private GameObject	roleLevelPlane;
	private GameObject	roleNeedExpPlane;
	private GameObject	roleWinNumPlane;
	private GameObject	roleDrawNumPlane;
	private GameObject	roleLoseNumPlane;
	private GameObject	roleWinProbabilityPlane;
	private GameObject	roleEscapeNumPlane;

	/// <summary>
	/// Tint applied to every TextMesh panel before its text is set; the head and level panels get
	/// textures instead.
	/// </summary>
	private Color FontColor;
	private bool isDisposed;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="roleModelInScenes"></param>
    /// <param name="GameResource"></param>
    public JlhsRoleInfoVO(JlhsRoleModelInScenes roleModelInScenes, JlhsResource GameResource, JlhsGameConfigData GameConfigData)
    {
		isDisposed = false;
        this.GameResource = GameResource;
        this.GameConfigData = GameConfigData;
        this.roleModelInScenes = roleModelInScenes;

		// All panels are fetched before InitRoleInfo runs at the end, because it writes through
		// these fields.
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
		// Components are given as bytes and divided by 255 because Color takes floats in 0..1.
		FontColor = new Color(0x63 / 255f, 0x34 / 255f, 0x18 / 255f);
		InitRoleInfo();
    }

	/// <summary>
	/// 初始化个人信息
	/// </summary>
	private void InitRoleInfo()
	{
		// The head starts as the player's own texture; UpdateRoleInfo later paints over it.
		roleHeadPlane.GetComponent<MeshRenderer>().material.mainTexture = GlobalClass.CurrentPlayer.Head;
		roleNickNamePlane.renderer.material.color = FontColor;
		roleNickNamePlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
		roleMoneyPlane.renderer.material.color = FontColor;
		roleMoneyPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.WalletMoney.ToString();
		// The badge image key is level plus the number, e.g. level 5 looks up "level5" in the
		// common image table.
		roleLevelPlane.GetComponent<MeshRenderer>().material.mainTexture = AssetsLoader.CoomonRes.images[string.Format("level{0}", roleModelInScenes.Level)] as Texture2D;
		roleNeedExpPlane.renderer.material.color = FontColor;
		// Shows current experience over what GetNextExpNeed returns for this level, e.g. "( 120 /
		// 300 )".
		roleNeedExpPlane.GetComponent<TextMesh>().text = "( " + roleModelInScenes.CurrectExp + " / " + GameConfigData.GetNextExpNeed(roleModelInScenes.Level) + " )";
		roleWinNumPlane.renderer.material.color = FontColor;
		roleWinNumPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.WinCount.ToString();
		roleDrawNumPlane.renderer.material.color = FontColor;
		// The draw-count panel shows MidCount.
		roleDrawNumPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.MidCount.ToString();
		roleLoseNumPlane.renderer.material.color = FontColor;
		roleLoseNumPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.LoseCount.ToString();
		roleWinProbabilityPlane.renderer.material.color = FontColor;
		// Win rate is wins over wins, escapes, losses and draws together. Zero wins short-cuts to
		// 0, which also keeps the division off a zero total. Example: 3 wins, 1 escape, 4 losses
		// and 2 draws give 3/10 = 0.3, shown as "30%".
		float rate = GlobalClass.CurrentPlayer.WinCount == 0 ? 0f : (float)GlobalClass.CurrentPlayer.WinCount / (GlobalClass.CurrentPlayer.WinCount + GlobalClass.CurrentPlayer.EscapeCount + GlobalClass.CurrentPlayer.LoseCount + GlobalClass.CurrentPlayer.MidCount);
		// A tiny positive rate is lifted to 0.01 so it prints as 1% rather than 0%.
		if (rate > 0 && rate < 0.0001)
		{
			rate = 0.01f;
		}
		// A rate just under 1 is held at 0.99, so 100% appears only when every counted game is a
		// win.
		if (rate > 0.99 && rate < 1)
		{
			rate = 0.99f;
		}
		// Math.Round rounds halves to even, e.g. 1/8 gives 12.5, which prints as "12%".
		roleWinProbabilityPlane.GetComponent<TextMesh>().text = Math.Round(rate * 100).ToString() + "%";
		roleEscapeNumPlane.renderer.material.color = FontColor;
		roleEscapeNumPlane.GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.EscapeCount.ToString();
	}
	/// <summary>
	/// Repaints every panel from current data, then lays the role's lit head image over the player
	/// head that InitRoleInfo just set; swapping the two steps would lose the lit image.
	/// </summary>
	public void UpdateRoleInfo()
	{
		InitRoleInfo();
		roleHeadPlane.GetComponent<MeshRenderer>().material.mainTexture = YbhsResourceInAssetsBundle.Images[string.Format("role_head_{0}_{1}", roleModelInScenes.RoleId, "light")] as Texture2D;
	}
	/// <summary>
	/// Drops the panel references without hiding the objects; after this, ShowRoleInfo or
	/// HideRoleInfo would hit null references, so hide first if the panel must disappear.
	/// </summary>
	public void Clear()
	{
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
	public void ShowRoleInfo()
	{
		// The diamond badge follows IsVIP here; HideRoleInfo hides it with the rest.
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

    #region IDisposable 成员

    public bool IsDisposed
    {
        get
        {
            return isDisposed;
        }
    }

    /// <summary>
    /// Releases the references once and tells the collector not to run the finalizer afterwards.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Diposing)
    {
        // The flag makes every later call do nothing, whichever path reaches here first.
        if (!isDisposed)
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
    /// <summary>
    /// Reached only when Dispose was never called, and clears the same references.
    /// </summary>
    ~JlhsRoleInfoVO()
    {
        Dispose(false);
    }

    #endregion
}
/// <summary>
/// 九牌的视图
/// </summary>
public class JlhsRoleJiuPaiVO: IDisposable
{
    private JlhsResource GameResource;

    /// <summary>
    /// The main object carries the animation; DrawCard writes the i-th card id onto the i-th entry
    /// of the card list.
    /// </summary>
    private GameObject roleJiuPaiMainVO;
    private List<GameObject> roleJiuPaiCardVO;
    private List<GameObject> roleJiuPaiEffectsVO;

	private bool isDisposed;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="GameResource"></param>
    public JlhsRoleJiuPaiVO(JlhsResource GameResource)
    {
        this.GameResource = GameResource;
        // The lists are created once; InitJiuPaiVO appends to them and Clear empties them between
        // uses.
        roleJiuPaiCardVO = new List<GameObject>();
        roleJiuPaiEffectsVO = new List<GameObject>();
    }
    /// <summary>
    /// 初始化VO
    /// </summary>
    /// <param name="bidCardType"></param>
    /// <param name="cardIds"></param>
    public void InitJiuPaiVO(EnumJlhsBidCardType bidCardType, string cardIds, int SeatDirection)
    {
        // Cannon uses three card objects and Boom four, each with one dust effect; any other bid
        // type adds nothing and leaves the main object as it was.
        if (bidCardType == EnumJlhsBidCardType.JiuCardCannon)
        {
            //炮牌
            roleJiuPaiMainVO = GameResource.ResourceInScenes.resJiuCard[string.Format("JiuPaiCannon_{0}", SeatDirection)];
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_CannonCard_1", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_CannonCard_2", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_CannonCard_3", SeatDirection)]);
            roleJiuPaiEffectsVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_CannonDust", SeatDirection)]);
        }
        else if (bidCardType == EnumJlhsBidCardType.JiuCardBoom)
        {
            //炸弹牌
            roleJiuPaiMainVO = GameResource.ResourceInScenes.resJiuCard[string.Format("JiuPaiBoom_{0}", SeatDirection)];
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Card_1", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Card_2", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Card_3", SeatDirection)]);
            roleJiuPaiCardVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Card_4", SeatDirection)]);

            roleJiuPaiEffectsVO.Add(GameResource.ResourceInScenes.resJiuCard[string.Format("{0}_Dust", SeatDirection)]);
        }
        // The id string must hold no more ids than card objects were added, or DrawCard indexes
        // past the list's end and throws.
        DrawCard(cardIds);
    }

    /// <summary>
    /// 播放九牌动画
    /// </summary>
    public void Play()
    {
        // Display runs first so that all objects are active when the main animation starts;
        // InitJiuPaiVO must have run, or the main object is null.
        Display();
        roleJiuPaiMainVO.animation.Play();
    }
    /// <summary>
    /// 隐藏视图
    /// </summary>
    public void Hide()
    {
        // Does nothing before InitJiuPaiVO or after Clear, when no main object is set.
        if (roleJiuPaiMainVO == null) return;
        roleJiuPaiMainVO.active = false;
        foreach (var item in roleJiuPaiCardVO)
        {
            item.active = false;
        }
        foreach (var item in roleJiuPaiEffectsVO)
        {
            item.active = false;
        }
    }

    /// <summary>
    /// Hides first because the scene objects stay after their references go. Without Clear, another
    /// InitJiuPaiVO would append a second set behind the first, and DrawCard would keep painting
    /// the old entries.
    /// </summary>
    public void Clear()
    {
        Hide();
        roleJiuPaiMainVO = null;
        roleJiuPaiCardVO.Clear();
        roleJiuPaiEffectsVO.Clear();
    }

    private void Display()
    {
        roleJiuPaiMainVO.active = true;
        foreach (var item in roleJiuPaiCardVO)
        {
            item.active = true;
        }
        foreach (var item in roleJiuPaiEffectsVO)
        {
            item.active = true;
        }
    }
    private void DrawCard(string cardIds)
    {
        // int.Parse throws on any piece that is not a whole number; surrounding spaces are
        // allowed.
        string[] carids = cardIds.Split(',');
        int index = 0;
        MeshRenderer cardMeshRenderer = null;
        string texName = string.Empty;
        JlhsCardData cardData = null;
        foreach (string item in carids)
        {
            cardData = new JlhsCardData(int.Parse(item));
            cardMeshRenderer = roleJiuPaiCardVO[index].GetComponent<MeshRenderer>();
            switch (cardData.Variety)
            {

                // Each suit picks its prefix, 16, 32, 48 or 64. K keeps its own enum value and
                // every other point is taken mod 13, e.g. a point valued 14 becomes 1, giving
                // "Mini_16_1".
                case EnumCardVariety.HEITAO:

                    texName = "Mini_16_" + (int)(cardData.Point == EnumJlhsCardPoint.K ? cardData.Point : (EnumJlhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.HONGTAO:

                    texName = "Mini_32_" + (int)(cardData.Point == EnumJlhsCardPoint.K ? cardData.Point : (EnumJlhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.MEIHUA:

                    texName = "Mini_48_" + (int)(cardData.Point == EnumJlhsCardPoint.K ? cardData.Point : (EnumJlhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.FANGKUAI:

                    texName = "Mini_64_" + (int)(cardData.Point == EnumJlhsCardPoint.K ? cardData.Point : (EnumJlhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                // Both jokers name their image by point value minus 2, with no suit prefix.
                case EnumCardVariety.BIGKING:
                    texName = ((int)cardData.Point - 2).ToString();
                    break;
                case EnumCardVariety.SMALLKING:
                    texName = ((int)cardData.Point - 2).ToString();
                    break;
            }
            // The image is cast with as, so an entry that is not a Texture is assigned as null.
            cardMeshRenderer.material.mainTexture = AssetsLoader.CoomonRes.images[texName] as Texture;
            index++;
        }
    }

    #region IDisposable 成员

    public bool IsDisposed
    {
        get
        {
            return isDisposed;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Empties and drops both lists. After this, Hide still returns early on the null main object,
    /// but Clear would fail on the null lists.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
            roleJiuPaiMainVO = null;
            roleJiuPaiCardVO.Clear();
            roleJiuPaiCardVO = null;
            roleJiuPaiEffectsVO.Clear();
            roleJiuPaiEffectsVO = null;
            GameResource = null;
        }

		isDisposed = true;
    }
    ~JlhsRoleJiuPaiVO()
    {
        Dispose(false);
    }

    #endregion
}
/// <summary>
/// 亮牌快捷菜单的视图
/// </summary>
public class JlhsRoleLiangPaiVO:IDisposable
{
    private JlhsResource GameResource;

    /// <summary>
    /// Same layout as the Jiu view: one animated main object, face objects filled in id order, and
    /// effect objects toggled with them.
    /// </summary>
    private GameObject roleLiangPaiMainVO;
    private List<GameObject> roleLiangPaiCardVO;
    private List<GameObject> roleLiangPaiEffectsVO;

	private bool isDisposed;
    /// <summary>
    /// 构造函数
    /// </summary>
    public JlhsRoleLiangPaiVO(JlhsResource GameResource)
    {
        this.GameResource = GameResource;
		isDisposed = false;
        roleLiangPaiCardVO = new List<GameObject>();
        roleLiangPaiEffectsVO = new List<GameObject>();
    }
    /// <summary>
    /// 初始化VO
    /// </summary>
    /// <param name="bidCardType"></param>
    /// <param name="cardIds"></param>
    public void InitLiangPaiVO(EnumJlhsBidCardType bidCardType, string cardIds, int SeatDirection, ref int countLiangPai)
    {
        // The single red ten shows one card and one dust effect; the double shows two cards and
        // three effects. countLiangPai reports how many cards are shown and keeps the caller's
        // value for any other bid type.
        if (bidCardType == EnumJlhsBidCardType.SingleRedTen)
        {
            //单亮牌
            roleLiangPaiMainVO = GameResource.ResourceInScenes.resLiangCard[string.Format("UI_SingleRedTen_{0}", SeatDirection)];
            roleLiangPaiCardVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format("{0}_Danhong10Card1", SeatDirection)]);
            roleLiangPaiEffectsVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format("{0}_Danhong10_Dust", SeatDirection)]);
            countLiangPai = 1;
        }
        else if (bidCardType == EnumJlhsBidCardType.DoubleRedTen)
        {
            //双亮牌
            roleLiangPaiMainVO = GameResource.ResourceInScenes.resLiangCard[string.Format("UI_DoubleRedTen_{0}", SeatDirection)];
            roleLiangPaiCardVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format("Hong10Card1_{0}", SeatDirection)]);
            roleLiangPaiCardVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format("Hong10Card2_{0}", SeatDirection)]);

            roleLiangPaiEffectsVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format("hong10_dust_{0}", SeatDirection)]);
		    roleLiangPaiEffectsVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format("fangkuai_{0}", SeatDirection)]);
		    roleLiangPaiEffectsVO.Add(GameResource.ResourceInScenes.resLiangCard[string.Format("hongtao_{0}", SeatDirection)]);
            countLiangPai = 2;
        }
        // As with the Jiu view, the ids must not outnumber the card objects just added.
        DrawCard(cardIds);
    }
    public void Play()
    {
        // Activates everything before starting the animation; InitLiangPaiVO must have run first.
        Displasy();
        roleLiangPaiMainVO.animation.Play();
    }
    /// <summary>
    /// 隐藏视图
    /// </summary>
    public void Hide()
    {
        // Does nothing before InitLiangPaiVO or after Clear.
        if (roleLiangPaiMainVO == null) return;
        roleLiangPaiMainVO.active = false;
        foreach (var item in roleLiangPaiCardVO)
        {
            item.active = false;
        }
        foreach (var item in roleLiangPaiEffectsVO)
        {
            item.active = false;
        }
    }
    /// <summary>
    /// Hides, then empties the lists so the next InitLiangPaiVO starts from a fresh set instead of
    /// appending.
    /// </summary>
    public void Clear()
    {
        Hide();
        roleLiangPaiMainVO = null;
        roleLiangPaiCardVO.Clear();
        roleLiangPaiEffectsVO.Clear();
    }
    private void Displasy()
    {
        roleLiangPaiMainVO.active = true;
        foreach (var item in roleLiangPaiCardVO)
        {
            item.active = true;
        }
        foreach (var item in roleLiangPaiEffectsVO)
        {
            item.active = true;
        }
    }
    /// <summary>
    /// Paints faces in the same way as the Jiu view, in order, one id per card object.
    /// </summary>
    private void DrawCard(string cardIds)
    {
        string[] carids = cardIds.Split(',');
        int index = 0;
        MeshRenderer cardMeshRenderer = null;
        string texName = string.Empty;
        JlhsCardData cardData = null;
        foreach (string item in carids)
        {
            cardData = new JlhsCardData(int.Parse(item));
            cardMeshRenderer = roleLiangPaiCardVO[index].GetComponent<MeshRenderer>();
            switch (cardData.Variety)
            {

                case EnumCardVariety.HEITAO:

                    texName = "Mini_16_" + (int)(cardData.Point == EnumJlhsCardPoint.K ? cardData.Point : (EnumJlhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.HONGTAO:

                    texName = "Mini_32_" + (int)(cardData.Point == EnumJlhsCardPoint.K ? cardData.Point : (EnumJlhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.MEIHUA:

                    texName = "Mini_48_" + (int)(cardData.Point == EnumJlhsCardPoint.K ? cardData.Point : (EnumJlhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.FANGKUAI:

                    texName = "Mini_64_" + (int)(cardData.Point == EnumJlhsCardPoint.K ? cardData.Point : (EnumJlhsCardPoint)((int)(cardData.Point) % 13));
                    break;
                case EnumCardVariety.BIGKING:
                    texName = ((int)cardData.Point - 2).ToString();
                    break;
                case EnumCardVariety.SMALLKING:
                    texName = ((int)cardData.Point - 2).ToString();
                    break;
            }
            cardMeshRenderer.material.mainTexture = AssetsLoader.CoomonRes.images[texName] as  Texture;
            index++;
        }
    }

    #region IDisposable 成员

    public bool IsDisposed
    {
		get
		{
			return isDisposed;
		}
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Runs once; later calls only set the flag again.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
            roleLiangPaiMainVO = null;
            roleLiangPaiCardVO.Clear();
            roleLiangPaiCardVO = null;
            roleLiangPaiEffectsVO.Clear();
            roleLiangPaiEffectsVO = null;
            GameResource = null;
        }

		isDisposed = true;
    }
    ~JlhsRoleLiangPaiVO()
    {
        Dispose(false);
    }

    #endregion
}
/// <summary>
/// 用来创建RoleVO对象的类
/// </summary>
public class JlhsRoleListVO : IDisposable
{
    /// <summary>
    /// One view per role, keyed by the same ints as RolesDataInScenes.
    /// </summary>
    private Dictionary<int, JlhsRoleVO> rolesVO;

    private JlhsGameModel GameModel;
    private JlhsResource GameResource;

    private bool isDisposed;
    /// <summary>
    /// 构造函数
    /// </summary>
    public JlhsRoleListVO(JlhsGameModel GameModel, JlhsResource GameResource)
    {
        this.GameModel = GameModel;
        this.GameResource = GameResource;
        rolesVO = new Dictionary<int, JlhsRoleVO>();
        InitRolesVO();
    }
    /// <summary>
    /// 创建人物VO
    /// </summary>
    private void InitRolesVO()
    {
        JlhsRoleVO roleVO = null;
        // Dictionary.Add throws on a key already present, so this runs only from the constructor,
        // on an empty table.
        foreach (var item in GameModel.RoleInfo.RolesDataInScenes.Keys)
        {
            roleVO = new JlhsRoleVO(GameModel.RoleInfo.RolesDataInScenes[item], GameResource, GameModel.GaneCinfigData);
            rolesVO.Add(item, roleVO);
        }
        roleVO = null;
    }
    /// <summary>
    /// The setter replaces the whole table; Dispose later disposes whatever table is held at that
    /// time.
    /// </summary>
    public Dictionary<int, JlhsRoleVO> RolesVO
    {
        get { return rolesVO; }
        set { rolesVO = value; }
    }

    #region IDisposable 成员

    public bool IsDisposed
    {
        get
        {
            return isDisposed;
        }
    }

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
            }
            // Each role view is disposed before the table is emptied and dropped, so the views
            // release their own references too.
            if (rolesVO.Count > 0)
            {
                foreach (JlhsRoleVO roleVO in rolesVO.Values)
                {
                    roleVO.Dispose();
                }
                rolesVO.Clear();
            }
            rolesVO = null;
            GameModel = null;
        }
		isDisposed = true;
    }

    /// <summary>
    /// Reached only when Dispose was never called; disposes the role views through the same path.
    /// </summary>
    ~JlhsRoleListVO()
    {
        Dispose(false);
    }

    #endregion
}
