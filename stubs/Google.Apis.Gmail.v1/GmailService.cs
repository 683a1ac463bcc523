// Stand-in for Google.Apis.Gmail.v1.GmailService (Gmail v1 client library, not served; Gmail can't be reached from
// here). The mailbox is a local folder named by the appSetting "GMailFolder" (by default <LocalApplicationData>/GMail):
// each sub-folder is a label (its path with '/' is the label's name and id) and each .eml file in it a message with
// that label (the file name without .eml is the message id).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Google.Apis.Services;

namespace Google.Apis.Gmail.v1
{
    public class GmailService : BaseClientService
    {
        public GmailService(Initializer initializer) : base(initializer)
        {
            string folder = ConfigurationManager.AppSettings["GMailFolder"];
            if (string.IsNullOrWhiteSpace(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GMail");
            }
            Directory.CreateDirectory(folder);
            Users = new UsersResource(new Mailbox(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar)));
        }

        /// <summary>OAuth 2.0 scopes of the Gmail API.</summary>
        public class Scope
        {
            /// <summary>Read, compose, send and permanently delete all your email from Gmail.</summary>
            public static string MailGoogleCom = "https://mail.google.com/";

            /// <summary>See and edit your email labels.</summary>
            public static string GmailLabels = "https://www.googleapis.com/auth/gmail.labels";

            /// <summary>Read, compose and send emails from your Gmail account.</summary>
            public static string GmailModify = "https://www.googleapis.com/auth/gmail.modify";
        }

        public virtual UsersResource Users { get; }

        public override string Name => "gmail";

        public override string BaseUri => new Uri(Users.Mailbox.Root + Path.DirectorySeparatorChar).AbsoluteUri;

        public override string BasePath => "";

        public override IList<string> Features => new string[0];
    }

    /// <summary>The users collection; every user id ("me") means the local mailbox.</summary>
    public class UsersResource
    {
        internal readonly Mailbox Mailbox;

        internal UsersResource(Mailbox mailbox)
        {
            Mailbox = mailbox;
            Messages = new MessagesResource(mailbox);
            Labels = new LabelsResource(mailbox);
        }

        public virtual MessagesResource Messages { get; }

        public virtual LabelsResource Labels { get; }
    }
}
