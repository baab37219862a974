/*
 * Builds one player's checkout record from a server string shaped like
 * seat|exp,money,result[,remaining cards]. The constructor turns the seat into a direction
 * relative to the local player. It finds the matching UserInfo in GlobalClass desk data to get
 * name and sex. It then asks the passed YbhsGameConfigData for level and in-level experience from
 * that player's total Experience. The rest is read/write properties and a dispose flag.
 */
using System;
using UnityEngine;

public class YbhsCheckOutData : IDisposable
{
    /// <summary>
    /// 玩家服务端座位索引
    /// </summary>
    private int seatIndex;
    
    /// <summary>
    /// 玩家游戏中座位方向
    /// </summary>
    private int seatDirection;
    
    /// <summary>
    /// 经验
    /// </summary>
    private int exp;
    
    /// <summary>
    /// 玩家等级
    /// </summary>
    private int level;
    
    /// <summary>
    /// 性别
    /// </summary>
    private bool sex;
    
    /// <summary>
    /// 奖励游戏币
    /// </summary>
    private int money;
    
    /// <summary>
    /// 玩家名
    /// </summary>
    private string playerName;
    
    /// <summary>
    /// Experience inside the current level, filled by GetLevelAndExp together with level. It is
    /// separate from exp, which is parsed from the server string.
    /// </summary>
    private int currectExp;
    
    /// <summary>
    /// 玩家游戏结果
    /// </summary>
    private string gameResult;
    
    /// <summary>
    /// 没有出完的牌
    /// </summary>
    private string remainCardData;

    private bool isDisposed;


    public YbhsCheckOutData(string checkOurData, YbhsGameConfigData GameConfigData)
    {
        isDisposed = false;
        // Example: "2|40,100,R" splits into "2" and "40,100,R", giving seatIndex 2, exp 40, money
        // 100 and gameResult "R".
        string[] data = checkOurData.Trim().Split(new char[] { '|' });
        seatIndex = int.Parse(data[0].Trim());
        seatDirection = (int)YbhsGameConfigData.GetPlayerDirection(seatIndex);

        UserInfo player = null;
        // The first desk user whose DeskIndex equals the seat is taken. Null slots are skipped.
        foreach (UserInfo info in GlobalClass.CurrenDeskInfo.UserList)
        {
            if (info == null)
                continue;
            if ((int)info.DeskIndex == seatIndex)
            {
                player = info;
                break;
            }
        }

        // Falls back to the local player when no desk entry matched and the computed direction
        // equals the local player's own DeskDirection.
        if (player == null && (int)GlobalClass.CurrentPlayer.DeskDirection == seatDirection)
        {
            player = GlobalClass.CurrentPlayer;
        }

        playerName = player.NickName;
        sex = player.Sex;


        string[] playerData = data[1].Split(new char[] { ',' });
        exp = int.Parse(playerData[0]);
        // Level is derived from the player's stored total Experience, not from the exp value
        // parsed just above.
        GameConfigData.GetLevelAndExp(player.Experience, ref level, ref currectExp);
        money = int.Parse(playerData[1]);
        gameResult = playerData[2];
        // The fourth field is optional. Without it, remainCardData is an empty string rather than
        // null.
        if (playerData.Length > 3)
        {
            remainCardData = playerData[3];
        }
        else
        {
            remainCardData = string.Empty;
        }
    }


    public int Exp
    {
        get { return exp; }
        set { exp = value; }
    }
    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public int Money
    {
        get { return money; }
        set { money = value; }
    }

    public string PlayerName
    {
        get { return playerName; }
        set { playerName = value; }
    }

    public bool Sex
    {
        get { return sex; }
        set { sex = value; }
    }

    public int SeatIndex
    {
        get { return seatIndex; }
        set { seatIndex = value; }
    }

    public int CurrectExp
    {
        get
        {
            return currectExp;
        }
        set
        {
            currectExp = value;
        }
    }

    public int SeatDirection
    {
        get { return seatDirection; }
        set { seatDirection = value; }
    }

    public string GameResult
    {
        get { return gameResult; }
        set { gameResult = value; }
    }

    public string RemainCardData
    {
        get { return remainCardData; }
        set { remainCardData = value; }
    }


    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only sets isDisposed. The Diposing branch is empty, so Dispose() and the finalizer end in
    /// the same state.
    /// </summary>
    protected void Dispose(bool Diposing)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
        }
        isDisposed = true;
    }

    ~YbhsCheckOutData()
    {
        Dispose(false);
    }
}
