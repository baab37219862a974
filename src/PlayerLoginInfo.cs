using System;
using System.Text;

/// <summary>
/// 一条登录记录：账号与密码（记住密码时才有密码）。
/// Two records are the same login when their names match, whatever the password.
/// </summary>
public class PlayerLoginInfo : IEquatable<PlayerLoginInfo>
{
    public string Name;
    public string Pwd;

    /// <summary>
    /// name and pwd as typed; with encoded true both come in the Base64 form ToString writes
    /// (as read back from PlayerPrefs) and are decoded here.
    /// </summary>
    public PlayerLoginInfo(string name, string pwd, bool encoded)
    {
        Name = encoded ? Decode(name) : (name ?? string.Empty);
        Pwd = encoded ? Decode(pwd) : (pwd ?? string.Empty);
    }

    public bool Equals(PlayerLoginInfo other)
    {
        return other != null && string.Equals(other.Name, Name);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as PlayerLoginInfo);
    }

    public override int GetHashCode()
    {
        return (Name ?? string.Empty).GetHashCode();
    }

    /// <summary>"name,pwd" with both parts Base64 of their UTF-8 text, so any character survives.</summary>
    public override string ToString()
    {
        return Encode(Name) + "," + Encode(Pwd);
    }

    static string Encode(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }

    static string Decode(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
        catch (FormatException)
        {
            return string.Empty;
        }
    }
}
