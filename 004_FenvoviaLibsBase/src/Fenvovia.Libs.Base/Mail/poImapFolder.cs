using System;
using System.Collections.Generic;
using System.Linq;
using S22.Imap;

namespace Fenvovia.Libs.Base.Mail
{
    /// <summary>
    /// Accessor class for polking messages from an IMAP folder.
    /// </summary>
    [Serializable()]
    public class poImapFolder
    {

        #region Fenvovia properties
        /// <summary>
        /// Full name of the directory in the server
        /// </summary>
        public string FolderName
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the name without path.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Gets a boolean value that determines if the folder is the account inbox folder or not.
        /// </summary>
        public bool IsInbox
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the folder Id
        /// </summary>
        public string Id
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the full path of the folder
        /// </summary>
        public string Path
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets the parent Id
        /// </summary>
        public string ParentId
        {
            get;
            set;
        }
        #endregion

        #region Control properties
        public bool Wait
        {
            get;
            set;
        }
        public int? Progress
        {
            get;
            set;
        }
       
        public int BarProgress
        {
            get;
            set;
        }
        #endregion

        #region Loaded messages
        /// <summary>
        /// Gets a list of unread messages Ids
        /// </summary>
        public List<uint> UnreadMsgsUints
        {
            get;
            set;
        }
        /// <summary>
        /// Gets a list of all messages messages Ids
        /// </summary>
        public List<uint> AllMsgsUints
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets an index containing the last element loaded.
        /// </summary>
        public int LoadedMailsPointer
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets number of all messages in the inbox.
        /// </summary>
        public int AllMsgsCount
        {
            get;
            set;
        }
        public List<poMsgObj> MsgLs
        {
            get;
            set;
        }
        public Folder Folder
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets number of unread messages in the inbox.
        /// </summary>
        public int UnreadMsgsCount
        {
            get;
            set;
        }
        #endregion

        #region Modseq properties
        /// <summary>
        /// Gets the value of the requested mod-sequence item, as well as a list of UIDs corresponding 
        /// to a list of messages in the current folder, which have either been added to 
        /// the folder or flags have changed since the specified modification-sequence-value.
        /// </summary>
        public uint? NextUid
        {
            get;
            set;
        }
        #endregion
    }
}
