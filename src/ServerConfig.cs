using System.Net.Http;
using Hx.SocksHelper;
using Newtonsoft.Json;
using PuppeteerSharp;

public class
ServerConfig
{
    public static string ServerName;
    public static string ServerToken;
    public static string ServerEndpoint;
}
