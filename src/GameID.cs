/// <summary>
/// 游戏编号 (RoomInfo.GameID / GameRoomInfo.uGameID). The code compares room game IDs with
/// literals that fix four of them: 10000300 is the three-seat game whose experience table
/// DDZ_Main reads, 20000400 the one Dzmj_Main reads, 20038400 the mahjong the YBMJ scripts use
/// for quick chat, and 10101010 the game whose match tip comes from the Ybhs resources. The
/// others follow the same pattern (kind, number, seats) and only need to be distinct.
/// </summary>
public enum GameID
{
    /// <summary>延边红十</summary>
    ybhs = 10101010,
    /// <summary>吉林红十</summary>
    jlhs = 10102010,
    /// <summary>斗地主 (3 人)</summary>
    DDZ = 10000300,
    /// <summary>延边花图 (2 人)</summary>
    YBHU = 10000200,
    /// <summary>延边麻将</summary>
    YBMJ = 20038400,
    /// <summary>大众麻将</summary>
    DZMJ = 20000400,
    /// <summary>吉林麻将</summary>
    JLMJ = 20002400,
    /// <summary>魔将</summary>
    MJoker = 30000003,
}
