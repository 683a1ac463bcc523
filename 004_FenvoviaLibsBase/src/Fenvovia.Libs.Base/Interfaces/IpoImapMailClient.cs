/*
 * Contract for an IMAP mail client built on the S22.Imap ImapClient. Connection settings and
 * credentials are public settable properties; setParameters fills server, port, SSL and version,
 * and the client then lists folders, fetches messages by folder or by UID, and moves, deletes and
 * flags them. Several fetch methods return void, so their results can reach callers only through
 * the four events or the shared properties. A second group of overloads takes server, port, user
 * name, password and the SSL flag as arguments instead of using the stored settings.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using S22.Imap;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Mail;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoImapMailClient
    {
        #region Member Varriables

        /// <summary>
        /// The underscore-prefixed members expose connection state as public get/set properties, so
        /// any caller can change them between calls.
        /// </summary>
        Dictionary<string, string> folderIdsDc { get; set; }
        string _Email { get; set; }
        string _Domain { get; set; }
        string _username { get; set; }
        string _password { get; set; }
        string _server { get; set; }
        int _Version { get; set; }
        int _port { get; set; }
        bool _killThread { get; set; }
        bool _reconect { get; set; }
        bool _ssl { get; set; }

        int FoldersPointer { get; set; }

        /// <summary>
        /// The ImapClient is settable, so the methods that use stored state work against whichever
        /// client has been assigned here.
        /// </summary>
        S22.Imap.ImapClient client { get; set; }

        #endregion
        void setParameters(string server, int port, bool ssl, int version);

        void getMailsAsync();

        List<poImapFolder> getFolders();

        void getMails(poImapFolder Folder, List<poImapFolder> Folders, bool loopFolders);

        void GetMsgsByThread(List<uint> uids, String folder, List<uint> unseenUids, bool onlyHeaders, List<poImapFolder> Folders, bool loopFolders, bool firstLs, int loadedFolders);

        void RefreshFolder(poImapFolder Folder);

        /// <summary>
        /// Takes its own ImapClient argument, so a caller can fetch through a connection other than
        /// the client property.
        /// </summary>
        poMsgObj getMessageByUid(uint uids, string folder, IEnumerable<uint> unseenUids, bool onlyHeaders, ImapClient newClient);

        void getAllUnreadMsgsUids();

        void CheckCredentials();

        bool CheckCredentialsOnline();

        void DeleteMail(string subject, string currentFolder, uint uid);

        void moveMessage(System.DateTime date, string subject, string destFolder, string currentFolder, uint uid, bool save);

        void GetAllFoldersMails(List<poImapFolder> Folders);

        void addFlag(uint uid, String folder, MessageFlag flag);

        void removeFlag(uint uid, String folder, MessageFlag flag);

        /// <summary>
        /// Returns a Tuple whose first item holds poEmailInfo entries and whose other two items are
        /// UID lists; like the overloads after it, it takes the connection details as arguments.
        /// </summary>
        Tuple<List<poEmailInfo>, List<uint>, List<uint>> getMessageByUid(List<uint> uids, string folder, bool headerOnly, string server, int port, string username, string password, bool sll, int topMessages, uint afterUid);

        System.Net.Mail.Attachment getMessageAttachment(uint uid, string folderPath, string attachmentName, string server, int port, string username, string password, bool sll);

        void moveMessage(string subject, string destFolder, string currentFolder, uint uid, string server, int port, string username, string password, bool sll);

        void setSeenUnseen(uint uid, String folder, bool seen, string server, int port, string username, string password, bool sll);

        void DeleteMail(string subject, string currentFolder, uint uid, string server, int port, string username, string password, bool sll);


        event poMailClientEventHandlers.MailEventHandler MailEvent;
        event poMailClientEventHandlers.MoveEventHandler MoveEvent;
        event poMailClientEventHandlers.GetUnreadUids GetUnreadUids;
        event poMailClientEventHandlers.TryToConnect TryConnect;
    }

}
