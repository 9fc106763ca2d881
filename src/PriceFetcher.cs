/*
 * Returns a player's market price for PC or PS, serving it from a 90-minute cache held in memory
 * and mirrored to a pipe-delimited text file, and otherwise requesting it over HTTP through a
 * client built from a proxy setting. GetPriceAsync normalizes the platform and asks GetLocalPrice
 * first. Only on a miss does it call FetchPriceFromFutbinAsync, and it stores any non-null result
 * with SetLocalPrice. The cache list is shared static state: it is created lazily from the file on
 * the first lookup and rewritten to the file in full on every store, with fileLock guarding every
 * use of it.
 */
using Convert = System.Convert;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using static FifaJiekaByToken.Util.LogHelper;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.Http;
using System.Linq;
using static FifaJiekaByToken.Main;
using FifaJiekaByToken;
using FifaJiekaByToken.Util;

public class PriceFetcher
{
    private static readonly object fileLock = new object();
    /// <summary>
    /// Null until first use; GetLocalPrice fills it from the file, and SetLocalPrice starts it
    /// empty if no lookup has run yet.
    /// </summary>
    private static List<CacheEntry> priceCache = null;
    private static readonly string cachePath = System.IO.Path.Combine(RootPath, "pricesCache.txt");

    class CacheEntry
    {
        public long PlayerResourceId { get; set; }
        public string Platform { get; set; }
        public long Price { get; set; }
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Serialized form of one cache line, read back in GetLocalPrice by splitting on '|'; the
        /// timestamp keeps only minutes, so an entry stored at 10:00:59 reloads as 10:00.
        /// </summary>
        public override string ToString() => $"{PlayerResourceId}|{Platform}|{Price}|{Timestamp:yyyy-MM-dd HH:mm}";
    }
    private static FutbinModel GetLocalPrice(long ID, string platform)
    {
        lock (fileLock)
        {
            if (priceCache == null)
            {

                try
                {
                    // The list is assigned before reading, so a missing file or a bad line stops
                    // the load but keeps the entries read so far, and the file is not read again.
                    priceCache = new List<CacheEntry>();
                    foreach (var line in System.IO.File.ReadLines(cachePath))
                    {
                        var parts = line.Split('|');
                        if (parts.Length >= 4)
                        {
                            var timestamp = DateTime.Parse(parts[3]);
                            // Stale lines are dropped at load: a line saved at 10:00 is kept at
                            // 11:30 (exactly 90 minutes) but skipped at 11:31.
                            if (DateTime.Now - timestamp <= TimeSpan.FromMinutes(90))
                            {
                                priceCache.Add(new CacheEntry
                                {
                                    PlayerResourceId = long.Parse(parts[0]),
                                    Platform = parts[1].ToUpper(),
                                    Price = long.Parse(parts[2]),
                                    Timestamp = timestamp
                                });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog("获取价格缓存失败！" + ex.Message, true);
                }
            }

            // Both sides are uppercased, so platform case never matters; when duplicates exist, the
            // earliest-added entry is the one found.
            var cachedItem = priceCache.FirstOrDefault(x => x.PlayerResourceId == ID && x.Platform.ToUpper() == platform.ToUpper());
            if (cachedItem == null) return null;

            // Entries that were fresh at load can age while the program runs, so expiry is checked
            // again here and the stale entry is removed from memory.
            if (DateTime.Now - cachedItem.Timestamp > TimeSpan.FromMinutes(90))
            {
                priceCache.Remove(cachedItem);
                return null;
            }
            return new FutbinModel() { LCPrice = cachedItem.Price };
        }
    }

    private static void SetLocalPrice(long ID, string platform, long price)
    {
        lock (fileLock)
        {
            if (priceCache == null)
            {
                priceCache = new List<CacheEntry>();
            }

            // Adds without replacing an older entry for the same player and platform.
            priceCache.Add(new CacheEntry
            {
                PlayerResourceId = ID,
                Platform = platform.ToUpper(),
                Price = price,
                Timestamp = DateTime.Now
            });

            // The whole in-memory list is rewritten, so entries dropped as stale at load or lookup
            // also disappear from the file.
            System.IO.File.WriteAllLines(cachePath, priceCache.Select(x => x.ToString()));
        }
    }
    public static async Task<FutbinModel> GetPriceAsync(long ID, string platform, string proxyServer)
    {
        try
        {
            // Any platform other than PC, in any case, maps to PS, so cache keys and requests only
            // ever use these two values.
            platform = platform.ToUpper() == "PC" ? "PC" : "PS";
            var localPrice = GetLocalPrice(ID, platform);
            if (localPrice != null)
            {
                return localPrice;
            }

            var priceData = await FetchPriceFromFutbinAsync(ID, platform, proxyServer);
            if (priceData != null)
            {
                // Only non-null results are cached, so a failed fetch is tried again on the next
                // call.
                SetLocalPrice(ID, platform, priceData.LCPrice);
            }
            return priceData;
        }
        catch (Exception ex)
        {
            ErrorLog("获取价格报错" + ex.Message, true);
            return null;
        }
    }

    public static async Task<FutbinModel> FetchPriceFromFutbinAsync(long ID, string platform, string proxyServer)
    {
        try
        {
            platform = platform.ToUpper() == "PC" ? "PC" : "PS";
            using HttpClient client = await HttpPostHelper.Post(proxyServer);
            var url = $"https://www.futbin.org/futbin/api/{lastUpdateDate}/fetchPriceInformation?playerresource={ID}&platform={platform}";
            HttpResponseMessage response = await client.GetAsync(url);
            // A 403 is only logged; the body is still read and deserialized afterwards.
            if (response.StatusCode == HttpStatusCode.Forbidden)
            {
                ErrorLog("当前IP无法访问futbin,如果开了代理请先关闭", true);
            }
            // 读取响应内容  
            string responseBody = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<FutbinModel>(responseBody);
        }
        catch (System.Exception)
        {
            // Any failure, such as a network or JSON error, becomes null, which GetPriceAsync
            // treats as no price and does not cache.
            return null;
        }
    }
}
