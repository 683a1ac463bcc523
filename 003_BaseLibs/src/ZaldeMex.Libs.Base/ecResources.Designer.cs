namespace ZaldeMex.Libs.Base {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ecResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ecResources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Hercules.Libs.Base.ecResources", typeof(ecResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string s1stMUTransformedQuantity {
            get {
                return ResourceManager.GetString("s1stMUTransformedQuantity", resourceCulture);
            }
        }
        public static string s2ndMUTransformedQuantity {
            get {
                return ResourceManager.GetString("s2ndMUTransformedQuantity", resourceCulture);
            }
        }
        public static string sAccumulator {
            get {
                return ResourceManager.GetString("sAccumulator", resourceCulture);
            }
        }
        public static string sActive {
            get {
                return ResourceManager.GetString("sActive", resourceCulture);
            }
        }
        public static string sAQty {
            get {
                return ResourceManager.GetString("sAQty", resourceCulture);
            }
        }
        public static string sArray {
            get {
                return ResourceManager.GetString("sArray", resourceCulture);
            }
        }
        public static string sBalanceIn1stMU {
            get {
                return ResourceManager.GetString("sBalanceIn1stMU", resourceCulture);
            }
        }
        public static string sBalanceIn2ndMU {
            get {
                return ResourceManager.GetString("sBalanceIn2ndMU", resourceCulture);
            }
        }
        public static string sBankNoteMove {
            get {
                return ResourceManager.GetString("sBankNoteMove", resourceCulture);
            }
        }
        public static string sBBalance {
            get {
                return ResourceManager.GetString("sBBalance", resourceCulture);
            }
        }
        public static string sBCredit {
            get {
                return ResourceManager.GetString("sBCredit", resourceCulture);
            }
        }
        public static string sBDebit {
            get {
                return ResourceManager.GetString("sBDebit", resourceCulture);
            }
        }
        public static string sBilledPurchaseQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sBilledPurchaseQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sBilledPurchaseQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sBilledPurchaseQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sBilledSalesQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sBilledSalesQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sBilledSalesQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sBilledSalesQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sBnkAccOthDoc {
            get {
                return ResourceManager.GetString("sBnkAccOthDoc", resourceCulture);
            }
        }
        public static string sBnkMove {
            get {
                return ResourceManager.GetString("sBnkMove", resourceCulture);
            }
        }
        public static string sBoolean {
            get {
                return ResourceManager.GetString("sBoolean", resourceCulture);
            }
        }
        public static string sBQty {
            get {
                return ResourceManager.GetString("sBQty", resourceCulture);
            }
        }
        public static string sBTurnover {
            get {
                return ResourceManager.GetString("sBTurnover", resourceCulture);
            }
        }
        public static string sBValue {
            get {
                return ResourceManager.GetString("sBValue", resourceCulture);
            }
        }
        public static string sCategory {
            get {
                return ResourceManager.GetString("sCategory", resourceCulture);
            }
        }
        public static string sCity {
            get {
                return ResourceManager.GetString("sCity", resourceCulture);
            }
        }
        public static string sCodePartAlphaNumeric {
            get {
                return ResourceManager.GetString("sCodePartAlphaNumeric", resourceCulture);
            }
        }
        public static string sCodePartAutoInc {
            get {
                return ResourceManager.GetString("sCodePartAutoInc", resourceCulture);
            }
        }
        public static string sCodePartCategoryCode {
            get {
                return ResourceManager.GetString("sCodePartCategoryCode", resourceCulture);
            }
        }
        public static string sCodePartCompCode {
            get {
                return ResourceManager.GetString("sCodePartCompCode", resourceCulture);
            }
        }
        public static string sCodePartCountryCode {
            get {
                return ResourceManager.GetString("sCodePartCountryCode", resourceCulture);
            }
        }
        public static string sCodePartNumeric {
            get {
                return ResourceManager.GetString("sCodePartNumeric", resourceCulture);
            }
        }
        public static string sCodePartPrefectureCode {
            get {
                return ResourceManager.GetString("sCodePartPrefectureCode", resourceCulture);
            }
        }
        public static string sCodePartRegionCode {
            get {
                return ResourceManager.GetString("sCodePartRegionCode", resourceCulture);
            }
        }
        public static string sCodePartStatic {
            get {
                return ResourceManager.GetString("sCodePartStatic", resourceCulture);
            }
        }
        public static string sCodePartTreeCategoryCode {
            get {
                return ResourceManager.GetString("sCodePartTreeCategoryCode", resourceCulture);
            }
        }
        public static string sCodePartUsedDefArrayCode {
            get {
                return ResourceManager.GetString("sCodePartUsedDefArrayCode", resourceCulture);
            }
        }
        public static string sComments {
            get {
                return ResourceManager.GetString("sComments", resourceCulture);
            }
        }
        public static string sCompanyLogo {
            get {
                return ResourceManager.GetString("sCompanyLogo", resourceCulture);
            }
        }
        public static string sCompanyTitle {
            get {
                return ResourceManager.GetString("sCompanyTitle", resourceCulture);
            }
        }
        public static string sCountry {
            get {
                return ResourceManager.GetString("sCountry", resourceCulture);
            }
        }
        public static string sCreationDate {
            get {
                return ResourceManager.GetString("sCreationDate", resourceCulture);
            }
        }
        public static string sCreationUser {
            get {
                return ResourceManager.GetString("sCreationUser", resourceCulture);
            }
        }
        public static string sCredOthDoc {
            get {
                return ResourceManager.GetString("sCredOthDoc", resourceCulture);
            }
        }
        public static string sCredPay {
            get {
                return ResourceManager.GetString("sCredPay", resourceCulture);
            }
        }
        public static string sCredSett {
            get {
                return ResourceManager.GetString("sCredSett", resourceCulture);
            }
        }
        public static string sCRM {
            get {
                return ResourceManager.GetString("sCRM", resourceCulture);
            }
        }
        public static string sCurrentCompanyID {
            get {
                return ResourceManager.GetString("sCurrentCompanyID", resourceCulture);
            }
        }
        public static string sCustOthDoc {
            get {
                return ResourceManager.GetString("sCustOthDoc", resourceCulture);
            }
        }
        public static string sCustRecpt {
            get {
                return ResourceManager.GetString("sCustRecpt", resourceCulture);
            }
        }
        public static string sCustSett {
            get {
                return ResourceManager.GetString("sCustSett", resourceCulture);
            }
        }
        public static string sDate {
            get {
                return ResourceManager.GetString("sDate", resourceCulture);
            }
        }
        public static string sDebtOthDoc {
            get {
                return ResourceManager.GetString("sDebtOthDoc", resourceCulture);
            }
        }
        public static string sDebtRecpt {
            get {
                return ResourceManager.GetString("sDebtRecpt", resourceCulture);
            }
        }
        public static string sDebtSett {
            get {
                return ResourceManager.GetString("sDebtSett", resourceCulture);
            }
        }
        public static string sDiscountValueInBookCurrency {
            get {
                return ResourceManager.GetString("sDiscountValueInBookCurrency", resourceCulture);
            }
        }
        public static string sDuplicateInnerCodeFoundError {
            get {
                return ResourceManager.GetString("sDuplicateInnerCodeFoundError", resourceCulture);
            }
        }
        public static string sEBalance {
            get {
                return ResourceManager.GetString("sEBalance", resourceCulture);
            }
        }
        public static string sECredit {
            get {
                return ResourceManager.GetString("sECredit", resourceCulture);
            }
        }
        public static string sEDebit {
            get {
                return ResourceManager.GetString("sEDebit", resourceCulture);
            }
        }
        public static string sEmail {
            get {
                return ResourceManager.GetString("sEmail", resourceCulture);
            }
        }
        public static string sEmail1 {
            get {
                return ResourceManager.GetString("sEmail1", resourceCulture);
            }
        }
        public static string sEmail2 {
            get {
                return ResourceManager.GetString("sEmail2", resourceCulture);
            }
        }
        public static string sEntryArray {
            get {
                return ResourceManager.GetString("sEntryArray", resourceCulture);
            }
        }
        public static string sEntryLine {
            get {
                return ResourceManager.GetString("sEntryLine", resourceCulture);
            }
        }
        public static string sETurnover {
            get {
                return ResourceManager.GetString("sETurnover", resourceCulture);
            }
        }
        public static string sEValue {
            get {
                return ResourceManager.GetString("sEValue", resourceCulture);
            }
        }
        public static string sExportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sExportQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sExportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sExportQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sExportValue {
            get {
                return ResourceManager.GetString("sExportValue", resourceCulture);
            }
        }
        public static string sFax {
            get {
                return ResourceManager.GetString("sFax", resourceCulture);
            }
        }
        public static string sFieldNotExist {
            get {
                return ResourceManager.GetString("sFieldNotExist", resourceCulture);
            }
        }
        public static string sFinancials {
            get {
                return ResourceManager.GetString("sFinancials", resourceCulture);
            }
        }
        public static string sFiscalPeriodCurr {
            get {
                return ResourceManager.GetString("sFiscalPeriodCurr", resourceCulture);
            }
        }
        public static string sFiscalPeriodPrev {
            get {
                return ResourceManager.GetString("sFiscalPeriodPrev", resourceCulture);
            }
        }
        public static string sFiscalYearCurr {
            get {
                return ResourceManager.GetString("sFiscalYearCurr", resourceCulture);
            }
        }
        public static string sFiscalYearPrev {
            get {
                return ResourceManager.GetString("sFiscalYearPrev", resourceCulture);
            }
        }
        public static string sGrossValueInBookCurrency {
            get {
                return ResourceManager.GetString("sGrossValueInBookCurrency", resourceCulture);
            }
        }
        public static string sImportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sImportQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sImportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sImportQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sImportValue {
            get {
                return ResourceManager.GetString("sImportValue", resourceCulture);
            }
        }
        public static string sItem {
            get {
                return ResourceManager.GetString("sItem", resourceCulture);
            }
        }
        public static string sKind {
            get {
                return ResourceManager.GetString("sKind", resourceCulture);
            }
        }
        public static string sLineArray {
            get {
                return ResourceManager.GetString("sLineArray", resourceCulture);
            }
        }
        public static string sMarketPriceInBookCurrency {
            get {
                return ResourceManager.GetString("sMarketPriceInBookCurrency", resourceCulture);
            }
        }
        public static string sMaskIsInvalid {
            get {
                return ResourceManager.GetString("sMaskIsInvalid", resourceCulture);
            }
        }
        public static string sMsg0001 {
            get {
                return ResourceManager.GetString("sMsg0001", resourceCulture);
            }
        }
        public static string sMsg0002 {
            get {
                return ResourceManager.GetString("sMsg0002", resourceCulture);
            }
        }
        public static string sNetValueInBookCurrency {
            get {
                return ResourceManager.GetString("sNetValueInBookCurrency", resourceCulture);
            }
        }
        public static string sNumber {
            get {
                return ResourceManager.GetString("sNumber", resourceCulture);
            }
        }
        public static string sNumericField1 {
            get {
                return ResourceManager.GetString("sNumericField1", resourceCulture);
            }
        }
        public static string sNumericField2 {
            get {
                return ResourceManager.GetString("sNumericField2", resourceCulture);
            }
        }
        public static string sNumericField3 {
            get {
                return ResourceManager.GetString("sNumericField3", resourceCulture);
            }
        }
        public static string sNumericField4 {
            get {
                return ResourceManager.GetString("sNumericField4", resourceCulture);
            }
        }
        public static string sNumericField5 {
            get {
                return ResourceManager.GetString("sNumericField5", resourceCulture);
            }
        }
        public static string sOtherExportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sOtherExportQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sOtherExportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sOtherExportQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sOtherExportValue {
            get {
                return ResourceManager.GetString("sOtherExportValue", resourceCulture);
            }
        }
        public static string sOtherImportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sOtherImportQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sOtherImportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sOtherImportQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sOtherImportValue {
            get {
                return ResourceManager.GetString("sOtherImportValue", resourceCulture);
            }
        }
        public static string sOthers {
            get {
                return ResourceManager.GetString("sOthers", resourceCulture);
            }
        }
        public static string sPendingPurchaseOrderQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sPendingPurchaseOrderQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sPendingPurchaseOrderQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sPendingPurchaseOrderQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sPendingSalesOrderQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sPendingSalesOrderQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sPendingSalesOrderQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sPendingSalesOrderQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sPhone1 {
            get {
                return ResourceManager.GetString("sPhone1", resourceCulture);
            }
        }
        public static string sPhone2 {
            get {
                return ResourceManager.GetString("sPhone2", resourceCulture);
            }
        }
        public static string sPostalCode {
            get {
                return ResourceManager.GetString("sPostalCode", resourceCulture);
            }
        }
        public static string sPrefecture {
            get {
                return ResourceManager.GetString("sPrefecture", resourceCulture);
            }
        }
        public static string sPrice {
            get {
                return ResourceManager.GetString("sPrice", resourceCulture);
            }
        }
        public static string sPriceInBookCurrency {
            get {
                return ResourceManager.GetString("sPriceInBookCurrency", resourceCulture);
            }
        }
        public static string sPrimary {
            get {
                return ResourceManager.GetString("sPrimary", resourceCulture);
            }
        }
        public static string sPurchaseQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sPurchaseQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sPurchaseQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sPurchaseQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sPurchaseValue {
            get {
                return ResourceManager.GetString("sPurchaseValue", resourceCulture);
            }
        }
        public static string sRefNumber {
            get {
                return ResourceManager.GetString("sRefNumber", resourceCulture);
            }
        }
        public static string sRegion {
            get {
                return ResourceManager.GetString("sRegion", resourceCulture);
            }
        }
        public static string sReportUser {
            get {
                return ResourceManager.GetString("sReportUser", resourceCulture);
            }
        }
        public static string sRevisionNumber {
            get {
                return ResourceManager.GetString("sRevisionNumber", resourceCulture);
            }
        }
        public static string sSalesQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sSalesQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sSalesQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sSalesQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sSalesValue {
            get {
                return ResourceManager.GetString("sSalesValue", resourceCulture);
            }
        }
        public static string sSearchField {
            get {
                return ResourceManager.GetString("sSearchField", resourceCulture);
            }
        }
        public static string sStorehouse {
            get {
                return ResourceManager.GetString("sStorehouse", resourceCulture);
            }
        }
        public static string sStreet {
            get {
                return ResourceManager.GetString("sStreet", resourceCulture);
            }
        }
        public static string sStreetNumber {
            get {
                return ResourceManager.GetString("sStreetNumber", resourceCulture);
            }
        }
        public static string sSuppOthDoc {
            get {
                return ResourceManager.GetString("sSuppOthDoc", resourceCulture);
            }
        }
        public static string sSuppPay {
            get {
                return ResourceManager.GetString("sSuppPay", resourceCulture);
            }
        }
        public static string sSuppSett {
            get {
                return ResourceManager.GetString("sSuppSett", resourceCulture);
            }
        }
        public static string sText {
            get {
                return ResourceManager.GetString("sText", resourceCulture);
            }
        }
        public static string sTotalExportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sTotalExportQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sTotalExportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sTotalExportQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sTotalExportValue {
            get {
                return ResourceManager.GetString("sTotalExportValue", resourceCulture);
            }
        }
        public static string sTotalImportQuantityIn1stMU {
            get {
                return ResourceManager.GetString("sTotalImportQuantityIn1stMU", resourceCulture);
            }
        }
        public static string sTotalImportQuantityIn2ndMU {
            get {
                return ResourceManager.GetString("sTotalImportQuantityIn2ndMU", resourceCulture);
            }
        }
        public static string sTotalImportValue {
            get {
                return ResourceManager.GetString("sTotalImportValue", resourceCulture);
            }
        }
        public static string sTotalValueInBookCurrency {
            get {
                return ResourceManager.GetString("sTotalValueInBookCurrency", resourceCulture);
            }
        }
        public static string sTraderBranch {
            get {
                return ResourceManager.GetString("sTraderBranch", resourceCulture);
            }
        }
        public static string sTraders {
            get {
                return ResourceManager.GetString("sTraders", resourceCulture);
            }
        }
        public static string sTransactions {
            get {
                return ResourceManager.GetString("sTransactions", resourceCulture);
            }
        }
        public static string sTransfAQty {
            get {
                return ResourceManager.GetString("sTransfAQty", resourceCulture);
            }
        }
        public static string sTreeCategory {
            get {
                return ResourceManager.GetString("sTreeCategory", resourceCulture);
            }
        }
        public static string sTValue {
            get {
                return ResourceManager.GetString("sTValue", resourceCulture);
            }
        }
        public static string sUpdateDate {
            get {
                return ResourceManager.GetString("sUpdateDate", resourceCulture);
            }
        }
        public static string sUpdateUser {
            get {
                return ResourceManager.GetString("sUpdateUser", resourceCulture);
            }
        }
        public static string sUserBooleanField {
            get {
                return ResourceManager.GetString("sUserBooleanField", resourceCulture);
            }
        }
        public static string sUsername {
            get {
                return ResourceManager.GetString("sUsername", resourceCulture);
            }
        }
        public static string sUserNumericField {
            get {
                return ResourceManager.GetString("sUserNumericField", resourceCulture);
            }
        }
        public static string sVATValueInBookCurrency {
            get {
                return ResourceManager.GetString("sVATValueInBookCurrency", resourceCulture);
            }
        }
        public static string sWorkDate {
            get {
                return ResourceManager.GetString("sWorkDate", resourceCulture);
            }
        }
        public static string sYesNo {
            get {
                return ResourceManager.GetString("sYesNo", resourceCulture);
            }
        }
    }
}
