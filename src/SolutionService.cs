using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using FifaJiekaByToken.models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FifaJiekaByToken.models.sbc.easySbc;

public class SolutionService
{
    private static readonly string ezsbcBasePath = Path.Combine(AppContext.FjbFolderBasePath, "ezsbc");
    public static ConcurrentDictionary<int,EzSbcResolve> SolutionCache = new();
    
    //https://api.easysbc.io/sbcs
    /// <summary>
    /// 获取EzSbc解决方案
    /// </summary>
    /// <returns></returns>
    public static async Task<List<EzSbcResolve>> FetchSolutionsAsync(int[] EzSbcIds,bool excludeBronzePlayers,bool excludeSilverPlayers,bool skipCache = false)
    {
        List<EzSbcResolve> ezSbcResolveList = new List<EzSbcResolve>();
        using HttpClient httpClient = new HttpClient();
        
        var url = "https://api.easysbc.io/sbcs";
        
        for (int i = 0; i < EzSbcIds.Length; i++)
        {
            if (!skipCache && SolutionCache.ContainsKey(EzSbcIds[i]))
            {
                ezSbcResolveList.Add(SolutionCache[EzSbcIds[i]]);
                continue;
            }
            var id = EzSbcIds[i];
            var content = "{\"id\":" + id + ",\"hybrid\":4,\"untradeable\":false,\"excludeGoldPlayers\":false,\"excludeSilverPlayers\":" + excludeSilverPlayers.ToString().ToLower() + ",\"excludeBronzePlayers\":" + excludeBronzePlayers.ToString().ToLower() + ",\"excludeActiveSquad\":false,\"excludeSpecialPlayers\":false,\"excludeObjectivePlayers\":false,\"excludeSbcPlayers\":false,\"includeTransferList\":false,\"prioritizeDuplicates\":false,\"prioritizeSbcStorage\":false,\"includedPlayers\":[],\"excludedPlayers\":[],\"minRating\":null,\"maxRating\":null}";
            var requestBody = new StringContent(content, Encoding.UTF8, "application/json");
            var response = await httpClient.PostAsync(url, requestBody);
            if ((int)response.StatusCode is < 200 or > 299)
            {
                MessageLogger.Log("获取sbc解决方案失败，错误码："+response.StatusCode, true);
                continue;
            }
            var responseString = await response.Content.ReadAsStringAsync();
            
            var jsonObject = JsonConvert.DeserializeObject<EzSbcResolve>(responseString);
            if (jsonObject.players == null || jsonObject.players.Count < 11)
            {
                //一般是这个EzId没有搜集上解决方案
                MessageLogger.Log("", true);
            }
            else
            {
                
                Console.WriteLine(jsonObject);
                ezSbcResolveList.Add(jsonObject);
                //将ezsbc解决方案缓存起来
                SolutionCache.AddOrUpdate(id, jsonObject, (_, _) => jsonObject);
            }
        }
        return ezSbcResolveList;
        
        
    }

    public static async Task<EzSbcResolve?> FetchFirstSolutionAsync(int id,bool excludeBronzePlayers,bool excludeSilverPlayers,bool skipCache = false)
    {
        var ezSbcResolveList = await FetchSolutionsAsync([id],excludeBronzePlayers,excludeSilverPlayers,skipCache);
        if (ezSbcResolveList.Count <= 0) return null;
        return ezSbcResolveList[0];

    }
}
