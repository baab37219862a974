/// <summary>
/// One role on the role-select screen, created with its server role id, no seat, NoState and not
/// selected. RoleId is fixed after construction, while seat, direction, state, selection, level and
/// current experience stay writable. The constructor never sets SeatDirection, so it holds the
/// enum's default value until assigned.
/// </summary>
public class JlhsRoleModelInRoleVO : JlhsRoleModel
{
    protected bool isSelected = false;

    #region 方法
    public JlhsRoleModelInRoleVO(int roleId)
    {
        // JlhsRoleModelList.Init passes the dictionary keys 0 to 4 as role ids, so each entry's
        // key and RoleId match.
        this.roleId = roleId;
        seatIndex = JlhsRoleSeatIDEnum.NoSeat;
        currectStatus = JlhsRoleStateEnum.NoState;
        isSelected = false;
    }
    #endregion

    #region Getter/Setter

    /// <summary>
    /// 在服务端的ID
    /// </summary>
    public int RoleId
    {
        get { return roleId; }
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
    /// 游戏状态
    /// </summary>
    public JlhsRoleStateEnum CurrectStatus
    {
        get { return currectStatus; }
        set { currectStatus = value; }
    }
    /// <summary>
    /// 是否被选择
    /// </summary>
    public bool IsSelected
    {
        get { return isSelected; }
        set { isSelected = value; }
    }
    /// <summary>
    /// 玩家等级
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
    #endregion
}
