/// <summary>
/// 掼蛋牌型
/// </summary>
public class YbhsCardTypeEnum
{
}
