/// <summary>
/// 一圈赛房间的筹码：每个一圈（yiquan）房间开局时每位玩家的筹码数。
/// </summary>
public class CircleRoomChip
{
    public int uRoomID;
    public int chip;
}
