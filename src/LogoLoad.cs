/*
 * Returns a player's avatar texture. When the logo name is empty, or is the default file matching
 * the sex flag, it returns a bundled head image. Otherwise it downloads the file into
 * ConfigConstant.HALL_USER_LOGO, reads it back from disk and decodes it.
 */
using System;
using System.IO;
using UnityEngine;
using static AssetsLoader;

public class LogoLoad
{
    /// <summary>
    /// 获取头像
    /// </summary>
    public static Texture2D GetLogo(string userlogo, int userid, Boolean sex)
    {
        Texture2D texture = null;
        if (string.IsNullOrEmpty(userlogo) || (userlogo.Equals("boy.jpg") && sex)
            || (userlogo.Equals("girl.jpg") && !sex))
        {
            if (sex)
                texture = LoadingRes.images["head_boy"] as Texture2D;
            else
                texture = LoadingRes.images["head_girl"] as Texture2D;

            return texture;
        }
        // Integer division buckets the path by id: userid 1234567 gives "1/1234/1234567/" followed
        // by userlogo. A mismatched default, such as "boy.jpg" with sex false, is downloaded like
        // any other name.
        string url = UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + "Uploads/UserImage/" +
           Convert.ToInt32(userid) / 1000000 + "/" + Convert.ToInt32(userid) / 1000 + "/" +
           userid.ToString() + "/" + userlogo;
        //下载目录
        if (!Directory.Exists(ConfigConstant.HALL_USER_LOGO))
        {
            Directory.CreateDirectory(ConfigConstant.HALL_USER_LOGO);
        }
        WebClient client = new WebClient();
        string personalmodelfile = client.DownloadImage(url, ConfigConstant.HALL_USER_LOGO);
        byte[] bytes = FileOperation.read(personalmodelfile);

        // LoadImage resizes the texture to the decoded image's dimensions.
        texture = new Texture2D(80, 100);
        texture.LoadImage(bytes);
        return texture;
    }
}
