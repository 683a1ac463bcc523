/*
 * Declares the persisted record types for one schema domain: resources, resource–operation links,
 * URL rewrites, roles, role details, user accounts and user addresses. Each class keeps private
 * backing fields behind plain get/set properties. Attributes on each class and property give the
 * schema library the table name, short name, indexes, foreign keys, column types, lengths and
 * defaults. The classes refer to each other, and to acOperations, acAUsers and acCountries,
 * through Guid ids held as strings. Each nested SchemaDescr repeats the table and column names as
 * static strings, so callers can name columns without literals; those strings must stay in step
 * with the attribute arguments.
 */
using System;
using Fenvovia.Libs.Base.Schema;

namespace EvriVex.ModelObjects
{
    /// <summary>
    /// Resource rows, with index 0 declared on acKey. As in every class here, the constructor is
    /// empty and no field has an initializer, so every property starts as null in memory. Defaults
    /// such as the new-Guid token for acID or status 1 exist only in the attribute declarations;
    /// nothing in this class assigns them.
    /// </summary>
    [poSchemaDbTableAttribute("EvriVex", "acResources", "Rsrc")]
    [poSchemaDbTableIndex(0, "acKey", true)]
    public class acResources : BaseModelObject
    {
        /// <summary>
        /// The id is a Guid column but is held as a string; the setter only assigns, so no Guid
        /// format is checked when it is set.
        /// </summary>
        private string _acID;
        private string _acKey;
        /// <summary>
        /// Nullable, so an object whose activation date was never set can be told apart from one
        /// holding a real date.
        /// </summary>
        private DateTime? _acActivationDate;
        private Int16? _acStatus;

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue = "@@NewGuid")]
        public string acID
        {
            get { return _acID; }
            set { _acID = value; }
        }

        /// <summary>
        /// acKey is limited to 50 characters in the column definition and carries the index
        /// declared on the class.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acKey", true, 50)]
        public string acKey
        {
            get { return _acKey; }
            set { _acKey = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Physical, "acActivationDate", true)]
        public DateTime? acActivationDate
        {
            get { return _acActivationDate; }
            set { _acActivationDate = value; }
        }

        /// <summary>
        /// The column declares MinValue 0, MaxValue 1 and default 1, so only 0 and 1 are in range.
        /// The setter does not check this, so a value such as 2 is held in memory without
        /// complaint.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acStatus", true, DefaultValue = (Int16)1, MinValue = 0, MaxValue = 1)]
        public Int16? acStatus
        {
            get { return _acStatus; }
            set { _acStatus = value; }
        }

        public acResources()
        {
        }

        /// <summary>
        /// Column and table names as static strings, matching the attribute arguments above one for
        /// one. If a column is renamed in its attribute, this entry must change with it, or code
        /// that builds queries from these names will point at a column that no longer exists.
        /// </summary>
        public static class SchemaDescr
        {
            public static string Domain = "EvriVex";
            public static string TableName = "acResources";
            public static string TableShortName = "Rsrc";
            public static string Prefix = "ac";
            public static string acID = "acID";
            public static string acKey = "acKey";
            public static string acActivationDate = "acActivationDate";
            public static string acStatus = "acStatus";
        }
    }

    /// <summary>
    /// Link rows between operations and resources: FK 0 ties acOperationID to acOperations.acID and
    /// FK 1 ties acResourceID to acResources.acID. Unlike acRolesDetails, no index attribute is
    /// declared on this class.
    /// </summary>
    [poSchemaDbTableAttribute("EvriVex", "acResourcesOperation", "reso")]
    [poSchemaDbTableFKey(0, "acOperationID", "acOperations", "acID")]
    [poSchemaDbTableFKey(1, "acResourceID", "acResources", "acID")]
    public class acResourcesOperation : BaseModelObject
    {
        private string _acID;
        private string _acResourceID;
        private string _acOperationID;

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue = "@@NewGuid")]
        public string acID
        {
            get { return _acID; }
            set { _acID = value; }
        }

        /// <summary>
        /// Holds the acID of an acResources row, as named by FK 1 on the class.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acResourceID", true)]
        public string acResourceID
        {
            get { return _acResourceID; }
            set { _acResourceID = value; }
        }

        /// <summary>
        /// Holds the acID of an acOperations row, as named by FK 0 on the class.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acOperationID", true)]
        public string acOperationID
        {
            get { return _acOperationID; }
            set { _acOperationID = value; }
        }

        public acResourcesOperation()
        {
        }

        public static class SchemaDescr
        {
            public static string Domain = "EvriVex";
            public static string TableName = "acResourcesOperation";
            public static string TableShortName = "reso";
            public static string Prefix = "ac";
            public static string acID = "acID";
            public static string acResourceID = "acResourceID";
            public static string acOperationID = "acOperationID";
        }
    }

    /// <summary>
    /// URL rewrite rows, with index 0 on acOriginalUrl and index 1 on acNewUrl, each declared with
    /// the flag true. Both URL columns are limited to 500 characters.
    /// </summary>
    [poSchemaDbTableAttribute("EvriVex", "acRewriteTable", "Rewr")]
    [poSchemaDbTableIndex(0, "acOriginalUrl", true)]
    [poSchemaDbTableIndex(1, "acNewUrl", true)]
    public class acRewriteTable : BaseModelObject
    {
        private string _acID;
        private string _acOriginalUrl;
        private string _acNewUrl;
        private string _acTitle;
        private string _acDescription;
        private string _acKeywords;

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue = "@@NewGuid")]
        public string acID
        {
            get { return _acID; }
            set { _acID = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acOriginalUrl", true, 500)]
        public string acOriginalUrl
        {
            get { return _acOriginalUrl; }
            set { _acOriginalUrl = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acNewUrl", true, 500)]
        public string acNewUrl
        {
            get { return _acNewUrl; }
            set { _acNewUrl = value; }
        }

        /// <summary>
        /// Title, description and keywords use int.MaxValue as their length, and their flag is
        /// false, unlike the two URL columns.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acTitle", false, int.MaxValue)]
        public string acTitle
        {
            get { return _acTitle; }
            set { _acTitle = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acDescription", false, int.MaxValue)]
        public string acDescription
        {
            get { return _acDescription; }
            set { _acDescription = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acKeywords", false, int.MaxValue)]
        public string acKeywords
        {
            get { return _acKeywords; }
            set { _acKeywords = value; }
        }

        public acRewriteTable()
        {
        }

        /// <summary>
        /// The name strings here must match the six field attributes above, including the two
        /// indexed URL columns.
        /// </summary>
        public static class SchemaDescr
        {
            public static string Domain = "EvriVex";
            public static string TableName = "acRewriteTable";
            public static string TableShortName = "Rewr";
            public static string Prefix = "ac";
            public static string acID = "acID";
            public static string acOriginalUrl = "acOriginalUrl";
            public static string acNewUrl = "acNewUrl";
            public static string acTitle = "acTitle";
            public static string acDescription = "acDescription";
            public static string acKeywords = "acKeywords";
        }
    }

    /// <summary>
    /// Role rows. This class declares no index or foreign key attribute, so nothing in this file
    /// constrains acKey beyond its 50-character length.
    /// </summary>
    [poSchemaDbTableAttribute("EvriVex", "acRoles", "Role")]
    public class acRoles : BaseModelObject
    {
        private string _acID;
        private string _acKey;
        private string _acComments;
        private Int16? _acStatus;

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue = "@@NewGuid")]
        public string acID
        {
            get { return _acID; }
            set { _acID = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acKey", true, 50)]
        public string acKey
        {
            get { return _acKey; }
            set { _acKey = value; }
        }

        /// <summary>
        /// Free-text note of up to 255 characters, declared with the flag false.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acComments", false, 255)]
        public string acComments
        {
            get { return _acComments; }
            set { _acComments = value; }
        }

        /// <summary>
        /// Status uses the same 0..1 range and default 1 as acResources.acStatus.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acStatus", true, DefaultValue = (Int16)1, MinValue = 0, MaxValue = 1)]
        public Int16? acStatus
        {
            get { return _acStatus; }
            set { _acStatus = value; }
        }

        public acRoles()
        {
        }

        public static class SchemaDescr
        {
            public static string Domain = "EvriVex";
            public static string TableName = "acRoles";
            public static string TableShortName = "Role";
            public static string Prefix = "ac";
            public static string acID = "acID";
            public static string acKey = "acKey";
            public static string acComments = "acComments";
            public static string acStatus = "acStatus";
        }
    }

    /// <summary>
    /// Role permission rows tying a role to an operation on a resource. Index 0 lists three columns
    /// in one semicolon-separated string, "acRoleID;acOperationID;acResourceID", with the flag
    /// true. Index 1 covers acOperationID alone with the flag false. Foreign keys are numbered 0–2
    /// separately from the indexes: role to acRoles, operation to acOperations and resource to
    /// acResources, each on acID.
    /// </summary>
    [poSchemaDbTableAttribute("EvriVex", "acRolesDetails", "RlOp")]
    [poSchemaDbTableIndex(0, "acRoleID;acOperationID;acResourceID", true)]
    [poSchemaDbTableIndex(1, "acOperationID", false)]
    [poSchemaDbTableFKey(0, "acRoleID", "acRoles", "acID")]
    [poSchemaDbTableFKey(1, "acOperationID", "acOperations", "acID")]
    [poSchemaDbTableFKey(2, "acResourceID", "acResources", "acID")]
    public class acRolesDetails : BaseModelObject
    {
        private string _acID;
        private string _acRoleID;
        private string _acOperationID;
        private string _acResourceID;

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue = "@@NewGuid")]
        public string acID
        {
            get { return _acID; }
            set { _acID = value; }
        }

        /// <summary>
        /// Holds an acRoles.acID and is the first column of the three-column index.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acRoleID", true)]
        public string acRoleID
        {
            get { return _acRoleID; }
            set { _acRoleID = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acOperationID", true)]
        public string acOperationID
        {
            get { return _acOperationID; }
            set { _acOperationID = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acResourceID", true)]
        public string acResourceID
        {
            get { return _acResourceID; }
            set { _acResourceID = value; }
        }

        public acRolesDetails()
        {
        }

        public static class SchemaDescr
        {
            public static string Domain = "EvriVex";
            public static string TableName = "acRolesDetails";
            public static string TableShortName = "RlOp";
            public static string Prefix = "ac";
            public static string acID = "acID";
            public static string acRoleID = "acRoleID";
            public static string acOperationID = "acOperationID";
            public static string acResourceID = "acResourceID";
        }
    }

    /// <summary>
    /// Account rows for users. Index 0 combines acUserID and acParentUserAccountID with the flag
    /// true. FK 0 points at acAUsers.acID, and FK 1 points back at this same table, so one account
    /// can name another as its parent.
    /// </summary>
    [poSchemaDbTableAttribute("EvriVex", "acUserAccounts", "UsrA")]
    [poSchemaDbTableIndex(0, "acUserID;acParentUserAccountID", true)]
    [poSchemaDbTableFKey(0, "acUserID", "acAUsers", "acID")]
    [poSchemaDbTableFKey(1, "acParentUserAccountID", "acUserAccounts", "acID")]
    public class acUserAccounts : BaseModelObject
    {
        private string _acID;
        private string _acUserID;
        /// <summary>
        /// Declared with the flag false and no default, so it starts null. When set, it holds
        /// another acUserAccounts.acID, which lets accounts form a chain through the
        /// self-referencing foreign key.
        /// </summary>
        private string _acParentUserAccountID;
        /// <summary>
        /// Status uses the same 0..1 range with default 1 as the other status columns here.
        /// </summary>
        private Int16? _acStatus;
        /// <summary>
        /// The PIN is text of up to 25 characters, not a number, so a value such as "0042" keeps
        /// its leading zeros.
        /// </summary>
        private String _acVerificationPin;
        /// <summary>
        /// Trial count is a nullable Int32 with no default or range in its attribute, so it is null
        /// until code assigns it; any counting up or limit check happens outside this class.
        /// </summary>
        private Int32? _acVerificationTrials;

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue = "@@NewGuid")]
        public string acID
        {
            get { return _acID; }
            set { _acID = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acUserID", true)]
        public string acUserID
        {
            get { return _acUserID; }
            set { _acUserID = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acParentUserAccountID", false)]
        public string acParentUserAccountID
        {
            get { return _acParentUserAccountID; }
            set { _acParentUserAccountID = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acStatus", true, DefaultValue = (Int16)1, MinValue = 0, MaxValue = 1)]
        public Int16? acStatus
        {
            get { return _acStatus; }
            set { _acStatus = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acVerificationPin", false, 25)]
        public String acVerificationPin
        {
            get { return _acVerificationPin; }
            set { _acVerificationPin = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Physical, "acVerificationTrials", false)]
        public Int32? acVerificationTrials
        {
            get { return _acVerificationTrials; }
            set { _acVerificationTrials = value; }
        }

        public acUserAccounts()
        {
        }

        /// <summary>
        /// Names for all six account columns. They must match the field attributes, including the
        /// parent-account column that the self-referencing foreign key uses.
        /// </summary>
        public static class SchemaDescr
        {
            public static string Domain = "EvriVex";
            public static string TableName = "acUserAccounts";
            public static string TableShortName = "UsrA";
            public static string Prefix = "ac";
            public static string acID = "acID";
            public static string acUserID = "acUserID";
            public static string acParentUserAccountID = "acParentUserAccountID";
            public static string acStatus = "acStatus";
            public static string acVerificationPin = "acVerificationPin";
            public static string acVerificationTrials = "acVerificationTrials";
        }
    }    

    /// <summary>
    /// Address rows: FK 0 ties acCountryID to acCountries.acID and FK 1 ties acUserID to
    /// acAUsers.acID. No index is declared, so the attributes here place no limit on how many
    /// addresses a user has.
    /// </summary>
    [poSchemaDbTableAttribute("EvriVex", "acUserAddresses", "UAdd")]    
    [poSchemaDbTableFKey(0, "acCountryID", "acCountries", "acID")]
    [poSchemaDbTableFKey(1, "acUserID", "acAUsers", "acID")]
    public class acUserAddresses : BaseModelObject
    {
        /// <summary>
        /// Main is 1 and Shipping takes 2 implicitly. No member has the value 0, so
        /// default(AddressTypeEnum) names no member; the nullable property starts as null, not 0.
        /// </summary>
        public enum AddressTypeEnum
        {
            Main = 1,
            Shipping
        }
        private string _acID;
        private string _acAddressLine1;
        private string _acAddressLine2;
        private string _acPostcode;
        private string _acCity;
        private string _acRegion;
        private string _acCountryID;
        private AddressTypeEnum? _acAddressType;
        private string _acUserID;

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue = "@@NewGuid")]
        public string acID
        {
            get { return _acID; }
            set { _acID = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acAddressLine1", false, 255)]
        public string acAddressLine1
        {
            get { return _acAddressLine1; }
            set { _acAddressLine1 = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acAddressLine2", false, 255)]
        public string acAddressLine2
        {
            get { return _acAddressLine2; }
            set { _acAddressLine2 = value; }
        }

        /// <summary>
        /// Postcode and city have the flag true, while both address lines and the region have it
        /// false. Postcode is limited to 25 characters and city to 100.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acPostcode", true, 25)]
        public string acPostcode
        {
            get { return _acPostcode; }
            set { _acPostcode = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acCity", true, 100)]
        public string acCity
        {
            get { return _acCity; }
            set { _acCity = value; }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acRegion", false, 100)]
        public string acRegion
        {
            get { return _acRegion; }
            set { _acRegion = value; }
        }

        /// <summary>
        /// Holds an acCountries.acID as a string Guid, per FK 0.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acCountryID", true)]
        public string acCountryID
        {
            get { return _acCountryID; }
            set { _acCountryID = value; }
        }

        /// <summary>
        /// The column is Int16 while the enum's underlying type is int, so the default is written
        /// as a cast: (Int16)AddressTypeEnum.Main gives 1. Both values, 1 and 2, fit in Int16.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acAddressType", true, DefaultValue = (Int16)AddressTypeEnum.Main)]
        public AddressTypeEnum? acAddressType
        {
            get { return _acAddressType; }
            set { _acAddressType = value; }
        }

        /// <summary>
        /// Holds an acAUsers.acID, the same target that acUserAccounts.acUserID uses.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acUserID", true)]
        public string acUserID
        {
            get { return _acUserID; }
            set { _acUserID = value; }
        }

        public acUserAddresses()
        {
        }

        /// <summary>
        /// Table and column names for addresses. acAddressType is named here as a plain string even
        /// though the property holds an enum; the column itself is declared as Int16.
        /// </summary>
        public static class SchemaDescr
        {
            public static string Domain = "EvriVex";
            public static string TableName = "acUserAddresses";
            public static string TableShortName = "UAdd";
            public static string Prefix = "ac";
            public static string acID = "acID";
            public static string acAddressLine1 = "acAddressLine1";
            public static string acAddressLine2 = "acAddressLine2";
            public static string acPostcode = "acPostcode";
            public static string acCity = "acCity";
            public static string acRegion = "acRegion";
            public static string acCountryID = "acCountryID";
            public static string acAddressType = "acAddressType";
            public static string acUserID = "acUserID";            
        }
    }
}
