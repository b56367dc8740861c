// Stand-in for the Unity engine: WWW, a download. There is no network here: a request to one of the maker's host
// names is sent for real only where the setting ATLAS_CONTENT_SERVER (an environment variable, e.g.
// http://127.0.0.1:8080) names a replacement server on this machine, which then gets the request's path and query;
// any other request fails as one to an unreachable host does (error set, isDone true, no data).
// The request starts when the WWW is made, and the answer is there from the next frame on, never in the frame that
// made it (a coroutine that yields the WWW is resumed once it is done), so that runs repeat frame by frame.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        // the maker's hosts the app downloads from: its content server and its movie store; and the page it loads to
        // know it is online (IAPProductManager.SetCurrencyStrings), which the replacement server's own root page stands for
        static readonly string[] makerHosts = { "www.content-host.example", "cdn.example", "www.google.com" };

        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

        readonly int frameMade;
        readonly Task<HttpResponseMessage> request;
        bool finished;
        string errorValue;
        byte[] data = new byte[0];
        Texture2D textureValue;

        public WWW(string url)
        {
            this.url = url;
            frameMade = Time.frameCount;
            string target = replacement(url);
            if (target != null) request = client.GetAsync(target);
            else errorValue = "Couldn't resolve host '" + host(url) + "'";
        }

        public string url { get; private set; }

        public bool isDone
        {
            get
            {
                if (Time.frameCount == frameMade) return false;
                finish();
                return true;
            }
        }

        public float progress { get { return isDone ? 1f : 0f; } }

        public string error { get { return isDone ? errorValue : null; } }

        public byte[] bytes { get { return isDone ? data : new byte[0]; } }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture { get { return textureValue ??= Texture2D.FromImage(bytes); } }

        public void Dispose() { }

        // As Unity's: reserved characters as %xx, spaces as "+".
        public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }

        // Waits for the answer of the request (the server is on this machine) and keeps it.
        void finish()
        {
            if (finished) return;
            finished = true;
            if (request == null) return;
            try
            {
                HttpResponseMessage response = request.GetAwaiter().GetResult();
                data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) errorValue = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception ex)
            {
                errorValue = ex is TaskCanceledException ? "Timed out" : "Couldn't connect to server";
            }
        }

        // The address on the replacement server for a request to the maker's hosts, or null.
        static string replacement(string url)
        {
            string server = Environment.GetEnvironmentVariable("ATLAS_CONTENT_SERVER");
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(server, UriKind.Absolute, out Uri serverUri) || !serverUri.IsLoopback) return null;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || Array.IndexOf(makerHosts, uri.Host) < 0) return null;
            return serverUri.GetLeftPart(UriPartial.Authority) + uri.PathAndQuery;
        }

        static string host(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? uri.Host : url;
        }
    }
}
