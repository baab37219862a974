/// <summary>
/// 结非说道场景中人物素材的预设与资源名的关系
/// </summary>
public class JlhsRolePrefabsResourceNameInScenes
{
    /// <summary>
    /// 发牌
    /// </summary>
    public const string DealCard = "UI_DealCard";
    /// <summary>
    /// DealCard_Card and DealCard_SendCard are fixed names with no format slots, so callers use
    /// them exactly as written. Only the shared DealCard prefix groups them with DealCard; nothing
    /// in the code links the three values.
    /// </summary>
    public const string DealCard_Card = "Card";
    public const string DealCard_SendCard = "SendCard";

    /// <summary>
    /// 发牌声音
    /// </summary>
    public const string DealCardSound = "Deal";
    /// <summary>
    /// 洗牌
    /// </summary>
    public const string OtherSound = "OtherSound";

    /// <summary>
    /// These are plain clip names with no slots. They can be used directly, unlike the HumanSound_
    /// templates below, which must be formatted before use.
    /// </summary>
    public const string Sound_LiangSingleRedTen = "LiangSingleRedTen";
    public const string Sound_LiangDoubleRedTen = "LiangDoubleRedTen";
    public const string Sound_DingPai = "DingPai";
    public const string Sound_JiuPai = "JiuPai";
    public const string Sound_Tie = "Tie";
    public const string Sound_Lost = "Lost";
    public const string Sound_Win = "Win";
    /// <summary>
    /// Sound_Surrender holds the same text as Sound_Lost, so both constants resolve to one clip
    /// name. Changing either value later leaves the other unchanged.
    /// </summary>
    public const string Sound_Surrender = "Lost";

    //玩家用牌时的声音，需要玩家性别，声音类型
    public const string HumanSound_Plane = "HumanSound_{0}";
    /// <summary>
    /// The templates from here down use .NET composite-format syntax. For example,
    /// String.Format(HumanSound_LiangPai, x) gives "LiangPai_x". Passing fewer arguments than the
    /// highest slot index plus one throws FormatException.
    /// </summary>
    public const string HumanSound_LiangPai = "LiangPai_{0}";
    public const string HumanSound_JiuPai = "JiuPai_{0}";
    public const string HumanSound_DingPai = "DingPai_{0}";
    public const string HumanSound_Surrender = "Surrender_{0}";
    public const string HumanSound_Pass = "Pass_{0}";
    public const string HumanSound_GiveUp = "GiveUp_{0}";
    /// <summary>
    /// These templates take two slots in order. String.Format(HumanSound_GouPai, a, b) gives
    /// "Gou_a_b", while swapping the arguments gives "Gou_b_a", so the argument order decides which
    /// clip name is built.
    /// </summary>
    public const string HumanSound_GouPai = "Gou_{0}_{1}";
    public const string HumanSound_ChaPai = "Cha_{0}_{1}";
    public const string HumanSound_Single = "Single_{0}_{1}";
    public const string HumanSound_Pair = "Pair_{0}_{1}";
    public const string HumanSound_Cannon = "Cannon_{0}_{1}";
    /// <summary>
    /// These templates have a single trailing slot, like the LiangPai group above. One formatted
    /// value gives the whole name, such as "Boom_x".
    /// </summary>
    public const string HumanSound_A44 = "A44_{0}";
    public const string HumanSound_Boom = "Boom_{0}";
    public const string HumanSound_DoubleRenTen = "DoubleRenTen_{0}";
    public const string HumanSound_DoubleBlackTen = "DoubleBlackTen_{0}";
    /// <summary>
    /// Here the literal text MaxDragon takes the place of further slots, so only {0} needs a value.
    /// Formatting with x gives "Dragon_x_MaxDragon".
    /// </summary>
    public const string HumanSound_MaxDragon = "Dragon_{0}_MaxDragon";
    /// <summary>
    /// Despite the 3 in its name, this template has four slots, {0} through {3}, and
    /// HumanSound_Dragon_4 has five. Formatting Dragon_3 with only three values throws
    /// FormatException.
    /// </summary>
    public const string HumanSound_Dragon_3 = "Dragon_{0}_{1}_{2}_{3}";
    public const string HumanSound_Dragon_4 = "Dragon_{0}_{1}_{2}_{3}_{4}";
    /// <summary>
    /// Longer runs use two templates. First fills only {0}, and Second appends {1} after the
    /// LongDragon part. With a and b the results are "Dragon_a_LongDragon" and
    /// "Dragon_a_LongDragon_b".
    /// </summary>
    public const string HumanSound_Dragon_MoreThan4_First = "Dragon_{0}_LongDragon";
    public const string HumanSound_Dragon_MoreThan4_Second = "Dragon_{0}_LongDragon_{1}";
    /// <summary>
    /// This template has two slots like the Gou and Cha templates:
    /// String.Format(HumanSound_DoubleDragon, a, b) gives "DoubleDragon_a_b".
    /// </summary>
    public const string HumanSound_DoubleDragon = "DoubleDragon_{0}_{1}";
}

/// <summary>
/// 结非说道场景中的所有控件用到的图片信息与图片名的关系
/// </summary>
public class JlhsRoleResourceNameInAssersBundle
{
    #region 与“选择角色界面”中动态加载的素材信息有关   部分
    /// <summary>
    /// Each head index from 0 to 4 has a gray and a light image.
    /// JlhsDynamicResourceNameInAssersBundle.Role_Head rebuilds the same text: formatting it with 2
    /// and "gray" gives "role_head_2_gray", equal to Role_Head_2_Gray.
    /// </summary>
    public const string Role_Head_0_Gray = "role_head_0_gray";
    public const string Role_Head_0_Light = "role_head_0_light";

    public const string Role_Head_1_Gray = "role_head_1_gray";
    public const string Role_Head_1_Light = "role_head_1_light";

    public const string Role_Head_2_Gray = "role_head_2_gray";
    public const string Role_Head_2_Light = "role_head_2_light";

    public const string Role_Head_3_Gray = "role_head_3_gray";
    public const string Role_Head_3_Light = "role_head_3_light";

    public const string Role_Head_4_Gray = "role_head_4_gray";
    public const string Role_Head_4_Light = "role_head_4_light";


    /// <summary>
    /// Each sitting-body index pairs a front and a back image. The field suffix Face maps to the
    /// text "facade", so a name built from the field name would not match the stored value.
    /// </summary>
    public const string Role_Body_SitDown_0_Face = "role_body_SitDown_0_facade";
    public const string Role_Body_SitDown_0_Back = "role_body_SitDown_0_back";

    public const string Role_Body_SitDown_1_Face = "role_body_SitDown_1_facade";
    public const string Role_Body_SitDown_1_Back = "role_body_SitDown_1_back";

    public const string Role_Body_SitDown_2_Face = "role_body_SitDown_2_facade";
    public const string Role_Body_SitDown_2_Back = "role_body_SitDown_2_back";

    public const string Role_Body_SitDown_3_Face = "role_body_SitDown_3_facade";
    public const string Role_Body_SitDown_3_Back = "role_body_SitDown_3_back";

    public const string Role_Body_SitDown_4_Face = "role_body_SitDown_4_facade";
    public const string Role_Body_SitDown_4_Back = "role_body_SitDown_4_back";

    #endregion


    #region 与“场景中每个玩家的小信息面板”中动态加载的素材信息有关    部分

    #region 与玩家状态相关的信息

    /// <summary>
    /// These lower-case fields have names equal to their values. Four states (playing, waitting,
    /// happiness, sad) each have indexes 0 to 4 with a facade and a back image, 40 constants in
    /// all.
    /// </summary>
    public const string role_body_playing_0_facade = "role_body_playing_0_facade";
    public const string role_body_playing_0_back = "role_body_playing_0_back";

    public const string role_body_playing_1_facade = "role_body_playing_1_facade";
    public const string role_body_playing_1_back = "role_body_playing_1_back";

    public const string role_body_playing_2_facade = "role_body_playing_2_facade";
    public const string role_body_playing_2_back = "role_body_playing_2_back";

    public const string role_body_playing_3_facade = "role_body_playing_3_facade";
    public const string role_body_playing_3_back = "role_body_playing_3_back";

    public const string role_body_playing_4_facade = "role_body_playing_4_facade";
    public const string role_body_playing_4_back = "role_body_playing_4_back";

    public const string role_body_waitting_0_facade = "role_body_waitting_0_facade";
    public const string role_body_waitting_0_back = "role_body_waitting_0_back";

    public const string role_body_waitting_1_facade = "role_body_waitting_1_facade";
    public const string role_body_waitting_1_back = "role_body_waitting_1_back";

    public const string role_body_waitting_2_facade = "role_body_waitting_2_facade";
    public const string role_body_waitting_2_back = "role_body_waitting_2_back";

    public const string role_body_waitting_3_facade = "role_body_waitting_3_facade";
    public const string role_body_waitting_3_back = "role_body_waitting_3_back";

    public const string role_body_waitting_4_facade = "role_body_waitting_4_facade";
    public const string role_body_waitting_4_back = "role_body_waitting_4_back";

    public const string role_body_happiness_0_facade = "role_body_happiness_0_facade";
    public const string role_body_happiness_0_back = "role_body_happiness_0_back";

    public const string role_body_happiness_1_facade = "role_body_happiness_1_facade";
    public const string role_body_happiness_1_back = "role_body_happiness_1_back";

    public const string role_body_happiness_2_facade = "role_body_happiness_2_facade";
    public const string role_body_happiness_2_back = "role_body_happiness_2_back";

    public const string role_body_happiness_3_facade = "role_body_happiness_3_facade";
    public const string role_body_happiness_3_back = "role_body_happiness_3_back";

    public const string role_body_happiness_4_facade = "role_body_happiness_4_facade";
    public const string role_body_happiness_4_back = "role_body_happiness_4_back";

    public const string role_body_sad_0_facade = "role_body_sad_0_facade";
    public const string role_body_sad_0_back = "role_body_sad_0_back";

    public const string role_body_sad_1_facade = "role_body_sad_1_facade";
    public const string role_body_sad_1_back = "role_body_sad_1_back";

    public const string role_body_sad_2_facade = "role_body_sad_2_facade";
    public const string role_body_sad_2_back = "role_body_sad_2_back";

    public const string role_body_sad_3_facade = "role_body_sad_3_facade";
    public const string role_body_sad_3_back = "role_body_sad_3_back";

    public const string role_body_sad_4_facade = "role_body_sad_4_facade";
    public const string role_body_sad_4_back = "role_body_sad_4_back";
    #endregion

    #region 与玩家等级相关的信息
    /// <summary>
    /// The levels are numbered 1 to 8, not from 0 like the role indexes above. Role_Level in
    /// JlhsDynamicResourceNameInAssersBundle produces the same strings from the number alone.
    /// </summary>
    public const string role_Level_1 = "role_level_1";
    public const string role_Level_2 = "role_level_2";
    public const string role_Level_3 = "role_level_3";
    public const string role_Level_4 = "role_level_4";
    public const string role_Level_5 = "role_level_5";
    public const string role_Level_6 = "role_level_6";
    public const string role_Level_7 = "role_level_7";
    public const string role_Level_8 = "role_level_8";
    #endregion

    #endregion
}


/// <summary>
/// 结非说道场景中进行使用的预设与资源AssersBundle包中的名字的关系
/// </summary>
public class JlhsPrefabsResourceNameInAssersBundle
{
    /// <summary>
    /// 洗牌时的特效预设名
    /// </summary>
    public const string ShufflingPrefab = "Shuffling";

    /// <summary>
    /// 认输的特效预设
    /// </summary>
    public const string Prefab_Surrender = "Surrender";
    /// <summary>
    /// The four Surrender parts (left, right, light, tex) share the lower-case surrender_ prefix,
    /// while the parent name Surrender is capitalised. The Tie set below follows the same four-part
    /// pattern.
    /// </summary>
    public const string Prefab_Surrender_Left = "surrender_left";
    public const string Prefab_Surrender_Right = "surrender_right";
    public const string Prefab_Surrender_Light = "surrender_light";
    public const string Prefab_Surrender_Tex = "surrender_tex";

    /// <summary>
    /// 推的特效预设
    /// </summary>
    public const string Prefab_Tie = "tie";
    /// <summary>
    /// These values are the same as the Prefabs_Tie_* constants in JlhsScenesResourceNameInScenes.
    /// The two sets are separate constants, so an edit must be made in both to keep them equal.
    /// </summary>
    public const string Prefab_Tie_Left = "tie_left";
    public const string Prefab_Tie_Right = "tie_right";
    public const string Prefab_Tie_Light = "tie_light";
    public const string Prefab_Tie_Tex = "tie_tex";

    /// <summary>
    /// 玩家头像闪烁的预设
    /// </summary>
    public const string Prefab_Highlight = "Highlight4";

    /// <summary>
    /// 飞出去的allIn
    /// </summary>
    public const string FlyingAllIn_Prefab = "FlyingAllIn";
}

/// <summary>
/// 结非说道场景中的所有控件用到的图片信息与图片名的关系
/// </summary>
public class JlhsScenesResourceNameInScenes
{
    #region 与结算计时器有关的信息
    /// <summary>
    /// Timer_Count and Timer_Background are fixed names. Only Timer_Point below takes a slot.
    /// </summary>
    public const string Timer_Count = "Timer_Count";

    public const string Timer_Background = "Timer_Background";

    /// <summary>
    /// The slot follows "Arrow" with no separator. Formatting with 3 gives "Timer_Arrow3", and
    /// formatting with 12 gives "Timer_Arrow12".
    /// </summary>
    public const string Timer_Point = "Timer_Arrow{0}";
    #endregion
    #region 认输的特效在其中
    public const string Prefabs_Surrender = "";
    #endregion
    #region 推的特效预设在其中
    /// <summary>
    /// These hold the same text as the Prefab_Tie_* values in
    /// JlhsPrefabsResourceNameInAssersBundle. Only the declaration order differs, with Light placed
    /// before Right.
    /// </summary>
    public const string Prefabs_Tie = "tie";
    public const string Prefabs_Tie_Left = "tie_left";
    public const string Prefabs_Tie_Light = "tie_light";
    public const string Prefabs_Tie_Right = "tie_right";
    public const string Prefabs_Tie_Tex = "tie_tex";
    #endregion

    #region 新的背景，将背景和桌面分层
    /// <summary>
    /// This is one fixed name with no slot, so every lookup of the background gets the same object
    /// name.
    /// </summary>
    public const string Backgroud = "Ybhs_Backgroud";
    #endregion
}

/// <summary>
/// 结非说道场景中进行使用动态加载的素材信息与AssersBundle包中的名字的关系
/// </summary>
public class JlhsDynamicResourceNameInScenes
{
    #region 与“选择角色界面”对应

    /// <summary>
    /// These scene names take one trailing slot: String.Format(RoleSelectFrame_HeadFace, 1) gives
    /// "Role_Head_1". They are separate from the lower-case bundle image names such as
    /// "role_head_1_gray".
    /// </summary>
    public const string RoleSelectFrame_HeadFace = "Role_Head_{0}";//主场景最下面的委托里面的动态加载的头像信息
    public const string RoleSelectFrame_SelectedImage = "Role_Selected_{0}";//委托里面的标记选定的角色信息

    public const string RoleSelectFrame_BodyPlane = "Role_Body_{0}";//主场景右下角玩家信息面板中动态加载的角色外形
    #endregion

    #region 与“场景中每个玩家的小信息面板”中动态加载的素材信息有关

    /// <summary>
    /// The panel name takes a single slot, so formatting with one value picks out one seat panel,
    /// for example "PlayerInfo_2".
    /// </summary>
    public const string RoleMiniInfo_InfoPlane = "PlayerInfo_{0}";//玩家座位信息面板

    /// <summary>
    /// All five mini-panel parts start with UI_ and end in one slot. Formatting each with the same
    /// value gives a matching set, such as "UI_Level_x" and "UI_Name_x".
    /// </summary>
    public const string RoleMiniInfo_BlueDiamond = "UI_BlueDiamond_{0}";
    public const string RoleMiniInfo_Level = "UI_Level_{0}";
    public const string RoleMiniInfo_MoneyNum = "UI_Money_Count_{0}";
    public const string RoleMiniInfo_MoneyIcon = "UI_Money_Icon_{0}";
    public const string RoleMiniInfo_NickName = "UI_Name_{0}";

    /// <summary>
    /// The name has one trailing slot, like the panel parts above: formatting with x gives
    /// "Timer_Flash_x".
    /// </summary>
    public const string RoleMiniInfo_TimerFlash = "Timer_Flash_{0}";//结算名字闪烁信息

    //小的气泡
    public const string RoleBubbleTips_ChaCard = "Bubble_Tips_ChaCard_{0}";//玩家Cha牌的信息
    /// <summary>
    /// Both bubble names end in a single slot. LastCardCounts drops the Bubble_Tips_ prefix, so
    /// formatting it with x gives "Last_Card_Count_x".
    /// </summary>
    public const string RoleBubbleTips_LiangCard = "Bubble_Tips_LiangCard_{0}";//玩家亮牌信息
    public const string RoleBubbleTips_LastCardCounts = "Last_Card_Count_{0}";//玩家剩余牌的气泡信息

    //玩家用牌的小特效
    public const string Role_Tips_Pass = "Tips_Pass_{0}";
    #endregion

    #region 排名动态变化
    /// <summary>
    /// This name starts with capitals, while Role_Rank in JlhsDynamicResourceNameInAssersBundle is
    /// "role_rank_{0}". They are different constants in different classes.
    /// </summary>
    public const string Role_Rank = "Role_Rank_{0}";
    #endregion
    #region 单张红桃10出牌特效的信息
    /// <summary>
    /// 素材包中的资源信息
    /// </summary>
    public const string SingleRedTen = "UI_SingleRedTen_{0}";
    /// <summary>
    /// 素材包中预设的资源信息
    /// </summary>
    public const string SingleRedTen_Card = "{0}_Danhong10Card1";
    /// <summary>
    /// 素材包中预设的资源信息
    /// </summary>
    public const string SingleRedTen_Effects = "{0}_Danhong10_Dust";
    #endregion

    #region 两张红桃10出牌特效的资源名
    /// <summary>
    /// In the single red ten set, child names put the slot first, as in "{0}_Danhong10Card1". Here
    /// the slot comes last, so String.Format(DoubleRedTen_Card_01, x) gives "Hong10Card1_x".
    /// </summary>
    public const string DoubleRedTen = "UI_DoubleRedTen_{0}";//素材包中的资源信息
    public const string DoubleRedTen_Card_01 = "Hong10Card1_{0}";//素材包中预设的资源信息
    public const string DoubleRedTen_Card_02 = "Hong10Card2_{0}";//素材包中预设的资源信息
    public const string DoubleRedTen_Effects_Fangkuai = "fangkuai_{0}";//素材包中预设的资源信息
    public const string DoubleRedTen_Effects_Hongtao = "hongtao_{0}";//素材包中预设的资源信息
    public const string DoubleRedTen_Effects = "hong10_dust_{0}";//素材包中预设的资源信息
    #endregion

    #region 九炮牌的出牌特效相关的资源名
    /// <summary>
    /// The parent takes a trailing slot, while the three cards and the dust take it as a prefix.
    /// With x, the parent is "JiuPaiCannon_x" and the first card is "x_CannonCard_1".
    /// </summary>
    public const string JiuCardCannon = "JiuPaiCannon_{0}";//素材包中的资源信息
    public const string JiuCardCannon_Card_01 = "{0}_CannonCard_1";//素材包中预设的资源信息 第一张牌
    public const string JiuCardCannon_Card_02 = "{0}_CannonCard_2";//素材包中预设的资源信息 第二张牌
    public const string JiuCardCannon_Card_03 = "{0}_CannonCard_3";//素材包中预设的资源信息 第三张牌
    public const string JiuCardCannon_Effects = "{0}_CannonDust";//素材包中预设的资源信息
    #endregion

    #region 九连炸弹的资源名
    /// <summary>
    /// This set has the same layout as the cannon set but with four cards. Its child suffixes
    /// _Card_n and _Dust carry no Boom marker, so only the prefix value tells these children apart.
    /// </summary>
    public const string JiuCardBoom = "JiuPaiBoom_{0}";//素材包中的资源信息
    public const string JiuCardBoom_Card_01 = "{0}_Card_1";//素材包中预设的资源信息 第一张牌
    public const string JiuCardBoom_Card_02 = "{0}_Card_2";//素材包中预设的资源信息 第二张牌
    public const string JiuCardBoom_Card_03 = "{0}_Card_3";//素材包中预设的资源信息 第三张牌
    public const string JiuCardBoom_Card_04 = "{0}_Card_4";//素材包中预设的资源信息 第四张牌
    public const string JiuCardBoom_Effects = "{0}_Dust";//素材包中预设的资源信息
    #endregion
    #region 新的动态加载的结算面板背景
    /// <summary>
    /// The frame and its background are fixed names. The five parts below each take one trailing
    /// slot, such as "exp_x" or "sex_x".
    /// </summary>
    public const string CheckOutFrame = "UI_Gameclearingbox";//素材包中的资源信息
    public const string CheckOutFrame_BackGroud = "Gameclearingbox_bg";//素材包中预设的资源信息
    public const string CheckOutFrame_Exp = "exp_{0}";//素材包中预设的资源信息
    public const string CheckOutFrame_Level = "level_{0}";//素材包中预设的资源信息
    public const string CheckOutFrame_Money = "money_{0}";//素材包中预设的资源信息
    public const string CheckOutFrame_PlayerName = "playername_{0}";//素材包中预设的资源信息
    public const string CheckOutFrame_Sex = "sex_{0}";//素材包中预设的资源信息
    #endregion
    #region 动态加载的玩家准备的预设资源名，是根据玩家的位置信息来进行动态加载预设的
    /// <summary>
    /// 准备的预设资源名，是根据玩家的位置信息来进行动态加载预设的
    /// </summary>
    public const string Role_Prefabs_Ready = "Player{0}_ready";
    /// <summary>
    /// 玩家准备的静止状态图片，在素材包中
    /// </summary>
    public const string Role_Ready = "static_ready_{0}";
    #endregion
}
/// <summary>
/// 结非说道场景中所有控件用到的图片信息与图片名的关系 当需要动态加载的时候，  名字组合成决定的 这里是动态名加载
/// 这里交给了AssetBundle包动态加载
/// </summary>
public class JlhsDynamicResourceNameInAssersBundle
{
    #region 与“选择角色界面”中动态加载的素材信息有关
    /// <summary>
    /// The slot order is index first, then variant. Swapping the arguments gives
    /// "role_head_gray_2", which matches none of the Role_Head constants in
    /// JlhsRoleResourceNameInAssersBundle.
    /// </summary>
    public const string Role_Head = "role_head_{0}_{1}";
    /// <summary>
    /// Formatting with 0 and "facade" gives "Role_Body_SitDown_0_facade". Its leading capitals
    /// differ from the stored text of Role_Body_SitDown_0_Face, which is
    /// "role_body_SitDown_0_facade".
    /// </summary>
    public const string Role_Body_SitDown = "Role_Body_SitDown_{0}_{1}";
    #endregion

    #region 与“场景中每个玩家的小信息面板”中动态加载的素材信息有关

    #region 与玩家状态相关的信息
    /// <summary>
    /// Each state template takes an index and then a side. Formatting Role_Body_Playing with 3 and
    /// "back" gives "role_body_playing_3_back", equal to role_body_playing_3_back.
    /// </summary>
    public const string Role_Body_Playing = "role_body_playing_{0}_{1}";
    public const string Role_Body_Waitting = "role_body_waitting_{0}_{1}";
    public const string Role_Body_Happiness = "role_body_happiness_{0}_{1}";
    public const string Role_Body_Sad = "role_body_sad_{0}_{1}";
    #endregion

    #region 与玩家等级相关的信息
    /// <summary>
    /// String.Format(Role_Level, 5) gives "role_level_5", equal to role_Level_5. Values outside 1
    /// to 8 still format without error but match no stored constant.
    /// </summary>
    public const string Role_Level = "role_level_{0}";
    /// <summary>
    /// 单机的时候用到
    /// </summary>
    public const string Role_Level_Common = "level{0}";
    /// <summary>
    /// The lower-case form differs from Role_Rank in JlhsDynamicResourceNameInScenes, so formatting
    /// both with x gives "role_rank_x" here and "Role_Rank_x" there.
    /// </summary>
    public const string Role_Rank = "role_rank_{0}";
    #endregion
    #region 结算相关
    /// <summary>
    /// This has the same text as Role_Level_Common: "level{0}" with no separator, so both format 3
    /// to "level3".
    /// </summary>
    public const string CheckOut_Level = "level{0}";
    /// <summary>
    /// 单机里面用到
    /// </summary>
    public const string CheckOut_Sex_Boy = "sex_boy";
    /// <summary>
    /// 单机里面用到
    /// </summary>
    public const string CheckOut_Sex_Girl = "sex_girl";
    #endregion
    #endregion
    #region 结算面板背景与输赢情况
    /// <summary>
    /// A literal 0 sits before the slot. Formatting with 1 gives "gameclearingbox_01", but 10 gives
    /// "gameclearingbox_010", so only single-digit values give two-digit suffixes.
    /// </summary>
    public const string CheckOutFrame_BackGroud = "gameclearingbox_0{0}";
    #endregion
    #region 与玩家座位上边气泡有关动态加载的预设
    //长方形的文字气泡
    /// <summary>
    /// 亮牌
    /// </summary>
    public const string Role_Bubble_Rect_LiangPai = "Teg_liangpai";
    /// <summary>
    /// 就牌
    /// </summary>
    public const string Role_Bubble_Rect_JiuPai = "Teg_jiupai";
    /// <summary>
    /// 扣牌
    /// </summary>
    public const string Role_Bubble_Rect_GouPai = "Teg_goupai";
    /// <summary>
    /// 顶牌
    /// </summary>
    public const string Role_Bubble_Rect_DingPai = "Teg_dingpai";
    /// <summary>
    /// Cha pai
    /// </summary>
    public const string Role_Bubble_Rect_ChaPai = "Teg_chapai";
    //圆形的平面气泡
    /// <summary>
    /// pass 
    /// </summary>
    public const string Role_Bubble_Circle_Pass = "Qipao_Pass_{0}";
    /// <summary>
    /// liang pai
    /// </summary>
    public const string Role_Bubble_Circle_LiangPai = "Qipao_Liang_{0}";
    /// <summary>
    /// jiu pai
    /// </summary>
    public const string Role_Bubble_Circle_JiuPai = "Qipao_Jiu_{0}";
    /// <summary>
    /// gou pai
    /// </summary>
    public const string Role_Bubble_Circle_GouPai = "Qipao_Gou_{0}";
    /// <summary>
    /// ding pai
    /// </summary>
    public const string Role_Bubble_Circle_DingPai = "Qipao_Ding_{0}";
    /// <summary>
    /// cha pai
    /// </summary>
    public const string Role_Bubble_Circle_ChaPai = "Qipao_Cha_{0}";
    #endregion
}
/// <summary>
/// 结非说道音效资源名，音效的已经放在AssetBundle包中，在使用的时候直接加载，设置给
/// GameObject即可
/// </summary>
public class JlhsGameSoundResourceName
{
    /// <summary>
    /// 背景音效
    /// </summary>
    public const string Sound_GameObjcet_BackGround = "BackGround";
    /// <summary>
    /// 发牌音效
    /// </summary>
    public const string Sound_GameObjcet_Deal = "Deal";
    /// <summary>
    /// 出牌音效
    /// </summary>
    public const string Sound_GameObjcet_ShowCardSound = "ShowCard";
    /// <summary>
    /// 洗牌音效
    /// </summary>
    public const string Sound_GameObjcet_Shuffling = "Shuffling";
}
