// Stand-in for S22.Imap (IMAP client library, not served by any package).
// Part 004 only names these types in its mail interfaces and DTOs (IpoImapMailClient, IpoActiveSyncMailClient,
// poImapFolder); the mail client that uses them (Fenvovia.Libs.Mail) is not in the repository.
using System;

namespace S22.Imap
{
    /// <summary>
    /// Connection to an IMAP server.
    /// </summary>
    public class ImapClient
    {
    }

    /// <summary>
    /// The IMAP system flags of a message (RFC 3501).
    /// </summary>
    public enum MessageFlag
    {
        Seen,
        Answered,
        Flagged,
        Deleted,
        Draft,
        Recent
    }

    /// <summary>
    /// A mailbox folder on an IMAP server.
    /// </summary>
    [Serializable]
    public class Folder
    {
    }
}
