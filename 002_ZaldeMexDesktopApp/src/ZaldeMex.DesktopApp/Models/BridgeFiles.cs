/*
 * Holds the metadata of one exported file entirely as strings: company VAT and branch code, file
 * name, date range, export date, row count, series types and updated invoices.
 */
namespace ZaldeMex.DesktopApp.Models
{
    public class BridgeFilesMetadata
    {
        public string companyVat { get; set; }
        public string branchCode { get; set; }
        public string fileName { get; set; }
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public string exportDate { get; set; }
        public string rowCount { get; set; }
        public string seriesTypes { get; set; }
        public string updatedInvoices { get; set; }
    }
}
