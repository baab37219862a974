/*
 * Holds one level-table row: a level number, an experience threshold and a display name. It is
 * ordered against an ExperienceLevel by experience alone.
 */
using System;
using UnityEngine;

public class YbhsGameLevelExp : IComparable<ExperienceLevel>
{
    private int _level;
    private int _experience;
    private string  _levelName;

    public YbhsGameLevelExp(int level, int experience,string levelName)
    {
        _level = level;
        _experience = experience;
        _levelName = levelName;
    }

    /// <summary>
    /// 比较等级高低
    /// </summary>
    /// <param name="obj"></param>
    /// <returns>返回等级前一个大的</returns>
    public int CompareTo(ExperienceLevel obj)
    {
        // Never returns 0. Equal experience, for example 100 against 100, gives -1 just like a
        // smaller value.
        if (Experience > obj.Experience)
        {
            return 1;
        }
        return -1;
    }

    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }

    public int Experience
    {
        get { return _experience; }
        set { _experience = value; }
    }

    public string LevelName
    {
        get {return _levelName; }
        set { _levelName = value; }
    }
}
