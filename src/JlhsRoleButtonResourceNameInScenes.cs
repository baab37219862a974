/// <summary>
/// Holds the exact GameObject names of the role action buttons. A lookup such as
/// resButtons[Role_Button_Ready] works only when a YbhsButtons-tagged object has that exact name;
/// otherwise the indexer throws KeyNotFoundException. Four names have a gray variant formed by
/// appending _Gray: BuChu, FangQi, JiuPai and LiangPai.
/// </summary>
public class JlhsRoleButtonResourceNameInScenes
{
	public const string Role_Button_BuChu = "Button_Buchu";
	public const string Role_Button_ChaPai = "Button_Chapai";
	public const string Role_Button_ChuPai = "Button_Chupai";
	public const string Role_Button_DingPai = "Button_Dingpai";
	public const string Role_Button_FangQi = "Button_Fangqi";
	public const string Role_Button_GouPai = "Button_Goupai";
	public const string Role_Button_JiuPai = "Button_Jiupai";
	public const string Role_Button_LiangPai = "Button_Liangpai";
	public const string Role_Button_QuXiaoTouGuan = "Button_Quxiaotuoguan";
	public const string Role_Button_Ready = "Button_Ready";
	public const string Role_Button_Tishi = "Button_Tishi";
	public const string Role_Button_TouXiang = "Button_Touxiang";
	public const string Role_Button_BuChu_Gray = "Button_Buchu_Gray";
	public const string Role_Button_FangQi_Gray = "Button_Fangqi_Gray";
	public const string Role_Button_JiuPai_Gray = "Button_Jiupai_Gray";
	public const string Role_Button_LiangPai_Gray = "Button_Liangpai_Gray";
}
