using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Mail;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// An entry to protocol (archive): an e-mail or a file with its protocol number
    /// </summary>
    [Serializable]
    public class poProtocolObj
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Protocol { get; set; }
        public string NumberingPreffix { get; set; }
        public poProtocolObjType ObjType { get; set; }
        public DateTime? Date { get; set; }
        public poProtocolEmailObj Email { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// A protocolled e-mail: the message and its attachments
    /// </summary>
    [Serializable]
    public class poProtocolEmailObj
    {
        public poMsgTableObj Mail { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
        public List<poAttachmentTableObj> Attachments { get; set; }
    }

    /// <summary>
    /// Where protocolled objects are kept: a shared directory, an FTP server or the database
    /// </summary>
    [Serializable]
    public class poProtocolSetupObj
    {
        public string Path { get; set; }
        public poProtocolsStgTypeEnum StgTypeEnum { get; set; }
        public string FtpHost { get; set; }
        public string FtpUser { get; set; }
        public string FtpPass { get; set; }
        public short FtpMode { get; set; }
    }
}
