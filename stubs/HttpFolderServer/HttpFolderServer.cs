// Stand-in for the web server behind the update check (AppUpdate.config's updateServerUrl): a plain HTTP listener on this machine that serves the files of one folder (GameUpdateEX's version check and downloads).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace HttpFolderServerStandIn
{
    /// <summary>
    /// Serves FOLDER/PATH for GET http://HOST:PORT/PATH (the query string is ignored), 404 when there
    /// is no such file. Only 127.0.0.1 / localhost are accepted. One server at a time; Start replaces it.
    /// </summary>
    public static class HttpFolderServer
    {
        static HttpListener listener;
        static string root;

        /// <summary>Starts serving folder on http://host:port/ (host must be this machine).</summary>
        public static void Start(string host, int port, string folder)
        {
            if (host != "127.0.0.1" && host != "localhost")
                throw new ArgumentException("the update server stand-in serves this machine only, not " + host);
            Stop();
            root = Path.GetFullPath(folder);
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
            listener.Start();
            var l = listener;
            new Thread(() => Serve(l)) { IsBackground = true, Name = "HttpFolderServer" }.Start();
        }

        /// <summary>Stops the server (nothing when none runs).</summary>
        public static void Stop()
        {
            var l = listener;
            listener = null;
            if (l == null) return;
            try { l.Stop(); l.Close(); } catch (Exception) { }
        }

        static void Serve(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    string rel = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
                    string path = Path.GetFullPath(Path.Combine(root, rel));
                    if (!path.StartsWith(root) || !File.Exists(path))
                    {
                        ctx.Response.StatusCode = 404;
                    }
                    else
                    {
                        byte[] bytes = File.ReadAllBytes(path);
                        ctx.Response.ContentLength64 = bytes.Length;
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception) { ctx.Response.StatusCode = 500; }
                finally { try { ctx.Response.Close(); } catch (Exception) { } }
            }
        }
    }
}
