/*
 * Keeps two fixed sets of player records: five role-select entries keyed 0 to 4 and four table
 * seats keyed 0 to 3. The constructor only creates empty dictionaries. Init fills them and must
 * run only once, since a second call adds existing keys and Dictionary.Add throws. Dispose
 * disposes every record and nulls both fields.
 */
using System;
using System.Collections.Generic;

public class JlhsRoleModelList : IDisposable
{
	//角色选取界面的为放到座位上的玩家
	public Dictionary<int, JlhsRoleModelInRoleVO> RolesDataInRoleSelectFrame;
	//已放到座位上的玩家
	public Dictionary<int, JlhsRoleModelInScenes> RolesDataInScenes;

    public JlhsRoleModelList()
    {
        isDisposed = false; 
		RolesDataInRoleSelectFrame = new Dictionary<int, JlhsRoleModelInRoleVO>();
		RolesDataInScenes = new Dictionary<int, JlhsRoleModelInScenes>();
    }

    public void Init()
    {
        //初始化角色选择界面的玩家信息
        for (int i = 0; i < 5; ++i)
        {
            RolesDataInRoleSelectFrame.Add(i, new JlhsRoleModelInRoleVO(i));
        }

        for (int i = 0; i < 4; ++i)
        {
            // Each seat record reads GlobalClass.CurrentPlayer for its direction, so that must be
            // set before Init.
            RolesDataInScenes.Add(i, new JlhsRoleModelInScenes(i));
        }
    }

    /// <summary>
    /// 玩家离开
    /// </summary>
    /// <param name="seat"></param>
    /// <returns>玩家角色标识</returns>
	public int UserLeave(int seat)
	{
		int roleId = -1;		
		return roleId;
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
            // Runs whether or not Diposing is true, so the finalizer path also disposes the
            // records.
            if (RolesDataInRoleSelectFrame.Count > 0)
            {
                JlhsRoleModelInRoleVO roleData = null;
                // The count is taken before any removal because Remove shrinks Count. With 5
                // entries and the live Count as the bound, after keys 0, 1 and 2 are removed Count
                // is 2 and i = 3 ends the loop early. Keys must run 0 to count - 1, or the indexer
                // throws.
                int count = RolesDataInRoleSelectFrame.Count;
                for (int i = 0; i < count; i++)
                {
                    roleData = RolesDataInRoleSelectFrame[i];
                    RolesDataInRoleSelectFrame.Remove(i);
                    roleData.Dispose();
                }

                roleData = null;
            }

            if (RolesDataInScenes.Count > 0)
            {
                JlhsRoleModelInScenes roleData = null;
                int count = RolesDataInScenes.Count;
                for (int i = 0; i < count; i++)
                {
                    roleData = RolesDataInScenes[i];
                    RolesDataInScenes.Remove(i);
                    roleData.Dispose();
                }
            }
            RolesDataInRoleSelectFrame = null;
            RolesDataInScenes = null;
        }
        isDisposed = true;
    }
    ~JlhsRoleModelList()
    {
        Dispose(false);
    }
    #endregion
}
