/*
 * Holds the data for emailing a report: recipients, subject, body, inline body images and history
 * keys. It is a plain serializable class whose constructor sets an unknown report type and empty
 * lists.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace Fenvovia.Libs.Base.Mail
{
    // Not used
    [Serializable]
    [Obsolete]
    public class poEmailReportInfo : IDisposable
    {
        public const String ArgumentKey = "EmailReportInfo";

        public enReportType ReportType;

        public string Domain { get; set; }
        public string Name { get; set; }
        public string Method { get; set; }
        public string FormDomain { get; set; }
        public string FormName { get; set; }
        public List<String> Recipients { get; set; }
        public String Subject { get; set; }
        public String Body { get; set; }
        public List<poEmailBodyImageAttachementInfo> BodyImageAttachements { get; set; }
        public String MasterObjectID { get; set; }
        /// <summary>
        /// Nullable, so null stands for no history domain, and not for zero.
        /// </summary>
        public Int16? HistoryDomain { get; set; }
        public Int16? HistoryObjectType { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so callers can add recipients or images without
        /// a null check.
        /// </summary>
        public poEmailReportInfo()
        {
            ReportType = enReportType.Unknown;
            this.Recipients = new List<string>();
            this.BodyImageAttachements = new List<poEmailBodyImageAttachementInfo>();
        }

        /// <summary>
        /// Does nothing, since every field is a managed string, list, number or enum; it only lets
        /// the object sit in a using block.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Unknown is -1, apart from the real types Customer 0 and Supplier 1.
        /// </summary>
        public enum enReportType : int
        {
            Unknown = -1,
            Customer = 0,
            Supplier = 1,
        }
    }
}
