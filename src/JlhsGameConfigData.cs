/*
 * Loads a table of ExperienceLevel thresholds from GlobalClass when constructed. With it, the
 * class splits a total experience into a level plus the experience earned inside that level, and
 * reads a level's threshold. A static helper turns an absolute seat into a direction relative to
 * the local player's desk index. Five properties return fixed phase timer values. The level
 * methods rely on Init having filled the list, which the constructor does.
 */
using System.Collections.Generic;

public class JlhsGameConfigData
{
    private const int selectedRoleTime = 20;
    private const int readyTime = 20;
    private const int firstBidCardTime = 10;
    private const int secondBidCardTime = 5;
    private const int outCardsTime = 10;

    private List<ExperienceLevel> updateLevelExpNeed;

	public JlhsGameConfigData()
	{
		Init();
	}

	public void Init()
	{
        // GlobalClass.GameLevelConfig must already hold this key when the class is constructed,
        // because the constructor calls Init and nothing else fills the list.
        updateLevelExpNeed = GlobalClass.GameLevelConfig["10101010"];

	}

	/// <summary>
	/// 根据经验值算出等级
	/// </summary>
	public void GetLevelAndExp(int exp, ref int level, ref int currectExp)
	{
        int index = 0;
        // Finds the first threshold above exp and uses the entry before it. With thresholds 0,
        // 100, 300 and exp 150: at i = 2, 150 < 300, so index = 1, level is entry 1's Level and
        // currectExp = 150 - 100 = 50. An empty list leaves both ref values as the caller passed
        // them.
        for (int i = 0; i < updateLevelExpNeed.Count; i++)
        {
            if (exp < updateLevelExpNeed[i].Experience)
            {
                // exp must be at least the first threshold: if it is lower, i is 0 here, index
                // becomes -1 and the list indexer throws.
                index = i - 1;
                // From index 9 upward, Level is read one entry lower than the entry currectExp is
                // measured from; for index 9 the level comes from entry 8 and the experience from
                // entry 9.
                level = updateLevelExpNeed[index >= 9 ? index - 1 : index].Level;
                currectExp = exp - updateLevelExpNeed[index].Experience;
                break;
            }
            // At or above the last threshold: the last entry's level, as Common.LevelOf gives.
            if (i == updateLevelExpNeed.Count - 1)
            {
                level = updateLevelExpNeed[i].Level;
                currectExp = exp - updateLevelExpNeed[i].Experience;
            }
        }
	}

	/// <summary>
	/// 获取下一级还需经验
	/// </summary>
	public int GetNextExpNeed(int currectLevel)
	{
        // Only levels 1 to 9 are looked up; any other level returns -1 as a marker.
        if (currectLevel > 9 || currectLevel < 1)
        {
            return -1;
        }
        else
        {
            // Returns the Experience stored at list position currectLevel, e.g. position 3 for
            // level 3, so level 9 needs at least ten entries.
            return updateLevelExpNeed[currectLevel].Experience;
        }
	}

	public static DeskDircetion GetPlayerDirection(int seatIndex)
	{
        // With seats 0 to 3 and offset (seatIndex - current + 4) % 4, offset 1 is 右边, 2 is 对面 and
        // 3 is 左边. For example, current 2 and seat 0 give offset 2, 对面. GlobalClass.CurrentPlayer
        // must be set before the call.
        int currentPlayerIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
        if (currentPlayerIndex == seatIndex) return DeskDircetion.当前;
        switch (currentPlayerIndex)
        {
            case 0:
                {
                    if (seatIndex == 1) return DeskDircetion.右边;
                    if (seatIndex == 2) return DeskDircetion.对面;
                    if (seatIndex == 3) return DeskDircetion.左边;
                    break;
                }
            case 1:
                {
                    if (seatIndex == 2) return DeskDircetion.右边;
                    if (seatIndex == 3) return DeskDircetion.对面;
                    if (seatIndex == 0) return DeskDircetion.左边;
                    break;
                }
            case 2:
                {
                    if (seatIndex == 3) return DeskDircetion.右边;
                    if (seatIndex == 0) return DeskDircetion.对面;
                    if (seatIndex == 1) return DeskDircetion.左边;
                    break;
                }
            case 3:
                {
                    if (seatIndex == 0) return DeskDircetion.右边;
                    if (seatIndex == 1) return DeskDircetion.对面;
                    if (seatIndex == 2) return DeskDircetion.左边;
                    break;
                }
        }
        // Reached when the local desk index or seatIndex is outside 0 to 3, so such seats map to
        // 当前 like the player's own seat.
        return DeskDircetion.当前;
	}

    #region 属性
    
    /// <summary>
    /// 用户等级经验配置信息
    /// </summary>
    public List<ExperienceLevel> UpdateLevelExpNeed
    {
        // Returns the live list, so changes made through it alter every later level lookup.
        get { return updateLevelExpNeed; }
    }
    /// <summary>
    /// 角色选择时间
    /// </summary>
    public int SelectedRoleTime
    {
        // Each timer property returns a literal equal to the matching private constant above; the
        // getters do not read those constants.
        get { return 20; }
    }
    /// <summary>
    /// 准备时间
    /// </summary>
    public int ReadyTime
    {
        get { return 20; }
    }
    /// <summary>
    /// 第一次抢牌时间
    /// </summary>
    public int FirstBidCardTime
    {
        get { return 10; }
    }
    /// <summary>
    /// 第二次抢牌时间
    /// </summary>
    public int SecondBidCardTime
    {
        get { return 5; }
    }
    /// <summary>
    /// 开始放牌时间
    /// </summary>
    public int OutCardsTime
    {
        get { return 10; }
    }
    #endregion
}
