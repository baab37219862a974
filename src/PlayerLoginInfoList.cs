using System;
using System.Collections.Generic;

/// <summary>
/// 登录历史：最近登录的账号，最新的在前；以 ToString() 的字符串存入 PlayerPrefs
/// ("playerlogininfolist")，再由字符串构造函数读回。
/// </summary>
public class PlayerLoginInfoList
{
    private readonly List<PlayerLoginInfo> items = new List<PlayerLoginInfo>();

    public PlayerLoginInfoList()
    {
    }

    /// <summary>Reads the string ToString wrote: records separated by '|', each "name,pwd" in Base64.
    /// Records that can't be read or have no name are skipped.</summary>
    public PlayerLoginInfoList(string saved)
    {
        if (string.IsNullOrEmpty(saved))
        {
            return;
        }
        foreach (string record in saved.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = record.Split(',');
            if (parts.Length < 2)
            {
                continue;
            }
            PlayerLoginInfo p = new PlayerLoginInfo(parts[0], parts[1], true);
            if (p.Name.Length > 0 && !items.Contains(p))
            {
                items.Add(p);
            }
        }
    }

    public int Count
    {
        get { return items.Count; }
    }

    public PlayerLoginInfo this[int index]
    {
        get { return items[index]; }
    }

    /// <summary>Removes the record with the same name, if any.</summary>
    public bool Remove(PlayerLoginInfo p)
    {
        return items.Remove(p);
    }

    public void Insert(int index, PlayerLoginInfo p)
    {
        items.Insert(index, p);
    }

    public void RemoveAt(int index)
    {
        items.RemoveAt(index);
    }

    public override string ToString()
    {
        string[] records = new string[items.Count];
        for (int i = 0; i < items.Count; i++)
        {
            records[i] = items[i].ToString();
        }
        return string.Join("|", records);
    }
}
