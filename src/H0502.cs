/// <summary>
/// Main message ID of the mahjong game's own requests (Dzmj_Main sends its play requests under it;
/// the assistant IDs are DzmjMessageID.RequestID).
/// </summary>
public enum H0502
{
    MdmGame = 302,
}
