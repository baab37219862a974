/// <summary>
/// Values of GlobalClass.KickUserTip, the reason the player was sent back from the desk.
/// </summary>
public static class TipsType
{
    /// <summary>The player sat idle too long at the desk (the other games set the same 2).</summary>
    public const int NoFreeTime = 2;
}
