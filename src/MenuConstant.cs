/// <summary>
/// 菜单设置在注册表里的键名 (UserPrefs reads them through RegeditOperator; the values are 0 or 1).
/// </summary>
public static class MenuConstant
{
    /// <summary>允许私聊。</summary>
    public const string ALLOW_CHAT_IN_SECRET = "AllowChatInSecret";
    /// <summary>允许邀请。</summary>
    public const string ALLOW_INVITED = "AllowInvited";
}
