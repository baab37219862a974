/*
 * Holds banner advertisements and draws the hall's advertisement buttons with Unity's
 * immediate-mode GUI. Advertisement is a plain record of an id, a texture and a click-through
 * link. AdvertisementList wraps a List<Advertisement> with bounds-checked edits that log
 * exceptions through Common.Log instead of throwing. AdvertisementView asks the configured
 * Config/Hall/AdvertisementUrl for each advertisement's XML description, loads the image from the
 * HALL_AD_DIRECTORY folder into a texture and appends the result to GlobalClass.AdvertisList. Its
 * show methods draw buttons from preloaded resource images and open the URLs held in Activitys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 单个广告
/// </summary>
public class Advertisement
{
    private int id;
    private Texture2D texture2D;
    private string url;
    /// <summary>
    /// 构造函数
    /// </summary>
    public Advertisement()
    {
        this.id = -1;
        this.texture2D = null;
        this.url = string.Empty;
    }
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    /// <param name="url"></param>
    public Advertisement(int id, Texture2D texture, string url)
    {
        this.id = id;
        this.texture2D = texture;
        // url must not be null, because Trim is called on it and a null throws
        // NullReferenceException; surrounding whitespace is removed before it is stored.
        this.url = url.Trim();
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    public Texture2D Texture2D
    {
        get 
        {
            return texture2D;
        }
        set { texture2D = value; }
    }
    public string Url
    {
        get { return url; }
        // The setter trims as well, so Url holds no leading or trailing whitespace whichever way
        // it was set; a null value throws here too.
        set { url = value.Trim(); }
    }
}

/// <summary>
/// 广告列表管理类
/// </summary>
public class AdvertisementList
{
    private List<Advertisement> list;
    private int currentIndex;
    /// <summary>
    /// 构造函数
    /// </summary>
    public AdvertisementList()
    {
        list = new List<Advertisement>();
    }
    /// <summary>
    /// 在后方添加广告
    /// </summary>
    /// <param name="ad"></param>
    public void AddAtBack(Advertisement ad)
    {
        try
        {
            list.Add(ad);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }
    /// <summary>
    /// 在前方添加广告
    /// </summary>
    /// <param name="ad"></param>
    public void AddAtFront(Advertisement ad)
    {
        try
        {
            // Delegates to Insert at position 0, which shifts every existing entry up by one.
            // Insert already catches its own exceptions, so this catch only sees failures outside
            // that call.
            Insert(0, ad);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }
    /// <summary>
    /// 更改广告
    /// </summary>
    /// <param name="index"></param>
    /// <param name="ad"></param>
    /// <returns></returns>
    public bool Alert(int index, Advertisement ad)
    {
        bool flag = false;
        try
        {
            int num = list.Count;
            // An out-of-range index returns false and leaves the list untouched, e.g. index 3 on a
            // list of 3.
            if (index < 0 || index >= num)
            {
                return flag;
            }

            // Replaces in place; the count does not change.
            list[index] = ad;
            flag = true;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return flag;
    }
    /// <summary>
    /// 插入广告
    /// </summary>
    /// <param name="index"></param>
    /// <param name="ad"></param>
    public void Insert(int index, Advertisement ad)
    {
        try
        {
            // List.Insert accepts index == Count, which appends. An index below 0 or above Count
            // throws ArgumentOutOfRangeException, which is logged, and the list stays unchanged.
            list.Insert(index, ad);
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }

    /// <summary>
    /// 根据索引值删除广告
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool Delete(int index)
    {
        bool flag = false;
        try
        {
            int num = list.Count;
            if (index < 0 || index >= num)
            {
                return flag;
            }
            list.RemoveAt(index);
            flag = true;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return flag;
    }
    /// <summary>
    /// 根据指定广告删除
    /// </summary>
    /// <param name="ad"></param>
    /// <returns></returns>
    public bool Delete(Advertisement ad)
    {
        bool flag = false;
        try
        {
            // Remove compares with Equals, and Advertisement defines no override, so only the same
            // instance matches, not another object with the same Id.
            if (list.Remove(ad))
            {
                flag = true;
            }
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return flag;
    }
    /// <summary>
    /// 清空广告
    /// </summary>
    /// <returns></returns>
    public bool Clear()
    {
        bool flag = false;
        try
        {
            list.Clear();
            flag = true;
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return flag;
    }

    /// <summary>
    /// 根据索引值返回广告
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Advertisement GetAD(int index)
    {
        Advertisement ad = null;
        try
        {
            int num = list.Count;
            // Any out-of-range index, including every index on an empty list, yields null instead
            // of an exception.
            if (index < 0 || index >= num)
            {
                return ad;
            }
            ad = list[index];
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
        return ad;
    }
    /// <summary>
    /// 根据广告编号返回其在广告列表中的索引
    /// </summary>
    /// <param name="advertisementId"></param>
    /// <returns></returns>
    public int GetIndex(int advertisementId)
    {
        // Builds a throwaway probe that carries only the id; an empty url is passed because the
        // constructor trims it.
        Advertisement ad = new Advertisement(advertisementId, null, string.Empty);

        return GetIndex(ad);
    }
    /// <summary>
    /// 根据指定广告返回其在广告列表中的索引
    /// </summary>
    /// <param name="ad"></param>
    /// <returns></returns>
    public int GetIndex(Advertisement ad)
    {
        int index = -1;
        // The loop does not stop at the first hit, so when Ids repeat the last matching index is
        // returned; -1 means no match. ad must not be null.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Id == ad.Id)
            {
                index = i;
            }
        }
        return index;
    }
    /// <summary>
    /// 获取广告总数
    /// </summary>
    /// <returns></returns>
    public int GetCount()
    {
        return list.Count;
    }
}

/// <summary>
/// 广告管理显示类
/// </summary>
public class AdvertisementView
{
    #region Member Variables
    /// <summary>
    /// Seconds that ChangAd waits.
    /// </summary>
    private int intervalTime;
    private Rect adPosition;
    private int currectIndex;
    private int adCount;
    private string[] contents;
    private GUIStyle adStyle;//广告
    private GUIStyle exitAdStyle;//退出前广告
    private WebClient webClient;

    /// <summary>
    /// Resource key for the quit advertisement image. The cast truncates the float from
    /// Random.Range, so the suffix is 0 unless Range returns exactly 1.
    /// </summary>
    private string flg = "quit_ad_" + (int)UnityEngine.Random.Range(0f, 1f);
    #endregion
    /// <summary>
    /// 构造函数
    /// </summary>
    public AdvertisementView()
    {
        currectIndex = 0;
        intervalTime = 5;
        // Only the length of this array is read: it makes both load loops request ids 1 and 2.
        contents = new string[2] { "1", "2" };
        // Screen rectangle of the hall banner, 688 by 120; its size also gives the starting size
        // of the textures created in the load methods.
        adPosition = new Rect(16, 618, 688, 120);
        webClient = new WebClient();
    }
    /// <summary>
    /// 下载广告
    /// </summary>
    public void downloadAD()
    {
        try
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Creates the cache folder before DownloadImage writes into it.
            if (!System.IO.Directory.Exists(ConfigConstant.HALL_AD_DIRECTORY))
            {
                System.IO.Directory.CreateDirectory(ConfigConstant.HALL_AD_DIRECTORY);
            }

            // index runs from 1 through contents.Length, so with two entries the server is asked
            // for ids 1 and 2, one request each.
            for (int index = 1; index < contents.Length + 1; index++)
            {
                dic.Clear();
                dic.Add("id", index.ToString());

                // Sends the id as a parameter to the configured URL. The XML reply's item node
                // supplies id, itemUrl (the image) and linkUrl (the click target).
                string resultString = webClient.GetResponse(Config.GetInstance().GetNodeValue("Config/Hall/AdvertisementUrl"), dic);
                string id = XmlHelper.Read(resultString, "item", "id");
                string url = XmlHelper.Read(resultString, "item", "itemUrl");
                string linkUrl = XmlHelper.Read(resultString, "item", "linkUrl");
               
                string fileName = webClient.DownloadImage(url, ConfigConstant.HALL_AD_DIRECTORY);
                byte[] image = FileOperation.read(fileName);
                // Texture2D.LoadImage resizes the texture to the decoded image, so the banner size
                // here is only a starting size.
                Texture2D texture = new Texture2D((int)adPosition.width, (int)adPosition.height);
                texture.LoadImage(image);
                // int.Parse throws on a missing or non-numeric id. The outer catch then logs and
                // stops, and the ads already appended stay in the list. Calling again appends
                // again, because AddAtBack does not check for duplicates.
                Advertisement ad = new Advertisement(int.Parse(id), texture, linkUrl);
                GlobalClass.AdvertisList.AddAtBack(ad);
            }
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }

    public void LoadAd()
    {      
        try
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!System.IO.Directory.Exists(ConfigConstant.HALL_AD_DIRECTORY))
            {
                System.IO.Directory.CreateDirectory(ConfigConstant.HALL_AD_DIRECTORY);
            }
            
            string resultString = string.Empty;

            for (int index = 1; index < contents.Length + 1; index++)
            {
                dic.Clear();
                dic.Add("id", index.ToString());

                resultString = string.Empty;
                // Same per-id loop as downloadAD, but the id travels as a query string and the
                // response body is read as UTF-8 through HttpWebRequest.
                string getUrl = Config.GetInstance().GetNodeValue("Config/Hall/AdvertisementUrl") + "?id=" + index.ToString();

                System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(getUrl);

                using (System.Net.HttpWebResponse webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse())
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8))
                    {
                        resultString = reader.ReadToEnd();
                    }
                }

                string id = XmlHelper.Read(resultString, "item", "id");
                string url = XmlHelper.Read(resultString, "item", "itemUrl");
                string linkUrl = XmlHelper.Read(resultString, "item", "linkUrl");

                // The cache path is the folder plus the URL's last segment, and Substring keeps
                // the slash, so an itemUrl ending in img/b.png maps to HALL_AD_DIRECTORY +
                // "/b.png". An existing file is reused, so a changed image with the same name is
                // not fetched again.
                string path = ConfigConstant.HALL_AD_DIRECTORY + url.Substring(url.LastIndexOf('/'));
              
                Texture2D texture = new Texture2D((int)adPosition.width, (int)adPosition.height);
                if (!System.IO.File.Exists(path))
                {
                    // The path returned by DownloadImage replaces the computed one, so the read
                    // below uses the place where the file was actually saved.
                    path = webClient.DownloadImage(url, ConfigConstant.HALL_AD_DIRECTORY);
                }
                byte[] image = FileOperation.read(path);
                
                texture.LoadImage(image);
                Advertisement ad = new Advertisement(int.Parse(id), texture, linkUrl);
                GlobalClass.AdvertisList.AddAtBack(ad);
            }
        }
        catch (Exception e)
        {
            Common.Log(e.Message);
        }
    }
    /// <summary>
    /// 广告显示
    /// </summary>
    public void show()
    {
        if (adStyle == null)
        {
            adStyle = new GUIStyle();
            adStyle.stretchWidth = false;
            adStyle.stretchHeight = false;
        }
        
        // The banner always shows the preloaded hall_ad image; the list built by the load methods
        // is not read here.
        adStyle.normal.background = AssetsLoader.LoadingRes.images["hall_ad"] as Texture2D;
        if (GUI.Button(adPosition, string.Empty, adStyle))
        {
            // With an empty link, a click does nothing.
            if(string.IsNullOrEmpty(Activitys.HallAd_Url))
            {
                return;
            }
            Application.OpenURL(Activitys.HallAd_Url);
        }
    }

    public void ShowAdFrame(int index,Rect rect)
    {
        if(exitAdStyle == null)
            exitAdStyle = new GUIStyle();

        // The style is created once; its background is reassigned from the flg key on every call.
        exitAdStyle.normal.background = AssetsLoader.LoadingRes.images[flg] as Texture2D;
        if(GUI.Button(rect, string.Empty, exitAdStyle))
        {                
            if (string.IsNullOrEmpty(Activitys.QuitAd_Url))
            {
                return;
            }
            Application.OpenURL(Activitys.QuitAd_Url);
        }
    }
    /// <summary>
    /// 切换广告
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator ChangAd()
    {
        // Waits IntervalTime seconds once and then finishes; no index changes here.
        yield return new WaitForSeconds(IntervalTime);
    }
    /// <summary>
    /// 当前广告索引
    /// </summary>
    public int CurrectIndex
    {
        get {
            return currectIndex;
        }
        set
        {
            currectIndex = value;
        }
    }
    /// <summary>
    /// 切换间隔时间
    /// </summary>
    public int IntervalTime
    {
        get
        {
            return intervalTime;
        }
        set
        {
            intervalTime = value;
        }
    }
}
