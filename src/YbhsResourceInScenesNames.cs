/*
 * Groups name strings into classes of public string constants with no behaviour, one class per UI
 * area. A plain value used against a YbhsResourceInScenes map must match the GameObject.name
 * exactly, case included, because those maps key on that name with ordinal comparison. A value
 * containing {0} or {1} is a composite format string and needs string.Format first; for example,
 * Role_Head_{0} with 2 gives Role_Head_2. Because these are const fields, each value is copied
 * into the calling code at compile time, so a change reaches a caller only when that caller is
 * recompiled.
 */
using UnityEngine;
/// **************************
/// 类型：选角框中的固定资源
/// tag名：YbhsRoleSelect
/// **************************
public class YbhsRoleSelectFrameResourceNameInScenes {
    /// <summary>
    /// The identifier drops the underscore before Frame that the value keeps, so name scene objects
    /// after the value, not the identifier.
    /// </summary>
    public const string Role_Select_OutFrame = "Role_Select_Out_Frame";//选角外层的动画框  
    public const string Role_Select_Inner_Flash = "Role_Select_Inner_Flash"; //选角内层的flash框
    public const string Role_Head_0 = "Role_Head_0";  //选角内层角标框
    public const string Role_Head_1 = "Role_Head_1";
    public const string Role_Head_2 = "Role_Head_2";
    public const string Role_Head_3 = "Role_Head_3";
    public const string Role_Head_4 = "Role_Head_4";
    public const string Role_Selected_0 = "Role_Selected_0";  //选角内层头像框
    public const string Role_Selected_1 = "Role_Selected_1";
    public const string Role_Selected_2 = "Role_Selected_2";
    public const string Role_Selected_3 = "Role_Selected_3";
    public const string Role_Selected_4 = "Role_Selected_4";
}
/// **************************
/// 类型：玩家头像界面
/// tag名：YbhsRoleInformation
/// **************************
public class YbhsRoleInformationResourceNameInScenes {
    public const string Role_Information_Head = "Role_Information_Head";  //头像框
    public const string Role_Information_BlueDiamond = "Role_Information_BlueDiamond";  //蓝钻
    public const string Role_Information_NickName = "Role_Information_NickName";//昵称
    public const string Role_Information_Money = "Role_Information_Money";  //用户金币
    public const string Role_Information_Level = "Role_Information_Level";  //玩家等级
    public const string Role_Information_CurrectExp = "Role_Information_CurrectExp";  //当前经验值
    public const string Role_Information_NeedExp = "Role_Information_NeedExp";  //下级需要的经验值
    public const string Role_Information_WinNum = "Role_Information_WinNum";  //胜利场数
    public const string Role_Information_LoseNum = "Role_Information_LoseNum";  //失败场数
    public const string Role_Information_WinProbability = "Role_Information_WinProbability";  //胜利概率
    public const string Role_Information_EscapeNum = "Role_Information_EscapeNum";  //逃跑次数
    public const string Role_Information_DrawNum = "Role_Information_DrawNum"; //平局次数
}

/// **************************
/// 类型：玩家提示框
/// tag名：YbhsRoleTips
/// **************************
public class YbhsRoleTipsResourceNameInScenes {
    public const string Role_Tips_Hosting = "Tips_Hosting";
    public const string Role_Tips_IllegalCardRule = "Tips_Illegal_Card_Rule";
    public const string Role_Tips_NoCardBig = "Tips_No_Card_Big";
    public const string Role_Tips_WaitForDingCard = "Tips_Wait_For_DingCard";
    public const string Role_Tips_WaitForLiangCardOrQiuCard = "Tips_Wait_For_LiangCard_Or_QiuCard";
}

/// **************************
/// 类型：玩家按钮框
/// tag名：YbhsRoleButtons
/// **************************
public class YbhsRoleButtonResourceNameInScenes {
    public const string Role_Button_BuChu = "Button_Buchu";
    public const string Role_Button_ChaPai = "Button_Chapai";
    public const string Role_Button_ChuPai = "Button_Chupai";
    public const string Role_Button_DingPai = "Button_Dingpai";
    public const string Role_Button_FangQi = "Button_Fangqi";
    public const string Role_Button_GouPai = "Button_Goupai";
    public const string Role_Button_JiuPai = "Button_Jiupai";
    public const string Role_Button_LiangPai = "Button_Liangpai";
    /// <summary>
    /// The value is spelled Quxiaotuoguan while the identifier is spelled QuXiaoTouGuan; only the
    /// value matters for a lookup.
    /// </summary>
    public const string Role_Button_QuXiaoTouGuan = "Button_Quxiaotuoguan";
    public const string Role_Button_Ready = "Button_Ready";
    public const string Role_Button_Tishi = "Button_Tishi";
    public const string Role_Button_TouXiang = "Button_Touxiang";
    public const string Role_Button_BuChu_Gray = "Button_Buchu_Gray";
    public const string Role_Button_FangQi_Gray = "Button_Fangqi_Gray";
    public const string Role_Button_JiuPai_Gray = "Button_Jiupai_Gray";
    public const string Role_Button_LiangPai_Gray = "Button_Liangpai_Gray";
    public const string Role_Button_Touxiang_Gray = "Button_Touxiang_Gray";
    public const string Role_Button_Dingpai_Gray = "Button_Dingpai_Gray";
}

/// **************************
/// 类型：提前预制体资源
/// tag名：YbhsRolePrefabs
/// **************************
public class YbhsRolePrefabsResourceNameInScenes {
    public const string DealCard = "UI_DealCard";   //发牌界面
    public const string DealCard_Card = "Card";  //发着的牌
    public const string DealCard_SendCard = "SendCard"; //发在手里的牌
    public const string DealCardSound = "Deal"; //发牌的声音
    public const string OtherSound = "OtherSound";  //其他游戏音效

    public const string Sound_LiangSingleRedTen = "LiangSingleRedTen"; //单挂
    public const string Sound_LiangDoubleRedTen = "LiangDoubleRedTen"; //双挂
    public const string Sound_DingPai = "DingPai";  //顶牌
    public const string Sound_JiuPai = "JiuPai";    //救牌
    public const string Sound_Tie = "Tie"; //平
    public const string Sound_Lost = "Lost"; //失败
    public const string Sound_Win = "Win";   //胜利
    public const string Sound_Surrender = "Lost"; //投降
    /// <summary>
    /// The patterns with one placeholder take a single argument; for example, Pass_{0} with 1 gives
    /// Pass_1.
    /// </summary>
    public const string HumanSound_Plane = "HumanSound_{0}"; //飞机音效
    public const string HumanSound_LiangPai = "LiangPai_{0}"; //亮牌
    public const string HumanSound_JiuPai = "JiuPai_{0}"; //救牌
    public const string HumanSound_DingPai = "DingPai_{0}"; //顶牌
    public const string HumanSound_Surrender = "Surrender_{0}"; //投降
    public const string HumanSound_Pass = "Pass_{0}"; //不要
    public const string HumanSound_GiveUp = "GiveUp_{0}"; //放弃
    /// <summary>
    /// The patterns with two placeholders need two arguments: Gou_{0}_{1} with 1 and 7 gives
    /// Gou_1_7. Passing only one argument makes string.Format throw FormatException.
    /// </summary>
    public const string HumanSound_GouPai = "Gou_{0}_{1}"; //钩牌
    public const string HumanSound_ChaPai = "Cha_{0}_{1}"; //插牌
    public const string HumanSound_Single = "Single_{0}_{1}"; //单牌
    public const string HumanSound_Pair = "Pair_{0}_{1}"; //对牌
    public const string HumanSound_Cannon = "Cannon_{0}_{1}"; //炮牌
    public const string HumanSound_A44 = "A44_{0}"; //四炮牌
    public const string HumanSound_Boom = "Boom_{0}"; //炸弹
    public const string HumanSound_DoubleRenTen = "DoubleRenTen_{0}"; //红十对牌
    public const string HumanSound_DoubleBlackTen = "DoubleBlackTen_{0}"; //黑十对牌
    /// <summary>
    /// Fixed text follows the single placeholder here, so Dragon_{0}_MaxDragon with 2 gives
    /// Dragon_2_MaxDragon.
    /// </summary>
    public const string HumanSound_MaxDragon = "Dragon_{0}_MaxDragon"; //最大的龙
    /// <summary>
    /// Dragon_3 needs four arguments, {0} through {3}, and Dragon_4 needs five; the digit in each
    /// identifier is not its argument count.
    /// </summary>
    public const string HumanSound_Dragon_3 = "Dragon_{0}_{1}_{2}_{3}"; //三条龙
    public const string HumanSound_Dragon_4 = "Dragon_{0}_{1}_{2}_{3}_{4}"; //四条龙
    /// <summary>
    /// Both MoreThan4 patterns start with Dragon_{0}_LongDragon, and the second one adds a further
    /// argument, so 1 and 3 give Dragon_1_LongDragon_3.
    /// </summary>
    public const string HumanSound_Dragon_MoreThan4_First = "Dragon_{0}_LongDragon"; //大于四条龙的第一个
    public const string HumanSound_Dragon_MoreThan4_Second = "Dragon_{0}_LongDragon_{1}"; //大于四条龙的第二个
    public const string HumanSound_DoubleDragon = "DoubleDragon_{0}_{1}";

    public const string JiabeiSound = "Hs_jiabei_1";
}

/// **************************
/// 类型：玩家形象图片
/// tag名：YbhsRole
/// **************************
public class YbhsRoleResourceNameInAssersBundle {
    public const string Role_Head_0_Gray = "role_head_0_gray";     //灰显头像面板
    public const string Role_Head_0_Light = "role_head_0_light";    //亮显头像面板
    public const string Role_Head_1_Gray = "role_head_1_gray";     //灰显头像面板
    public const string Role_Head_1_Light = "role_head_1_light";    //亮显头像面板
    public const string Role_Head_2_Gray = "role_head_2_gray";     //灰显头像面板
    public const string Role_Head_2_Light = "role_head_2_light";    //亮显头像面板
    public const string Role_Head_3_Gray = "role_head_3_gray";     //灰显头像面板
    public const string Role_Head_3_Light = "role_head_3_light";    //亮显头像面板
    public const string Role_Head_4_Gray = "role_head_4_gray";     //灰显头像面板
    public const string Role_Head_4_Light = "role_head_4_light";    //亮显头像面板
    /// <summary>
    /// The SitDown values keep a capital S and D while every other value in this class is lower
    /// case, and these identifiers end in _Face or _Back where the values end in _facade or _back.
    /// Match the value exactly.
    /// </summary>
    public const string Role_Body_SitDown_0_Face = "role_body_SitDown_0_facade";   //坐着的小人---正面
    public const string Role_Body_SitDown_0_Back = "role_body_SitDown_0_back";     //坐着的小人---背面
    public const string Role_Body_SitDown_1_Face = "role_body_SitDown_1_facade";   //坐着的小人---正面
    public const string Role_Body_SitDown_1_Back = "role_body_SitDown_1_back";     //坐着的小人---背面
    public const string Role_Body_SitDown_2_Face = "role_body_SitDown_2_facade";   //坐着的小人---正面
    public const string Role_Body_SitDown_2_Back = "role_body_SitDown_2_back";     //坐着的小人---背面
    public const string Role_Body_SitDown_3_Face = "role_body_SitDown_3_facade";   //坐着的小人---正面
    public const string Role_Body_SitDown_3_Back = "role_body_SitDown_3_back";     //坐着的小人---背面
    public const string Role_Body_SitDown_4_Face = "role_body_SitDown_4_facade";   //坐着的小人---正面
    public const string Role_Body_SitDown_4_Back = "role_body_SitDown_4_back";     //坐着的小人---背面
    /// <summary>
    /// The playing, waitting, happiness and sad identifiers are identical to their values,
    /// spellings included.
    /// </summary>
    public const string role_body_playing_0_facade = "role_body_playing_0_facade";   //出牌的小人正面
    public const string role_body_playing_0_back = "role_body_playing_0_back";     //出牌的小人背面
    public const string role_body_playing_1_facade = "role_body_playing_1_facade";   //出牌的小人正面
    public const string role_body_playing_1_back = "role_body_playing_1_back";     //出牌的小人背面
    public const string role_body_playing_2_facade = "role_body_playing_2_facade";   //出牌的小人正面
    public const string role_body_playing_2_back = "role_body_playing_2_back";     //出牌的小人背面
    public const string role_body_playing_3_facade = "role_body_playing_3_facade";   //出牌的小人正面
    public const string role_body_playing_3_back = "role_body_playing_3_back";     //出牌的小人背面
    public const string role_body_playing_4_facade = "role_body_playing_4_facade";   //出牌的小人正面
    public const string role_body_playing_4_back = "role_body_playing_4_back";     //出牌的小人背面
    public const string role_body_waitting_0_facade = "role_body_waitting_0_facade";   //等待牌的小人正面
    public const string role_body_waitting_0_back = "role_body_waitting_0_back";     //等待牌的小人背面
    public const string role_body_waitting_1_facade = "role_body_waitting_1_facade";   //等待牌的小人正面
    public const string role_body_waitting_1_back = "role_body_waitting_1_back";     //等待牌的小人背面
    public const string role_body_waitting_2_facade = "role_body_waitting_2_facade";   //等待牌的小人正面
    public const string role_body_waitting_2_back = "role_body_waitting_2_back";     //等待牌的小人背面
    public const string role_body_waitting_3_facade = "role_body_waitting_3_facade";   //等待牌的小人正面
    public const string role_body_waitting_3_back = "role_body_waitting_3_back";     //等待牌的小人背面
    public const string role_body_waitting_4_facade = "role_body_waitting_4_facade";   //等待牌的小人正面
    public const string role_body_waitting_4_back = "role_body_waitting_4_back";     //等待牌的小人背面
    public const string role_body_happiness_0_facade = "role_body_happiness_0_facade"; //开心的小人正面
    public const string role_body_happiness_0_back = "role_body_happiness_0_back"; //开心的小人背面
    public const string role_body_happiness_1_facade = "role_body_happiness_1_facade"; //开心的小人正面
    public const string role_body_happiness_1_back = "role_body_happiness_1_back"; //开心的小人背面
    public const string role_body_happiness_2_facade = "role_body_happiness_2_facade"; //开心的小人正面
    public const string role_body_happiness_2_back = "role_body_happiness_2_back"; //开心的小人背面
    public const string role_body_happiness_3_facade = "role_body_happiness_3_facade"; //开心的小人正面
    public const string role_body_happiness_3_back = "role_body_happiness_3_back"; //开心的小人背面
    public const string role_body_happiness_4_facade = "role_body_happiness_4_facade"; //开心的小人正面
    public const string role_body_happiness_4_back = "role_body_happiness_4_back"; //开心的小人背面
    public const string role_body_sad_0_facade = "role_body_sad_0_facade"; //伤心的小人正面
    public const string role_body_sad_0_back = "role_body_sad_0_back"; //伤心的小人背面
    public const string role_body_sad_1_facade = "role_body_sad_1_facade"; //伤心的小人正面
    public const string role_body_sad_1_back = "role_body_sad_1_back"; //伤心的小人背面
    public const string role_body_sad_2_facade = "role_body_sad_2_facade"; //伤心的小人正面
    public const string role_body_sad_2_back = "role_body_sad_2_back"; //伤心的小人背面
    public const string role_body_sad_3_facade = "role_body_sad_3_facade"; //伤心的小人正面
    public const string role_body_sad_3_back = "role_body_sad_3_back"; //伤心的小人背面
    public const string role_body_sad_4_facade = "role_body_sad_4_facade"; //伤心的小人正面
    public const string role_body_sad_4_back = "role_body_sad_4_back"; //伤心的小人背面
    /// <summary>
    /// The identifiers use role_Level_ with a capital L, but the values use role_level_, and the
    /// numbering starts at 1 with no 0 entry.
    /// </summary>
    public const string role_Level_1 = "role_level_1";
    public const string role_Level_2 = "role_level_2";
    public const string role_Level_3 = "role_level_3";
    public const string role_Level_4 = "role_level_4";
    public const string role_Level_5 = "role_level_5";
    public const string role_Level_6 = "role_level_6";
    public const string role_Level_7 = "role_level_7";
    public const string role_Level_8 = "role_level_8";
}

/// **************************
/// 类型：相关预制体资源
/// tag：NA
/// **************************
public class YbhsPrefabsResourceNameInAssersBundle {
    public const string ShufflingPrefab = "Shuffling"; //洗牌预制体
    public const string Prefab_Surrender = "Surrender";
    public const string Prefab_Surrender_Left = "surrender_left";
    public const string Prefab_Surrender_Right = "surrender_right";
    public const string Prefab_Surrender_Light = "surrender_light";
    public const string Prefab_Surrender_Tex = "surrender_tex";
    public const string Prefab_Tie = "tie";
    public const string Prefab_Tie_Left = "tie_left";
    public const string Prefab_Tie_Right = "tie_right";
    public const string Prefab_Tie_Light = "tie_light";
    public const string Prefab_Tie_Tex = "tie_tex";
    public const string Prefab_Highlight = "Highlight4";
    public const string FlyingAllIn_Prefab = "FlyingAllIn";
}


/// **************************
/// 类型：固定场景资源
/// tag名：NA
/// **************************
public class YbhsScenesResourceNameInScenes {
    public const string Timer_Count = "Timer_Count"; //计时器后面的数字
    public const string Timer_Background = "Timer_Background";   //计时器动画效果
    /// <summary>
    /// The argument is appended with no separator, so Timer_Arrow{0} with 2 gives Timer_Arrow2,
    /// unlike the _{0} patterns used elsewhere.
    /// </summary>
    public const string Timer_Point = "Timer_Arrow{0}";   //计时器的指针
    public const string Lizi_Steam = "Lizi_Steam"; //比赛时的气流
    public const string Backgroud = "Ybhs_Backgroud"; //背景图
    public const string Prefabs_Surrender = "";
    /// <summary>
    /// These tie strings repeat the Prefab_Tie values of YbhsPrefabsResourceNameInAssersBundle as
    /// separate constants, so renaming those objects means editing both classes.
    /// </summary>
    public const string Prefabs_Tie = "tie";
    public const string Prefabs_Tie_Left = "tie_left";
    public const string Prefabs_Tie_Light = "tie_light";
    public const string Prefabs_Tie_Right = "tie_right";
    public const string Prefabs_Tie_Tex = "tie_tex";
}

/// **************************
/// 类型：需要动态分配资源
/// tag名：NA
/// **************************
public class YbhsDynamicResourceNameInScenes {
    public const string RoleSelectFrame_HeadFace = "Role_Head_{0}"; //角标头像
    public const string RoleSelectFrame_SelectedImage = "Role_Selected_{0}"; //大图头像
    public const string RoleSelectFrame_BodyPlane = "Role_Body_{0}"; //小人坐面板

    public const string RoleMiniInfo_InfoPlane = "PlayerInfo_{0}"; //人物头像信息面板
    public const string RoleMiniInfo_BlueDiamond = "UI_BlueDiamond_{0}"; //人物头像信息面板
    public const string RoleMiniInfo_Level = "UI_Level_{0}"; //人物头像信息面板
    public const string RoleMiniInfo_MoneyNum = "UI_Money_Count_{0}"; //人物头像信息面板
    public const string RoleMiniInfo_MoneyIcon = "UI_Money_Icon_{0}"; //人物头像信息面板
    public const string RoleMiniInfo_NickName = "UI_Name_{0}"; //人物头像信息面板
    public const string RoleMiniInfo_TimerFlash = "Timer_Flash_{0}"; //人物头像信息面板

    public const string RoleBubbleTips_ChaCard = "Bubble_Tips_ChaCard_{0}"; //插牌时产生的泡泡
    public const string RoleBubbleTips_LiangCard = "Bubble_Tips_LiangCard_{0}"; //亮牌时产生的泡泡
    /// <summary>
    /// If objects tagged YbhsLastCardCount carry these names, they become keys in
    /// resLastCardCounts, so Last_Card_Count_{0} formatted with 1 would find the object named
    /// Last_Card_Count_1.
    /// </summary>
    public const string RoleBubbleTips_LastCardCounts = "Last_Card_Count_{0}"; //剩余牌数

    public const string Role_Tips_Pass = "Tips_Pass_{0}"; //人物出牌pass提示框
    public const string Role_Rank = "Role_Rank_{0}"; //头标特效

    public const string Role_Tips_DingCard_Animation = "Prefabs_DingCard_{0}"; //顶牌动画
    public const string Role_Tips_DingCard_Plane = "dingpai_{0}"; //顶牌面板

    public const string SingleRedTen = "UI_SingleRedTen_{0}"; //单挂界面
    /// <summary>
    /// This is a prefix pattern: 1 gives 1_Danhong10Card1. The trailing 1 is fixed text, not a
    /// placeholder.
    /// </summary>
    public const string SingleRedTen_Card = "{0}_Danhong10Card1"; //单挂的牌
    public const string SingleRedTen_Effects = "{0}_Danhong10_Dust"; //单挂的牌的特效

    public const string DoubleRedTen = "UI_DoubleRedTen_{0}"; //双挂界面
    /// <summary>
    /// The DoubleRedTen cards put the index last, as in Hong10Card1_{0}, the reverse of the
    /// SingleRedTen card pattern.
    /// </summary>
    public const string DoubleRedTen_Card_01 = "Hong10Card1_{0}"; //双挂的牌
    public const string DoubleRedTen_Card_02 = "Hong10Card2_{0}"; //双挂的牌
    public const string DoubleRedTen_Effects_Fangkuai = "fangkuai_{0}"; //双挂的效果
    public const string DoubleRedTen_Effects_Hongtao = "hongtao_{0}"; //双挂的效果
    public const string DoubleRedTen_Effects = "hong10_dust_{0}"; //双挂的效果


    /// <summary>
    /// The Cannon and Boom sets both use a {0} prefix. With the same argument, {0}_CannonCard_1 and
    /// {0}_Card_1 stay distinct, and so do the dust names {0}_CannonDust and {0}_Dust.
    /// </summary>
    public const string JiuCardCannon = "JiuPaiCannon_{0}"; //炮牌动画
    public const string JiuCardCannon_Card_01 = "{0}_CannonCard_1"; //炮牌的牌
    public const string JiuCardCannon_Card_02 = "{0}_CannonCard_2"; //炮牌的牌
    public const string JiuCardCannon_Card_03 = "{0}_CannonCard_3"; //炮牌的牌
    public const string JiuCardCannon_Effects = "{0}_CannonDust"; //炮牌尘土

    public const string JiuCardBoom = "JiuPaiBoom_{0}"; //炸弹动画
    public const string JiuCardBoom_Card_01 = "{0}_Card_1"; //炸弹的牌
    public const string JiuCardBoom_Card_02 = "{0}_Card_2"; //炸弹的牌
    public const string JiuCardBoom_Card_03 = "{0}_Card_3"; //炸弹的牌
    public const string JiuCardBoom_Card_04 = "{0}_Card_4"; //炸弹的牌
    public const string JiuCardBoom_Effects = "{0}_Dust"; //炸弹尘土

    /// <summary>
    /// The clearing box and its background are fixed names. Only the fields below them take an
    /// index; for example, money_{0} with 3 gives money_3.
    /// </summary>
    public const string CheckOutFrame = "UI_Gameclearingbox"; //结算界面
    public const string CheckOutFrame_BackGroud = "Gameclearingbox_bg"; //结算界面背景图
    public const string CheckOutFrame_Exp = "exp_{0}"; //结算界面显示获得的经验值
    public const string CheckOutFrame_Level = "level_{0}"; //结算界面显示获得的等级
    public const string CheckOutFrame_Money = "money_{0}"; //结算界面显示获得的金钱
    public const string CheckOutFrame_PlayerName = "playername_{0}"; //结算界面显示的昵称
    public const string CheckOutFrame_Sex = "sex_{0}"; //结算界面显示的性别

    /// <summary>
    /// Player{0}_ready places the index inside the name, so 2 gives Player2_ready, while
    /// static_ready_{0} puts the index at the end.
    /// </summary>
    public const string Role_Prefabs_Ready = "Player{0}_ready"; //游戏准备提示框预制体
    public const string Role_Ready = "static_ready_{0}"; //游戏准备面板图片
}
