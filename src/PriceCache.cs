using System.IO;

public class PriceCache : CacheBase
{
    
    public int QueryPrice(int itemId, int platformType, string rareFlag, string version)
    {
        return 0;
    }

    private static readonly string priceCachePath = Path.Combine(AppContext.FjbFolderBasePath, "price/futwiz", "priceCashe");
    private static object priceCacheLock = new object();
}
