/// <summary>
/// 配置文件与本地缓存目录。Paths are relative to the working directory the client runs in (the
/// repository root for the player); the settings files are looked up there first and then in the
/// folders above the program (see Config.FindFile).
/// </summary>
public static class ConfigConstant
{
    /// <summary>网址配置文件（UrlConfig 读取：URlConfig/IndexUrl, URlConfig/RegUrl）。</summary>
    public static readonly string URL_CONFIG_PATH = Config.FindFile("Config/UrlConfig.xml");

    /// <summary>用户头像的下载目录（以 / 结尾：WebClient 直接拼接文件名）。</summary>
    public const string HALL_USER_LOGO = "Cache/UserLogo/";

    /// <summary>大厅广告图片的下载目录（以 / 结尾）。</summary>
    public const string HALL_AD_DIRECTORY = "Cache/Advertisement/";
}
