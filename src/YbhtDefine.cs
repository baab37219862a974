/// <summary>
/// Shared constants: two players, the 20 to 200 range of MinDiZhuBeiShu and MaxDiZhuBeiShu, a float
/// timer of 14, and five ascending chip values.
/// </summary>
public class YbhtDefine
{
    public const int PlayerUserCount = 2;//玩家数

    public const int MinDiZhuBeiShu = 20; //最少抢庄

    public const int MaxDiZhuBeiShu = 200; //最多抢庄

    public const float SZTimer = 14; //投掷时间

    //筹码
    public const int chouMa1 = 10;
    public const int chouMa2 = 30;
    public const int chouMa3 = 100;
    public const int chouMa4 = 500;
    public const int chouMa5 = 5000;

    public const int ChouMaMax = 40;
    public const float ChouMaDis = 0.077426f;
}
