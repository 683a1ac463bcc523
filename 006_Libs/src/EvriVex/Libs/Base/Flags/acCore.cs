using Fenvovia.Libs.Base.Attributes;

namespace EvriVex.Libs.Base.Flags
{
    /// <summary>
    /// Language ID is 300900 plus the value, and sortOrder equals the value, so Task = 4 uses
    /// 300904 and sorts fifth. A new member should continue both sequences.
    /// </summary>
    public enum acActionType
    {
        /// <summary>
        /// Communication = 0 is what an unassigned acActionType holds, since C# enums default to
        /// zero.
        /// </summary>
        [poEnumItemAttribute(300900, caption = "Communication", sortOrder = 0)] Communication = 0,


        [poEnumItemAttribute(300901, caption = "Appointment", sortOrder = 1)] Appointment = 1,

        [poEnumItemAttribute(300902, caption = "Lead", sortOrder = 2)] Lead = 2,

        [poEnumItemAttribute(300903, caption = "Ticket", sortOrder = 3)] Ticket = 3,

        [poEnumItemAttribute(300904, caption = "Task", sortOrder = 4)] Task = 4,

        [poEnumItemAttribute(300905, caption = "AfterSales", sortOrder = 5)] AfterSales = 5,

        /// <summary>
        /// Values are set explicitly, so a member added later needs a free number; reusing 6 or 7
        /// would make two names share one value.
        /// </summary>
        [poEnumItemAttribute(300906, caption = "UserDefined1", sortOrder = 6)] UserDefined1 = 6,

        [poEnumItemAttribute(300907, caption = "UserDefined2", sortOrder = 7)] UserDefined2 = 7
    };


    /// <summary>
    /// Doc Additional Charges Type 
    /// </summary>
    public enum acAddDocChargesType
    {
        /// <summary>
        /// Suarcharge
        /// </summary>
        [poEnumItemAttribute(413200, caption = "Surcharge", sortOrder = 1)]
        Surcharge = 0,

        /// <summary>
        /// Tax
        /// </summary>
        [poEnumItemAttribute(413201, caption = "Tax", sortOrder = 2)]
        Tax = 1,

        /// <summary>
        /// Retention
        /// </summary>
        [poEnumItemAttribute(413202, caption = "Retention", sortOrder = 3)]
        Retention = 2,
    }

    /// <summary>
    /// Agent type enum
    /// </summary>
    public enum acAgentType
    {
        /// <summary>
        /// Salesman
        /// </summary>
        [poEnumItemAttribute(411300, caption = "Salesman", sortOrder = 1)]
        Salesman = 0,

        /// <summary>
        /// Dealer
        /// </summary>
        [poEnumItemAttribute(411301, caption = "Dealer", sortOrder = 2)]
        Dealer = 1,

        /// <summary>
        /// Collector
        /// </summary>
        [poEnumItemAttribute(411302, caption = "Collector", sortOrder = 3)]
        Collector = 2
    }

    /// <summary>
    /// Item Balance Report Check Properties
    /// </summary>
    public enum acBalanceCheck
    {
        /// <summary>
        /// NoCheck
        /// </summary>
        [poEnumItemAttribute(311100, caption = "NoCheck", sortOrder = 1)]
        NoCheck = 0,

        /// <summary>
        /// HaveBalance
        /// </summary>
        [poEnumItemAttribute(311101, caption = "HaveBalance", sortOrder = 2)]
        HaveBalance = 1
    }
    

    /// <summary>
    /// Item trade Category
    /// </summary>
    public enum acCatEnum
    {
        /// <summary>
        /// Names count from one but values from zero: Cat01 is 0 and Cat05 is 4, so category n is
        /// value n - 1. These members carry no poEnumItemAttribute, so no language ID or sort order
        /// is attached.
        /// </summary>
        Cat01 = 0,
        Cat02 = 1,
        Cat03 = 2,
        Cat04 = 3,
        Cat05 = 4
    }

    /// <summary>
    /// Language IDs skip 300203 and sortOrder skips 2, so from WarningAllowNull on the sort order
    /// is one above the value: Restriction = 5 sorts at 6. The apControl key ends with the member
    /// name and has to follow a rename.
    /// </summary>
    public enum acCheckTINEnum
    {
        [poEnumItemAttribute(apControl: "$CaptionEnum.acCheckTINEnum.None", languageID: 300201, caption = "None", sortOrder = 0)]
        None = 0,

        [poEnumItemAttribute(apControl: "$CaptionEnum.acCheckTINEnum.NotNull", languageID: 300202, caption = "NotNull", sortOrder = 1)]
        NotNull = 1,

        [poEnumItemAttribute(apControl: "$CaptionEnum.acCheckTINEnum.WarningAllowNull", languageID: 300204, caption = "WarningAllowNull", sortOrder = 3)]
        WarningAllowNull = 2,

        [poEnumItemAttribute(apControl: "$CaptionEnum.acCheckTINEnum.Warning", languageID: 300205, caption = "Warning", sortOrder = 4)]
        Warning = 3,

        [poEnumItemAttribute(apControl: "$CaptionEnum.acCheckTINEnum.RestrictionAllowNull", languageID: 300206, caption = "RestrictionAllowNull", sortOrder = 5)]
        RestrictionAllowNull = 4,

        [poEnumItemAttribute(apControl: "$CaptionEnum.acCheckTINEnum.Restriction", languageID: 300207, caption = "Restriction", sortOrder = 6)]
        Restriction = 5,

        [poEnumItemAttribute(apControl: "$CaptionEnum.acCheckTINEnum.FromParams", languageID: 300208, caption = "FromParams", sortOrder = 7)]
        FromParams = 6
    }

    /// <summary>
    /// Post and Client variants each come as Warn then Excpt. None = 0 is what an unset field
    /// holds.
    /// </summary>
    public enum acCheckSameTIN
    {
        None = 0,
        PostWarn = 1,
        PostExcpt = 2,
        ClientWarn = 3,
        ClientExcpt = 4
    }

    /// <summary>
    /// Document type of Documents in which Commissions can be
    /// </summary>
    public enum acCommDocType
    {

        /// <summary>
        /// Item
        /// </summary>
        [poEnumItemAttribute(416400, caption = "Item", sortOrder = 1)]
        Item = 0,

        /// <summary>
        /// Sales Document 
        /// </summary>
        [poEnumItemAttribute(416401, caption = "Sales", sortOrder = 2)]
        Sales = 1,

        /// <summary>
        /// Purchase Document
        /// </summary>
        [poEnumItemAttribute(416402, caption = "Purchase", sortOrder = 3)]
        Purchase = 2
    }

    /// <summary>
    /// Language ID is 301600 plus the value and sortOrder equals the value, e.g. Supplier = 4 uses
    /// 301604.
    /// </summary>
    public enum acContactsRole
    {
        [poEnumItemAttribute(301600, caption = "Lead", sortOrder = 0)]
        Lead = 0,

        [poEnumItemAttribute(301601, caption = "Customer", sortOrder = 1)]
        Customer = 1,

        [poEnumItemAttribute(301602, caption = "Partner", sortOrder = 2)]
        Partner = 2,

        [poEnumItemAttribute(301603 , caption = "Competitor", sortOrder = 3)]
        Competitor = 3,

        [poEnumItemAttribute(301604, caption = "Supplier", sortOrder = 4)]
        Supplier = 4,

        [poEnumItemAttribute(301605, caption = "Employee", sortOrder = 5)]
        Employee = 5,

        [poEnumItemAttribute(301606, caption = "Creditor", sortOrder = 6)]
        Creditor = 6,

        [poEnumItemAttribute(301607, caption = "Debtor", sortOrder = 7)]
        Debtor = 7,

        [poEnumItemAttribute(301608, caption = "Resource", sortOrder = 8)]
        Resource = 8
    }

    /// <summary>
    /// Here sortOrder is the value plus one and the language ID is 413000 plus the value: Average =
    /// 3 uses 413003 and sorts at 4. StdCost = 0 is the default.
    /// </summary>
    public enum acCostingMethodsEnum
    {
        [poEnumItemAttribute(413000, caption = "StdCost", sortOrder = 1)]
        StdCost = 0,

        [poEnumItemAttribute(413001, caption = "WghtAvgMon", sortOrder = 2)]
        WghtAvgMon = 1,

        [poEnumItemAttribute(413002, caption = "WghtAvgQuart", sortOrder = 3)]
        WghtAvgQuart = 2,

        [poEnumItemAttribute(413003, caption = "Average", sortOrder = 4)]
        Average = 3,

        [poEnumItemAttribute(413004, caption = "MarketPrice", sortOrder = 5)]
        MarketPrice = 4,

        [poEnumItemAttribute(413005, caption = "InvValue", sortOrder = 6)]
        InvValue = 5
    }

    /// <summary>
    /// Document types
    /// </summary>
    public enum acDocumentDomain
    {
        /// <summary>
        /// sortOrder runs one above the value and the language ID is 411600 plus the value:
        /// Settlements = 8 uses 411608 and sorts at 9.
        /// </summary>
        [poEnumItemAttribute(411600, caption = "Sales", sortOrder = 1)] Sales = 0,
        [poEnumItemAttribute(411601, caption = "Purchases", sortOrder = 2)] Purchases = 1,
        [poEnumItemAttribute(411602, caption = "Item", sortOrder = 3)] Item = 2,
        [poEnumItemAttribute(411603, caption = "Receipts", sortOrder = 4)] Receipts = 3,
        [poEnumItemAttribute(411604, caption = "Payments", sortOrder = 5)] Payments = 4,
        [poEnumItemAttribute(411605, caption = "OtherDoc", sortOrder = 6)] OtherDoc = 5,
        /// <summary>
        /// acFinDocType also has BnkMove and BankNoteMove, but at 9 and 10. A plain cast between
        /// the two enums maps by number, so acDocumentDomain.BnkMove (6) becomes
        /// acFinDocType.SuppOthDoc.
        /// </summary>
        [poEnumItemAttribute(411606, caption = "BnkMove", sortOrder = 7)] BnkMove = 6,
        [poEnumItemAttribute(411607, caption = "BankNoteMove", sortOrder = 8)] BankNoteMove = 7,
        [poEnumItemAttribute(411608, caption = "Settlements", sortOrder = 9)] Settlements = 8,
    }


    /// <summary>
    /// Family Type Person or Organisation
    /// </summary>
    public enum acFamilyType
    {
        /// <summary>
        /// Family template
        /// </summary>
        [poEnumItemAttribute(416600, caption = "Template", sortOrder = 1)]
        Template = 0,

        /// <summary>
        /// Family member
        /// </summary>
        [poEnumItemAttribute(416601, caption = "Family", sortOrder = 2)]
        Family = 1,
    }

    /// <summary>
    /// Financial document/movement type
    /// </summary>
    public enum acFinDocType
    {
        /// <summary>
        /// Collection of the customers liabilities - Sales df
        /// </summary>
        [poEnumItemAttribute(412800, caption = "CustRecpt", sortOrder = 1)] CustRecpt = 0,

        /// <summary>
        /// Collection of debtors liabilities - Purchase df
        /// </summary>
        [poEnumItemAttribute(412801, caption = "DebtRecpt", sortOrder = 2)] DebtRecpt = 1,

        /// <summary>
        /// Payment of the suppliers liabilities - Purchase df
        /// </summary>
        [poEnumItemAttribute(412802, caption = "SuppPay", sortOrder = 3)] SuppPay = 2,

        /// <summary>
        /// Payment of the creditors liabilities - Sales df
        /// </summary>
        [poEnumItemAttribute(412803, caption = "CredPay", sortOrder = 4)] CredPay = 3,

        /// <summary>
        /// Other Cash or Bank Acc movements concerning Customers - Receipt Document
        /// </summary>
        [poEnumItemAttribute(412804, caption = "CustOthDoc", sortOrder = 5)] CustOthDoc = 4,

        /// <summary>
        /// Otrher Cash or Bank Acc movements concering Deboters - Payment Document
        /// </summary>
        [poEnumItemAttribute(412805, caption = "DebtOthDoc", sortOrder = 6)] DebtOthDoc = 5,

        /// <summary>
        /// Other Cash or Bank Acc movements concerning Suppliers - Rexeipt Document
        /// </summary>
        [poEnumItemAttribute(412806, caption = "SuppOthDoc", sortOrder = 7)] SuppOthDoc = 6,

        /// <summary>
        /// Other Cash or Bank Acc movements concering Creditors - Payment Document
        /// </summary>
        [poEnumItemAttribute(412807, caption = "CredOthDoc", sortOrder = 8)] CredOthDoc = 7,

        /// <summary>
        /// Other Cash or Bank Account movements 
        /// </summary>
        [poEnumItemAttribute(412808, caption = "BnkAccOthDoc", sortOrder = 9)] BnkAccOthDoc = 8,

        /// <summary>
        ///  Cash or Bank Account movements of Type Movement
        /// </summary>
        [poEnumItemAttribute(412809, caption = "BnkMove", sortOrder = 10)] BnkMove = 9,

        /// <summary>
        /// Bank Note Movements
        /// </summary>
        [poEnumItemAttribute(412810, caption = "BankNoteMove", sortOrder = 11)] BankNoteMove = 10,

        /// <summary>
        /// Customers Settlement
        /// </summary>
        [poEnumItemAttribute(412811, caption = "CustSett", sortOrder = 12)] CustSett = 11,

        /// <summary>
        /// Debtors Settlement
        /// </summary>
        [poEnumItemAttribute(412812, caption = "DebtSett", sortOrder = 13)] DebtSett = 12,
        
        /// <summary>
        /// Suppliers Settlement
        /// </summary>
        [poEnumItemAttribute(412813, caption = "SuppSett", sortOrder = 14)] SuppSett = 13,
        
        /// <summary>
        /// Creditors Settlement
        /// </summary>
        [poEnumItemAttribute(412814, caption = "CredSett", sortOrder = 15)] CredSett = 14,
    }


    /// <summary>
    /// Item Balance report type
    /// </summary>
    public enum acInvBalace
    {
        /// <summary>
        /// Inventory
        /// </summary>
        [poEnumItemAttribute(311000, caption = "Inventory", sortOrder = 1)]
        Inventory = 0,

        /// <summary>
        /// Current balance
        /// </summary>
        [poEnumItemAttribute(311001, caption = "CurrBalance", sortOrder = 2)]
        CurrBalance = 1
    }

    
    /// <summary>
    /// Item = 0 is the default; sortOrder is the value plus one and the language ID is 311400 plus
    /// the value.
    /// </summary>
    public enum acItemType
    {

        /// <summary>
        /// Item
        /// </summary>
        [poEnumItemAttribute(311400, caption = "Item", sortOrder = 1)]
        Item = 0,

        /// <summary>
        /// Service 
        /// </summary>
        [poEnumItemAttribute(311401, caption = "Service", sortOrder = 2)]
        Service = 1
    }


    /// <summary>
    /// Caption prefeences for total of Journal Matrix rpt 
    /// </summary>
    public enum acJournalMatrixTotal
    {
        /// <summary>
        /// No poEnumItemAttribute here, so no language ID or sort order is attached;
        /// ByClassfication = 0 is the default.
        /// </summary>
        ByClassfication = 0,
        ByAccCategory = 1
    }

    /// <summary>
    /// DataObject Field Enumeration Flag 
    /// </summary>
    public enum acReferenceItem
    {
        /// <summary>
        /// NoReference = 0 is what an unset field holds.
        /// </summary>
        NoReference = 0,
        OnlyReference = 1,
        AllWithRef = 2
    }

    /// <summary>
    /// TINValid = 0 means an acTINStatus that was never set reads as valid, the same as a check
    /// that passed. NoValidation = 5 does not apply by default.
    /// </summary>
    public enum acTINStatus
    {
        TINValid = 0,
        TINInvalid = 1,
        TINEmpty = 2,
        CountyIDInvalid = 3,
        ISOSymbolInvalid = 4,
        NoValidation = 5
    }

    /// <summary>
    /// None = 0 is what an unset field holds.
    /// </summary>
    public enum acTraderImpExpExt
    {
        None = 0,
        Defined = 1
    }


    /// <summary>
    /// Language ID is 300500 plus the value and sortOrder equals the value. Trader = 0 is the
    /// default, so an unset role reads as Trader.
    /// </summary>
    public enum acTraderRoles
    {
        
        [poEnumItemAttribute(300500, caption = "Trader", sortOrder = 0)]
        Trader = 0,
        
        
        [poEnumItemAttribute(300501, caption = "Customer", sortOrder = 1)]
        Customer = 1,
        
        
        [poEnumItemAttribute(300502, caption = "Supplier", sortOrder = 2)]
        Supplier = 2,
        
        
        [poEnumItemAttribute(300503, caption = "Creditor", sortOrder = 3)]
        Creditor = 3,
        
        
        [poEnumItemAttribute(300504, caption = "Debtor", sortOrder = 4)]
        Debtor = 4
    }


    /// <summary>
    /// User Roles
    /// </summary>
    public enum acUserRole
    {
        /// <summary>
        /// CRM User Role
        /// </summary>
        [poEnumItemAttribute(300800, caption = "CRM", sortOrder = 1)] CRM = 0,

        /// <summary>
        /// Presales User Role
        /// </summary>
        [poEnumItemAttribute(300801, caption = "Presales", sortOrder = 2)] Presales = 1,

        /// <summary>
        /// Sales User Role
        /// </summary>
        [poEnumItemAttribute(300802, caption = "Sales", sortOrder = 3)] Sales = 2,

        /// <summary>
        /// Warehouse User Role
        /// </summary>
        [poEnumItemAttribute(300803, caption = "Storehouse", sortOrder = 4)] Storehouse = 3,

        /// <summary>
        /// Traders User Role
        /// </summary>
        [poEnumItemAttribute(300804, caption = "Traders", sortOrder = 5)] Traders = 4,

        /// <summary>
        /// KPI User Role
        /// </summary>
        [poEnumItemAttribute(300805, caption = "KPI", sortOrder = 6)] KPI = 5
    };


    /// <summary>
    /// Warehouse Checks
    /// </summary>
    public enum acWarehouseCheck
    {
        /// <summary>
        /// All warehouses
        /// </summary>
        [poEnumItemAttribute(2200, caption = "All", sortOrder = 1)] All = 0,

        /// <summary>
        /// Warehouses defined for customer/user
        /// </summary>
        [poEnumItemAttribute(2201, caption = "Defined", sortOrder = 2)] Defined = 1,

        /// <summary>
        /// Certified warehouses for the user
        /// </summary>
        [poEnumItemAttribute(2202, caption = "Certified", sortOrder = 3)] Certified = 2
    }

    /// <summary>
    /// With Transactions Checks
    /// </summary>
    public enum acWithTransactionsCheck
    {
        /// <summary>
        /// No Check
        /// </summary>
        [poEnumItemAttribute(311200, caption = "NoCheck", sortOrder = 1)] NoCheck = 0,

        /// <summary>
        /// Trans In Time Interval
        /// </summary>
        [poEnumItemAttribute(311201, caption = "TransInTimeInterval", sortOrder = 2)] TransInTimeInterval = 1,

        /// <summary>
        /// Trans In Fiscal Year
        /// </summary>
        [poEnumItemAttribute(311202, caption = "TransInFiscalYear", sortOrder = 3)] TransInFiscalYear = 2 
    }
}
