/*
 * Holds one chat entry's kind, sender, text and flags; both constructors default the strings to
 * empty and VIP to false.
 */
using UnityEngine;

class ChatMessage
{
    public enum ChatType
    {
        IGNORE = 0,
        SYSTEM,
        PUBLICCHAT,
        PRIVATECHAT,
        LABA,
        JOIN,
        LEAVE,
        JIESUAN
    };
    
    public ChatType type;
    public string name;
    /// <summary>
    /// Neither constructor sets time, so it stays null until assigned.
    /// </summary>
    public string time;
    public string message;
    public int flag;
    public bool IsVIP;

    public ChatMessage()
    {
        type = ChatType.IGNORE;
        name = string.Empty;
        message = string.Empty;
        IsVIP = false;
    }

    public ChatMessage(ChatType type, string message)
    {
        this.type = type;
        this.name = string.Empty;
        // A null message is stored as empty.
        this.message = message ?? string.Empty;
        IsVIP = false;
    }
}
