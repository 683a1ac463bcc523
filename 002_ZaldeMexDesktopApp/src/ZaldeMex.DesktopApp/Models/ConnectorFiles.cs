/*
 * Describes one file record: an identifying Guid, an optional VAT number, three date fields kept
 * as nullable longs, an import DateTime, branch and circuit text, a status code, the file's raw
 * bytes with its name, and optional counters.
 */
using System;

namespace ZaldeMex.DesktopApp.Models
{
    public class ConnectorFiles
    {
        public Guid ConfID { get; set; }
        public int? Vat { get; set; }
        public long? CrDate { get; set; }
        public long? FrDate { get; set; }
        public long? ToDate { get; set; }
        public DateTime ImDate { get; set; }
        public string Branches { get; set; }
        public string Circuits { get; set; }
        public short Status { get; set; }
        public byte[] File { get; set; }
        public string Filename { get; set; }
        public int? Count { get; set; }
        public short? UpdatedInvoices { get; set; }
        public short? ArticleType { get; set; }
    }
}
