/// <summary>
/// 获取URL配置文件
/// </summary>
public class UrlConfig
{
    /// <summary>
    /// One shared instance, created on first read of Instance; its constructor loads the XML from
    /// ConfigConstant.URL_CONFIG_PATH once.
    /// </summary>
    private static UrlConfig _urlConfig;

    private string configPath;
    private string root;
    public UrlConfig()
    {
        configPath = ConfigConstant.URL_CONFIG_PATH;
        root = XmlHelper.GetXml(configPath);
    }
    /// <summary>
    /// 同步获取实例对象
    /// </summary>
    /// <returns></returns>
    public static UrlConfig Instance
    {
        get
        {
            if (_urlConfig == null)
            {
                _urlConfig = new UrlConfig();
            }
            return _urlConfig;
        }
    }
    /// <summary>
    /// 根据节点名称获取相应的值
    /// </summary>
    public  string GetNode(string node)
    {
        // The node is a path such as "URlConfig/IndexUrl", which ShowRightItems joins with a hall
        // config value to form a link.
        string nodeValue = XmlHelper.Read(root, node, string.Empty);
        return nodeValue;
    }
}
