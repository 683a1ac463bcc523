/*
 * Holds a serializable report template: page kind and size, margins, totals and title flags, style
 * IDs, language, output file settings, application arguments and pivot settings. A static
 * paper-size table backs GetSystemPageHeight and GetSystemPageWidth, which divide the stored
 * values by 10 to get millimetres. Setting PageKind to any kind other than Custom overwrites Width
 * and Height from that table. The constructor sets up an A4 portrait page, and OnDeserialization
 * fills in a TitleOnEveryPage value missing after deserialization.
 */
namespace Fenvovia.Libs.Base.Reports {
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class poReportTemplate : System.Runtime.Serialization.IDeserializationCallback {
        /// <summary>
        /// Shared lookup table keyed by RawKind, which holds the enum value of
        /// poReportPageKindEnum; sizes are stored ten times the millimetre size, portrait way up.
        /// </summary>
        private static List<System.Drawing.Printing.PaperSize> PaperSizes;

        private poReportPageKindEnum mPageKind;
        private poReportPageOrientationEnum mOrientation;

        private float mMarginLeft;
        private float mMarginRight;
        private float mMarginTop;
        private float mMarginBottom;

        private float mWidth;
        private float mHeight;

        private byte[] mDesignData;

        private short mPrintPageTotals;
        private short mPrintGrandTotals;

        private string mTitle;

        private string mHeaderStyleID;
        private string mFooterStyleID;

        private string mLanguage;

        // output
        private string mFileTextEncoding;
        private string mFileNameTemplate;

        private string mInfo;

        private List<poReportApplArgument> mApplicationArgs;

        private short? mTitleOnEveryPage;

        // pivot
        private List<poPivotUserField> mPivotUserFields;
        private short? mConvertNulls;
        private poPivotOptions mPivotOptions;

        static poReportTemplate() {
            PaperSizes = new List<System.Drawing.Printing.PaperSize>();
            // Convert.ToInt16 gives the enum's numeric value, and lookups compare it with RawKind.
            // Custom has no entry here.
            PaperSizes.Add(new System.Drawing.Printing.PaperSize() { RawKind = (int)Convert.ToInt16(poReportPageKindEnum.A3), PaperName = poReportPageKindEnum.A3.ToString(), Width = 2969, Height = 4201 });
            PaperSizes.Add(new System.Drawing.Printing.PaperSize() { RawKind = (int)Convert.ToInt16(poReportPageKindEnum.A4), PaperName = poReportPageKindEnum.A4.ToString(), Width = 2100, Height = 2970 });
            PaperSizes.Add(new System.Drawing.Printing.PaperSize() { RawKind = (int)Convert.ToInt16(poReportPageKindEnum.A5), PaperName = poReportPageKindEnum.A5.ToString(), Width = 1481, Height = 2101 });
            // These three entries list Height before Width in the initializer; the order has no
            // effect.
            PaperSizes.Add(new System.Drawing.Printing.PaperSize() { RawKind = (int)Convert.ToInt16(poReportPageKindEnum.Executive), PaperName = poReportPageKindEnum.Executive.ToString(), Height = 2667, Width = 1841 });
            PaperSizes.Add(new System.Drawing.Printing.PaperSize() { RawKind = (int)Convert.ToInt16(poReportPageKindEnum.Legal), PaperName = poReportPageKindEnum.Legal.ToString(), Height = 3556, Width = 2159 });
            PaperSizes.Add(new System.Drawing.Printing.PaperSize() { RawKind = (int)Convert.ToInt16(poReportPageKindEnum.Letter), PaperName = poReportPageKindEnum.Letter.ToString(), Height = 2794, Width = 2159 });
        }

        /// <summary>
        /// Returns 0 for Custom without searching, and 0 for any kind with no table entry. For A4:
        /// 2970 / 10 = 297.
        /// </summary>
        public static float GetSystemPageHeight(poReportPageKindEnum pageKind) {
            float tmpRet = (float)0.0;

            if (pageKind != poReportPageKindEnum.Custom) {
                // Find returns null when no entry matches, which leaves the result at 0.
                System.Drawing.Printing.PaperSize paperSize = poReportTemplate.PaperSizes.Find(p => p.RawKind == Convert.ToInt16(pageKind));
                if (paperSize != null)
                    tmpRet = paperSize.Height / (float)10.0;
            }

            return tmpRet;
        }

        /// <summary>
        /// Same lookup as GetSystemPageHeight but returns the width, e.g. A4: 2100 / 10 = 210.
        /// Orientation is not taken into account, so the result is always the portrait width.
        /// </summary>
        public static float GetSystemPageWidth(poReportPageKindEnum pageKind) {
            float tmpRet = (float)0.0;

            if (pageKind != poReportPageKindEnum.Custom) {
                System.Drawing.Printing.PaperSize paperSize = poReportTemplate.PaperSizes.Find(p => p.RawKind == Convert.ToInt16(pageKind));
                if (paperSize != null)
                    tmpRet = paperSize.Width / (float)10.0;
            }

            return tmpRet;
        }

        public poReportTemplate() {
            // PageKind is set first because its setter fills Width and Height, here 210 by 297.
            // PivotUserFields, PivotOptions and ConvertNulls are left null.
            this.PageKind = poReportPageKindEnum.A4;
            this.MarginLeft = (float)10.0;
            this.MarginRight = (float)10.0;
            this.MarginTop = (float)10.0;
            this.MarginBottom = (float)10.0;
            this.PrintPageTotals = (short)0;
            this.PrintGrandTotals = (short)0;
            this.TitleOnEveryPage = (short)0;
            this.Orientation = poReportPageOrientationEnum.Portrait;

            this.ApplicationArgs = new List<poReportApplArgument>();
            // New templates start with one argument whose key is "[PageNo]". Its other members
            // keep their defaults.
            this.ApplicationArgs.Add(new poReportApplArgument() { ArgumentKey = "[PageNo]" });
        }

        public poReportPageKindEnum PageKind {
            get {
                return this.mPageKind;
            }
            // Custom keeps the current Width and Height, so a custom size must be set through
            // Width and Height. Setting Width or Height and then a non-Custom kind discards those
            // values.
            set {
                this.mPageKind = value;
                if (value != poReportPageKindEnum.Custom) {
                    // Reads this.PageKind after the field has been assigned, so the lookup uses
                    // the new value.
                    this.Height = poReportTemplate.GetSystemPageHeight(this.PageKind);
                    this.Width = poReportTemplate.GetSystemPageWidth(this.PageKind);
                }
            }
        }

        public poReportPageOrientationEnum Orientation {
            get {
                return this.mOrientation;
            }
            set {
                this.mOrientation = value;
            }
        }

        public float MarginLeft {
            get {
                return this.mMarginLeft;
            }
            set {
                this.mMarginLeft = value;
            }
        }

        public float MarginRight {
            get {
                return this.mMarginRight;
            }
            set {
                this.mMarginRight = value;
            }
        }

        public float MarginTop {
            get {
                return this.mMarginTop;
            }
            set {
                this.mMarginTop = value;
            }
        }

        public float MarginBottom {
            get {
                return this.mMarginBottom;
            }
            set {
                this.mMarginBottom = value;
            }
        }

        /// <summary>
        /// Setting Width or Height does not change PageKind, so a named kind can end up with a size
        /// that differs from its table entry.
        /// </summary>
        public float Width {
            get {
                return this.mWidth;
            }
            set {
                this.mWidth = value;
            }
        }

        public float Height {
            get {
                return this.mHeight;
            }
            set {
                this.mHeight = value;
            }
        }

        /// <summary>
        /// Opaque byte payload. This class only stores it and never reads it.
        /// </summary>
        public byte[] DesignData {
            get {
                return this.mDesignData;
            }
            set {
                this.mDesignData = value;
            }
        }

        /// <summary>
        /// Stored as a short rather than a bool. The constructor sets both totals values to 0.
        /// </summary>
        public short PrintPageTotals {
            get {
                return this.mPrintPageTotals;
            }
            set {
                this.mPrintPageTotals = value;
            }
        }

        public short PrintGrandTotals {
            get {
                return this.mPrintGrandTotals;
            }
            set {
                this.mPrintGrandTotals = value;
            }
        }

        public string Title {
            get {
                return this.mTitle;
            }
            set {
                this.mTitle = value;
            }
        }

        public string HeaderStyleID {
            get {
                return this.mHeaderStyleID;
            }
            set {
                this.mHeaderStyleID = value;
            }
        }

        public string FooterStyleID {
            get {
                return this.mFooterStyleID;
            }
            set {
                this.mFooterStyleID = value;
            }
        }

        public string Language {
            get {
                return this.mLanguage;
            }
            set {
                this.mLanguage = value;
            }
        }

        public string FileTextEncoding {
            get {
                return this.mFileTextEncoding;
            }
            set {
                this.mFileTextEncoding = value;
            }
        }

        public string FileNameTemplate {
            get {
                return this.mFileNameTemplate;
            }
            set {
                this.mFileNameTemplate = value;
            }
        }

        public string Info {
            get {
                return this.mInfo;
            }
            set {
                this.mInfo = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list, including the default "[PageNo]" entry, and accepts
        /// null.
        /// </summary>
        public List<poReportApplArgument> ApplicationArgs {
            get {
                return this.mApplicationArgs;
            }
            set {
                this.mApplicationArgs = value;
            }
        }

        public List<poPivotUserField> PivotUserFields {
            get {
                return this.mPivotUserFields;
            }
            set {
                this.mPivotUserFields = value;
            }
        }

        public short? ConvertNulls {
            get {
                return this.mConvertNulls;
            }
            set {
                this.mConvertNulls = value;
            }
        }

        public poPivotOptions PivotOptions {
            get {
                return this.mPivotOptions;
            }
            set {
                this.mPivotOptions = value;
            }
        }

        /// <summary>
        /// Nullable so that data deserialized without this value can be told apart. New instances
        /// get 0 from the constructor.
        /// </summary>
        public short? TitleOnEveryPage {
            get {
                return this.mTitleOnEveryPage;
            }
            set {
                this.mTitleOnEveryPage = value;
            }
        }

        /// <summary>
        /// Explicit interface implementation, so a deserializer that honours
        /// IDeserializationCallback calls it once the object graph is complete. Such deserializers
        /// do not run the constructor, so a missing TitleOnEveryPage stays null until it is
        /// replaced with 0 here. Other nullable fields are not touched.
        /// </summary>
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender) {
            if (!this.TitleOnEveryPage.HasValue)
                this.TitleOnEveryPage = (short)0;
        }
    }
}
