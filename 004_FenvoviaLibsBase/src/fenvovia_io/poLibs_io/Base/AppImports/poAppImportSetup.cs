/*
 * Carries the settings for one import run: source kind and behaviour, Excel file and sheet, series
 * codes, currency, connection and SQL text, file encoding, delimiter, service details and batch
 * sizes. It is a plain property bag with no logic of its own. Four enum properties are marked
 * XmlIgnore, so an XmlSerializer round trip writes and reads none of them, and they come back
 * null.
 */
using System;
using System.Xml.Serialization;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.AppImports
{
    public class poAppImportSetup
    {
        /// <summary>
        /// Nullable, so null can stand for a kind that has not been set.
        /// </summary>
        public poAppImportStKind? ImportType { get; set; }
        public poAppImportStBehaviour? Behaviour { get; set; }
        public string KeyField { get; set; }
        public string ObjectField { get; set; }
        public string ExcelFileName { get; set; }
        public string ExcelSheetName { get; set; }
        /// <summary>
        /// Kept as a string, not a bool, so its text is stored exactly as given.
        /// </summary>
        public string ExcelContainsHeader { get; set; }
        public DateTime? EntryDate { get; set; }
        public string Series { get; set; }
        public string Series2 { get; set; }
        /// <summary>
        /// Plain int, so it reads as 0 when it is never set.
        /// </summary>
        public int MaxLines { get; set; }
        public string GroupFields { get; set; }
        public string TransCurrency { get; set; }
        public decimal? TransExcRate { get; set; }
        //  Send files-related props
        [XmlIgnore]
        public poDbType? DatabaseType { get; set; }
        public string ConnectionString { get; set; }
        /// <summary>
        /// XmlSerializer skips this property, so it must be set in code after loading from XML.
        /// </summary>
        [XmlIgnore]
        public poAppImportStExecMode? ExecutionMode { get; set; }
        public string SqlText { get; set; }
        public string Series3 { get; set; }
        public string CompanyBranchID { get; set; }
        [XmlIgnore]
        public poAppImportStDrawerKind? BanknoteDrawerKind { get; set; }
        [XmlIgnore]
        public poAppImportStTransferredToOrPayeeType? BanknoteTransferredTo { get; set; }
        [XmlIgnore]
        public poAppImportStTransferredToOrPayeeType? BanknotePayeeKind { get; set; }
        public DateTime? OIStartDate { get; set; }
        public string AccSystemID { get; set; }
        public string ItmSearchField { get; set; }
        public string CstmSearchField { get; set; }
        public string SplrSearchField { get; set; }
        //  Send files-related props
        //  Idoc object related props            
        public string DataExtractionType { get; set; }
        //  Idoc object related props
        public string FileEncoding { get; set; }
        public string Delimiter { get; set; }
        public string ServerAddress { get; set; }
        //  WCF-related properties
        public string Application { get; set; }
        public string APICode { get; set; }
        public string Service { get; set; }
        //  WCF-related properties
        public string DBAlias { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int PackageSize { get; set; }
    }
}
