using System;

namespace Fenvovia.Libs.Base.Schema
{
    public static class poSchemaDomain
    {
        public static string Framework = "POS";
        public static string Accessories = "ACS";
        public static string Analytics = "ANS";
        public static string Business = "BUS";
        public static string Development = "DEV";
        public static string Distribution = "DST";
        public static string Enterprise = "ENT";
        public static string Exchange = "SYN";
        public static string Financial = "FIN";
        public static string fsEdit = "FSE";
        public static string Historical = "HIS";
        public static string Human = "HUM";
        public static string Logistics = "LOG";
        public static string Presales = "PRE";
        public static string PrefInt = "PRI";
        public static string Procurement = "PROC";
        public static string Reports = "REP";
        public static string StrCntr = "SCO";
        public static string Setups = "SET";
        public static string SynchDir = "SYD";
        public static string Sales = "TRN";
        public static string Services = "TSV";

        public static string DashBoardHost = "DBH";
        public static string Mytasks = "TSK";
        public static string TsXchange = "TSX";
        public static string poCalculations = "CAL";
        public static string poTransactions = "TRNE";

        public static string Crm = "ACM";
        public static string Customization = "CUST";
        public static string Marketing = "MAR";

    }

    //========================================================
    public enum poSchemaApplicationFlags
    {
        ExtLoginChecks
    }

    //========================================================
    public enum poSchemaDbTableVisibleMode
    {
        NoGrid = 0,          // no grid representation of this dataset
        GridReadOnly = 1,    // grid is readonly
        GridEditable = 2,     // grid is editable
        No = 3
    }
    //========================================================

    public enum poActionType
    {
        Action,
        Report,
        Setup,
        Visualization
    }

    public enum poApplicationModules
    {
        Framework_Base,
        Framework_CustomizationLvlI,
        Framework_CustomizationLvlII,
        Framework_AnalysisServices,
        Framework_Dashboards,
        Framework_DashboardsLvlII,
        Framework_HybridApps,
        Framework_PylonStore,
        Framework_DashboardsWeb,
        Framework_DashboardsWebLvlII,
    }

    public enum poApplicationPackages
    {
        Framework_Base,
    }

    //========================================================
    public enum poSchemaDbFieldKind
    {
        Physical,
        Virtual,
        Calc,
        Collection,
        Normal = Physical,
        Field = Physical
    }

    public enum poSchemaDbFieldType
    {
        Guid = 0,
        VarChar = 1,
        Int64 = 2,
        Int32 = 3,
        Int16 = 4,
        Decimal = 5,
        DateTime = 6,
        Blob = 7,
        Memo = 8
    }

    public enum poDbTableInfoControlType
    {
        Unknown = 0,
        EditText = 1,
        CalcEdit = 2,
        DateTime = 3,
        MemoEdit = 4,
        LookUpEdit = 5,
        CheckBox = 6,
        DefaultYesNo = 7,
        LookUpTreeEdit = 8,
        LookUpMaster = 9,
        UnknownYesNo = 10,
        SpinEdit = 11,
        ImageComboBoxEdit = 12,
        PictureEdit = 13
    }

    public enum poDbTableDataBehaviorKind
    {
        Normal = 0,
        LookUpArray = 1
    }

    public enum poDbTableLookUpMasterCustomResolveKind
    {
        BeforeOpenBrowser,
        AfterOpenBrowser
    }

    public enum poDbTableFieldInfoFlags
    {
        DisplayFormat = 0,
        CheckComboBoxEditKind = 1,
        HelpInfo = 2
    }

    public enum poDbTableFieldInfoFlags_DisplayFormat
    {
        Date = 0,
        DateTime = 1,
        Time = 2
    }

    //========================================================
}
