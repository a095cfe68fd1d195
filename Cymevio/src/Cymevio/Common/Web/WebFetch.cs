using System.Net;

namespace Cymevio.Common.Web
{
    /// <summary>
    /// Reads text from the web.
    /// </summary>
    public class WebFetch
    {
        public string Fetch(string uri)
        {
            using (WebClient client = new WebClient())
                return client.DownloadString(uri);
        }
    }
}
