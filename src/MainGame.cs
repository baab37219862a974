/// <summary>
/// Main message ID of the requests every game sends to the desk (ready, trustee, leave, chat: the
/// 301 the other games write as a number).
/// </summary>
public enum MainGame
{
    ACTION_TOPUBLIC = 301,
}
