using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FifaJiekaByToken.Util
{
    public class HttpPostHelper
    {
        /// <summary>
        /// A client that goes through the given proxy address, or the process proxy when none is
        /// given.
        /// </summary>
        public static Task<HttpClient> Post(string proxy)
        {
            var handler = new HttpClientHandler();
            if (!string.IsNullOrEmpty(proxy))
            {
                handler.Proxy = new WebProxy(proxy);
                handler.UseProxy = true;
            }
            return Task.FromResult(new HttpClient(handler));
        }
    }
}
