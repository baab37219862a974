/// <summary>
/// Five tip object names; each value differs from its identifier (Tips_ prefix, underscores between
/// words), so lookups must use the values.
/// </summary>
public class JlhsRoleTipsResourceNameInScenes
{
	public const string Role_Tips_Hosting = "Tips_Hosting";
	public const string Role_Tips_IllegalCardRule = "Tips_Illegal_Card_Rule";
	public const string Role_Tips_NoCardBig = "Tips_No_Card_Big";
	public const string Role_Tips_WaitForDingCard = "Tips_Wait_For_DingCard";
	public const string Role_Tips_WaitForLiangCardOrQiuCard = "Tips_Wait_For_LiangCard_Or_QiuCard";
}
