/// <summary>
/// 有任务系统的游戏（按游戏编号）：延边麻将与延边红十。
/// </summary>
public enum varGameType
{
    YanBianMaJiang = (int)GameID.YBMJ,
    YanBianHongShi = (int)GameID.ybhs,
}
