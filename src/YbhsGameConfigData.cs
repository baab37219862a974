using System.Collections.Generic;
using UnityEngine;



public class YbhsGameConfigData
{

    private List<ExperienceLevel> updateLevelExpNeed;
    /// <summary>
    /// 选角色时间
    /// </summary>
    private const int selectedRoleTime = 20;

    /// <summary>
    /// 准备时间
    /// </summary>
    private const int readyTime = 20;

    /// <summary>
    /// 第一次叫牌时间
    /// </summary>
    private const int firstBidCardTime = 10;

    /// <summary>
    /// 第二次叫牌时间
    /// </summary>
    private const int secondBidCardTime = 5;

    /// <summary>
    /// 出牌时间
    /// </summary>
    private const int outCardsTime = 10;

    /// <summary>
    /// 叉牌时间
    /// </summary>
    private const int chaCardTime = 3;

    /// <summary>
    /// 够牌时间
    /// </summary>
    private const int gouCardTime = 3;

    /// <summary>
    /// 行动的时间(定牌和放弃)
    /// </summary>
    private const int dingCardOrSurrenderTime = 5;


    public YbhsGameConfigData()
    {
        Init();
    }

    public void Init()
    {
        // Reads the shared level table, so GlobalClass.GameLevelConfig must already be filled when
        // this object is built.
        updateLevelExpNeed = GlobalClass.GameLevelConfig["10101010"];
    }

    /// <summary>
    /// Finds the first entry whose Experience is above exp and uses the entry before it. Example:
    /// with thresholds 0, 100, 300 and exp 150, level comes from index 1 and currectExp is 50. From
    /// index 9 up, level is read one entry lower, while currectExp still uses the found entry.
    /// Below the first threshold the index is -1 and the lookup throws. At or above the last
    /// threshold, level is the last entry's and currectExp is measured from it.
    /// </summary>
    public void GetLevelAndExp(int exp, ref int level, ref int currectExp)
    {
        int targetIndex = 0;
        for (int i = 0; i < updateLevelExpNeed.Count; i++)
        {
            if (exp < updateLevelExpNeed[i].Experience)
            {
                targetIndex = i - 1;
                level = updateLevelExpNeed[targetIndex >= 9 ? targetIndex - 1 : targetIndex].Level;
                currectExp = exp - updateLevelExpNeed[targetIndex].Experience;
                break;
            }
            if (i == updateLevelExpNeed.Count - 1)
            {
                level = updateLevelExpNeed[i].Level;
                currectExp = exp - updateLevelExpNeed[i].Experience;
            }
        }
    }

    /// <summary>
    /// Accepts levels 1 to 9 only and returns -1 otherwise; it reads the entry at index
    /// currectLevel.
    /// </summary>
    public int GetNextExpNeed(int currectLevel)
    {
        if (currectLevel > 9 || currectLevel < 1)
        {
            return -1;
        }
        return updateLevelExpNeed[currectLevel].Experience;
    }

    /// <summary>
    /// Seats 0 to 3 go around the table: one seat after the current player is 右边, two after is 对面,
    /// three after is 左边. Example: current seat 3 and seat 0 give 右边. Any other seat number falls
    /// through to 当前.
    /// </summary>
    public static DeskDircetion GetPlayerDirection(int seatIndex)
    {
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == seatIndex)
        {
            return DeskDircetion.当前;
        }
        switch ((int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            case 0: if (seatIndex == 1) return DeskDircetion.右边; else if (seatIndex == 2) return DeskDircetion.对面; else if (seatIndex == 3) return DeskDircetion.左边;
                break;
            case 1: if (seatIndex == 2) return DeskDircetion.右边; else if (seatIndex == 3) return DeskDircetion.对面; else if (seatIndex == 0) return DeskDircetion.左边;
                break;
            case 2: if (seatIndex == 3) return DeskDircetion.右边; else if (seatIndex == 0) return DeskDircetion.对面; else if (seatIndex == 1) return DeskDircetion.左边;
                break;
            case 3: if (seatIndex == 0) return DeskDircetion.右边; else if (seatIndex == 1) return DeskDircetion.对面; else if (seatIndex == 2) return DeskDircetion.左边;
                break;
        }
        return DeskDircetion.当前;
    }
    /// <summary>
    /// 玩家升级所需经验
    /// </summary>
    public List<ExperienceLevel> UpdateLevelExpNeed
    {
        get { return updateLevelExpNeed; }
    }

    /// <summary>
    /// 选角色时间
    /// </summary>
    public int SelectedRoleTime
    {
        get { return selectedRoleTime; }
    }

    /// <summary>
    /// 准备时间
    /// </summary>
    public int ReadyTime
    {
        get { return readyTime; }
    }

    /// <summary>
    /// 第一次叫牌时间
    /// </summary>
    public int FirstBidCardTime
    {
        get { return firstBidCardTime; }
    }

    /// <summary>
    /// 第二次叫牌时间
    /// </summary>
    public int SecondBidCardTime
    {
        get { return secondBidCardTime; }
    }

    /// <summary>
    /// 出牌时间
    /// </summary>
    public int OutCardsTime
    {
        get { return outCardsTime; }
    }

    /// <summary>
    /// 叉牌时间
    /// </summary>
    public int ChaCardTime
    {
        get { return chaCardTime; }
    }

    /// <summary>
    /// 够牌时间
    /// </summary>
    public int GouCardTime
    {
        get { return gouCardTime; }
    }

    /// <summary>
    /// 行动的时间(定牌和放弃)
    /// </summary>
    public int DingCardOrSurrenderTime
    {
        get { return dingCardOrSurrenderTime; }
    }
}
