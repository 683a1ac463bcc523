/*
 * A mail client contract. It raises events for mail, moves, unread UIDs and connection attempts,
 * and declares folder listing, message fetching by folder, UID or thread, folder refresh,
 * credential checks, flag edits, moving, deleting and attachment fetching.
 */
using System.Collections.Generic;
using System.Xml;
using Fenvovia.Libs.Base.Mail;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoActiveSyncMailClient
    {
        #region EVENT DECLARATIONS
        event poMailClientEventHandlers.MailEventHandler MailEvent;
        event poMailClientEventHandlers.MoveEventHandler MoveEvent;
        event poMailClientEventHandlers.GetUnreadUids GetUnreadUids;
        event poMailClientEventHandlers.TryToConnect TryConnect;
        #endregion

        #region METHOD DECLARATIONS

        /// <summary>
        /// setParameters sets server, port and SSL together. Each of these is also exposed as its
        /// own settable property further down.
        /// </summary>
        void setParameters(string server, int port, bool ssl);
        void getMailsAsync();
        List<poImapFolder> getFolders();
        void getMails(poImapFolder Folder, List<poImapFolder> Folders, bool loopFolders);
        /// <summary>
        /// Takes the UIDs as a uint list plus flags for headers only, looping folders and a firstLs
        /// marker, along with the folder list and a target folder.
        /// </summary>
        void GetMsgsByThread(List<uint> uids, bool onlyHeaders, List<poImapFolder> Folders, bool loopFolders, bool firstLs, poImapFolder folder);
        void RefreshFolder(poImapFolder Folder);
        /// <summary>
        /// UIDs arrive here as one string while unseen UIDs are uint values. The caller supplies an
        /// S22.Imap ImapClient to use.
        /// </summary>
        poMsgObj getMessageByUid(string uids, string folder, IEnumerable<uint> unseenUids, bool onlyHeaders, S22.Imap.ImapClient newClient);
        void getAllUnreadMsgsUids();
        void CheckCredentials();
        /// <summary>
        /// CheckCredentials returns nothing, while CheckCredentialsOnline reports a bool.
        /// </summary>
        bool CheckCredentialsOnline();
        void DeleteMail(string currentFolder, string uid);
        void moveMessage(string destFolder, string currentFolder, string uid, bool save, string successType);
        void GetAllFoldersMails(List<poImapFolder> Folders);
        /// <summary>
        /// Adding or removing a flag carries a sync key as well as the UID, folder and flag name.
        /// </summary>
        void addFlag(string uid, string folder, string flag, string syncKey);
        void removeFlag(string uid, string folder, string flag, string syncKey);
        XmlNode FetchAttachment(string attachmentNode);
        #endregion

        #region FIELD DEFINE
        /// <summary>
        /// State such as folder IDs, a folder pointer, credentials, server settings and the kill
        /// and reconnect flags is exposed as public get/set properties, so any holder of the
        /// interface can change it.
        /// </summary>
        Dictionary<string, string> folderIdsDc { get; set; }
        int FoldersPointer { get; set; }
        string _Email { get; set; }
        string _Domain { get; set; }
        string _username { get; set; }
        string _password { get; set; }
        string _server { get; set; }
        int _port { get; set; }
        bool _killThread { get; set; }
        bool _reconect { get; set; }
        bool _ssl { get; set; }
        #endregion
    }
}
