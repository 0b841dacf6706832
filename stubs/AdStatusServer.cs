// Stand-in for the ad-status server the ad SDK asks: an HTTP listener on 127.0.0.1 (a free port,
// started on first use of Url) answering GET /game/getAdEnable/{id}/{version} with AdEnableText and
// GET /game/getInfo/{id} with InfoText, texts that the run sets. Requests keeps each asked path.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EngineStandIn
{
    public static class AdStatusServer
    {
        public static string AdEnableText = "1";
        public static string InfoText = "null,null";
        public static readonly List<string> Requests = new List<string>();
        private static string s_Url;

        /// <summary>The server's address, e.g. http://127.0.0.1:40123, without a trailing slash.</summary>
        public static string Url
        {
            get
            {
                lock (Requests)
                {
                    if (s_Url == null)
                        Start();
                    return s_Url;
                }
            }
        }

        private static void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            s_Url = "http://127.0.0.1:" + port;
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
        }

        private static void Serve(HttpListener listener)
        {
            while (true)
            {
                var context = listener.GetContext();
                var path = context.Request.Url.AbsolutePath;
                string text = null;
                lock (Requests)
                {
                    Requests.Add(path);
                    var parts = path.Trim('/').Split('/');
                    if (context.Request.HttpMethod == "GET" && parts.Length == 4 && parts[0] == "game" && parts[1] == "getAdEnable")
                        text = AdEnableText;
                    else if (context.Request.HttpMethod == "GET" && parts.Length == 3 && parts[0] == "game" && parts[1] == "getInfo")
                        text = InfoText;
                }
                var body = Encoding.UTF8.GetBytes(text ?? "not found");
                context.Response.StatusCode = text == null ? 404 : 200;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        internal static void Reset()
        {
            lock (Requests)
            {
                AdEnableText = "1";
                InfoText = "null,null";
                Requests.Clear();
            }
        }
    }
}
