using System;
using System.Reflection;
using System.Resources;

namespace EvriVex.Libs.Base
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class acResources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal acResources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Hercules.Libs.Base.acResources", typeof(acResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 1st MU transformed quantity 的本地化字符串。
        /// </summary>
        public static string s1stMUTransformedQuantity {
            get {
                return ResourceManager.GetString("s1stMUTransformedQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 2nd MU transformed quantity 的本地化字符串。
        /// </summary>
        public static string s2ndMUTransformedQuantity {
            get {
                return ResourceManager.GetString("s2ndMUTransformedQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Accumulator 的本地化字符串。
        /// </summary>
        public static string sAccumulator {
            get {
                return ResourceManager.GetString("sAccumulator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Active 的本地化字符串。
        /// </summary>
        public static string sActive {
            get {
                return ResourceManager.GetString("sActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 A Qty 的本地化字符串。
        /// </summary>
        public static string sAQty {
            get {
                return ResourceManager.GetString("sAQty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 All 的本地化字符串。
        /// </summary>
        public static string sArray {
            get {
                return ResourceManager.GetString("sArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Balance in 1st MU 的本地化字符串。
        /// </summary>
        public static string sBalanceIn1stMU {
            get {
                return ResourceManager.GetString("sBalanceIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Balance in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sBalanceIn2ndMU {
            get {
                return ResourceManager.GetString("sBalanceIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Bank Note Operations 的本地化字符串。
        /// </summary>
        public static string sBankNoteMove {
            get {
                return ResourceManager.GetString("sBankNoteMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 B Balance 的本地化字符串。
        /// </summary>
        public static string sBBalance {
            get {
                return ResourceManager.GetString("sBBalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 B Credit 的本地化字符串。
        /// </summary>
        public static string sBCredit {
            get {
                return ResourceManager.GetString("sBCredit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 B Debit 的本地化字符串。
        /// </summary>
        public static string sBDebit {
            get {
                return ResourceManager.GetString("sBDebit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Billed purchase quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sBilledPurchaseQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sBilledPurchaseQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Billed purchase quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sBilledPurchaseQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sBilledPurchaseQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Billed sales quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sBilledSalesQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sBilledSalesQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Billed sales quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sBilledSalesQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sBilledSalesQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Bank／Pay／Security／Draft／Bond／Insurance／Transfer and Others 的本地化字符串。
        /// </summary>
        public static string sBnkAccOthDoc {
            get {
                return ResourceManager.GetString("sBnkAccOthDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Bank Operations 的本地化字符串。
        /// </summary>
        public static string sBnkMove {
            get {
                return ResourceManager.GetString("sBnkMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Boolean 的本地化字符串。
        /// </summary>
        public static string sBoolean {
            get {
                return ResourceManager.GetString("sBoolean", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 B Qty 的本地化字符串。
        /// </summary>
        public static string sBQty {
            get {
                return ResourceManager.GetString("sBQty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 B Turnover 的本地化字符串。
        /// </summary>
        public static string sBTurnover {
            get {
                return ResourceManager.GetString("sBTurnover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 B Value 的本地化字符串。
        /// </summary>
        public static string sBValue {
            get {
                return ResourceManager.GetString("sBValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Category 的本地化字符串。
        /// </summary>
        public static string sCategory {
            get {
                return ResourceManager.GetString("sCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 City 的本地化字符串。
        /// </summary>
        public static string sCity {
            get {
                return ResourceManager.GetString("sCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Alphanumeric 的本地化字符串。
        /// </summary>
        public static string sCodePartAlphaNumeric {
            get {
                return ResourceManager.GetString("sCodePartAlphaNumeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Autonumeration Code 的本地化字符串。
        /// </summary>
        public static string sCodePartAutoInc {
            get {
                return ResourceManager.GetString("sCodePartAutoInc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Category Code 的本地化字符串。
        /// </summary>
        public static string sCodePartCategoryCode {
            get {
                return ResourceManager.GetString("sCodePartCategoryCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Company Code 的本地化字符串。
        /// </summary>
        public static string sCodePartCompCode {
            get {
                return ResourceManager.GetString("sCodePartCompCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Country Code 的本地化字符串。
        /// </summary>
        public static string sCodePartCountryCode {
            get {
                return ResourceManager.GetString("sCodePartCountryCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Numerical 的本地化字符串。
        /// </summary>
        public static string sCodePartNumeric {
            get {
                return ResourceManager.GetString("sCodePartNumeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Prefecture Code 的本地化字符串。
        /// </summary>
        public static string sCodePartPrefectureCode {
            get {
                return ResourceManager.GetString("sCodePartPrefectureCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Region Code 的本地化字符串。
        /// </summary>
        public static string sCodePartRegionCode {
            get {
                return ResourceManager.GetString("sCodePartRegionCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Static Characters 的本地化字符串。
        /// </summary>
        public static string sCodePartStatic {
            get {
                return ResourceManager.GetString("sCodePartStatic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 TreeCategory Code 的本地化字符串。
        /// </summary>
        public static string sCodePartTreeCategoryCode {
            get {
                return ResourceManager.GetString("sCodePartTreeCategoryCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Used Defined Array Code 的本地化字符串。
        /// </summary>
        public static string sCodePartUsedDefArrayCode {
            get {
                return ResourceManager.GetString("sCodePartUsedDefArrayCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Comments 的本地化字符串。
        /// </summary>
        public static string sComments {
            get {
                return ResourceManager.GetString("sComments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Logo 的本地化字符串。
        /// </summary>
        public static string sCompanyLogo {
            get {
                return ResourceManager.GetString("sCompanyLogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Company Name 的本地化字符串。
        /// </summary>
        public static string sCompanyTitle {
            get {
                return ResourceManager.GetString("sCompanyTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Country 的本地化字符串。
        /// </summary>
        public static string sCountry {
            get {
                return ResourceManager.GetString("sCountry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Creation Date 的本地化字符串。
        /// </summary>
        public static string sCreationDate {
            get {
                return ResourceManager.GetString("sCreationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Creation User 的本地化字符串。
        /// </summary>
        public static string sCreationUser {
            get {
                return ResourceManager.GetString("sCreationUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Credit notice and Others 的本地化字符串。
        /// </summary>
        public static string sCredOthDoc {
            get {
                return ResourceManager.GetString("sCredOthDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Credit note 的本地化字符串。
        /// </summary>
        public static string sCredPay {
            get {
                return ResourceManager.GetString("sCredPay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Credit notice settlement 的本地化字符串。
        /// </summary>
        public static string sCredSett {
            get {
                return ResourceManager.GetString("sCredSett", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 CRM 的本地化字符串。
        /// </summary>
        public static string sCRM {
            get {
                return ResourceManager.GetString("sCRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 The active accounting book, is not one that is usually used in the system.  Runtime settings are being changed for the active accounting book.  A new work session will be required after these changes 的本地化字符串。
        /// </summary>
        public static string sCurrentCompanyID {
            get {
                return ResourceManager.GetString("sCurrentCompanyID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Customer Note／Pay／Security／Draft／Bond／Insurance／Transfer and Others 的本地化字符串。
        /// </summary>
        public static string sCustOthDoc {
            get {
                return ResourceManager.GetString("sCustOthDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Customer receipt 的本地化字符串。
        /// </summary>
        public static string sCustRecpt {
            get {
                return ResourceManager.GetString("sCustRecpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Customer settlement 的本地化字符串。
        /// </summary>
        public static string sCustSett {
            get {
                return ResourceManager.GetString("sCustSett", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Creation Date 的本地化字符串。
        /// </summary>
        public static string sDate {
            get {
                return ResourceManager.GetString("sDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Debit notice and Others 的本地化字符串。
        /// </summary>
        public static string sDebtOthDoc {
            get {
                return ResourceManager.GetString("sDebtOthDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Debit note 的本地化字符串。
        /// </summary>
        public static string sDebtRecpt {
            get {
                return ResourceManager.GetString("sDebtRecpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Debit notice settlement 的本地化字符串。
        /// </summary>
        public static string sDebtSett {
            get {
                return ResourceManager.GetString("sDebtSett", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Discount Value in Book Currency 的本地化字符串。
        /// </summary>
        public static string sDiscountValueInBookCurrency {
            get {
                return ResourceManager.GetString("sDiscountValueInBookCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 This object’ inner code equals another object’s inner code.  This is not allowed 的本地化字符串。
        /// </summary>
        public static string sDuplicateInnerCodeFoundError {
            get {
                return ResourceManager.GetString("sDuplicateInnerCodeFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 E Balance 的本地化字符串。
        /// </summary>
        public static string sEBalance {
            get {
                return ResourceManager.GetString("sEBalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 E Credit 的本地化字符串。
        /// </summary>
        public static string sECredit {
            get {
                return ResourceManager.GetString("sECredit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 E Debit 的本地化字符串。
        /// </summary>
        public static string sEDebit {
            get {
                return ResourceManager.GetString("sEDebit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Email 的本地化字符串。
        /// </summary>
        public static string sEmail {
            get {
                return ResourceManager.GetString("sEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Email 1 的本地化字符串。
        /// </summary>
        public static string sEmail1 {
            get {
                return ResourceManager.GetString("sEmail1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Email 2 的本地化字符串。
        /// </summary>
        public static string sEmail2 {
            get {
                return ResourceManager.GetString("sEmail2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 All entries 的本地化字符串。
        /// </summary>
        public static string sEntryArray {
            get {
                return ResourceManager.GetString("sEntryArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Entry line 的本地化字符串。
        /// </summary>
        public static string sEntryLine {
            get {
                return ResourceManager.GetString("sEntryLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 E Turnover 的本地化字符串。
        /// </summary>
        public static string sETurnover {
            get {
                return ResourceManager.GetString("sETurnover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 E value 的本地化字符串。
        /// </summary>
        public static string sEValue {
            get {
                return ResourceManager.GetString("sEValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sExportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sExportQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sExportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sExportQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export value 的本地化字符串。
        /// </summary>
        public static string sExportValue {
            get {
                return ResourceManager.GetString("sExportValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Fax 的本地化字符串。
        /// </summary>
        public static string sFax {
            get {
                return ResourceManager.GetString("sFax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Field not exist in table 的本地化字符串。
        /// </summary>
        public static string sFieldNotExist {
            get {
                return ResourceManager.GetString("sFieldNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Financials 的本地化字符串。
        /// </summary>
        public static string sFinancials {
            get {
                return ResourceManager.GetString("sFinancials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Current Period 的本地化字符串。
        /// </summary>
        public static string sFiscalPeriodCurr {
            get {
                return ResourceManager.GetString("sFiscalPeriodCurr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Previous Period 的本地化字符串。
        /// </summary>
        public static string sFiscalPeriodPrev {
            get {
                return ResourceManager.GetString("sFiscalPeriodPrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Current Year 的本地化字符串。
        /// </summary>
        public static string sFiscalYearCurr {
            get {
                return ResourceManager.GetString("sFiscalYearCurr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Previous Year 的本地化字符串。
        /// </summary>
        public static string sFiscalYearPrev {
            get {
                return ResourceManager.GetString("sFiscalYearPrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Gross value in book currency 的本地化字符串。
        /// </summary>
        public static string sGrossValueInBookCurrency {
            get {
                return ResourceManager.GetString("sGrossValueInBookCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Import quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sImportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sImportQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Import quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sImportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sImportQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Import value 的本地化字符串。
        /// </summary>
        public static string sImportValue {
            get {
                return ResourceManager.GetString("sImportValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Item 的本地化字符串。
        /// </summary>
        public static string sItem {
            get {
                return ResourceManager.GetString("sItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Kind 的本地化字符串。
        /// </summary>
        public static string sKind {
            get {
                return ResourceManager.GetString("sKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 All lines 的本地化字符串。
        /// </summary>
        public static string sLineArray {
            get {
                return ResourceManager.GetString("sLineArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Market Unit Cost in Book Currency 的本地化字符串。
        /// </summary>
        public static string sMarketPriceInBookCurrency {
            get {
                return ResourceManager.GetString("sMarketPriceInBookCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Inner code it’s not according mask settings.  Please check the mask settings  for documents code 的本地化字符串。
        /// </summary>
        public static string sMaskIsInvalid {
            get {
                return ResourceManager.GetString("sMaskIsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Objects are already exist in system the same inner code.  Proceed Anyway 的本地化字符串。
        /// </summary>
        public static string sMsg0001 {
            get {
                return ResourceManager.GetString("sMsg0001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 This document already exists in system.  Proceed anyway? 的本地化字符串。
        /// </summary>
        public static string sMsg0002 {
            get {
                return ResourceManager.GetString("sMsg0002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Net value 的本地化字符串。
        /// </summary>
        public static string sNetValueInBookCurrency {
            get {
                return ResourceManager.GetString("sNetValueInBookCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 All Documents 的本地化字符串。
        /// </summary>
        public static string sNumber {
            get {
                return ResourceManager.GetString("sNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Numeric Field 1 的本地化字符串。
        /// </summary>
        public static string sNumericField1 {
            get {
                return ResourceManager.GetString("sNumericField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Numeric Field 2 的本地化字符串。
        /// </summary>
        public static string sNumericField2 {
            get {
                return ResourceManager.GetString("sNumericField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Numeric Field 3 的本地化字符串。
        /// </summary>
        public static string sNumericField3 {
            get {
                return ResourceManager.GetString("sNumericField3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Numeric Field 4 的本地化字符串。
        /// </summary>
        public static string sNumericField4 {
            get {
                return ResourceManager.GetString("sNumericField4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Numeric Field 5 的本地化字符串。
        /// </summary>
        public static string sNumericField5 {
            get {
                return ResourceManager.GetString("sNumericField5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Other export quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sOtherExportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sOtherExportQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Other export quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sOtherExportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sOtherExportQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Other export value 的本地化字符串。
        /// </summary>
        public static string sOtherExportValue {
            get {
                return ResourceManager.GetString("sOtherExportValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Other Import quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sOtherImportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sOtherImportQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Other import quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sOtherImportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sOtherImportQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Other Import value 的本地化字符串。
        /// </summary>
        public static string sOtherImportValue {
            get {
                return ResourceManager.GetString("sOtherImportValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Others 的本地化字符串。
        /// </summary>
        public static string sOthers {
            get {
                return ResourceManager.GetString("sOthers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Ordered purchase quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sPendingPurchaseOrderQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sPendingPurchaseOrderQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Ordered purchase quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sPendingPurchaseOrderQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sPendingPurchaseOrderQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Ordered sales quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sPendingSalesOrderQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sPendingSalesOrderQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Ordered sales quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sPendingSalesOrderQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sPendingSalesOrderQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Phone 1 的本地化字符串。
        /// </summary>
        public static string sPhone1 {
            get {
                return ResourceManager.GetString("sPhone1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Phone 2 的本地化字符串。
        /// </summary>
        public static string sPhone2 {
            get {
                return ResourceManager.GetString("sPhone2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Postal Code 的本地化字符串。
        /// </summary>
        public static string sPostalCode {
            get {
                return ResourceManager.GetString("sPostalCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Provide／State 的本地化字符串。
        /// </summary>
        public static string sPrefecture {
            get {
                return ResourceManager.GetString("sPrefecture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Price 的本地化字符串。
        /// </summary>
        public static string sPrice {
            get {
                return ResourceManager.GetString("sPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Price in Book Currency 的本地化字符串。
        /// </summary>
        public static string sPriceInBookCurrency {
            get {
                return ResourceManager.GetString("sPriceInBookCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Primary 的本地化字符串。
        /// </summary>
        public static string sPrimary {
            get {
                return ResourceManager.GetString("sPrimary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Purchase quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sPurchaseQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sPurchaseQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Purchase quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sPurchaseQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sPurchaseQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Purchase value 的本地化字符串。
        /// </summary>
        public static string sPurchaseValue {
            get {
                return ResourceManager.GetString("sPurchaseValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Reference number 的本地化字符串。
        /// </summary>
        public static string sRefNumber {
            get {
                return ResourceManager.GetString("sRefNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Region 的本地化字符串。
        /// </summary>
        public static string sRegion {
            get {
                return ResourceManager.GetString("sRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Report User 的本地化字符串。
        /// </summary>
        public static string sReportUser {
            get {
                return ResourceManager.GetString("sReportUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Revision number 的本地化字符串。
        /// </summary>
        public static string sRevisionNumber {
            get {
                return ResourceManager.GetString("sRevisionNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Sales quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sSalesQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sSalesQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Sales quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sSalesQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sSalesQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Sales value 的本地化字符串。
        /// </summary>
        public static string sSalesValue {
            get {
                return ResourceManager.GetString("sSalesValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Search a field 的本地化字符串。
        /// </summary>
        public static string sSearchField {
            get {
                return ResourceManager.GetString("sSearchField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Storehouse 的本地化字符串。
        /// </summary>
        public static string sStorehouse {
            get {
                return ResourceManager.GetString("sStorehouse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Street 的本地化字符串。
        /// </summary>
        public static string sStreet {
            get {
                return ResourceManager.GetString("sStreet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Street Number 的本地化字符串。
        /// </summary>
        public static string sStreetNumber {
            get {
                return ResourceManager.GetString("sStreetNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Bank／Pay／Security／Draft／Bond／Insurance／Transfer and Others 的本地化字符串。
        /// </summary>
        public static string sSuppOthDoc {
            get {
                return ResourceManager.GetString("sSuppOthDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Note payment 的本地化字符串。
        /// </summary>
        public static string sSuppPay {
            get {
                return ResourceManager.GetString("sSuppPay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Note settlement 的本地化字符串。
        /// </summary>
        public static string sSuppSett {
            get {
                return ResourceManager.GetString("sSuppSett", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Txt 的本地化字符串。
        /// </summary>
        public static string sText {
            get {
                return ResourceManager.GetString("sText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Total export quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sTotalExportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sTotalExportQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Total export quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sTotalExportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sTotalExportQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Total export value 的本地化字符串。
        /// </summary>
        public static string sTotalExportValue {
            get {
                return ResourceManager.GetString("sTotalExportValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Total import quantity in 1st MU 的本地化字符串。
        /// </summary>
        public static string sTotalImportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sTotalImportQuantityIn1stMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Total import quantity in 2nd MU 的本地化字符串。
        /// </summary>
        public static string sTotalImportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sTotalImportQuantityIn2ndMU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Total import value 的本地化字符串。
        /// </summary>
        public static string sTotalImportValue {
            get {
                return ResourceManager.GetString("sTotalImportValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Total value in book currency 的本地化字符串。
        /// </summary>
        public static string sTotalValueInBookCurrency {
            get {
                return ResourceManager.GetString("sTotalValueInBookCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Branch 的本地化字符串。
        /// </summary>
        public static string sTraderBranch {
            get {
                return ResourceManager.GetString("sTraderBranch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Traders 的本地化字符串。
        /// </summary>
        public static string sTraders {
            get {
                return ResourceManager.GetString("sTraders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Documents 的本地化字符串。
        /// </summary>
        public static string sTransactions {
            get {
                return ResourceManager.GetString("sTransactions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Trans A Qty 的本地化字符串。
        /// </summary>
        public static string sTransfAQty {
            get {
                return ResourceManager.GetString("sTransfAQty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 TreeCategory 的本地化字符串。
        /// </summary>
        public static string sTreeCategory {
            get {
                return ResourceManager.GetString("sTreeCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 T Value 的本地化字符串。
        /// </summary>
        public static string sTValue {
            get {
                return ResourceManager.GetString("sTValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Update Date 的本地化字符串。
        /// </summary>
        public static string sUpdateDate {
            get {
                return ResourceManager.GetString("sUpdateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Update User 的本地化字符串。
        /// </summary>
        public static string sUpdateUser {
            get {
                return ResourceManager.GetString("sUpdateUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Yes／No Field 的本地化字符串。
        /// </summary>
        public static string sUserBooleanField {
            get {
                return ResourceManager.GetString("sUserBooleanField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 UserName 的本地化字符串。
        /// </summary>
        public static string sUsername {
            get {
                return ResourceManager.GetString("sUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Numeric Field 的本地化字符串。
        /// </summary>
        public static string sUserNumericField {
            get {
                return ResourceManager.GetString("sUserNumericField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 VAT Value in Book Currency 的本地化字符串。
        /// </summary>
        public static string sVATValueInBookCurrency {
            get {
                return ResourceManager.GetString("sVATValueInBookCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Work Date 的本地化字符串。
        /// </summary>
        public static string sWorkDate {
            get {
                return ResourceManager.GetString("sWorkDate", resourceCulture);
            }
        }
        

        /// <summary>
        ///   查找类似 Yes／No 的本地化字符串。
        /// </summary>
        public static string sYesNo {
            get {
                return ResourceManager.GetString("sYesNo", resourceCulture);
            }
        }
    }
}
