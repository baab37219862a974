/// <summary>
/// The IDs YBHT_Main.SendsAndHelpers.cs sends its game requests with: the main ID and the assistant IDs. The
/// other senders of this script write the same numbers as literals (SendData(302, 3016),
/// SendData(msg, 302, 3003)), and the assistant IDs are the values of YBHUMessageID.RequestID.
/// </summary>
public partial class YBHT_Main
{
    /// <summary>Main ID of a YBHT game request (NetMessageHead.bMainID).</summary>
    enum RequestID
    {
        /// <summary>The game's own messages go out as 302/xxx (see MessageMainID).</summary>
        ROK_YBHT = 302,
    }

    /// <summary>Assistant ID of a YBHT game request.</summary>
    enum YBHTRequestOPT
    {
        OPT_YBHT_BOMB = (int)YBHUMessageID.RequestID.BOMB,                                 // 3005, BOMB: three cards of one suit played
        OPT_YBHT_REFRECHMYCARD = (int)YBHUMessageID.RequestID.SEND_REFRESHSP,              // 3020, refresh my hand after a reward draw
        OPT_YBHT_REFRSCHTABLECARD = (int)YBHUMessageID.RequestID.SECONDGAME_RESETTABLECARD, // 3002, re-lay the table from the second round on
        OPT_YBHT_SENDSHAKE = (int)YBHUMessageID.RequestID.SENDSHAKE,                       // 3006, SENDSHAKE: shake three cards
        OPT_YBHT_SENDSHAKECS = (int)YBHUMessageID.RequestID.SHAKE_NOTICE,                  // 3024, SENDSHAKECHAOSHI: the shake prompt timed out
        OPT_YBHT_GEN_CHANGE = (int)YBHUMessageID.RequestID.GEN_CHANGE,                     // 3007, GEN_CHANGE: turn the chrysanthemum gen into pi or not
        OPT_YBHT_SENDPRESIDENT = (int)YBHUMessageID.RequestID.SENDPRESIDENT,               // 3009, SENDPRESIDENT: president choice
        OPT_YBHT_TuoGuan = (int)YBHUMessageID.RequestID.DETACHED,                          // 3021, trustee on
        OPT_YBHT_CancelTuoGuan = (int)YBHUMessageID.RequestID.DETACHED_CANCEL,             // 3022, trustee off
        OPT_YBHT_CompareCard = (int)YBHUMessageID.RequestID.GET_COMPARE_CARD_INFO,         // 3023, GET_COMPARE_CARD_INFO
        OPT_YBHT_CHECK = (int)YBHUMessageID.RequestID.ACS_CHECK,                           // 2
        OPT_YBHT_FOLD = (int)YBHUMessageID.RequestID.ACS_FOLD,                             // 4
        GAMEMONEY = (int)YBHUMessageID.RequestID.ACS_GAMEMONEY,                            // 5, GameMoney
    }
}
