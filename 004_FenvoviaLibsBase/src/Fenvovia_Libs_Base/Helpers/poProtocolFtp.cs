/*
 * Stores emails and single files on an FTP server through FluentFTP and reads them back. An email
 * becomes a folder holding its message serialized to JSON in mailInfo.txt, plus an attachments
 * subfolder with one file per attachment. Retrieval reverses this by deserializing mailInfo.txt
 * and listing that subfolder. Paths are built with backslashes, and ValidFtpPath turns them into
 * forward slashes before writes and folder calls. Saves and full retrieves open a connection via
 * GetFtpConnection, while the lower-level read methods take an open FtpClient from the caller.
 * SaveFile opens a connection only when none is passed and closes only what it opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using FluentFTP;
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Mail;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poProtocolFtp
    {
        /// <summary>
        /// Host, user, password and mode are copied from the setup object once and used for every
        /// connection this instance opens.
        /// </summary>
        string _ftpHost;
        string _ftpUser;
        string _ftpPass;
        /// <summary>
        /// Numeric value mapped onto FluentFTP's FtpDataConnectionType in GetFtpConnection.
        /// </summary>
        short _protocolMode;
        /// <summary>
        /// Handed to poProtocolHelper.SaveFile and poProtocolHelper.GetProtocolObjStream with each
        /// transfer.
        /// </summary>
        public event poProtocolHelper.ProtocolProgressHandler FtpProtocolProgressEvent;

        public poProtocolFtp(poProtocolSetupObj protocolSetupObj)
        {
            _ftpHost = protocolSetupObj.FtpHost;
            _ftpUser = protocolSetupObj.FtpUser;
            _ftpPass = protocolSetupObj.FtpPass;
            _protocolMode = protocolSetupObj.FtpMode;
        }

        #region Public methods
        /// <summary>
        /// save protocolObj inside ftp
        /// </summary>
        /// <param name="protocolObj"></param>
        /// <param name="path"></param>
        /// <param name="createPath"></param>
        /// <param name="chunkSize"></param>
        public void SaveProtocolObj(List<poProtocolObj> protocolObj, string path, bool createPath, int chunkSize)
        {
            foreach (var item in protocolObj)
            {
                // Email items go through SaveEmails; anything else is written as one file from
                // item.Data under item.Name. Each item opens at least one connection of its own,
                // so a list of n items costs at least n connections.
                if (item.ObjType == poProtocolObjType.Email)
                {
                    SaveEmails(item.Id, item.Protocol, path, item.Email, item.NumberingPreffix, item.Date, createPath, chunkSize);
                }
                else
                {
                    SaveFile(item.Name, path, item.Data, item.Protocol, item.NumberingPreffix, false, null, item.Date, createPath, chunkSize);
                }
            }
        }

        /// <summary>
        /// insert protocolId,protocol,Mail in ftp,save attachment as files
        /// </summary>
        /// <param name="emailId"></param>
        /// <param name="protocol"></param>
        /// <param name="path"></param>
        /// <param name="newTableEmail"></param>
        /// <param name="date"></param>
        public void SaveEmails(string emailId, string protocol, string path, poProtocolEmailObj newTableEmail, string prefix, DateTime? protocolDate, bool createPath, int chunkSize)
        {
            // Folder dates fall back to the current local time when no protocol date is given.
            DateTime thisDay = protocolDate ?? DateTime.Now;
            // The encoding is cleared on the caller's own mail object, so it is written as null in
            // the JSON and stays null on that object afterwards.
            newTableEmail.Mail.BodyEncoding = null;
            string mailJson = JsonConvert.SerializeObject(newTableEmail.Mail);
            using (var client = GetFtpConnection(_ftpHost, _ftpUser, _ftpPass, _protocolMode))
            {
                if (createPath)
                {
                    // Only with createPath is the target moved into the folder tree built by
                    // InitializePath; otherwise path is used exactly as given.
                    path = InitializePath(path, thisDay, "", protocol, prefix, client);
                }

                using (var MemoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(mailJson)))
                {
                    // Formatting "{0}/{1}" with "\\mailInfo.txt" gives path/\mailInfo.txt, which
                    // ValidFtpPath turns into path//mailInfo.txt, the same form GetMailInfo reads
                    // back.
                    using (var stream = client.OpenWrite(ValidFtpPath(string.Format("{0}/{1}", path, "\\mailInfo.txt"))))
                    {
                        // Copies the JSON in chunkSize pieces: with 32768 and a 70000-byte JSON,
                        // that is writes of 32768, 32768 and 4464 bytes. A chunkSize of 0 makes
                        // the first Read return 0, leaving mailInfo.txt empty.
                        var buffer = new byte[chunkSize];
                        int bytesRead;
                        while ((bytesRead = MemoryStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            stream.Write(buffer, 0, bytesRead);
                        }
                    }
                }
                // Attachments go in a folder beside mailInfo.txt, created here if missing so the
                // writes below have a target.
                string attachPath = path + "\\attachments";
                CreateFolderIfDoesntExsits(attachPath, client);
                foreach (var attachment in newTableEmail.Attachments)
                {
                    // An attachment without a name is stored under its media type as file name, so
                    // two unnamed attachments of the same type write to the same file.
                    string attachmentName = poSys.IsNull(attachment.Name) ? attachment.MediaType : attachment.Name;
                    if (!poSys.IsNull(attachment.ByteArr))
                    {
                        // Raw bytes are written with a null client, so SaveFile opens and closes
                        // its own connection for this attachment. createPath false keeps the file
                        // directly in attachPath.
                        SaveFile(attachmentName, attachPath, attachment.ByteArr, null, null, true, null, null, false, chunkSize);
                    }
                    else
                    {
                        // Attachments without bytes carry Base64 text in XmlContentStream, which
                        // is decoded here; invalid Base64 throws FormatException. The file is
                        // written over the shared connection, which SaveFile leaves open.
                        SaveFile(attachmentName, attachPath, Convert.FromBase64String(attachment.XmlContentStream), null, null, true, client, null, false, chunkSize);//mode 2
                    }
                }
                // Disconnects from the server before the using block disposes the client.
                DisposeFtpConnection(client);

            }
        }

        /// <summary>
        /// save file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="path"></param>
        /// <param name="b"></param>
        /// <param name="p1"></param>
        /// <param name="prefix"></param>
        /// <param name="createPath"></param>
        private void SaveFile(string fileName, string path, byte[] arr, string protocol, string prefix, bool dispose, FtpClient client, DateTime? protocolDate, bool createPath, int chunkSize)
        {
            // A name containing either slash is replaced by a new GUID, so the write stays inside
            // path. For example, "a/b.pdf" becomes a GUID name with no extension.
            if (fileName.Contains('\\') || fileName.Contains('/'))
            {
                fileName = Guid.NewGuid().ToString();
            }
            DateTime thisDay = protocolDate ?? DateTime.Now;

            // Records whether this call opened the connection, so a caller's client, such as the
            // one SaveEmails shares across attachments, stays open afterwards.
            bool ownsClient = poSys.IsNull(client);
            if (ownsClient)
            {
                client = GetFtpConnection(_ftpHost, _ftpUser, _ftpPass, _protocolMode);
            }
            if (createPath)
            {
                path = InitializePath(path, thisDay, "", protocol, prefix, client);
            }
            // The write stream goes to poProtocolHelper.SaveFile with the chunk size and progress
            // event for the actual transfer.
            var outStream = client.OpenWrite(ValidFtpPath(string.Format("{0}/{1}", path, fileName)));
            poProtocolHelper.SaveFile(outStream, arr, chunkSize, FtpProtocolProgressEvent);

            if (ownsClient)
            {
                DisposeFtpConnection(client);
            }
        }

        /// <summary>
        /// get email obj ecluding stream
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public poProtocolEmailObj RetrieveProtocolObjs(string path, poProtocolObjType type, int chunkSize, IDictionary<string, string> mappings)
        {
            var prMsg = new poProtocolEmailObj();
            // Set first because GetMailInfo returns this same object, so the list is kept for
            // email reads too.
            prMsg.Attachments = new List<poAttachmentTableObj>();
            using (var ftpClient = GetFtpConnection(_ftpHost, _ftpUser, _ftpPass, _protocolMode))
            {
                List<string> attachments = new List<string>();
                if (type == poProtocolObjType.Email)
                {
                    // Email reads expect path to name the folder holding mailInfo.txt and an
                    // attachments subfolder; every entry listed there becomes one attachment.
                    prMsg = GetMailInfo(path, prMsg, ftpClient);
                    path += "//attachments";
                    attachments = GetProtocolObjNames(path, ftpClient);
                }
                else
                {// single file
                    // A single file is read as one attachment from path itself, with Mail, From,
                    // Subject and To left unset.
                    attachments.Add(path);
                }
                foreach (var file in attachments)
                {
                    // All reads share the one connection opened above; a failure disposes it
                    // through the using block and propagates to the caller.
                    prMsg.Attachments.Add(GetProtocolObjStream(file, ftpClient, chunkSize, mappings));
                }

                DisposeFtpConnection(ftpClient);

            }
            return prMsg;

        }

        /// <summary>
        /// attch mailInfo in path to prMsg.Mail
        /// </summary>
        /// <param name="path"></param>
        /// <param name="prMsg"></param>
        /// <returns></returns>
        public poProtocolEmailObj GetMailInfo(string path, poProtocolEmailObj prMsg, FtpClient ftpClient)
        {
            var msgTableObj = new poMsgTableObj();
            using (Stream stream = ftpClient.OpenRead(path + "//mailInfo.txt"))
            {
                using (var reader = new StreamReader(stream))
                {
                    // Reads the JSON that SaveEmails wrote, whole, and deserializes it back into
                    // poMsgTableObj.
                    msgTableObj = JsonConvert.DeserializeObject<Mail.poMsgTableObj>(reader.ReadToEnd());
                }
            }
            prMsg.Mail = msgTableObj;
            prMsg.From = msgTableObj.From;
            prMsg.Subject = msgTableObj.Subject;
            // Only the first recipient is copied to To; with an empty list, To keeps its previous
            // value.
            if (msgTableObj.To.Count > 0)
            {
                prMsg.To = msgTableObj.To[0];
            }
            return prMsg;
        }

        #region conclusive

        /// <summary>
        /// get list of protocolObj names
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public List<string> GetProtocolObjNames(string path, FtpClient ftpClient)
        {
            var retList = new List<string>();
            // A caller's client is used and left open; otherwise a connection is opened just for
            // this listing.
            if (!poSys.IsNull(ftpClient))
            {
                foreach (var item in ftpClient.GetListing(path))
                {
                    // FullName keeps the full remote path, which GetProtocolObjStream can open
                    // directly.
                    retList.Add(item.FullName);
                }
            }
            else
            {
                using (ftpClient = GetFtpConnection(_ftpHost, _ftpUser, _ftpPass, _protocolMode))
                {
                    foreach (var item in ftpClient.GetListing(path))
                    {
                        retList.Add(item.FullName);
                    }

                }
                DisposeFtpConnection(ftpClient);
            }
            return retList;

        }

        /// <summary>
        /// return stream - poAttachmentTable by FtpProtocol path {path,byteArr,name}
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Fenvovia.Libs.Base.Mail.poAttachmentTableObj GetProtocolObjStream(string path, FtpClient ftpClient, int chunkSize, IDictionary<string, string> mappings)
        {

            // The path split on '/' is passed with the full path and the open read stream to
            // poProtocolHelper, which builds the attachment.
            var fileName = path.Split('/');
            var streamFile = ftpClient.OpenRead(path);
            return poProtocolHelper.GetProtocolObjStream(path, chunkSize, fileName, streamFile, FtpProtocolProgressEvent, mappings);
        }

        #endregion
        #endregion

        #region  protected\internal methods
        void DisposeFtpConnection(FtpClient ftpClient)
        {
            // Ends the session with the server before the client's resources are released.
            ftpClient.Disconnect();
            ftpClient.Dispose();
        }
        string ValidFtpPath(string path)
        {
            // Only backslashes change: "root\P\3" becomes "root/P/3", and any doubled separators
            // are kept.
            return path.Replace('\\', '/');
        }
        FtpClient GetFtpConnection(string ftpHost, string ftpUser, string ftpPass, short ftpMode)
        {
            var client = new FtpClient();
            try
            {
                client.Host = ftpHost;
                client.Credentials = new NetworkCredential(ftpUser, ftpPass);

                FtpDataConnectionType dataConnection;
                // The short is formatted as a decimal string and parsed, so the mode is matched by
                // the enum's numeric value.
                if (!Enum.TryParse(ftpMode.ToString(), out dataConnection))
                {
                    throw new Exception(poErr.GetErr(poErrsEnum.InvalidFtpConfigObject));
                }

                client.DataConnectionType = dataConnection;


                // The connect, data-connection connect and read timeouts are all 30000
                // milliseconds, that is, 30 seconds.
                client.DataConnectionConnectTimeout = 30000;
                client.DataConnectionReadTimeout = 30000;
                client.ConnectTimeout = 30000;
                client.ReadTimeout = 30000;
                client.EnableThreadSafeDataConnections = true;
                client.MaximumDereferenceCount = 1000;
                client.SocketKeepAlive = false;


                client.Connect();
                return client;
            }
            catch (Exception)
            {
                // A failure while configuring or connecting disposes the half-built client, then
                // rethrows the original exception to the caller.
                client.Dispose();
                throw;
            }

        }
        void CreateFolderIfDoesntExsits(string path, FtpClient client)
        {
            // A null client makes this a no-op, and no folder is created.
            if (client != null)
            {
                if (!client.DirectoryExists(ValidFtpPath(path)))
                {
                    client.CreateDirectory(ValidFtpPath(path));
                }
            }
        }
        /// <summary>
        /// create initialize path by date in ftp
        /// </summary>
        /// <param name="path"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        string InitializePath(string path, DateTime? protocolDate, string persnoalFolder, string protocol, string prefix, FtpClient client)
        {
            string result = path;
            // The callers here always pass a value; a null date would convert to
            // DateTime.MinValue, in year 1.
            DateTime thisDay = Convert.ToDateTime(protocolDate);
            string _year = Convert.ToString(thisDay.Year);
            string _month = Convert.ToString(thisDay.Month);
            string _day = Convert.ToString(thisDay.Day);
            // Each level is created if missing before descending: path, then prefix, year, month
            // and protocol. Numbers are not padded, so prefix "P", protocol "17" and month 3 give
            // path\P\<year>\3\17.
            CreateFolderIfDoesntExsits(result, client);
            result += "\\" + prefix;
            CreateFolderIfDoesntExsits(result, client);
            result += "\\" + _year;
            CreateFolderIfDoesntExsits(result, client);
            result += "\\" + _month;
            CreateFolderIfDoesntExsits(result, client);
            result += "\\" + protocol;
            CreateFolderIfDoesntExsits(result, client);
            if (!poSys.IsNull(persnoalFolder))
            {
                result += "\\" + persnoalFolder;
                CreateFolderIfDoesntExsits(result, client);
            }
            return result;
        }


        #endregion


    }
}
