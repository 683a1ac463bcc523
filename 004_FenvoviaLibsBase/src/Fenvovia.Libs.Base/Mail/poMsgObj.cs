/*
 * Serializable message record combining header strings, read and download flags, a MailMessage and
 * its XML form. The constructor only sets up the attachment node list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poMsgObj
    {
        /// <summary>
        /// Starting with an empty list lets callers add attachment nodes without a null check;
        /// every other reference property starts null.
        /// </summary>
        public poMsgObj()
        {
            this.AttachmentNodesLs = new List<XmlNode>();
        }
        /// <summary>
        /// Numeric value beside the string Uid; nothing here keeps the two consistent.
        /// </summary>
        public UInt32 Uint { get; set; }
        public string SyncKey { get; set; }
        public string Uid { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
        public string Preview { get; set; }
        public Boolean DownLoaded { get; set; }
        public Nullable<DateTime> Group { get; set; }
        public string ParrentFolderId { get; set; }
        public Boolean Seen { get; set; }
        public System.Net.Mail.MailMessage MSG { get; set; }
        public XmlNode Xml { get; set; }
        public List<XmlNode> AttachmentNodesLs { get; set; }
    }
}
