/*
 * Lazily created singleton holding two preference flags stored as ints, 0 for false and 1 for
 * true. RegetUserPrefs reloads both from the registry through RegeditOperator, and the properties
 * expose them for reading and writing.
 */
using System.Collections.Generic;

public class UserPrefs
{
    private static UserPrefs instance;
    /// <summary>
    /// 容错处理数值暂时用0 表示False和1 表示True。
    /// </summary>
    private int isAllowChatInSecret;

    /// <summary>
    ///容错处理数值暂时用0 表示False和1 表示True。
    /// </summary>
    private int isAllowInvited;
   
    private UserPrefs()
    { 
    }

    /// <summary>
    /// Creates the instance on the first call and returns the same one afterwards.
    /// </summary>
    public static UserPrefs getInstance()
    {
        if (instance == null)
        {
            instance = new UserPrefs();
        }
        return instance;
    }

    private void RegetUserPrefs()
    {
        string[] keys = { MenuConstant.ALLOW_CHAT_IN_SECRET, MenuConstant.ALLOW_INVITED };
        string error = string.Empty;
        // The indexers below expect both keys in the returned dictionary; a missing key throws
        // KeyNotFoundException instead of falling back to 0.
        Dictionary<string, string> keyValues = global::RegeditOperator.getKeysValue(keys, ref error);
        // A value that does not parse as an integer falls back to 0 and is logged, e.g. "1" gives
        // 1 while empty or non-numeric text gives 0; any other integer, such as 2, is kept as it
        // is.
        if (!int.TryParse(keyValues[MenuConstant.ALLOW_CHAT_IN_SECRET], out this.isAllowChatInSecret))
        {   //如果注册表没有找到对应的数值则设置为默认值
            this.isAllowChatInSecret = 0;
            Common.Log("isAllowChatInSecret:" + isAllowChatInSecret);
        }
        if (!int.TryParse(keyValues[MenuConstant.ALLOW_INVITED], out this.isAllowInvited))
        {   //如果注册表没有找到对应的数值的则设置为默认值
            this.isAllowInvited = 0;

            Common.Log("isAllowInvited" + isAllowInvited);
        }
    }

    /// <summary>
    /// 容错处理数值暂时用0 表示False和1 表示True。
    /// </summary>
    /// <value>The is allow chat in secret.</value>
    public int IsAllowChatInSecret
    {
        get { return isAllowChatInSecret; }
        set { isAllowChatInSecret = value; }
    }

    /// <summary>
    /// 容错处理数值暂时用0 表示False和1 表示True。
    /// </summary>
    /// <value>The is allow invited.</value>
    public int IsAllowInvited
    {
        get { return isAllowInvited; }
        set { isAllowInvited = value; }
    }
}
