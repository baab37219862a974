/// <summary>
/// Per-seat player record for the game table. It is created for a fixed seat with no bound player,
/// then bound to a role id and state, refreshed from a UserInfo, and reset between rounds. It adds
/// per-round DingPai and surrender flags, a timeout counter and the TuoGuan flag to the base
/// fields, and exposes everything through read/write properties.
/// </summary>
public class JlhsRoleModelInScenes : JlhsRoleModel
{
    //是否能订牌
    protected bool canDingPai;
    //是否已经订牌
    protected bool hasDingPai;

    //是否能放弃
    protected bool canSurrender;
    //是否已放弃
    protected bool hasSurrender;

    //连续超时次数
    protected int countOverTime = 0;
    //是否处于托管状态
    protected bool isTuoGuan;

    #region 方法
    /// <summary>
    /// The int seat is cast straight to JlhsRoleSeatIDEnum, so seats 0 to 3 rely on that enum's
    /// values lining up; roleId -1 marks the seat as unbound until BindRole.
    /// </summary>
    public JlhsRoleModelInScenes(int seatIndex)
    {
        roleId = -1;
        this.seatIndex = (JlhsRoleSeatIDEnum)seatIndex;
		// Direction is computed once, from GlobalClass.CurrentPlayer at construction, which must
		// already be set. If the local desk index changes later, only the SeatDirection setter
		// updates it.
		seatDirection = JlhsGameConfigData.GetPlayerDirection(seatIndex);
        currectStatus = JlhsRoleStateEnum.NoState;
        canDingPai = false;
        canSurrender = false;
        hasDingPai = false;
        hasSurrender = false;
        countOverTime = 0;
        isTuoGuan = false;
    }

    /// <summary>
    /// 绑定玩家
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="status"></param>
    public void BindRole(int roleId, JlhsRoleStateEnum status)
    {
        this.roleId = roleId;
        currectStatus = status;
    }

	/// <summary>
	/// 重置一局信息
	/// </summary>
    public void InitGameData()
    {
        canDingPai = false;
        canSurrender = false;
        hasDingPai = false;
        hasSurrender = false;
    }

    /// <summary>
    /// 个人信息更新
    /// </summary>
    /// <param name="user"></param>
    public void Update(UserInfo user)
    {
        totalExp = user.Experience;
        shenqibi = user.ShenqiBi;
        walletMoney = user.WalletMoney;
        counterWin = user.WinCount;
        // UserInfo's MidCount feeds the tie counter.
        counterTie = user.MidCount;
        counterLost = user.LoseCount;
        counterEscape = user.EscapeCount;
    }
    #endregion

    #region Getter/Setter
    /// <summary>
    /// 玩家标识
    /// </summary>
    public int RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }
    /// <summary>
    /// 座位
    /// </summary>
    public JlhsRoleSeatIDEnum Seat
    {
        get { return seatIndex; }
        set { seatIndex = value; }
    }
    /// <summary>
    /// 方向
    /// </summary>
	public DeskDircetion SeatDirection
	{
		get { return seatDirection; }
		set { seatDirection = value; }
	}
    /// <summary>
    /// 状态
    /// </summary>
    public JlhsRoleStateEnum CurrectStatus
    {
        get { return currectStatus; }
        set { currectStatus = value; }
    }
    /// <summary>
    /// 等级
    /// </summary>
    public int Level
    {
        get { return level; }
        set { level = value; }
    }
    /// <summary>
    /// 当前经验
    /// </summary>
    public int CurrectExp
    {
        get { return currectExp; }
        set { currectExp = value; }
    }
    /// <summary>
    /// 总经验
    /// </summary>
    public int TotalExp
    {
        get { return totalExp; }
        set { totalExp = value; }
    }
    /// <summary>
    /// 能否定牌
    /// </summary>
    public bool CanDingPai
    {
        get { return canDingPai; }
        set { canDingPai = value; }
    }
    /// <summary>
    /// 能否放弃
    /// </summary>
    public bool CanSurrender
    {
        get { return canSurrender; }
        set { canSurrender = value; }
    }
    /// <summary>
    /// 已订牌
    /// </summary>
    public bool HasDingPai
    {
        get { return hasDingPai; }
        set { hasDingPai = value; }
    }
    /// <summary>
    /// 已放弃
    /// </summary>
    public bool HasSurrender
    {
        get { return hasSurrender; }
        set { hasSurrender = value; }
    }
    /// <summary>
    /// 超时计数
    /// </summary>
    public int CountOverTime
    {
        // Nothing in this class increments or resets it, and InitGameData leaves it as it is.
        get { return countOverTime; }
        set { countOverTime = value; }
    }
    /// <summary>
    /// 是否处于托管状态
    /// </summary>
    public bool IsTuoGuan
    {
        get { return isTuoGuan; }
        set { isTuoGuan = value; }
    }
    /// <summary>
    /// 钱包金额
    /// </summary>
    public int WalletMoney
    {
        get { return walletMoney; }
        set { walletMoney = value; }
    }
    /// <summary>
    /// 神器币
    /// </summary>
    public float ShenQiBi
    {
        get { return shenqibi; }
        set { shenqibi = value; }
    }
    /// <summary>
    /// 胜利次数
    /// </summary>
    public int CounterWin
    {
        get { return counterWin; }
        set { counterWin = value; }
    }
    /// <summary>
    /// 失败次数
    /// </summary>
    public int CounterLost
    {
        get { return counterLost; }
        set { counterLost = value; }
    }
    /// <summary>
    /// 平手次数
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
    /// 是否是会员
    /// </summary>
    public bool IsVIP
    {
        get { return isVIP; }
        set { isVIP = value; }
    }
    #endregion
}
