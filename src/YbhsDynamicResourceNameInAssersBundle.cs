/*
 * Defines resource name strings, some plain and some format templates whose {0} and {1}
 * placeholders take arguments; callers must pass at least as many arguments as placeholders or
 * string.Format throws.
 */
using UnityEngine;

public class YbhsDynamicResourceNameInAssersBundle
{
    /// <summary>
    /// For example, string.Format(Role_Head, 2, 3) gives role_head_2_3.
    /// </summary>
    public const string Role_Head = "role_head_{0}_{1}";
    public const string Role_Body_SitDown = "Role_Body_SitDown_{0}_{1}";
    public const string Role_Body_Playing = "role_body_playing_{0}_{1}";
    public const string Role_Body_Waitting = "role_body_waitting_{0}_{1}";
    public const string Role_Body_Happiness = "role_body_happiness_{0}_{1}";
    public const string Role_Body_Sad = "role_body_sad_{0}_{1}";
    public const string Role_Level = "role_level_{0}";
    /// <summary>
    /// Same template as CheckOut_Level, so both yield identical names for the same argument.
    /// </summary>
    public const string Role_Level_Common ="level{0}";
    public const string Role_Rank = "role_rank_{0}";
    /// <summary>
    /// 动态结算窗口等级
    /// </summary>
    public const string CheckOut_Level = "level{0}";
    public const string CheckOut_Sex_Boy = "sex_boy";
    public const string CheckOut_Sex_Girl = "sex_girl";
    /// <summary>
    /// The 0 is literal: argument 3 gives gameclearingbox_03, but 12 gives gameclearingbox_012.
    /// </summary>
    public const string CheckOutFrame_BackGroud = "gameclearingbox_0{0}";
    /// <summary>
    /// 表情气泡图片名是矩形气泡
    /// </summary>
    public const string Role_Bubble_Rect_LiangPai = "Teg_liangpai";
    public const string Role_Bubble_Rect_JiuPai = "Teg_jiupai";
    public const string Role_Bubble_Rect_GouPai = "Teg_goupai";
    public const string Role_Bubble_Rect_DingPai = "Teg_dingpai";
    public const string Role_Bubble_Rect_ChaPai = "Teg_chapai";
    /// <summary>
    /// Unlike the rect bubble names above, each circle bubble name takes one argument.
    /// </summary>
    public const string Role_Bubble_Circle_Pass = "Qipao_Pass_{0}";
    public const string Role_Bubble_Circle_LiangPai = "Qipao_Liang_{0}";
    public const string Role_Bubble_Circle_JiuPai = "Qipao_Jiu_{0}";
    public const string Role_Bubble_Circle_GouPai = "Qipao_Gou_{0}";
    public const string Role_Bubble_Circle_DingPai = "Qipao_Ding_{0}";
    public const string Role_Bubble_Circle_ChaPai = "Qipao_Cha_{0}";
    /// <summary>
    /// Holds the same value as NewLod.NewPJ.
    /// </summary>
    public const string PingJu_Animation = "Hs_jiabei_ani";
}
