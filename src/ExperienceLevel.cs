/// <summary>
/// 等级经验：到达 Level 级所需的总经验 Experience（一个游戏的等级表按等级从低到高排列）。
/// </summary>
public class ExperienceLevel
{
    public int Level;
    public int Experience;
}
