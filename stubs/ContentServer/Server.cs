// Stand-in for the maker's content server: a tiny static-file HTTP server on 127.0.0.1 serving the files of www/
// beside it (the other-apps and store lists and the promotions of android_tablet_store/ and android_phone_store/ that
// ExternalAssetFunctions reads, placeholder images, and index.html: a root page,
// which also stands for the page the app loads to know it is online). The app's WWW sends
// its requests for the maker's hosts here when the setting ATLAS_CONTENT_SERVER names it (http://127.0.0.1:PORT).
// By hand: `dotnet run --project stubs/ContentServer -- --port 8080` (prints the setting; Ctrl+C stops it);
// in a test: `using var server = ContentServer.Server.Start();` then set ATLAS_CONTENT_SERVER to server.Url.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ContentServer
{
    public sealed class Server : IDisposable
    {
        readonly TcpListener listener;
        readonly string root;

        Server(int port, string root)
        {
            this.root = Path.GetFullPath(root);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(acceptLoop);
        }

        // The address to give ATLAS_CONTENT_SERVER.
        public string Url { get; }

        // Serves the files under root (www/ beside this program by default) on the port (0: any free one).
        public static Server Start(int port = 0, string root = null)
        {
            return new Server(port, root ?? Path.Combine(AppContext.BaseDirectory, "www"));
        }

        public void Dispose() { listener.Stop(); }

        async Task acceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => serve(client));
            }
        }

        // One GET a connection: the file at the request's path (its query ignored), else 404.
        void serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var head = new StringBuilder();
                int b;
                while (!head.ToString().EndsWith("\r\n\r\n") && (b = stream.ReadByte()) >= 0) head.Append((char)b);
                string[] request = head.ToString().Split(' ');
                string path = request.Length > 1 ? Uri.UnescapeDataString(request[1].Split('?')[0]) : "/";
                if (path.EndsWith("/")) path += "index.html";
                string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
                byte[] body;
                string status = "200 OK";
                if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file)) body = File.ReadAllBytes(file);
                else { status = "404 Not Found"; body = Encoding.ASCII.GetBytes("404 Not Found"); }
                string header = "HTTP/1.1 " + status + "\r\nContent-Type: " + type(file, status) + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(header));
                stream.Write(body);
            }
        }

        static string type(string file, string status)
        {
            if (status != "200 OK") return "text/plain";
            switch (Path.GetExtension(file))
            {
                case ".xml": return "text/xml";
                case ".txt": return "text/plain";
                case ".png": return "image/png";
                default: return "application/octet-stream";
            }
        }

        static void Main(string[] args)
        {
            int port = 0;
            int i = Array.IndexOf(args, "--port");
            if (i >= 0 && i + 1 < args.Length) port = int.Parse(args[i + 1]);
            Server server = Start(port);
            Console.WriteLine("ATLAS_CONTENT_SERVER=" + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
