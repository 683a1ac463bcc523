// Stand-in for Google.Apis.Drive.v3.DriveService (Google Drive v3 client library, not served; Google Drive can't be
// reached from here). The drive is a local folder named by the appSetting "GoogleDriveFolder" (by default
// <LocalApplicationData>/GoogleDrive): its sub-folders are the drive's folders and its files the drive's files.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Google.Apis.Services;

namespace Google.Apis.Drive.v3
{
    public class DriveService : BaseClientService
    {
        public DriveService(Initializer initializer) : base(initializer)
        {
            string folder = ConfigurationManager.AppSettings["GoogleDriveFolder"];
            if (string.IsNullOrWhiteSpace(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GoogleDrive");
            }
            Directory.CreateDirectory(folder);
            Files = new FilesResource(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar));
        }

        /// <summary>OAuth 2.0 scopes of the Drive API.</summary>
        public class Scope
        {
            /// <summary>See, edit, create and delete all of your Google Drive files.</summary>
            public static string Drive = "https://www.googleapis.com/auth/drive";
        }

        public virtual FilesResource Files { get; }

        public override string Name => "drive";

        public override string BaseUri => new Uri(Files.Root + Path.DirectorySeparatorChar).AbsoluteUri;

        public override string BasePath => "";

        public override IList<string> Features => new string[0];
    }
}
