/*
 * Three static strings for a server's name, token and endpoint, shared by the whole process.
 */
using System.Net.Http;
using Newtonsoft.Json;

public class
ServerConfig
{
    public static string ServerName;
    public static string ServerToken;
    public static string ServerEndpoint;
}
