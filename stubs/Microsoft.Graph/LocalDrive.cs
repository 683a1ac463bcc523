// Part of the stand-in for the Microsoft Graph v4 client library: the local folder that stands for the OneDrive, and a
// small HTTP server on this machine (127.0.0.1, a free port) that answers the items' "@microsoft.graph.downloadUrl"
// with the file's bytes, honouring a Range header as OneDrive's download URLs do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Graph
{
    internal class LocalDrive
    {
        internal const string RootId = "root";

        static readonly object serverLock = new object();
        static readonly HashSet<string> roots = new HashSet<string>();
        static HttpListener server;
        static string serverUrl;

        internal readonly string Root;

        internal LocalDrive(string root)
        {
            Root = root;
        }

        internal static ServiceException NotFound(string what)
        {
            return new ServiceException("itemNotFound", "Item not found: " + what, HttpStatusCode.NotFound);
        }

        /// <summary>The path of an item id ("root" or a path under the drive with '/' or '\' separators).</summary>
        internal string PathOf(string id)
        {
            string path = id == RootId || id == "" ? Root : Path.GetFullPath(Path.Combine(Root, id.Replace('\\', '/').Trim('/').Replace('/', Path.DirectorySeparatorChar)));
            if (path != Root && !path.StartsWith(Root + Path.DirectorySeparatorChar) || !System.IO.File.Exists(path) && !Directory.Exists(path))
            {
                throw NotFound(id);
            }
            return path;
        }

        internal string IdOf(string path)
        {
            return path == Root ? RootId : path.Substring(Root.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
        }

        internal DriveItem Describe(string path)
        {
            DriveItem item = new DriveItem { Id = IdOf(path), Name = Path.GetFileName(path), AdditionalData = new Dictionary<string, object>() };
            if (path != Root)
            {
                item.ParentReference = new ItemReference { Id = IdOf(Path.GetDirectoryName(path)) };
            }
            if (Directory.Exists(path))
            {
                item.Folder = new Folder();
            }
            else
            {
                item.File = new File { MimeType = MimeTypeOf(path) };
                item.Size = new FileInfo(path).Length;
                item.AdditionalData["@microsoft.graph.downloadUrl"] = DownloadUrl(path);
            }
            return item;
        }

        static string MimeTypeOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".tif":
                case ".tiff": return "image/tiff";
                case ".bmp": return "image/bmp";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                case ".pdf": return "application/pdf";
                default: return "application/octet-stream";
            }
        }

        string DownloadUrl(string path)
        {
            lock (serverLock)
            {
                if (server == null)
                {
                    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    serverUrl = "http://127.0.0.1:" + port + "/";
                    server = new HttpListener();
                    server.Prefixes.Add(serverUrl);
                    server.Start();
                    new Thread(Serve) { IsBackground = true, Name = "OneDrive downloads" }.Start();
                }
                roots.Add(Root);
            }
            return serverUrl + "download?file=" + Uri.EscapeDataString(path);
        }

        static void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = server.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                Task.Run(() => Answer(context));
            }
        }

        static void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = Path.GetFullPath(context.Request.QueryString["file"] ?? "");
                bool known;
                lock (serverLock)
                {
                    known = roots.Any(r => path.StartsWith(r + Path.DirectorySeparatorChar));
                }
                if (!known || !System.IO.File.Exists(path))
                {
                    response.StatusCode = (int)HttpStatusCode.NotFound;
                    response.Close();
                    return;
                }
                using (FileStream file = System.IO.File.OpenRead(path))
                {
                    long from = 0, to = file.Length - 1;
                    Match range = Regex.Match(context.Request.Headers["Range"] ?? "", @"^bytes=(\d+)-(\d*)$");
                    if (range.Success)
                    {
                        from = long.Parse(range.Groups[1].Value);
                        if (range.Groups[2].Value != "") to = Math.Min(to, long.Parse(range.Groups[2].Value));
                        response.StatusCode = (int)HttpStatusCode.PartialContent;
                        response.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + file.Length);
                    }
                    long count = Math.Max(0, to - from + 1);
                    response.ContentLength64 = count;
                    file.Position = from;
                    byte[] buffer = new byte[81920];
                    int read;
                    while (count > 0 && (read = file.Read(buffer, 0, (int)Math.Min(buffer.Length, count))) > 0)
                    {
                        response.OutputStream.Write(buffer, 0, read);
                        count -= read;
                    }
                }
                response.Close();
            }
            catch (Exception)
            {
                response.Abort();
            }
        }
    }
}
