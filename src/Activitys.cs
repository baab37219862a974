/// <summary>
/// 活动页地址：大厅广告条与退出广告点击后打开的网页。Empty (the default) means no activity is
/// running, and a click on the advert opens nothing (AdvertisementView checks for that).
/// </summary>
public static class Activitys
{
    /// <summary>Page the hall's advert banner opens.</summary>
    public static string HallAd_Url = string.Empty;

    /// <summary>Page the advert on the exit frame opens.</summary>
    public static string QuitAd_Url = string.Empty;
}
