/*
 * Creates the game's config data and role list together, and tears down the role list on Dispose.
 * The order of setup matters: the config reads GlobalClass level data, and the role list's seat
 * records read GlobalClass.CurrentPlayer, so both must be set first.
 */
using System;
/// <summary>
/// 定义扬州会玩游戏数据
/// </summary>
public class JlhsGameModel : IDisposable
{
    public JlhsRoleModelList RoleInfo;
    //游戏配置信息
    public JlhsGameConfigData GaneCinfigData;

    public JlhsGameModel()
    {
        isDisposed = false;
        GaneCinfigData = new JlhsGameConfigData();
        RoleInfo = new JlhsRoleModelList();
        RoleInfo.Init();
    }

    #region 虚方法

    private bool isDisposed = false;

    public bool IsDisposed { get { return isDisposed; } }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected void Dispose(bool Diposing) // 析构是从 Dispose(false)
    {
        if (!isDisposed)
        {
            if (Diposing)
            {
            }
            RoleInfo.Dispose();
        }
        isDisposed = true;
    }
    #endregion
}
