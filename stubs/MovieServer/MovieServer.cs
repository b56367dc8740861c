// Stand-in for the app's movie server (the content server the bought animation packs are downloaded from; not
// rebuilt): a small file server on 127.0.0.1 that serves the placeholder movie files of a folder (by default
// MovieServer/files beside the built program: files/<pack id>/<movie name>), answering 404 for anything else.
// The app downloads from it when the setting ATLAS_MOVIE_SERVER holds its Url (IAPProductManager.downloadURL);
// without that setting the app asks its own address, which cannot be reached here.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class MovieServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string root;

    // The address to download from, ending in "/".
    public string Url { get; private set; }

    public static MovieServer Start(string folder = null)
    {
        return new MovieServer(folder ?? Path.Combine(AppContext.BaseDirectory, "MovieServer", "files"));
    }

    MovieServer(string folder)
    {
        root = Path.GetFullPath(folder);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (HttpListenerException) { return; }
            catch (ObjectDisposedException) { return; }
            string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
            if (File.Exists(file))
            {
                byte[] bytes = File.ReadAllBytes(file);
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
