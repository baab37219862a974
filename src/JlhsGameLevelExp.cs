/// <summary>
/// 经验等级配置项
/// </summary>
public class JlhsGameLevelExp : System.IComparable<ExperienceLevel>
{
    /// <summary>
    /// Backing fields for Level, Experience and LevelName; the setters change them without any
    /// check.
    /// </summary>
    private int _level;
    private int _experience;
    private string _levelName;

    /// <summary>
    /// Stores the three values as given, with no range or ordering check.
    /// </summary>
    public JlhsGameLevelExp(int level, int experience, string levelName)
    {
        _level = level;
        _experience = experience;
        _levelName = levelName;
    }

    /// <summary>
    /// 比较当前配置与要比较配置的经验值的大小
    /// </summary>
    /// <param name="obj"></param>
    /// <returns>大于返回 1 否则 -1</returns>
    public int CompareTo(ExperienceLevel obj)
    {
        // Returns 1 only when this Experience is strictly larger; equal values give -1, so 0 is
        // never returned.
        if (Experience > obj.Experience)
        {
            return 1;
        }
        else
        {
            return -1;
        }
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
        get { return _levelName; }
        set { _levelName = value; }
    }
}
