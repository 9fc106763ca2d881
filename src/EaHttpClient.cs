/*
 * The program's client for the game's web API. Requests go to https://{Host}{path}; Host comes
 * from the FJB_EA_HOST environment variable when it is set (runs point it at this machine), else
 * the game's server. A call that names its own host (the pin event) is sent to that host, or to
 * Host when FJB_EA_HOST is set.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

public class EaHttpClient
{
    static readonly string HostSetting = Environment.GetEnvironmentVariable("FJB_EA_HOST");
    public static string Host = string.IsNullOrEmpty(HostSetting) ? "https://utas.mob.v7.fut.ea.com" : HostSetting;

    static readonly HttpClient client = new HttpClient();

    /// <summary>
    /// Per-account request state; nothing in it is read yet.
    /// </summary>
    public class RequestContext
    {
    }

    public class Response
    {
        /// <summary>HTTP status, 0 when no answer came.</summary>
        public int StatusCode;
        /// <summary>Response body.</summary>
        public string Body;
        /// <summary>Error text: the reason phrase or the exception message.</summary>
        public string Error;
    }

    /// <summary>GET</summary>
    public static Task<Response> Get(string sessionId, string path, string accessToken, RequestContext requestContext, Dictionary<string, string> headers, bool quiet) =>
        Send(HttpMethod.Get, Host, path, null, sessionId, accessToken, headers);

    /// <summary>PUT, used to bid.</summary>
    public static Task<Response> Put(string accessToken, string path, string body, string sessionId, RequestContext requestContext, Dictionary<string, string> headers, bool quiet) =>
        Send(HttpMethod.Put, Host, path, body, sessionId, accessToken, headers);

    /// <summary>
    /// POST. With extra headers the first argument is the host and the fourth the access token,
    /// as the pin event sends them.
    /// </summary>
    public static Task<Response> Post(string accessToken, string path, string body, string sessionId, RequestContext requestContext, Dictionary<string, string> headers, bool quiet)
    {
        if (headers != null)
        {
            var host = string.IsNullOrEmpty(HostSetting) ? "https://" + accessToken : HostSetting;
            return Send(HttpMethod.Post, host, path, body, null, sessionId, headers);
        }
        return Send(HttpMethod.Post, Host, path, body, sessionId, accessToken, headers);
    }

    static async Task<Response> Send(HttpMethod method, string host, string path, string body, string sessionId, string accessToken, Dictionary<string, string> headers)
    {
        var result = new Response();
        try
        {
            var request = new HttpRequestMessage(method, host.TrimEnd('/') + path);
            if (!string.IsNullOrEmpty(sessionId)) request.Headers.TryAddWithoutValidation("X-UT-SID", sessionId);
            if (!string.IsNullOrEmpty(accessToken)) request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + accessToken);
            if (headers != null)
            {
                foreach (var header in headers) request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            using var response = await client.SendAsync(request);
            result.StatusCode = (int)response.StatusCode;
            result.Body = await response.Content.ReadAsStringAsync();
            result.Error = response.IsSuccessStatusCode ? "" : response.ReasonPhrase;
        }
        catch (Exception ex)
        {
            result.Error = ex.Message;
        }
        return result;
    }
}
