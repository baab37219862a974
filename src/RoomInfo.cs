using System;

/// <summary>
/// 房间信息：一个游戏房间（大厅的房间列表里的一项，由服务器的 GameRoomInfo 转来）。
/// Two entries are the same room when their RoomIDs match; the list sorts by RoomID.
/// </summary>
public class RoomInfo : IComparable<RoomInfo>, IEquatable<RoomInfo>
{
    public int RoomID;
    public int GameID;
    public string RoomName = string.Empty;
    /// <summary>Room (game) server address and port.</summary>
    public string ServiceIP = string.Empty;
    public int ServicePort;
    /// <summary>Base stake of the room.</summary>
    public int Coin;
    public int Maxuser;
    public int OnlineUser;
    /// <summary>True for a one-round (yiquan) room.</summary>
    public bool Yiquan;
    /// <summary>Money needed to enter, sign-up fee and table tax.</summary>
    public int LimitMoney;
    public int ApplyMoney;
    public int Tax;
    /// <summary>Match room and its start and end time.</summary>
    public bool bMatchRoom;
    public string BeginTime = string.Empty;
    public string EndTime = string.Empty;

    public bool Equals(RoomInfo other)
    {
        return other != null && other.RoomID == RoomID;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as RoomInfo);
    }

    public override int GetHashCode()
    {
        return RoomID.GetHashCode();
    }

    public int CompareTo(RoomInfo other)
    {
        return other == null ? 1 : RoomID.CompareTo(other.RoomID);
    }

    public override string ToString()
    {
        return RoomName + "(" + RoomID + ")";
    }
}
