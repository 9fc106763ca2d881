/*
 * Static cache of EzSbcResolve objects keyed by int, next to a static directory string; because it
 * is a ConcurrentDictionary, several threads can read and write it without extra locking.
 */
using System.Collections.Concurrent;
using System.Net.Http;
using FifaJiekaByToken.models.sbc;
using FifaJiekaByToken.models.sbc.easySbc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class SbcResolveStore
{
    private static readonly string cacheDirectory;
    public static ConcurrentDictionary<int, EzSbcResolve> ResolveCache;
}
