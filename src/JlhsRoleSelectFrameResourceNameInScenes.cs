/// <summary>
/// Names of objects on the role-select screen. After JlhsResourceInScenes.Init, objects tagged
/// YbhsRoleSelect whose names contain Role_Selected_ start hidden, while heads and frames keep
/// their state; the suffixes 0 to 4 match the five role-select keys.
/// </summary>
public class JlhsRoleSelectFrameResourceNameInScenes
{
	public const string Role_Select_OutFrame = "Role_Select_Out_Frame";
	public const string Role_Select_Inner_Flash = "Role_Select_Inner_Flash";
	public const string Role_Head_0 = "Role_Head_0";
	public const string Role_Head_1 = "Role_Head_1";
	public const string Role_Head_2 = "Role_Head_2";
	public const string Role_Head_3 = "Role_Head_3";
	public const string Role_Head_4 = "Role_Head_4";
	public const string Role_Selected_0 = "Role_Selected_0";
	public const string Role_Selected_1 = "Role_Selected_1";
	public const string Role_Selected_2 = "Role_Selected_2";
	public const string Role_Selected_3 = "Role_Selected_3";
	public const string Role_Selected_4 = "Role_Selected_4";
}
