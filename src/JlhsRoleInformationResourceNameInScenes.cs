/// <summary>
/// Holds the GameObject names of the player information widgets. Each value is spelled exactly like
/// its constant's identifier, so all twelve can be matched against name-keyed dictionaries such as
/// resSelfInformations, where a name that is not present makes the indexer throw.
/// </summary>
public class JlhsRoleInformationResourceNameInScenes
{
	public const string Role_Information_Head = "Role_Information_Head";
	public const string Role_Information_BlueDiamond = "Role_Information_BlueDiamond";
	public const string Role_Information_NickName = "Role_Information_NickName";
	public const string Role_Information_Money = "Role_Information_Money";
	public const string Role_Information_Level = "Role_Information_Level";
	public const string Role_Information_CurrectExp = "Role_Information_CurrectExp";
	public const string Role_Information_NeedExp = "Role_Information_NeedExp";
	public const string Role_Information_WinNum = "Role_Information_WinNum";
	public const string Role_Information_LoseNum = "Role_Information_LoseNum";
	public const string Role_Information_WinProbability = "Role_Information_WinProbability";
	public const string Role_Information_EscapeNum = "Role_Information_EscapeNum";
	public const string Role_Information_DrawNum = "Role_Information_DrawNum";
}
