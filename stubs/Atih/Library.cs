// Stand-in for the outside library Atih.ePMSI: builds the web proxy of the ePOP client configuration.
using System.Net;

namespace Atih.ePMSI.Tools
{
    public static class Library
    {
        public static IWebProxy CreateProxy(bool useProxy, string host, int port, bool useAuth, string user, string password)
        {
            if (!useProxy) return null;
            WebProxy proxy = new WebProxy(host, port);
            if (useAuth) proxy.Credentials = new NetworkCredential(user, password);
            return proxy;
        }
    }
}
