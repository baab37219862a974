/// <summary>
/// The members of GlobalClass typed by the hall part's shop and advert classes (HallShop.Shop,
/// AdvertisementList); kept apart so GlobalClass builds before HallShop.cs / AdvertisementManager.cs do.
/// </summary>
public static partial class GlobalClass
{
    /// <summary>The shop page shown (image, consumable, mahjong-only or own props).</summary>
    public static HallShop.Shop ShopSelect = HallShop.Shop.xingxiang;

    /// <summary>The hall's adverts.</summary>
    public static AdvertisementList AdvertisList = new AdvertisementList();
}
