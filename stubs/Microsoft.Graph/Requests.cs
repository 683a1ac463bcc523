// Stand-in for the request builders and requests of the Microsoft Graph v4 client library that OneDriveHelper chains:
// Me.Drive.Root / Items[id] / ItemWithPath(path), Children.Request().Filter().GetAsync()/AddAsync(),
// Request().GetAsync()/UpdateAsync()/DeleteAsync(), done on the local drive folder of GraphServiceClient.
// $filter takes the two forms the caller sends, "folder ne null" and "name eq '...'"; a folder's children come
// in one page. Moving or renaming onto an existing name fails (409), as the service does by default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Microsoft.Graph
{
    public class UserRequestBuilder
    {
        internal UserRequestBuilder(GraphServiceClient client)
        {
            Drive = new DriveRequestBuilder(client);
        }

        public DriveRequestBuilder Drive { get; private set; }
    }

    public class DriveRequestBuilder
    {
        readonly GraphServiceClient client;

        internal DriveRequestBuilder(GraphServiceClient client)
        {
            this.client = client;
        }

        public DriveItemRequestBuilder Root
        {
            get { return new DriveItemRequestBuilder(client, LocalDrive.RootId); }
        }

        public DriveItemsCollectionRequestBuilder Items
        {
            get { return new DriveItemsCollectionRequestBuilder(client); }
        }
    }

    public class DriveItemsCollectionRequestBuilder
    {
        readonly GraphServiceClient client;

        internal DriveItemsCollectionRequestBuilder(GraphServiceClient client)
        {
            this.client = client;
        }

        public DriveItemRequestBuilder this[string id]
        {
            get { return new DriveItemRequestBuilder(client, id); }
        }
    }

    public class DriveItemRequestBuilder
    {
        readonly GraphServiceClient client;
        readonly string id;

        internal DriveItemRequestBuilder(GraphServiceClient client, string id)
        {
            this.client = client;
            this.id = id;
        }

        /// <summary>The item at a path under this one.</summary>
        public DriveItemRequestBuilder ItemWithPath(string path)
        {
            return new DriveItemRequestBuilder(client, id == LocalDrive.RootId ? path : id + "/" + path);
        }

        public DriveItemChildrenCollectionRequestBuilder Children
        {
            get { return new DriveItemChildrenCollectionRequestBuilder(client, id); }
        }

        public DriveItemRequest Request(IEnumerable<Option> options = null)
        {
            return new DriveItemRequest(client, id, options);
        }
    }

    public class DriveItemRequest
    {
        readonly GraphServiceClient client;
        readonly string id;
        readonly IEnumerable<Option> options;

        internal DriveItemRequest(GraphServiceClient client, string id, IEnumerable<Option> options)
        {
            this.client = client;
            this.id = id;
            this.options = options;
        }

        public async Task<DriveItem> GetAsync()
        {
            await client.Authenticate(HttpMethod.Get, "me/drive/items/" + id, options);
            return client.Drive.Describe(client.Drive.PathOf(id));
        }

        /// <summary>Moves the item to the given parent and/or renames it.</summary>
        public async Task<DriveItem> UpdateAsync(DriveItem driveItem)
        {
            await client.Authenticate(new HttpMethod("PATCH"), "me/drive/items/" + id, options);
            string path = client.Drive.PathOf(id);
            string folder = driveItem.ParentReference != null && driveItem.ParentReference.Id != null ? client.Drive.PathOf(driveItem.ParentReference.Id) : Path.GetDirectoryName(path);
            if (!Directory.Exists(folder)) throw new ServiceException("invalidRequest", "The parent is not a folder.", HttpStatusCode.BadRequest);
            string target = Path.Combine(folder, driveItem.Name ?? Path.GetFileName(path));
            if (target != path)
            {
                if (System.IO.File.Exists(target) || Directory.Exists(target))
                {
                    throw new ServiceException("nameAlreadyExists", "The specified item name already exists.", HttpStatusCode.Conflict);
                }
                if (Directory.Exists(path)) Directory.Move(path, target); else System.IO.File.Move(path, target);
            }
            return client.Drive.Describe(target);
        }

        public async Task DeleteAsync()
        {
            await client.Authenticate(HttpMethod.Delete, "me/drive/items/" + id, options);
            string path = client.Drive.PathOf(id);
            if (Directory.Exists(path)) Directory.Delete(path, true); else System.IO.File.Delete(path);
        }
    }

    public class DriveItemChildrenCollectionRequestBuilder
    {
        readonly GraphServiceClient client;
        readonly string id;

        internal DriveItemChildrenCollectionRequestBuilder(GraphServiceClient client, string id)
        {
            this.client = client;
            this.id = id;
        }

        public IDriveItemChildrenCollectionRequest Request(IEnumerable<Option> options = null)
        {
            return new DriveItemChildrenCollectionRequest(client, id, options);
        }
    }

    public interface IDriveItemChildrenCollectionRequest
    {
        IList<QueryOption> QueryOptions { get; }

        IDriveItemChildrenCollectionRequest Filter(string value);

        Task<IDriveItemChildrenCollectionPage> GetAsync();

        Task<DriveItem> AddAsync(DriveItem driveItem);
    }

    public interface IDriveItemChildrenCollectionPage : IList<DriveItem>
    {
        IList<DriveItem> CurrentPage { get; }

        /// <summary>The request of the next page; null on the last page.</summary>
        IDriveItemChildrenCollectionRequest NextPageRequest { get; }
    }

    internal class DriveItemChildrenCollectionPage : List<DriveItem>, IDriveItemChildrenCollectionPage
    {
        internal DriveItemChildrenCollectionPage(IEnumerable<DriveItem> items) : base(items)
        {
        }

        public IList<DriveItem> CurrentPage
        {
            get { return this; }
        }

        public IDriveItemChildrenCollectionRequest NextPageRequest
        {
            get { return null; }
        }
    }

    internal class DriveItemChildrenCollectionRequest : IDriveItemChildrenCollectionRequest
    {
        static readonly Regex NameEquals = new Regex(@"^name\s+eq\s+'((?:[^']|'')*)'$");

        readonly GraphServiceClient client;
        readonly string id;
        readonly IEnumerable<Option> options;

        internal DriveItemChildrenCollectionRequest(GraphServiceClient client, string id, IEnumerable<Option> options)
        {
            this.client = client;
            this.id = id;
            this.options = options;
            QueryOptions = options == null ? new List<QueryOption>() : options.OfType<QueryOption>().ToList();
        }

        public IList<QueryOption> QueryOptions { get; private set; }

        public IDriveItemChildrenCollectionRequest Filter(string value)
        {
            QueryOptions.Add(new QueryOption("$filter", value));
            return this;
        }

        public async Task<IDriveItemChildrenCollectionPage> GetAsync()
        {
            await client.Authenticate(HttpMethod.Get, "me/drive/items/" + id + "/children", options);
            string folder = client.Drive.PathOf(id);
            IEnumerable<string> children = Directory.Exists(folder) ? Directory.EnumerateFileSystemEntries(folder) : Enumerable.Empty<string>();
            foreach (QueryOption filter in QueryOptions.Where(o => o.Name == "$filter"))
            {
                Match name = NameEquals.Match(filter.Value.Trim());
                if (filter.Value.Trim() == "folder ne null")
                {
                    children = children.Where(Directory.Exists);
                }
                else if (name.Success)
                {
                    string wanted = name.Groups[1].Value.Replace("''", "'");
                    children = children.Where(c => string.Equals(Path.GetFileName(c), wanted, StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    throw new ServiceException("invalidRequest", "Invalid filter clause: " + filter.Value, HttpStatusCode.BadRequest);
                }
            }
            return new DriveItemChildrenCollectionPage(children.OrderBy(c => c, StringComparer.Ordinal).Select(client.Drive.Describe).ToList());
        }

        /// <summary>Creates a folder (or, for an item without the folder facet, an empty file) under this item.</summary>
        public async Task<DriveItem> AddAsync(DriveItem driveItem)
        {
            await client.Authenticate(HttpMethod.Post, "me/drive/items/" + id + "/children", options);
            string path = Path.Combine(client.Drive.PathOf(id), driveItem.Name);
            if (System.IO.File.Exists(path) || Directory.Exists(path))
            {
                throw new ServiceException("nameAlreadyExists", "The specified item name already exists.", HttpStatusCode.Conflict);
            }
            if (driveItem.Folder != null) Directory.CreateDirectory(path); else System.IO.File.WriteAllBytes(path, new byte[0]);
            return client.Drive.Describe(path);
        }
    }
}
