using System;
using UnityEngine;

///<summary>
///游戏用户基本信息
///</summary>
public class UserInfo : ICloneable,IEquatable<UserInfo>
{
    #region 属性

    /// <summary>
    /// 用户ID
    /// </summary>
    public int UserID;

    /// <summary>
    /// 用户视觉呈现的位置
    /// 1：表示自己桌子的位置
    /// 2:表示自己下家桌子的位置
    /// 3:表示自己对家桌子的位置
    /// 4:表示自己上家桌子的位置
    /// </summary>
    public DeskPosition DeskIndex;  

    /// <summary>
    /// 用户帐号
    /// </summary>
    public string Account;

    /// <summary>
    /// 用户昵称
    /// </summary>
    public string NickName;

    /// <summary>
    /// 信件
    /// </summary>
    public int NotReadmsgCount;

    /// <summary>
    /// 用户照片
    /// </summary>
    public Texture Photo;

    /// <summary>
    /// 用户头像
    /// </summary>
    public Texture Head;

    /// <summary>
    /// 照片或头像文件名称
    /// </summary>
    public string LogoName;

    /// <summary>
    /// 钱包余额
    /// </summary>
    public int WalletMoney;

    /// <summary>
    /// 神奇币
    /// </summary>
    public float ShenqiBi;

    /// <summary>
    /// 奖券
    /// </summary>
    public int JiangJuan;

    /// <summary>
    /// 用户是否准备
    /// </summary>
    public bool IsReady;

    /// <summary>
    /// 库里用户的方位东南西北
    /// </summary>
    public DeskDircetion DeskDirection;


    public YBHTDeskDircetion YBHTDeskDirection;

    /// <summary>
    /// 游戏中的东南西北（庄闲）
    /// </summary>
    public ESWN Eswn;

    /// <summary>
    /// 用户权限
    /// </summary>
    public int IsVIP;

    /// <summary>
    /// 用户性别
    /// true为男
    /// false为女
    /// </summary>
    public bool Sex;

    /// <summary>
    /// 赢的场次
    /// </summary>
    public int WinCount;

    /// <summary>
    /// 和的场次
    /// </summary>
    public int MidCount;

    /// <summary>
    /// 逃跑场次
    /// </summary>
    public int EscapeCount;

    /// <summary>
    /// 输的场次
    /// </summary>
    public int LoseCount;

    /// <summary>
    /// 经验值
    /// </summary>
    public int Experience;

    /// <summary>
    /// 信息数量
    /// </summary>
    public int Messagecount;

    /// <summary>
    /// 礼物的个数
    /// </summary>
    public int Gift;

    /// <summary>
    /// 用户桌子号
    /// </summary>
    public int DeskNumber;

    /// <summary>
    /// 用户是否在游戏中点击的是确定还是取消
    /// </summary>
    public bool IsGaming;

    /// <summary>
    /// 用户筹码场下注筹码数
    /// </summary>
    public int ChouMa;

    /// <summary>
    /// 登录密码
    /// </summary>
    public string Pwd;

    /// <summary>
    /// 人物照片
    /// </summary>
    public Texture FigureImg;

    /// <summary>
    /// pos值
    /// </summary>
    public int Deathpos;

    /// <summary>
    /// 授权码
    /// </summary>
    public string Authcode;
    /// <summary>
    /// 用户状态
    /// </summary>
    public PlayerState UserState;

    /// <summary>
    /// 会员有效期
    /// </summary>
    public string VipEndTime;


    //是否已经选择角色皮肤
    public bool HasSelectedRole;

    /// <summary>
    /// 不让送
    /// </summary>
    public bool CanNotGive;

    /// <summary>
    /// 玩家ipad_ip
    /// </summary>
    public string Ipad_Ver;

    #endregion


    #region 构造函数
    /// <summary>
    /// Defaults to desk index -1 and desk direction -1, which are cast to the enums unchanged.
    /// </summary>
    public UserInfo():this(-1)
    {
       

    }

    public UserInfo(int deskDirection):this(-1,deskDirection)
    {

    }

    /// <summary>
    /// This copies field by field; YBHTDeskDirection, WinCount, MidCount, EscapeCount, LoseCount,
    /// Experience and FigureImg are not copied and keep their defaults. Textures are shared
    /// references.
    /// </summary>
    public UserInfo(UserInfo user)
    {
        this.UserID = user.UserID;
        this.DeskIndex = user.DeskIndex;
        this.DeskDirection = user.DeskDirection;
        this.IsReady = user.IsReady;
        this.Account = user.Account;
        this.NickName = user.NickName;
        this.WalletMoney = user.WalletMoney;
        this.Photo = user.Photo;
        this.Head = user.Head;
        this.Eswn = user.Eswn;
        this.ShenqiBi = user.ShenqiBi;
        this.JiangJuan = user.JiangJuan;
        this.NotReadmsgCount = user.NotReadmsgCount;
        this.IsVIP = user.IsVIP;
        this.Sex = user.Sex;
        this.Messagecount = user.Messagecount;
        this.Gift = user.Gift;
        this.DeskNumber = user.DeskNumber;
        this.IsGaming = user.IsGaming;
        this.ChouMa = user.ChouMa;
        this.Pwd = user.Pwd;
        this.Deathpos = user.Deathpos;

        this.Authcode = user.Authcode; //验证强
        this.UserState = user.UserState;
        this.LogoName = user.LogoName;

        this.VipEndTime = user.VipEndTime;
        this.HasSelectedRole = user.HasSelectedRole;
        this.CanNotGive = user.CanNotGive;

        // IPad版本信息
        this.Ipad_Ver = user.Ipad_Ver;

    }

    public UserInfo(int deskIndex, int deskDirection)
    {
        this.UserID = -1;
        this.DeskIndex = (DeskPosition)deskIndex;
        this.DeskDirection = (DeskDircetion)deskDirection;
        this.IsReady = false;
        this.Account = String.Empty;
        this.NickName = String.Empty;
        this.WalletMoney = 0;
        this.Photo = null;
        this.Head = null;
        this.Eswn = ESWN.east;
        this.ShenqiBi = 0;
        this.JiangJuan = 0;
        this.NotReadmsgCount = 0;
        this.IsVIP = -1;
        this.Sex = true;
        this.Messagecount = 0;
        this.Gift = 0;
        // -1 means not seated; the invite list relies on this.
        this.DeskNumber = -1;
        this.IsGaming = false;
        this.ChouMa = 0;
        this.Pwd = string.Empty;
        this.Deathpos = 17;
        this.Authcode = string.Empty;
        this.UserState = PlayerState.USER_NO_STATE;
        this.LogoName = String.Empty;

        this.VipEndTime = string.Empty;
        this.HasSelectedRole = false;
        this.CanNotGive = false;
        // IPad版本信息
        this.Ipad_Ver = string.Empty;

    }


    #endregion



    #region CLONE和EQUALS方法
    /// <summary>
    /// 拷贝对象
    /// </summary>
    /// <returns>浅表拷贝对象</returns>
     public object Clone()
    {
        // This is a shallow copy, so textures and strings are shared with the original.
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Identity is UserID alone, so two default users (both -1) compare equal; a null other throws.
    /// </summary>
    public bool Equals(UserInfo other)
    {
        return this.UserID == other.UserID;
    }
    #endregion
}
