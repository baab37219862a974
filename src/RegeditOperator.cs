using System;
using System.Collections.Generic;
using Microsoft.Win32;

/// <summary>
/// 注册表读写：客户端的设置保存在当前用户的 Software\SQGAME 键下。
/// </summary>
public static class RegeditOperator
{
    private const string KeyPath = @"Software\SQGAME";

    /// <summary>
    /// The values of the given names under HKCU\Software\SQGAME. Every asked name is in the result;
    /// a missing value reads as "". When the key can't be read, error holds why.
    /// </summary>
    public static Dictionary<string, string> getKeysValue(string[] keys, ref string error)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        foreach (string k in keys)
        {
            values[k] = string.Empty;
        }
        try
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                if (key == null)
                {
                    error = "注册表项不存在：" + KeyPath;
                    return values;
                }
                foreach (string k in keys)
                {
                    object v = key.GetValue(k);
                    if (v != null)
                    {
                        values[k] = v.ToString();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            error = ex.Message;
        }
        return values;
    }
}
