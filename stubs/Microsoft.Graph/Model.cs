// Stand-in for the model, option and error classes of the Microsoft Graph v4 client library: the members OneDriveHelper uses.
using System;
using System.Collections.Generic;
using System.Net;

namespace Microsoft.Graph
{
    public class DriveItem
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>Size in bytes (files).</summary>
        public long? Size { get; set; }

        /// <summary>Set on files.</summary>
        public File File { get; set; }

        /// <summary>Set on folders.</summary>
        public Folder Folder { get; set; }

        public ItemReference ParentReference { get; set; }

        /// <summary>Further properties of the answer, e.g. "@microsoft.graph.downloadUrl".</summary>
        public IDictionary<string, object> AdditionalData { get; set; }
    }

    public class File
    {
        public string MimeType { get; set; }
    }

    public class Folder
    {
    }

    public class ItemReference
    {
        public string Id { get; set; }
    }

    /// <summary>An option of a request: a header or a query parameter.</summary>
    public abstract class Option
    {
        protected Option(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }

    public class HeaderOption : Option
    {
        public HeaderOption(string name, string value) : base(name, value)
        {
        }
    }

    public class QueryOption : Option
    {
        public QueryOption(string name, string value) : base(name, value)
        {
        }
    }

    /// <summary>An error answer of the service.</summary>
    public class ServiceException : Exception
    {
        public ServiceException(string code, string message, HttpStatusCode statusCode) : base("Code: " + code + "\r\nMessage: " + message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; private set; }
    }
}
