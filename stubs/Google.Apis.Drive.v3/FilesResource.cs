// Stand-in for Google.Apis.Drive.v3.FilesResource (Google Drive v3 client library, not served): list with a query
// (parent, mime type, name, trashed), get, download, move and rename (update), create and delete, done on the local
// folder of DriveService. An item's id is its path under that folder with '/' separators; the folder itself is "root".
// The local drive keeps no trash, and as a folder can't hold two items of one name, a moved or created item that meets
// a namesake gets the first free name "name_N.ext".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Google.Apis.Download;
using File = Google.Apis.Drive.v3.Data.File;
using FileList = Google.Apis.Drive.v3.Data.FileList;

namespace Google.Apis.Drive.v3
{
    public class FilesResource
    {
        const string FolderMimeType = "application/vnd.google-apps.folder";
        const string RootId = "root";

        // one query term, followed by "and" or the end of the query
        static readonly Regex QueryTerm = new Regex(@"\G\s*(?:(?:""(?<parent>[^""]*)""|'(?<parent>[^']*)')\s+in\s+parents|mimeType\s*=\s*'(?<mime>[^']*)'|mimeType\s+in\s+(?<mimes>'[^']*'(?:\s*,\s*'[^']*')*)|name\s*=\s*'(?<name>(?:\\.|[^'\\])*)'|trashed\s*=\s*(?<trashed>true|false))\s*(?:\band\b|$)");

        // appProperties by item path (a local folder has no place for them)
        static readonly ConcurrentDictionary<string, IDictionary<string, string>> appProperties = new ConcurrentDictionary<string, IDictionary<string, string>>();

        internal readonly string Root;

        internal FilesResource(string root)
        {
            Root = root;
        }

        public virtual ListRequest List()
        {
            return new ListRequest(this);
        }

        public virtual GetRequest Get(string fileId)
        {
            return new GetRequest(this, fileId);
        }

        public virtual UpdateRequest Update(File body, string fileId)
        {
            return new UpdateRequest(this, body, fileId);
        }

        public virtual CreateRequest Create(File body)
        {
            return new CreateRequest(this, body);
        }

        public virtual DeleteRequest Delete(string fileId)
        {
            return new DeleteRequest(this, fileId);
        }

        string PathOf(string id)
        {
            string path = id == RootId ? Root : Path.GetFullPath(Path.Combine(Root, id.Replace('/', Path.DirectorySeparatorChar)));
            if (path != Root && !path.StartsWith(Root + Path.DirectorySeparatorChar) || !System.IO.File.Exists(path) && !Directory.Exists(path))
            {
                throw Error(HttpStatusCode.NotFound, "File not found: " + id + ".");
            }
            return path;
        }

        string IdOf(string path)
        {
            return path == Root ? RootId : path.Substring(Root.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
        }

        static string MimeTypeOf(string path)
        {
            if (Directory.Exists(path)) return FolderMimeType;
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

        File Describe(string path)
        {
            IDictionary<string, string> properties;
            appProperties.TryGetValue(path, out properties);
            return new File
            {
                Id = IdOf(path),
                Name = path == Root ? "My Drive" : Path.GetFileName(path),
                MimeType = MimeTypeOf(path),
                Parents = path == Root ? new List<string>() : new List<string> { IdOf(Path.GetDirectoryName(path)) },
                Size = System.IO.File.Exists(path) ? new FileInfo(path).Length : (long?)null,
                AppProperties = properties
            };
        }

        IEnumerable<string> Query(string q)
        {
            string parent = null, name = null;
            List<string> mimeTypes = null;
            bool trashed = false;
            int position = 0;
            while (!string.IsNullOrWhiteSpace(q.Substring(position)))
            {
                Match term = QueryTerm.Match(q, position);
                if (!term.Success) throw Error(HttpStatusCode.BadRequest, "Invalid Value: q");
                if (term.Groups["parent"].Success) parent = term.Groups["parent"].Value;
                if (term.Groups["mime"].Success) mimeTypes = new List<string> { term.Groups["mime"].Value };
                if (term.Groups["mimes"].Success) mimeTypes = Regex.Matches(term.Groups["mimes"].Value, "'([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                if (term.Groups["name"].Success) name = Regex.Replace(term.Groups["name"].Value, @"\\(.)", "$1");
                if (term.Groups["trashed"].Success) trashed = term.Groups["trashed"].Value == "true";
                position = term.Index + term.Length;
            }
            if (trashed) return Enumerable.Empty<string>();

            IEnumerable<string> paths;
            if (parent == null)
            {
                paths = Directory.EnumerateFileSystemEntries(Root, "*", SearchOption.AllDirectories);
            }
            else
            {
                string folder = PathOf(parent);
                paths = Directory.Exists(folder) ? Directory.EnumerateFileSystemEntries(folder) : Enumerable.Empty<string>();
            }
            return paths.Where(p => (mimeTypes == null || mimeTypes.Contains(MimeTypeOf(p))) && (name == null || Path.GetFileName(p) == name));
        }

        // the path itself when it is free, else the first free "name_N.ext" beside it
        static string FreePath(string path)
        {
            string free = path;
            for (int i = 1; System.IO.File.Exists(free) || Directory.Exists(free); i++)
            {
                free = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + i + Path.GetExtension(path));
            }
            return free;
        }

        static void Remember(string path, File body)
        {
            if (body != null && body.AppProperties != null)
            {
                appProperties[path] = new Dictionary<string, string>(body.AppProperties);
            }
        }

        static GoogleApiException Error(HttpStatusCode status, string message)
        {
            return new GoogleApiException("drive", message) { HttpStatusCode = status };
        }

        /// <summary>files.list</summary>
        public class ListRequest
        {
            readonly FilesResource files;

            internal ListRequest(FilesResource files)
            {
                this.files = files;
            }

            public virtual string Q { get; set; }

            public virtual int? PageSize { get; set; }

            public virtual string PageToken { get; set; }

            public virtual string Fields { get; set; }

            /// <summary>The matching items in id order, one page of PageSize (100 by default) after PageToken.</summary>
            public FileList Execute()
            {
                List<string> ids = files.Query(Q ?? "").Select(files.IdOf)
                    .Where(id => PageToken == null || string.CompareOrdinal(id, PageToken) > 0)
                    .OrderBy(id => id, StringComparer.Ordinal).ToList();
                int size = PageSize ?? 100;
                return new FileList
                {
                    Files = ids.Take(size).Select(id => files.Describe(files.PathOf(id))).ToList(),
                    NextPageToken = ids.Count > size ? ids[size - 1] : null
                };
            }
        }

        /// <summary>files.get, with the download of the file's content.</summary>
        public class GetRequest
        {
            readonly FilesResource files;
            readonly string fileId;

            internal GetRequest(FilesResource files, string fileId)
            {
                this.files = files;
                this.fileId = fileId;
            }

            public virtual string Fields { get; set; }

            public Downloader MediaDownloader { get; } = new Downloader();

            public File Execute()
            {
                return files.Describe(files.PathOf(fileId));
            }

            /// <summary>Copies the file's content to the stream in chunks of MediaDownloader.ChunkSize, reporting each chunk and the end.</summary>
            public virtual void Download(Stream stream)
            {
                long bytes = 0;
                try
                {
                    using (FileStream source = System.IO.File.OpenRead(files.PathOf(fileId)))
                    {
                        byte[] buffer = new byte[MediaDownloader.ChunkSize];
                        int read;
                        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            stream.Write(buffer, 0, read);
                            bytes += read;
                            MediaDownloader.Report(DownloadStatus.Downloading, bytes, null);
                        }
                    }
                    MediaDownloader.Report(DownloadStatus.Completed, bytes, null);
                }
                catch (Exception e)
                {
                    MediaDownloader.Report(DownloadStatus.Failed, bytes, e);
                }
            }
        }

        /// <summary>Chunk size and progress of a download.</summary>
        public class Downloader
        {
            public int ChunkSize { get; set; } = 10 * 1024 * 1024;

            public event Action<IDownloadProgress> ProgressChanged;

            internal void Report(DownloadStatus status, long bytes, Exception exception)
            {
                ProgressChanged?.Invoke(new Progress { Status = status, BytesDownloaded = bytes, Exception = exception });
            }

            class Progress : IDownloadProgress
            {
                public DownloadStatus Status { get; set; }

                public long BytesDownloaded { get; set; }

                public Exception Exception { get; set; }
            }
        }

        /// <summary>files.update: moves the item to AddParents and/or renames it to the body's name.</summary>
        public class UpdateRequest
        {
            readonly FilesResource files;
            readonly File body;
            readonly string fileId;

            internal UpdateRequest(FilesResource files, File body, string fileId)
            {
                this.files = files;
                this.body = body;
                this.fileId = fileId;
            }

            public virtual string Fields { get; set; }

            public virtual string AddParents { get; set; }

            public virtual string RemoveParents { get; set; }

            public File Execute()
            {
                string path = files.PathOf(fileId);
                string folder = string.IsNullOrEmpty(AddParents) ? Path.GetDirectoryName(path) : files.PathOf(AddParents.Split(',')[0]);
                if (!Directory.Exists(folder)) throw Error(HttpStatusCode.BadRequest, "The parent is not a folder: " + AddParents + ".");
                string target = Path.Combine(folder, body.Name ?? Path.GetFileName(path));
                if (target != path)
                {
                    target = FreePath(target);
                    if (Directory.Exists(path)) Directory.Move(path, target); else System.IO.File.Move(path, target);
                    IDictionary<string, string> properties;
                    if (appProperties.TryRemove(path, out properties)) appProperties[target] = properties;
                }
                Remember(target, body);
                return files.Describe(target);
            }
        }

        /// <summary>files.create: a folder when the body's mime type is the folder type, else an empty file.</summary>
        public class CreateRequest
        {
            readonly FilesResource files;
            readonly File body;

            internal CreateRequest(FilesResource files, File body)
            {
                this.files = files;
                this.body = body;
            }

            public virtual string Fields { get; set; }

            public File Execute()
            {
                string parent = files.PathOf(body.Parents != null && body.Parents.Count > 0 ? body.Parents[0] : RootId);
                string path = FreePath(Path.Combine(parent, body.Name ?? "Untitled"));
                if (body.MimeType == FolderMimeType) Directory.CreateDirectory(path); else System.IO.File.WriteAllBytes(path, new byte[0]);
                Remember(path, body);
                return files.Describe(path);
            }
        }

        /// <summary>files.delete: the item, and a folder's content with it.</summary>
        public class DeleteRequest
        {
            readonly FilesResource files;
            readonly string fileId;

            internal DeleteRequest(FilesResource files, string fileId)
            {
                this.files = files;
                this.fileId = fileId;
            }

            public string Execute()
            {
                string path = files.PathOf(fileId);
                if (Directory.Exists(path)) Directory.Delete(path, true); else System.IO.File.Delete(path);
                appProperties.TryRemove(path, out _);
                return string.Empty;
            }
        }
    }
}
