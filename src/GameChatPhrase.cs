/// <summary>
/// 游戏内快捷聊天的一句话（GlobalClass.GameChatConfig 按游戏编号存放）。
/// </summary>
public class GameChatPhrase
{
    public string str = string.Empty;
}
