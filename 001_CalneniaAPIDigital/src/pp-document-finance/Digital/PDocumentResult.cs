using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UnixTime;

namespace Calnenia.API.Digital.Models
{
    /// <summary>
    /// A result of the analysis. Provides all information about the document and classification.
    /// </summary>
#pragma warning disable 612
    public sealed class DocumentResult
#pragma warning restore 612
    {
        #region Properties

        /// <summary>
        /// Duration of the analysis
        /// </summary>
        public long Duration { get; private set; }

        /// <summary>
        /// Lanugage in which documents class belongs to.
        /// </summary>
        public eProcessCountryCode CountryCode { get; private set; }

        /// <summary>
        /// Count of total passes (number of rotations)
        /// </summary>
        public int TotalPasses { get; private set; }

        /// <summary>
        /// Documents raw text, by passses
        /// </summary>
        public List<string> PassTexts { get; private set; }

        /// <summary>
        /// Best possible document number, that might be used for external dictonary check.
        /// </summary>
        public DocumentNumber PromotedNumber { get; private set; }

        /// <summary>
        /// All possible document numbers
        /// </summary>
        public List<DocumentNumber> PossibleNumbers { get; private set; }

        /// <summary>
        /// Best possible date in document, that might be used for further validation.
        /// </summary>
        public DocumentDate PromotedDate { get; private set; }

        /// <summary>
        /// All possible dates in document
        /// </summary>
        public List<DocumentDate> PossibleDates { get; private set; }

        /// <summary>
        /// Exact publisher's tax code found in the document
        /// </summary>
        public DocumentTIN PublisherTIN { get; private set; }

        /// <summary>
        /// Exact customer's tax code found in the document
        /// </summary>
        public DocumentTIN CustomerTIN { get; private set; }

        /// <summary>
        /// All possible tax codes within the document
        /// </summary>
        public List<DocumentTIN> PossibleTINs { get; private set; }

        /// <summary>
        /// Best possible document type defined by language, internal and external filters management.
        /// </summary>
        public DocumentType PromotedType { get; private set; }

        /// <summary>
        /// All possible document types
        /// </summary>
        public List<DocumentType> PossibleTypes { get; private set; }

        /// <summary>
        /// Best possible document detail type defined by language, internal and external filters management.
        /// </summary>
        public DocumentDetailType PromotedDetailType { get; private set; }

        /// <summary>
        ///  All possible document detail types
        /// </summary>
        public List<DocumentDetailType> PossibleDetailTypes { get; private set; }

        /// <summary>
        /// Best possible document cash type defined by language, internal and external filters management.
        /// </summary>
        public DocumentCash PromotedCash { get; private set; }

        /// <summary>
        /// All possible cash types
        /// </summary>
        public List<DocumentCash> PossibleCash { get; private set; }

        /// <summary>
        /// Amounts set in the document, that may be best one.
        /// </summary>
        public List<DocumentAmountSet> PromotedAmounts { get; private set; }

        /// <summary>
        /// All amount sets that are contained in the document.
        /// </summary>
        public List<DocumentAmountSet> PossibleAmounts { get; private set; }

        #endregion

        #region CTOR

#pragma warning disable 612
        /// <summary>
        /// Creates the instance
        /// </summary>
        [JsonConstructor]
        private DocumentResult(DocumentNumber promotedNumber,
            List<DocumentNumber> possibleNumbers,
            DocumentDate promotedDate,
            List<DocumentDate> possibleDates,
            DocumentTIN publisherTIN,
            DocumentTIN customerTIN,
            List<DocumentTIN> possibleTINs,
            DocumentType promotedType,
            List<DocumentType> possibleTypes,
            DocumentDetailType promotedDetailType,
            List<DocumentDetailType> possibleDetailTypes,
            DocumentCash promotedCash,
            List<DocumentCash> possibleCash,
            List<DocumentAmountSet> promotedAmounts,
            List<DocumentAmountSet> possibleAmounts,
            List<string> passTexts,
            eProcessCountryCode countryCode,
            int totalPasses,
            long duration)
        {
            // Newtonsoft.Json uses this private constructor, marked JsonConstructor, to rebuild a
            // result. It matches JSON keys to parameter names, so renaming a parameter stops that
            // key from binding. A key missing from the JSON leaves its property null or zero.
            // Because every setter is private, this is the only place the properties get values.
            // Lists are stored as the same references, not copied, so later changes to a passed-in
            // list show up here.
            PromotedNumber = promotedNumber;

            PossibleNumbers = possibleNumbers;

            PromotedDate = promotedDate;
            PossibleDates = possibleDates;

            PublisherTIN = publisherTIN;
            CustomerTIN = customerTIN;
            PossibleTINs = possibleTINs;

            PromotedType = promotedType;
            PossibleTypes = possibleTypes;

            PromotedDetailType = promotedDetailType;
            PossibleDetailTypes = possibleDetailTypes;

            PromotedCash = promotedCash;
            PossibleCash = possibleCash;

            PromotedAmounts = promotedAmounts;
            PossibleAmounts = possibleAmounts;

            PassTexts = passTexts;
            CountryCode = countryCode;
            TotalPasses = totalPasses;
            Duration = duration;
        }
#pragma warning restore 612

        #endregion

        #region Implementing

        /// <summary>
        /// Joins items as text, one per line, with a comma between items. A null list and an empty
        /// list both give an empty string.
        /// </summary>
        private string myToString<T>(List<T> o)
        {
            if (o == null)
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();
            foreach (T v in o)
            {
                // Concatenation calls each item's ToString. A null item adds nothing but its comma
                // and newline.
                result.Append(v + "," + Environment.NewLine);
            }


            // Trim() strips whitespace at both ends, including the last newline, and Trim(',')
            // then drops the trailing comma. For example, items "A" and "B" build "A,\r\nB,\r\n"
            // on Windows, which becomes "A,\r\nB". Both trims also eat matching characters at the
            // start of the first item's text and the end of the last.
            return result.ToString().Trim().Trim(',');
        }
#endregion

        #region Overrides

        /// <summary>
        /// Casts the information to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Full dump of every section: a summary, then each promoted value followed by all its
            // candidates. The sections appear in a fixed order.
            StringBuilder s = new StringBuilder();

            #region Summary

            s.Append("Sum / Bendra");
            s.Append(Environment.NewLine);
            // The underline is always ten '=' characters, whatever the length of the heading.
            s.Append(new string('=', 10));
            s.Append(Environment.NewLine);

            s.Append("Country / Šalis: " + CountryCode.ToString());
            s.Append("; Total Passes / Perjungimų sk.: " + TotalPasses.ToString());
            // Duration is printed as stored, with an "ms." suffix. No unit conversion happens
            // here.
            s.Append("; Duration / Laikas: " + Duration.ToString() + "ms.");

            s.Append(Environment.NewLine);
            s.Append(Environment.NewLine);

            #endregion

            #region Number

            s.Append("Number / Numeris");
            s.Append(Environment.NewLine);
            s.Append(new string('=', 10));
            s.Append(Environment.NewLine);

            // When the promoted item is null, ?. yields null and concatenation prints only the
            // label. The other promoted fields behave the same way.
            s.Append("Promoted / Efektyvus: " + PromotedNumber?.ToString());
            s.Append(Environment.NewLine);
            s.Append("Possible / Galimi: " + myToString(PossibleNumbers));
            s.Append(Environment.NewLine);
            s.Append(Environment.NewLine);

            #endregion

            #region TIN

            s.Append("TIN / MK");
            s.Append(Environment.NewLine);
            s.Append(new string('=', 10));
            s.Append(Environment.NewLine);

            s.Append("Publisher TIN / Siuntėjo MK: " + PublisherTIN?.ToString());
            s.Append(Environment.NewLine);
            s.Append("Customer TIN / Gavėjo MK: " + CustomerTIN?.ToString());
            s.Append(Environment.NewLine);
            s.Append("Possible / Galimi: " + myToString(PossibleTINs));
            s.Append(Environment.NewLine);
            s.Append(Environment.NewLine);

            #endregion

            #region Amounts

            s.Append("Amounts / Sumos");
            s.Append(Environment.NewLine);
            s.Append(new string('=', 10));
            s.Append(Environment.NewLine);

            // PromotedAmounts is a list, unlike the other promoted fields, so it goes through
            // myToString rather than ?.ToString().
            s.Append("Promoted / Efektyvus: " + myToString(PromotedAmounts));
            s.Append(Environment.NewLine);
            s.Append("Possible / Galimi: " + myToString(PossibleAmounts));
            s.Append(Environment.NewLine);
            s.Append(Environment.NewLine);

            #endregion

            #region Date

            s.Append("Date / Data");
            s.Append(Environment.NewLine);
            s.Append(new string('=', 10));
            s.Append(Environment.NewLine);

            s.Append("Promoted / Efektyvus: " + PromotedDate?.ToString());
            s.Append(Environment.NewLine);
            s.Append("Possible / Galimi: " + myToString(PossibleDates));
            s.Append(Environment.NewLine);
            s.Append(Environment.NewLine);

            #endregion

            #region Document Type

            s.Append("Document Type / Dokumento tipas");
            s.Append(Environment.NewLine);
            s.Append(new string('=', 10));
            s.Append(Environment.NewLine);

            s.Append("Promoted / Efektyvus: " + PromotedType?.ToString());
            s.Append(Environment.NewLine);
            s.Append("Possible / Galimi: " + myToString(PossibleTypes));
            s.Append(Environment.NewLine);
            s.Append(Environment.NewLine);

            #endregion

            #region Document Detail Type

            s.Append("Document Detail Type / Dokumento detalus tipas");
            s.Append(Environment.NewLine);
            s.Append(new string('=', 10));
            s.Append(Environment.NewLine);

            s.Append("Promoted / Efektyvus: " + PromotedDetailType?.ToString());
            s.Append(Environment.NewLine);
            s.Append("Possible / Galimi: " + myToString(PossibleDetailTypes));
            s.Append(Environment.NewLine);
            s.Append(Environment.NewLine);

            #endregion

            #region Cash Type

            s.Append("Document Cash Type / Dokumento atsisk. būdas");
            s.Append(Environment.NewLine);
            s.Append(new string('=', 10));
            s.Append(Environment.NewLine);

            s.Append("Promoted / Efektyvus: " + PromotedCash?.ToString());
            s.Append(Environment.NewLine);
            s.Append("Possible / Galimi: " + myToString(PossibleCash));
            s.Append(Environment.NewLine);
            s.Append(Environment.NewLine);

            #endregion

            return s.ToString();
        }

        /// <summary>
        /// Casts the information to string, using only promoted items.
        /// </summary>
        /// <returns></returns>
        public string ToShortString()
        {
            // Only promoted values appear here. Each null one leaves its label with nothing after
            // it.
            StringBuilder result = new StringBuilder();

            result.Append("Type: " + PromotedType?.DocType);
            result.Append(Environment.NewLine);
            result.Append("Detailed Type: " + PromotedDetailType?.DocDetailType);
            result.Append(Environment.NewLine);
            result.Append("Cash: " + PromotedCash?.CashType);
            result.Append(Environment.NewLine);

            result.Append("Number: " + PromotedNumber?.Number);
            result.Append(Environment.NewLine);

            // The whole chain short-circuits on a null PromotedDate, so ToDate is never called on
            // null.
            result.Append("Date: " + PromotedDate?.ToDate().ToShortDateString());
            result.Append(Environment.NewLine);

            result.Append("Publisher's TIN: " + PublisherTIN?.TIN);
            result.Append(Environment.NewLine);
            result.Append("Customer's TIN: " + CustomerTIN?.TIN);
            result.Append(Environment.NewLine);

            // A null PromotedAmounts is treated as empty and prints no amount lines. Sets with the
            // highest Probability come first, and OrderByDescending is stable, so ties keep their
            // list order.
            foreach (DocumentAmountSet a in (PromotedAmounts ?? new List<DocumentAmountSet>()).OrderByDescending(x=> x.Probability))
            {
                result.Append("Amount (Net): " + UnixTimeConverter.RoundToDigits(a.Net, 2));
                result.Append(Environment.NewLine);
                // VatPercent is appended as stored, without the two-digit rounding applied to the
                // amounts.
                result.Append("Amount (VAT): " + UnixTimeConverter.RoundToDigits(a.VatAmount, 2) + " / " + a.VatPercent + "%");
                result.Append(Environment.NewLine);
                result.Append("Amount (Total): " + UnixTimeConverter.RoundToDigits(a.Total, 2));
            }

            return result.ToString();
        }

        #endregion
    }
}
