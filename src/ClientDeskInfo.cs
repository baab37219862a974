using UnityEngine;

///<summary>
///游戏用户基本桌子信息
///</summary>
public class ClientDeskInfo
{
    /// <summary>
    /// 桌子上用户数组
    /// </summary>
    public UserInfo[] UserList;
    /// <summary>
    /// 桌子号
    /// </summary>
    public int DeskID;
    /// <summary>
    /// 桌子状态
    /// </summary>
    public byte deskStatus;
    /// <summary>
    /// 桌子有无密码属性
    /// </summary>
    public byte deskPwd;
    /// <summary>
    /// 桌子限制钱数
    /// </summary>
    public int moneylimi;

    public bool guiBin;

    public bool bJiabei;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="deskIndex">桌子号</param>
    /// <param name="deskStatus">桌子状态</param>
    /// <param name="deskPwd">桌子密码</param>
    /// <param name="moneylimi">桌子钱限制</param>
    /// <param name="userCount">桌子上用户个数</param>
    /// <returns>桌子基本信息对象</returns>

    public ClientDeskInfo(int deskID, byte deskStatus, byte deskPwd, int moneylimi, int userCount)
    {
        this.DeskID = deskID;
        this.deskStatus = deskStatus;
        this.deskPwd = deskPwd;
        this.moneylimi = moneylimi;
        // Slots start as null and mean empty seats; the invite logic reads indices 0 to 3.
        UserList = new UserInfo[userCount];
       
    }
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="userCount">桌子上用户个数</param>
    /// <returns>桌子基本信息对象</returns>
    public ClientDeskInfo(int userCount) : this(-1, 0, 0, 0, userCount) {
        // These repeat the values already set through the chained constructor.
        this.DeskID = -1;
        this.deskStatus = 0;
        this.deskPwd = 0;
        this.moneylimi = 0;
    }
}
