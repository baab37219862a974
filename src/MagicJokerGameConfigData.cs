using System.Collections.Generic;
/// <summary>
/// 游戏配置数据的读取类
/// </summary>
public class MagicJokerGameConfigData
{
	/// <summary>
	/// All times below are in seconds.
	/// </summary>
	private const int selectedRoleTime = 20; //选择角色时间
	private const int readyTime = 20; //单人准备时间
	private const int firstBidCardTime = 10; //第一次下注时间
    private const int secondBidCardTime = 5; //第二次下注时间
    private const int dingCardOrSurrenderTime = 5; //丢牌或亮牌时间
    private const int outCardsTime = 10; //单人出牌时间
    private const int chaCardTime = 3; //单人出牌的倒计时
    private const int gouCardTime = 3; //要牌时间;
	
	private List<ExperienceLevel> updateLevelExpNeed;

	/// <summary>
	/// Initializes a new instance of the <see cref="MagicJokerGameConfigData"/> class.
	/// </summary>
	public MagicJokerGameConfigData()
	{
		Init ();
	}

	/// <summary>
	/// 初始化
	/// </summary>
    public void Init()
    {
		// The table must already be loaded under key "30000003". Otherwise the dictionary lookup
		// throws.
		updateLevelExpNeed = GlobalClass.GameLevelConfig ["30000003"];
    }

	/// <summary>
	/// 根据总经验值计算等级和当前经验(附带进度条)
	/// </summary>
	/// <param name="exp">总经验</param>
	/// <param name="level">等级</param>
	public void GetLevelAndExp(int exp, ref int level, ref int currectExp)
	{
		int levelIndex = 0;
		for(int i = 0; i < updateLevelExpNeed.Count; i++)
		{
			if(exp < updateLevelExpNeed[i].Experience)
			{
				levelIndex = i - 1;
				// The level index is shifted down by one once it reaches 9, but the experience
				// offset on the next line still uses the unshifted index.
				level = updateLevelExpNeed [levelIndex >= 9 ? levelIndex - 1 : levelIndex].Level;
				currectExp = exp - updateLevelExpNeed [levelIndex].Experience;
				break;
			}
			if(i == updateLevelExpNeed.Count - 1)
			{
				level = updateLevelExpNeed [i].Level;
				currectExp = exp - updateLevelExpNeed [i].Experience;
			}
		}
    }

	/// <summary>
	/// 根据等级来获取下次升级所需要的经验值
	/// </summary>
	/// <param name="level">等级</param>
	public int GetNextExpNeed(int currectLevel)
	{
		// Only levels 1 to 9 are answered; anything outside that range returns -1.
		if(currectLevel > 9 || currectLevel < 1)
		{
			return -1;
		}

		return updateLevelExpNeed[currectLevel].Experience;
	}

	/// <summary>
	/// Gets the update level experience need.
	/// </summary>
	/// <value>The update level experience need.</value>
	public List<ExperienceLevel> UpdateLevelExpNeed
	{
		get{ return this.updateLevelExpNeed;}
	}

    //选择角色时间
    public int SelectedRoleTime
    {
        get { return selectedRoleTime; }
    }

    //准备时间
    public int ReadyTime
    {
        get { return readyTime; }
    }

    //第一次下注时间
    public int FirstBidCardTime
    {
        get { return firstBidCardTime; }
    }

    //第二次下注时间
    public int SecondBidCardTime
    {
        get { return secondBidCardTime; }
    }

    //丢牌或亮牌时间
    public int OutCardsTime
    {
        get { return outCardsTime; }
    }

    //单人出牌倒计时
    public int ChaCardTime
    {
        get { return chaCardTime; }
    }

    //单人比牌倒计时
    public int GouCardTime
    {
        get { return gouCardTime; }
    }

    public int DingCardOrSurrenderTime
    {
        get { return dingCardOrSurrenderTime; }
    }
}
