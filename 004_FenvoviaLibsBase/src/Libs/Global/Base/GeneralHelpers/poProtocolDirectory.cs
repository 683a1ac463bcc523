/*
 * Stores protocol entries in a local folder tree and reads them back, either as emails with their
 * attachments or as single files. Saving routes each entry by type: an email becomes a JSON
 * mailInfo.txt plus an attachments subfolder, and any other entry becomes one file. When
 * createPath is set, both go under path\prefix\year\month\protocol, built by CreateSubFolders.
 * Byte writing and reading are passed to poProtocolHelper along with
 * DirectoryProtocolProgressEvent, which reports progress. Retrieval reverses the layout, and all
 * paths are joined with backslashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FluentFTP;
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Mail;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poProtocolDirectory
    {
        /// <summary>
        /// Raised with the progress while files are written or read
        /// </summary>
        public event poProtocolHelper.ProtocolProgressHandler DirectoryProtocolProgressEvent;

        /// <summary>
        /// Ctor
        /// </summary>
        public poProtocolDirectory()
        {

        }

        /// <summary>
        /// Save the Entrie of poProtocolObj TO Path with  the subFolder of passed Path 
        ///  if createPath  is true 
        ///  if false the passed path is used as it is
        /// </summary>
        public void SaveProtocolObj(
            List<poProtocolObj> protocolObj,
            string path,
            bool createPath,
            int chunkSize
            )
        {
            // Items are saved one after another, so an exception on one item stops the rest of the
            // list.
            foreach (poProtocolObj item in protocolObj)
            {
                if (item.ObjType == poProtocolObjType.Email)
                {
                    SaveEmails(item.Id, item.Protocol, path, item.Email, item.NumberingPreffix, item.Date, createPath, chunkSize);
                }
                else
                {
                    // The flag is false here, so SaveFile builds the dated subfolders whenever
                    // createPath is true.
                    SaveFile(item.Name, path, item.Data, item.Protocol, item.NumberingPreffix, false, item.Date, createPath, chunkSize);
                }
            }
        }

        /// <summary>
        /// Save Email TO Path With the subFolder with Rules of createPath
        ///if true  the sub folder will  Prefix\Year\Month\Protocol
        ///else the passed path is used
        /// </summary>
        public void SaveEmails(string emailId, string protocol, string path, poProtocolEmailObj newTableEmail, string prefix, DateTime? protocolDate, bool createPath, int chunkSize)
        {
            // A missing protocol date falls back to the current local time, which then picks the
            // year and month folders.
            DateTime date = protocolDate ?? DateTime.Now;

            // The encoding is set to null on the passed mail object before serializing, so the
            // JSON stores a null encoding.
            newTableEmail.Mail.BodyEncoding = null;
            string jsonMsgString = JsonConvert.SerializeObject(newTableEmail.Mail);
            if (!poSys.IsNull(newTableEmail))
            {
                // path is reassigned here, so mailInfo.txt and the attachments folder both land
                // inside the protocol folder.
                if (createPath)
                {
                    path = CreateSubFolders(path, date, "", protocol, prefix);
                }
                File.WriteAllText(path + "\\mailInfo.txt", jsonMsgString);
            }

            // This is built from the possibly reassigned path, keeping attachments next to
            // mailInfo.txt.
            string tmpAttahmentsPath = path + "\\attachments";
            createDirectory(tmpAttahmentsPath);
            foreach (poAttachmentTableObj item in newTableEmail.Attachments)
            {
                // Bytes come from ByteArr when present; otherwise they are decoded from the base64
                // text in XmlContentStream.
                if (!poSys.IsNull(item.ByteArr))
                {
                    string tmpAttachmentName = item.Name;
                    // An attachment without a name is saved under its MediaType text instead.
                    if (poSys.IsNull(tmpAttachmentName))
                    {
                        tmpAttachmentName = item.MediaType;
                    }
                    // The flag is true, so no second set of dated subfolders is nested inside the
                    // attachments folder.
                    SaveFile(tmpAttachmentName, tmpAttahmentsPath, item.ByteArr, null, null, true, null, createPath, chunkSize);
                }
                else
                {
                    SaveFile(poSys.IsNull(item.Name) ? item.MediaType : item.Name, tmpAttahmentsPath, Convert.FromBase64String(item.XmlContentStream), null, null, true, null, createPath, chunkSize);
                }
            }
        }

        /// <summary>
        /// Save passed data into Path with the passed Name
        ///if the data is an email attachment or createPath is false the passed path is used
        ///else the same sub folders as in SaveEmails are created
        /// </summary>
        private void SaveFile(string name, string path, byte[] data, string protocol, string prefix, bool flag, DateTime? protocolDate, bool createPath, int chunkSize)
        {
            // A name holding a path separator is replaced by a new GUID, so the file is written
            // directly into the target folder.
            if (name.Contains("\\") || name.Contains("/"))
            {
                name = Guid.NewGuid().ToString();
            }
            DateTime date = protocolDate ?? DateTime.Now;

            string tmpPath = "";

            if (!flag && createPath)
            {
                path = CreateSubFolders(path, date, "", protocol, prefix);
            }

            // For example, folder root\P\year\3\X and name a.pdf give root\P\year\3\X\a.pdf.
            tmpPath = path + "\\" + @name;
            // An existing file is kept as it is and nothing is written, so saving the same entry
            // twice does not overwrite it.
            if (File.Exists(tmpPath))
            {
                return;
            }
            // The newly created file stream is passed to the helper, which writes the data in
            // chunks of chunkSize.
            poProtocolHelper.SaveFile(File.Create(tmpPath), data, chunkSize, DirectoryProtocolProgressEvent);
        }

        /// <summary>
        /// Retrieve list of poProtocolObj From Path
        /// </summary>
        public poProtocolEmailObj RetrieveProtocolObjs(string path, poProtocolObjType type, int chunkSize, IDictionary<String, String> mappings)
        {
            // For a non-email entry the returned object holds just the one attachment read from
            // path, with no mail fields set.
            poProtocolEmailObj prEmail = new poProtocolEmailObj();
            prEmail.Attachments = new List<poAttachmentTableObj>();
            List<string> result = new List<string>();
            if (type == poProtocolObjType.Email)
            {
                prEmail = GetMailInfo(path, prEmail);
                // Every file directly in the attachments folder becomes one attachment, in the
                // order the directory listing returns.
                path = path + "\\attachments";
                result = GetProtocolObjNames(path);
            }
            else
            {
                result.Add(path);
            }
            foreach (string item in result)
            {
                prEmail.Attachments.Add(GetProtocolObjStream(item, chunkSize, mappings));
            }
            return prEmail;
        }

        /// <summary>
        /// Get data from provided path
        /// </summary>
        public poAttachmentTableObj GetProtocolObjStream(string path, int chunkSize, IDictionary<String, String> mappings)
        {
            // The backslash-separated pieces of the path go to the helper along with the full
            // path.
            string[] names = path.Split('\\');
            // The file is opened read-only, and the stream is handed to poProtocolHelper.
            Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
            return poProtocolHelper.GetProtocolObjStream(path, chunkSize, names, stream, DirectoryProtocolProgressEvent, mappings);
        }

        /// <summary>
        /// Get Email Info From Path
        /// </summary>
        public poProtocolEmailObj GetMailInfo(string path, poProtocolEmailObj prMsg)
        {
            poMsgTableObj localMsg = new poMsgTableObj();


            string jsonMsgString = File.ReadAllText(path + "\\mailInfo.txt");
            localMsg = JsonConvert.DeserializeObject<poMsgTableObj>(jsonMsgString);
            prMsg.Mail = localMsg;
            prMsg.From = localMsg.From;
            prMsg.Subject = localMsg.Subject;
            // Only the first recipient is copied to To, and an empty list leaves To unchanged.
            if (localMsg.To.Count > 0)
            {
                prMsg.To = localMsg.To[0];
            }
            return prMsg;
        }

        /// <summary>
        /// Retrieve List of poProtocolObj key names From Path
        /// </summary>
        public List<string> GetProtocolObjNames(string path)
        {
            List<string> result = new List<string>();

            // Full paths of the files in the folder are returned; subfolders and their contents
            // are not included.
            return Directory.GetFiles(path).ToList();
        }

        /// <summary>
        /// Creates the folder only when it does not exist yet.
        /// </summary>
        private void createDirectory(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        private string CreateSubFolders(string path, DateTime? protocolDate, string createNew, string type, string prefix, FtpClient ftp = null)
        {
            string tmpPath = path;
            // A null date converts to DateTime.MinValue; the callers in this class always pass a
            // value.
            DateTime prDate = Convert.ToDateTime(protocolDate);
            string year = Convert.ToString(prDate.Year);
            // The month is not zero-padded, so March gives a folder named 3.
            string month = Convert.ToString(prDate.Month);
            string day = Convert.ToString(prDate.Day);

            createDirectory(tmpPath);
            tmpPath = tmpPath + "\\" + prefix;            
            createDirectory(tmpPath);
            tmpPath = tmpPath + "\\" + year;
            createDirectory(tmpPath);
            tmpPath = tmpPath + "\\" + month;
            createDirectory(tmpPath);
            tmpPath = tmpPath + "\\" + type;
            createDirectory(tmpPath);
            // An extra folder level is added only when createNew is not empty by poSys.IsNull; the
            // callers here pass "".
            if (!poSys.IsNull(createNew))
            {
                tmpPath = tmpPath + "\\" + createNew;
                createDirectory(tmpPath);
            }
            return tmpPath;
        }
    }
}
