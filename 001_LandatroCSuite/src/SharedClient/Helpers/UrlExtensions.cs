namespace Landatro.CSuite.SharedClient.Helpers
{
    /// <summary>
    /// Host name and port of a server URL (see UrlExtensions.GetHostAndPost).
    /// </summary>
    public class HostInfo
    {
        public string HostName { get; set; }
        public int Port { get; set; }
    }

    public static class UrlExtensions
    {
        /// <summary>
        /// Host and port of a URL with an explicit port, with or without a scheme or path: both
        /// "http://127.0.0.1:5081/" and "127.0.0.1:5081" give 127.0.0.1 and 5081. Null when the URL
        /// names no port.
        /// </summary>
        public static HostInfo GetHostAndPost(this string url)
        {
            string authority = url.Substring(url.IndexOf("://") < 0 ? 0 : url.IndexOf("://") + 3).Split('/')[0];
            int colon = authority.LastIndexOf(':');
            if (colon > 0 && int.TryParse(authority.Substring(colon + 1), out int port))
                return new HostInfo { HostName = authority.Substring(0, colon), Port = port };
            return null;
        }
    }
}
