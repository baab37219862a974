using System;

/// <summary>
/// 掼蛋英豪人物数据模型类
/// </summary>
public class YbhsRoleModel : IDisposable
{
    #region 数据成员

    /// <summary>
    /// 英豪的角色ID
    /// </summary>
    protected int roleId;
    /// <summary>
    /// 英豪所在座位的座位号
    /// </summary>
    protected YbhsRoleSeatIDEnum seatIndex;
    /// <summary>
    /// 人物对应的朝向
    /// </summary>
    protected DeskDircetion seatDirection;
    /// <summary>
    /// 英豪当前状态
    /// </summary>
    protected YbhsRoleStateEnum currectStatus;
    /// <summary>
    /// 英豪等级
    /// </summary>
    protected int level;
    /// <summary>
    /// 英豪当前经验值
    /// </summary>
    protected int currectExp;
    /// <summary>
    /// 总经验值
    /// </summary>
    protected int totalExp;
    /// <summary>
    /// 钱包
    /// </summary>
    protected int walletMoney;

    /// <summary>
    /// 英豪当前神迹币
    /// </summary>
    protected float shenqibi;

    /// <summary>
    /// 赢牌次数
    /// </summary>
    protected int counterWin;
    /// <summary>
    /// 输牌次数
    /// </summary>
    protected int counterLost;
    /// <summary>
    /// 平局次数
    /// </summary>
    protected int counterTie;
    /// <summary>
    /// 逃跑次数
    /// </summary>
    protected int counterEscape;

    /// <summary>
    /// 是否是VIP
    /// </summary>
    protected bool isVIP;

    /// <summary>
    /// 已经释放标记 true已经释放 false尚未释放
    /// </summary>
    bool isDisposed;

    #endregion


    #region 构造析构方法

    /// <summary>
    /// 构造方法
    /// </summary>
    public YbhsRoleModel()
    {
    }

    #endregion


    #region Dispose

    /// <summary>
    /// 获取已经释放标记
    /// </summary>
    public bool IsDisposed
    {
        get { return isDisposed; }
    }

    /// <summary>
    /// 释放对象
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 释放对象
    /// </summary>
    /// <param name="Diposing">用户标记</param>
    protected void Dispose(bool Diposing)
    {
        // Nothing owned needs releasing, so Dispose only sets the flag. Dispose(bool) is not
        // virtual, so both subclasses share this empty cleanup.
        if (!isDisposed && Diposing)
        {
        }

        isDisposed = true;
    }

    /// <summary>
    /// 析构方法
    /// </summary>
    ~YbhsRoleModel()
    {
        Dispose(false);
    }

    #endregion
}
/// <summary>
/// 选择英豪界面中的人物数据类
/// </summary>
public class YbhsRoleModelInRoleVO : YbhsRoleModel
{
    #region 数据成员

    /// <summary>
    /// 是否选定
    /// </summary>
    protected bool isSelected;

    #endregion


    #region 构造析构方法

    /// <summary>
    /// 构造方法
    /// </summary>
    public YbhsRoleModelInRoleVO(int roleId)
    {
        // The base constructor sets nothing, so level, experience, money and counters all start at
        // zero. RoleId has no setter, so the id fixed here is permanent for this object.
        this.roleId = roleId;
        // Until the player picks this role it has no seat and no state.
        seatIndex = YbhsRoleSeatIDEnum.NoSeat;
        currectStatus = YbhsRoleStateEnum.NoState;

        isSelected = false;
    }

    #endregion


    #region 属性

    /// <summary>
    /// 英豪的角色ID
    /// </summary>
    public int RoleId
    {
        get { return roleId; }
    }

    /// <summary>
    /// 英豪所在座位的座位号
    /// </summary>
    public YbhsRoleSeatIDEnum Seat
    {
        get { return seatIndex; }
        set { seatIndex = value; }
    }

    /// <summary>
    /// 人物对应的朝向
    /// </summary>
    public DeskDircetion SeatDirection
    {
        get { return seatDirection; }
        set { seatDirection = value; }
    }

    /// <summary>
    /// 英豪当前状态
    /// </summary>
    public YbhsRoleStateEnum CurrectStatus
    {
        get { return currectStatus; }
        set { currectStatus = value; }
    }

    /// <summary>
    /// 是否选定
    /// </summary>
    public bool IsSelected
    {
        get { return isSelected; }
        set { isSelected = value; }
    }

    /// <summary>
    /// 英豪等级
    /// </summary>
    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    /// <summary>
    /// 英豪当前经验值
    /// </summary>
    public int CurrectExp
    {
        get { return currectExp; }
        set { currectExp = value; }
    }

    #endregion
}
/// <summary>
/// 场景中的人物数据类
/// </summary>
public class YbhsRoleModelInScenes : YbhsRoleModel
{
    #region 数据成员

    /// <summary>
    /// 是否能定牌，true可以定牌 false不能
    /// 当剩余牌为2、3、4、5、6的情况下，最先出完牌的玩家为专业，可定顶的牌，另外两位为闲家
    /// 剩2张，最后一次出牌后，起始攻引者可以选择定牌或者投降
    /// 剩3张，最后一次出牌后，前两张也可以选择定牌或者投降
    /// 剩4张，最后一次出牌后，前三张也可以选择定牌或者投降
    /// 剩5张，最后一次出牌后，前四张也可以选择定牌或者投降
    /// 剩6张，最后一次出牌后，前五张也可以选择定牌或者投降
    /// 注：因为在1、2名结束后才可以定牌，而且出牌权在下家手上，过牌与否不会改变出牌权
    /// </summary>
    protected bool canDingPai;

    /// <summary>
    /// 是否已经定牌（只有当玩家定牌后才显示红框 3,5位可定牌，用户可定顶的牌）true已经定牌 false没有定牌
    /// </summary>
    protected bool hasDingPai;

    /// <summary>
    /// 是否能投降 true可以投降 false不行
    /// 当剩余牌为2、3、4、5、6的情况下，最先出完牌的玩家为专业，可定顶的牌，另外两位为闲家
    /// 剩2张，最后一次出牌后，起始攻引者可以选择定牌或者投降
    /// 剩3张，最后一次出牌后，前两张也可以选择定牌或者投降
    /// 剩4张，最后一次出牌后，前三张也可以选择定牌或者投降
    /// 剩5张，最后一次出牌后，前四张也可以选择定牌或者投降
    /// 剩6张，最后一次出牌后，前五张也可以选择定牌或者投降
    /// 注：因为在1、2名结束后才可以投降，而且出牌权在下家手上，过牌与否不会改变出牌权
    /// </summary>
    protected bool canSurrender;

    /// <summary>
    /// 是否已经投降 true已经投降 false没有投降
    /// </summary>
    protected bool hasSurrender;

    /// <summary>
    /// 叫牌超时次数
    /// </summary>
    protected int countOverTime;

    /// <summary>
    /// 是否在托管
    /// </summary>
    protected bool isTuoGuan;

    #endregion


    #region 构造析构方法

    /// <summary>
    /// 构造方法
    /// </summary>
    public YbhsRoleModelInScenes(int seatIndex)
    {
        // -1 means no role is bound yet; BindRole or BindDefauleRole replaces it.
        roleId = -1;
        // The int seat is cast straight to the seat enum and also used to look up the facing
        // direction, so both come from the same index here.
        this.seatIndex = (YbhsRoleSeatIDEnum)seatIndex;
        this.seatDirection = YbhsGameConfigData.GetPlayerDirection(seatIndex);
        currectStatus = YbhsRoleStateEnum.NoState;

        canDingPai = false;
        canSurrender = false;
        hasDingPai = false;
        hasSurrender = false;
        countOverTime = 0;
        isTuoGuan = false;
    }

    #endregion


    #region 通用方法

    /// <summary>
    /// 绑定显示默认人物
    /// </summary>
    public void BindDefauleRole()
    {
        BindRole(0, YbhsRoleStateEnum.SelectRole);
    }

    /// <summary>
    /// 绑定显示人物
    /// </summary>
    /// <param name="roleId">人物id</param>
    /// <param name="status">状态</param>
    public void BindRole(int roleId, YbhsRoleStateEnum status)
    {
        this.roleId = roleId;
        // Only the id and state change; stats keep their previous values until Update is called.
        currectStatus = status;
    }

    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    public void InitGameData()
    {
        // Per-round reset. Only the ding and surrender flags are cleared, so CountOverTime,
        // IsTuoGuan, the bound role and all stats carry over to the next round.
        canDingPai = false;
        canSurrender = false;
        hasDingPai = false;
        hasSurrender = false;
    }

    /// <summary>
    /// 将对应的userinfo的数据更新到英豪的数据列表中，当userInfo变更时，需要调用该方法
    /// </summary>
    /// <param name="user">userInfo</param>
    public void Update(UserInfo user)
    {
        // user must not be null. Level, CurrectExp and IsVIP are not refreshed here and keep
        // whatever was last set through their properties. UserInfo.MidCount is stored as the tie
        // count.
        this.totalExp = user.Experience;
        this.shenqibi = user.ShenqiBi;
        this.walletMoney = user.WalletMoney;
        this.counterWin = user.WinCount;
        this.counterTie = user.MidCount;
        this.counterLost = user.LoseCount;
        this.counterEscape = user.EscapeCount;
    }

    #endregion


    #region 属性

    /// <summary>
    /// 英豪的角色ID
    /// </summary>
    public int RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }

    /// <summary>
    /// 英豪所在座位的座位号
    /// </summary>
    public YbhsRoleSeatIDEnum Seat
    {
        // Setting Seat leaves SeatDirection unchanged; reassign both together to keep them in
        // step.
        get { return seatIndex; }
        set { seatIndex = value; }
    }

    /// <summary>
    /// 人物对应的朝向
    /// </summary>
    public DeskDircetion SeatDirection
    {
        get { return seatDirection; }
        set { seatDirection = value; }
    }

    /// <summary>
    /// 英豪当前状态
    /// </summary>
    public YbhsRoleStateEnum CurrectStatus
    {
        get { return currectStatus; }
        set { currectStatus = value; }
    }

    /// <summary>
    /// 英豪等级
    /// </summary>
    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    /// <summary>
    /// 英豪当前经验值
    /// </summary>
    public int CurrectExp
    {
        get { return currectExp; }
        set { currectExp = value; }
    }

    /// <summary>
    /// 总经验值
    /// </summary>
    public int TotalExp
    {
        get { return totalExp; }
        set { totalExp = value; }
    }

    /// <summary>
    /// 是否能定牌，true可以定牌 false不能
    /// 当剩余牌为2、3、4、5、6的情况下，最先出完牌的玩家为专业，可定顶的牌，另外两位为闲家
    /// 剩2张，最后一次出牌后，起始攻引者可以选择定牌或者投降
    /// 剩3张，最后一次出牌后，前两张也可以选择定牌或者投降
    /// 剩4张，最后一次出牌后，前三张也可以选择定牌或者投降
    /// 剩5张，最后一次出牌后，前四张也可以选择定牌或者投降
    /// 剩6张，最后一次出牌后，前五张也可以选择定牌或者投降
    /// 注：因为在1、2名结束后才可以定牌，而且出牌权在下家手上，过牌与否不会改变出牌权
    /// </summary>
    public bool CanDingPai
    {
        get { return canDingPai; }
        // Set independently of HasDingPai. Nothing in this class checks that a seat marked as
        // having dinged was allowed to.
        set { canDingPai = value; }
    }

    /// <summary>
    /// 是否能投降 true可以投降 false不行
    /// 当剩余牌为2、3、4、5、6的情况下，最先出完牌的玩家为专业，可定顶的牌，另外两位为闲家
    /// 剩2张，最后一次出牌后，起始攻引者可以选择定牌或者投降
    /// 剩3张，最后一次出牌后，前两张也可以选择定牌或者投降
    /// 剩4张，最后一次出牌后，前三张也可以选择定牌或者投降
    /// 剩5张，最后一次出牌后，前四张也可以选择定牌或者投降
    /// 剩6张，最后一次出牌后，前五张也可以选择定牌或者投降
    /// 注：因为在1、2名结束后才可以投降，而且出牌权在下家手上，过牌与否不会改变出牌权
    /// </summary>
    public bool CanSurrender
    {
        get { return canSurrender; }
        set { canSurrender = value; }
    }

    /// <summary>
    /// 是否已经定牌（只有当玩家定牌后才显示红框 3,5位可定牌，用户可定顶的牌）true已经定牌 false没有定牌
    /// </summary>
    public bool HasDingPai
    {
        get { return hasDingPai; }
        set { hasDingPai = value; }
    }

    /// <summary>
    /// 是否已经投降 true已经投降 false没有投降
    /// </summary>
    public bool HasSurrender
    {
        get { return hasSurrender; }
        set { hasSurrender = value; }
    }

    /// <summary>
    /// 叫牌超时次数
    /// </summary>
    public int CountOverTime
    {
        get { return countOverTime; }
        // Not cleared by InitGameData; the count keeps growing across rounds unless reset through
        // this setter.
        set { countOverTime = value; }
    }

    /// <summary>
    /// 是否在托管
    /// </summary>
    public bool IsTuoGuan
    {
        get { return isTuoGuan; }
        // Also survives InitGameData, so a seat stays in trustee mode into the next round until
        // set back.
        set { isTuoGuan = value; }
    }

    /// <summary>
    /// 钱包
    /// </summary>
    public int WalletMoney
    {
        get { return walletMoney; }
        set { walletMoney = value; }
    }

    /// <summary>
    /// 英豪当前神迹币
    /// </summary>
    public float ShenQiBi
    {
        get { return shenqibi; }
        set { shenqibi = value; }
    }

    /// <summary>
    /// 赢牌次数
    /// </summary>
    public int CounterWin
    {
        get { return counterWin; }
        set { counterWin = value; }
    }

    /// <summary>
    /// 输牌次数
    /// </summary>
    public int CounterLost
    {
        get { return counterLost; }
        set { counterLost = value; }
    }

    /// <summary>
    /// 平局次数
    /// </summary>
    public int CounterTie
    {
        get { return counterTie; }
        set { counterTie = value; }
    }

    /// <summary>
    /// 逃跑次数
    /// </summary>
    public int CounterEscape
    {
        get { return counterEscape; }
        set { counterEscape = value; }
    }

    /// <summary>
    /// 是否是VIP
    /// </summary>
    public bool IsVIP
    {
        get { return isVIP; }
        set { isVIP = value; }
    }

    #endregion
}
