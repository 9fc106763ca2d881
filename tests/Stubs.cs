using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;

/// <summary>
/// The stand-in servers that tests/run starts: their address, and the requests they have seen.
/// </summary>
static class Stubs
{
    public static readonly string Address = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("FJB_STUB_PORT") ?? "18080");

    public static List<string> Requests() =>
        JsonConvert.DeserializeObject<List<string>>(new WebClient { Proxy = null }.DownloadString(Address + "/requests"));

    public static string Get(string url) => new WebClient().DownloadString(url);
}
