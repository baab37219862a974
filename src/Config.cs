using System;
using System.IO;
using LitJson;

/// <summary>
/// 客户端配置：the hall settings in Config/Config.xml (server address, port, zone, extension
/// name, heartbeat, web pages), read once and queried by XPath, e.g.
/// <c>Config.GetInstance().GetNodeValue("Config/Hall/ServerIp")</c>. A missing node gives "".
/// </summary>
public class Config
{
    /// <summary>配置文件的位置，相对工作目录。</summary>
    public const string CONFIG_FILE = "Config/Config.xml";

    /// <summary>各游戏的快捷聊天短语与等级表（JSON，以游戏编号为键），相对工作目录。</summary>
    public const string GAME_CHAT_FILE = "Config/GameChatConfig.json";
    public const string GAME_LEVEL_FILE = "Config/GameLevelConfig.json";

    private static Config instance;
    private readonly string xml;

    private Config(string path)
    {
        xml = XmlHelper.GetXml(path);
    }

    public static Config GetInstance()
    {
        if (instance == null)
        {
            instance = new Config(FindFile(CONFIG_FILE));
        }
        return instance;
    }

    /// <summary>节点的文本，例如 "Config/Hall/ZoneName"；没有该节点时为空字符串。</summary>
    public string GetNodeValue(string nodePath)
    {
        if (string.IsNullOrEmpty(xml))
        {
            return string.Empty;
        }
        return XmlHelper.Read(xml, nodePath, string.Empty).Trim();
    }

    /// <summary>A JSON settings file (found as FindFile finds it) read into T.</summary>
    public static T ReadJson<T>(string relativePath)
    {
        return JsonMapper.ToObject<T>(File.ReadAllText(FindFile(relativePath)));
    }

    /// <summary>
    /// The settings file as found: the relative path when it exists under the working directory,
    /// else the first folder above the program's own folder that holds it, else the relative path
    /// unchanged (loading then fails and is logged).
    /// </summary>
    public static string FindFile(string relativePath)
    {
        if (File.Exists(relativePath))
        {
            return relativePath;
        }
        try
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null)
            {
                string candidate = Path.Combine(dir.FullName, relativePath);
                if (File.Exists(candidate))
                {
                    return candidate;
                }
                dir = dir.Parent;
            }
        }
        catch (Exception)
        {
        }
        return relativePath;
    }
}
