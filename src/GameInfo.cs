/// <summary>
/// 游戏信息：大厅的一个游戏（ID 为游戏编号的字符串，Name 为显示名）。
/// </summary>
public class GameInfo
{
    public string ID = string.Empty;
    public string Name = string.Empty;
}
