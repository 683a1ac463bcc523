/*
 * Disposable mail reader contract that addresses messages by folder name and message ID strings:
 * it lists folders, pages through headers by offset and count, fetches bodies, and changes the
 * seen state, folder, deletion state and sync state.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Mail;
using Fenvovia.Libs.Base.Helpers;
using System.Net.Mail;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoΜailClient : IDisposable
    {
        void TestConnection();

        List<poImapFolder> GetFolders();
        poImapFolder GetFolder(string folderName);
        int GetUnreadMessagesCount();
        List<poMailViewInfo> GetNextMessageHeaders(poImapFolder folder, int offset, int count);
        List<poMailViewInfo> GetLatestMessageHeaders(poImapFolder folder);
        List<string> GetLastMessagesForSync(poImapFolder folder, DateTime fromDate);

        poMailBodyInfo GetEmailBody(string folderName, string messageID);

        void UpdateEmailSeen(string folderName, string messageID, bool seen);

        string MoveEmail(string folderName, string messageID, string toFolder);
        /// <summary>
        /// DeleteEmail and UpdateMessageIsSynced report success as a bool, while UpdateEmailSeen
        /// returns nothing.
        /// </summary>
        bool DeleteEmail(string folderName, string messageID);
        bool UpdateMessageIsSynced(string folderName, string messageID);
    }

}
