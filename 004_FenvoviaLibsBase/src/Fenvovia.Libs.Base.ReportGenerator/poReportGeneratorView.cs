using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Reeb.SqlOM;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.ReportGenerator
{
    #region poReportGeneratorViewField

    /// <summary>
    /// Represents a field of the generator view object
    /// </summary>
    public class poReportGeneratorViewField : poDbTableFieldInfo
    {

        #region LogicalGroupID

        private short _logicalGroupID;

        public short LogicalGroupID
        {
            get { return _logicalGroupID; }
            set { _logicalGroupID = value; }
        }

        #endregion

        #region EnumTableAlias

        private string _enumTableAlias;

        public string EnumTableAlias
        {
            get { return _enumTableAlias; }
            set { _enumTableAlias = value; }
        }

        #endregion

        #region EnumFieldName

        private string _enumFieldName;

        public string EnumFieldName
        {
            get { return _enumFieldName; }
            set { _enumFieldName = value; }
        }

        #endregion

        #region BrowserName

        private string _browserName;

        public string BrowserName
        {
            get { return _browserName; }
            set { _browserName = value; }
        }

        #endregion

        #region BrowserRetField

        private string _browserRetField;

        public string BrowserRetField
        {
            get { return _browserRetField; }
            set { _browserRetField = value; }
        }
        #endregion

        #region Multilingual

        private short _multilingual;

        public short Multilingual
        {
            get { return _multilingual; }
            set { _multilingual = value; }
        }
        #endregion

        #region Constructor(s)

        public poReportGeneratorViewField()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fld"> The schema field to copy the information from. </param>
        public poReportGeneratorViewField(poDbTableFieldInfo fld)
        {
            Caption = fld.Caption;
            Name = fld.Name;
            DefaultValue = fld.DefaultValue;
            FieldType = fld.FieldType;
            Kind = fld.Kind;
            Required = fld.Required;
            Size = fld.Size;
            Width = 80;
            if (FieldType == poSchemaDbFieldType.VarChar)
            {
                if (Size > 90)
                    Width = 190;
                else if (Size > 40)
                    Width = 120;
            }
            MinValue = fld.MinValue;
            MaxValue = fld.MaxValue;
            ForwardTableName = fld.ForwardTableName;
            ForwardFieldName = fld.ForwardFieldName;
            DecimalsDriver = fld.DecimalsDriver;
            ControlType = fld.ControlType;
            Flags = fld.Flags;
            IsUserDefined = fld.IsUserDefined;
            IsExtension = fld.IsExtension;

            LogicalGroupID = 0;
            ProviderName = fld.ProviderName;
            Multilingual = 0;
        }

        #endregion

    }

    #endregion

    #region poReportGeneratorViewDetail

    public class poReportGeneratorViewDetail
    {

        #region DetailType

        private string _detailType;

        public string DetailType
        {
            get { return _detailType; }
            set { _detailType = value; }
        }

        #endregion

        #region Caption

        private string _caption;

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        #endregion

        #region KeyFields

        private string _keyFields;

        public string KeyFields
        {
            get { return _keyFields; }
            set { _keyFields = value; }
        }

        #endregion

        #region DetailFields

        private string _detailFields;

        public string DetailFields
        {
            get { return _detailFields; }
            set { _detailFields = value; }
        }

        #endregion

    }

    #endregion


    #region poReportGeneratorHyperlinkItem

    [Serializable]
    public class poReportGeneratorHyperlinkItem
    {

        #region FormAction

        private string _formAction;

        public string FormAction
        {
            get { return _formAction; }
            set { _formAction = value; }
        }

        #endregion        

        #region KeyColumn

        private string _keyColumn;

        public string KeyColumn
        {
            get { return _keyColumn; }
            set { _keyColumn = value; }
        }

        #endregion

        #region Constructor(s)

        public poReportGeneratorHyperlinkItem()
        {
            
        }

        public poReportGeneratorHyperlinkItem(string keyColumn, string formAction)
        {
            KeyColumn = keyColumn;
            FormAction = formAction;
        }

        #endregion
    }

    #endregion


    #region poReportGeneratorView

    /// <summary>
    /// Base class for the report generator.
    /// </summary>
    public abstract class poReportGeneratorView : IpoAppContextInit
    {
        #region Kinds

        private List<string> _kinds;

        public List<string> Kinds
        {
            get { return _kinds; }
            set { _kinds = value; }
        }

        #endregion

        #region Caption

        private string _caption;

        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                if (LogicalGroups.ContainsKey(0))
                    LogicalGroups[0] = _caption;
            }
        }
        #endregion

        #region LogicalName

        private string _logicalName;

        public string LogicalName
        {
            get { return _logicalName; }
            private set { _logicalName = value; }
        }

        #endregion

        #region TableName

        private string _tableName;

        public string TableName
        {
            get { return _tableName; }
            protected set { _tableName = value; }
        }

        #endregion

        #region LogicalGroups

        private Dictionary<short, string> _logicalGroups;

        /// <summary>
        /// Logical groups and their captions
        /// </summary>
        public Dictionary<short, string> LogicalGroups
        {
            get { return _logicalGroups; }
            set { _logicalGroups = value; }
        }

        #endregion

        #region Fields

        private poListStringIndexer<poReportGeneratorViewField> _fields;

        public poListStringIndexer<poReportGeneratorViewField> Fields
        {
            get { return _fields; }
            private set { _fields = value; }
        }

        #endregion

        #region Details

        private poListStringIndexer<poReportGeneratorViewDetail> _details;

        public poListStringIndexer<poReportGeneratorViewDetail> Details
        {
            get { return _details; }
            private set { _details = value; }
        }

        #endregion

        #region AvailableHyperlinks

        private List<poReportGeneratorHyperlinkItem> _hyperlinks = null;

        public List<poReportGeneratorHyperlinkItem> AvailableHyperlinks
        {
            get { return _hyperlinks; }
            set { _hyperlinks = value; }
        }

        #endregion

        #region FieldExportOptions

        private List<poReportGeneratorExportOptions> _fieldExportOptions;

        public List<poReportGeneratorExportOptions> FieldExportOptions
        {
            get { return _fieldExportOptions; }
            set { _fieldExportOptions = value; }
        }
        #endregion

        #region IsAvailable

        private bool _isAvailable = false;

        /// <summary>
        /// Indicates if this view can be used currently.
        /// </summary>
        public bool IsAvailable
        {
            get { return _isAvailable; }
            protected set { _isAvailable = value; }
        }

        #endregion

        #region IpoAppContextInit.Init(...)

        /// <summary>
        /// Init view.
        /// </summary>
        /// <param name="appContext"></param>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            Kinds = new List<string>();
            Fields = new poListStringIndexer<poReportGeneratorViewField>("Name");
            Details = new poListStringIndexer<poReportGeneratorViewDetail>("Name");
            AppContext = appContext;
            IsAvailable = true;

            // define the layout (should be implemented to add fields and details to the view).
            DefineLayout();
            Init();
        }

        #endregion

        #region DefineLayout()

        /// <summary>
        /// Define the view layout.
        /// </summary>
        protected abstract void DefineLayout();

        #endregion

        #region AppContext

        private IpoAppContext _appContext;

        protected IpoAppContext AppContext
        {
            get { return _appContext; }
            private set { _appContext = value; }
        }

        #endregion

        #region Constructor(s)


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="uniqueID"> Unique identification. </param>
        public poReportGeneratorView(string uniqueID)
        {
            ID = uniqueID;
            var attrs = GetType().GetCustomAttributes(typeof(poSchemaReportGeneratorViewAttribute), false) as poSchemaReportGeneratorViewAttribute[];
            if (attrs.Length > 0)
            {
                LogicalName = attrs[0].Domain + ";" + attrs[0].Name;
            }
            LogicalGroups = new Dictionary<short, string>();
            AvailableHyperlinks = new List<poReportGeneratorHyperlinkItem>();
            FieldExportOptions = new List<poReportGeneratorExportOptions>();
        }


        #endregion

        #region Init()

        protected virtual void Init()
        {
            LogicalGroups.Add(0, Caption);
        }

        #endregion

        #region ID

        private string _id;

        /// <summary>
        /// The unique identification of the view.
        /// </summary>
        public string ID
        {
            get { return _id; }
            private set { _id = value; }
        }

        #endregion

        #region SelectQuery(...)

        /// <summary>
        /// Build the select query of this view for the selected fields.
        /// </summary>
        public abstract poSelectQuery SelectQuery(List<string> selectedFields);

        #endregion

        #region GetViewFieldNames()

        /// <summary>
        /// Get all field names of the report fields.
        /// </summary>
        /// <returns>
        /// Field names.
        /// </returns>
        public List<string> GetViewFieldNames()
        {
            List<string> fieldNames = new List<string>();
            if(Fields.Count > 0)
            {
                // collect the names of all registered fields
                fieldNames.AddRange(Fields.Select((p) => { return p.Name; }).ToList());
            }
            return fieldNames;
        }

        #endregion

        #region AddFields(...)

        /// <summary>
        /// Add the provided fields to report generator.
        /// </summary>
        /// <param name="fields"></param>
        public void AddFields(params string[] fields)
        {
            // query for all fields
            poSelectQuery qry = SelectQuery(GetViewFieldNames());
            foreach (string fName in fields)
            {
                string oTableAlias = null;
                string oFName = null;
                SelectColumn col = qry.Columns.OfType<SelectColumn>().FirstOrDefault(p => p.IsColumn(fName));
                if (col != null)
                {
                    // get information from the sql select term
                    col.GetInfo(qry, out oTableAlias, out oFName);
                }
                poDbTableInfo tblInfo = null;
                poDbTableFieldInfo fldInfo = null;
                if (!poSys.IsNull(oTableAlias))
                {
                    // get information from schema
                    tblInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(oTableAlias);
                }
                if (!poSys.IsNull(oFName) && tblInfo != null)
                {
                    // read the column information
                    fldInfo = tblInfo.GetField(oFName);
                    if (fldInfo != null)
                    {
                        // register this field for the view
                        RegisterField(oTableAlias, fName, 0, null, tblInfo, fldInfo, null);
                    }
                }
                if((tblInfo == null || fldInfo == null))
                {
                    fldInfo = new poDbTableFieldInfo
                    {
                        Name = fName,
                        FieldType = poSchemaDbFieldType.VarChar,
                        Width = 150,
                        Caption = fName
                    };
                    RegisterField(oTableAlias, fName, 0, null, tblInfo, fldInfo, null);
                }
            }
        }

        #endregion

        #region AddField(...)

        /// <summary>
        /// Add this field to report generator view.
        /// </summary>
        /// <param name="fieldAliasName"> Name of the view field. </param>
        /// <param name="tableName"> Name of the schema table which controls this field. </param>
        /// <param name="fieldName"> Name of the schema field. </param>
        /// <param name="groupID"> Group to which this field should belong. </param>
        public void AddField(string fieldAliasName, string tableName, string fieldName, short groupID)
        {
            poDbTableInfo tblInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(tableName);
            if (tblInfo != null)
            {
                poDbTableFieldInfo fldInfo = tblInfo.GetField(fieldName);
                if (fldInfo != null)
                {
                    // register a view field
                    RegisterField(tableName, fieldAliasName, groupID, null, tblInfo, fldInfo, null);
                }
            }
        }

        #endregion

        #region AddField(...)

        /// <summary>
        /// Add this field to report generator view.
        /// </summary>
        /// <param name="fieldAliasName"> Name of the view field. </param>
        /// <param name="tableName"> Name of the schema table which controls this field. </param>
        /// <param name="fieldName"> Name of the schema field. </param>
        /// <param name="groupID"> Group to which this field should belong. </param>
        /// <param name="parentCaption"> Caption title of parent view. </param>
        public void AddField(string fieldAliasName, string tableName, string fieldName, short groupID, string parentCaption)
        {
            poDbTableInfo tblInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(tableName);
            if (tblInfo != null)
            {
                poDbTableFieldInfo fldInfo = tblInfo.GetField(fieldName);
                if (fldInfo != null)
                {
                    // register a view field
                    RegisterField(tableName, fieldAliasName, groupID, parentCaption, tblInfo, fldInfo, null);
                }
            }
        }

        #endregion

        #region AddField(...)

        /// <summary>
        /// Add this field to report generator view.
        /// </summary>
        /// <param name="fieldAliasName"> Name of the view field. </param>
        /// <param name="tableName"> Name of the schema table which controls this field. </param>
        /// <param name="fieldName"> Name of the schema field. </param>
        /// <param name="groupID"> Group to which this field should belong. </param>
        /// <param name="parentCaption"> Caption title of parent view. </param>
        /// <param name="OnUpdateField"> Evaluated before adding new field. </param>
        public void AddField(string fieldAliasName, string tableName, string fieldName, short groupID, string parentCaption, Action<string, poReportGeneratorViewField> OnUpdateField)
        {
            poDbTableInfo tblInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(tableName);
            if (tblInfo != null)
            {
                poDbTableFieldInfo fldInfo = tblInfo.GetField(fieldName);
                if (fldInfo != null)
                {
                    // register a view field
                    RegisterField(tableName, fieldAliasName, groupID, parentCaption, tblInfo, fldInfo, OnUpdateField);
                }
            }
        }

        #endregion

        #region Detail(...)

        /// <summary>
        /// Add this view to the details of the object.
        /// </summary>
        /// <typeparam name="T">Report Generator Detail View type.</typeparam>
        /// <param name="keyFields">List of fields separated by comma. </param>
        /// <param name="detailsFields"> List of fields separated by comma. </param>
        protected void AddDetail<T>(string keyFields, string detailsFields) where T : poReportGeneratorView
        {
            T instance = poSys.Create<T>(AppContext);
            Details.Add(new poReportGeneratorViewDetail
            {

                DetailType = instance.LogicalName,
                KeyFields = keyFields,
                DetailFields = detailsFields,
                Caption = instance.Caption
            });
        }

        #endregion

        #region RegisterField()

        /// <summary>
        /// Register a view fields to the report generator
        /// </summary>
        /// <param name="tableName"> Name of the schema table which controls this field. </param>
        /// <param name="fieldName"> Name of the schema field. </param>
        /// <param name="groupID"> Group to which this field should belong. </param>
        /// <param name="parentCaption"> Caption title of the parent view. </param>
        /// <param name="tableInfo"> Schema table info. </param>
        /// <param name="fieldInfo"> Schema field info. </param>
        /// <param name="OnUpdateField"> Evaluated before registring the field. Add custom logic and extensions. </param>
        protected void RegisterField(string tableName, string fieldName, short groupID, string parentCaption, poDbTableInfo tableInfo, poDbTableFieldInfo fieldInfo, Action<string, poReportGeneratorViewField> OnUpdateField)
        {
            poReportGeneratorViewField vfi = new poReportGeneratorViewField(fieldInfo);
            if (tableInfo != null)
            {
                // append the table title to the field when register the field
                if (string.IsNullOrEmpty(parentCaption))
                {
                    vfi.Caption = tableInfo.RefCaption + " - " + vfi.Caption;
                }
                else
                {
                    vfi.Caption = parentCaption + " - " + tableInfo.RefCaption + " - " + vfi.Caption;
                }
            }
            vfi.Name = fieldName;
            vfi.LogicalGroupID = groupID;
            // fire the OnUpdateField event
            if (OnUpdateField != null)
            {
                OnUpdateField(parentCaption, vfi);
            }
            UpdateFieldInfo(vfi);
            // save this generator field in list
            Fields.Add(vfi);
        }

        #endregion

        #region UpdateFieldInfo(...)

        /// <summary>
        /// Update the field information before adding to fields.
        /// </summary>
        /// <param name="vf"></param>
        protected virtual void UpdateFieldInfo(poReportGeneratorViewField vf)
        {

        }

        #endregion

        #region FieldIsFromBaseTable

        /// <summary>
        /// Detects if the field in <paramref name="fld"/> is from the based select table. Based select table information
        /// of the view data is required to check if field is from the based table.
        /// </summary>
        /// <param name="fld"> The field information to check. </param>
        /// <returns>
        /// Returns true if field is from the base table, the field is from another related table otherwise.
        /// </returns>
        public bool FieldIsFromBaseTable(poReportGeneratorViewField fld)
        {
            bool isFromBaseTable = false;

            if (fld.LogicalGroupID == 0)
            {
                List<string> lst = new List<string> { fld.Name };
                poSelectQuery qry = SelectQuery(lst);
                FromTerm fromTerm = qry.GetFieldTable(fld.Name);
                isFromBaseTable = ((object)qry.BaseTable == (object)fromTerm);
            }
            return isFromBaseTable;
        }

        #endregion

        #region FieldIsFromBaseTable

        /// <summary>
        ///  Detects if the field in <paramref name="fld"/> is from the based select table. Based select table information
        ///  of the view data is passed by the provided select query <paramref name="selQuery"/>.
        /// </summary>
        ///
        /// <param name="fld"> The field information to check. </param>
        /// <param name="selQuery"> The select query for this view. </param>
        /// <returns>
        /// Returns true if field is from the base table, the field is from another related table otherwise.
        /// </returns>
        public bool FieldIsFromBaseTable(poReportGeneratorViewField fld, poSelectQuery selQuery)
        {
            bool isFromBaseTable = false;
            if (selQuery != null)
            {
                isFromBaseTable = selQuery.FieldIsFromBaseTable(fld.Name);
            }
            return isFromBaseTable;
        }

        #endregion

        #region CustomProcessQuery(...)

        /// <summary>
        /// Perform custom process query if there is no generated GQR query necessary to fit the view.
        /// </summary>
        /// <param name="qry"> The select query to process. </param>
        /// <param name="storage"> The collector storage to put data resultset into. </param>
        /// <param name="selectedFields"> The list of selected fields to gererate query for. </param>
        protected internal virtual void CustomProcessQuery(poSelectQuery qry, poDataCollectorStorage storage, List<string> selectedFields)
        {

        }

        #endregion
    }
    #endregion
}
