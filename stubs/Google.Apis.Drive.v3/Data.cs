// Stand-in for the data classes of the Google Drive v3 client library (Google.Apis.Drive.v3.Data): the fields GDriveHelper uses.
using System.Collections.Generic;

namespace Google.Apis.Drive.v3.Data
{
    /// <summary>A file or folder of the drive.</summary>
    public class File
    {
        public virtual string Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string MimeType { get; set; }

        public virtual string Description { get; set; }

        public virtual IList<string> Parents { get; set; }

        public virtual IDictionary<string, string> AppProperties { get; set; }

        /// <summary>Size in bytes (files only).</summary>
        public virtual long? Size { get; set; }
    }

    /// <summary>One page of a file list.</summary>
    public class FileList
    {
        public virtual IList<File> Files { get; set; }

        /// <summary>Token of the next page; null on the last page.</summary>
        public virtual string NextPageToken { get; set; }
    }
}
