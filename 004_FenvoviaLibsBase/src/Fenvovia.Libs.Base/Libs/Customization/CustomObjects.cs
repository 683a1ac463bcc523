/*
 * Holds the serializable description of a user-defined object: its database tables and the
 * parent/detail relations between them, menu placement, form size and layout, and a browser
 * definition with a SQL text, return and display fields and column list.
 * poCustomizationCustomObjects reads, writes and deletes these records by object key through the
 * base customization service. After each save or delete it calls Clear on the
 * IpoCustomObjectsHelper service taken from AppContext. GetMasterTable uses DbTables and
 * DbRelations together to pick the table that no relation names as a detail.
 */
namespace Fenvovia.Libs.Base.Customization
{
    using System.Collections.Generic;
    using Fenvovia.Libs.Base.Helpers;
    using Fenvovia.Libs.Base.Interfaces;
    using Fenvovia.Libs.Base.Schema;
    using System;
    using System.Linq;

    [Serializable]
    public class poCustomizationCustomObjectData: poCustomizationData
    {
        private List<poSchemaDbTable> _dbTables;
        private string _description;
        private short _kind;
        private short _afterMenuItemBefore;
        private string _afterMenuItem;
        private string _afterMenuItemCaption;
        private string _menuItemCaption;
        private short _menuItemBeginGroup;
        private short _formSlot;
        private string _uniqueID;
        private string _formCaption;
        private int _formWidth;
        private int _formHeight;
        private Dictionary<string, object> _formLayout;
        private int _displayOrder;
        private List<poCustomizationCustomTableRelation> _dbRelations;
        private string _browserReturnField;
        private string _browserDisplayField;
        private string _browserSQL;
        private List<poCustomizationBrowserColumnItem> _browserColumns;
        private string _cacheKey;

        /// <summary>
        /// Only DbTables is created here; DbRelations, BrowserColumns and FormLayout stay null
        /// until assigned, so callers must check them before use.
        /// </summary>
        public poCustomizationCustomObjectData()
        {
            this.DbTables = new List<poSchemaDbTable>();
            // -1 is the starting slot value, distinct from any slot number of zero or above.
            this.FormSlot = -1;
            // Each new instance gets a fresh identifier of "US" followed by the
            // poSys.UniqueString24 result, so two objects built in a row never share an ID unless
            // one is overwritten through the setter.
            this.UniqueID = "US" + poSys.UniqueString24();
            // A new form defaults to 800 by 600 until these values are changed.
            this.FormWidth = 800;
            this.FormHeight = 600;
        }

        public List<poSchemaDbTable> DbTables {
            get { return _dbTables;  }
            set { _dbTables = value;  }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public short Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public short AfterMenuItemBefore
        {
            get { return _afterMenuItemBefore; }
            set { _afterMenuItemBefore = value; }
        }

        public string AfterMenuItem
        {
            get { return _afterMenuItem; }
            set { _afterMenuItem = value; }
        }

        public string AfterMenuItemCaption
        {
            get { return _afterMenuItemCaption; }
            set { _afterMenuItemCaption = value; }
        }

        public string MenuItemCaption
        {
            get { return _menuItemCaption; }
            set { _menuItemCaption = value; }
        }

        public short MenuItemBeginGroup
        {
            get { return _menuItemBeginGroup; }
            set { _menuItemBeginGroup = value; }
        }

        public short FormSlot
        {
            get { return _formSlot; }
            set { _formSlot = value; }
        }

        public string UniqueID
        {
            get { return _uniqueID; }
            set { _uniqueID = value; }
        }

        public string FormCaption
        {
            get { return _formCaption; }
            set { _formCaption = value; }
        }

        public int FormWidth {
            get { return _formWidth; }
            set { _formWidth = value; }
        }

        public int FormHeight
        {
            get { return _formHeight; }
            set { _formHeight = value; }
        }

        public Dictionary<string, object> FormLayout
        {
            get { return _formLayout; }
            set { _formLayout = value; }
        }

        public int DisplayOrder
        {
            get { return _displayOrder; }
            set { _displayOrder = value; }
        }

        public List<poCustomizationCustomTableRelation> DbRelations
        {
            get { return _dbRelations; }
            set { _dbRelations = value; }
        }

        public string BrowserReturnField
        {
            get { return _browserReturnField; }
            set { _browserReturnField = value; }
        }

        public string BrowserDisplayField
        {
            get { return _browserDisplayField; }
            set { _browserDisplayField = value; }
        }

        public string BrowserSQL {
            get { return _browserSQL; }
            set { _browserSQL = value; }
        }

        public List<poCustomizationBrowserColumnItem> BrowserColumns {
            get { return _browserColumns; }
            set { _browserColumns = value; }
        }

        public string CacheKey {
            get { return _cacheKey; }
            set { _cacheKey = value; }
        }

        /// <summary>
        /// Returns the first table in DbTables whose name never appears as DetailTable in any
        /// relation. Example: tables [Order, Line, Note] with relations Order to Line and Line to
        /// Note give details {Line, Note}, so Order is returned. With no relations the first table
        /// is returned. If DbTables is empty, or every table is listed as a detail, the loop ends
        /// and null is returned.
        /// </summary>
        public poSchemaDbTable GetMasterTable()
        {
            poSchemaDbTable result = null;
            List<string> details = new List<string>();
            if (this.DbRelations != null)
                details = this.DbRelations.Select(p => p.DetailTable).Distinct().ToList();
            foreach (poSchemaDbTable table in this.DbTables)
            {
                // The first match wins, so when several tables are not details, the order of
                // DbTables decides which one counts as master.
                if (!details.Contains(table.Name))
                    return table;
            }

            return result;
        }
        
    }

    [Serializable]
    public class poCustomizationCustomTableRelation
    {
        private string _parentTable;
        private string _parentField;
        private string _detailTable;
        private string _detailField;

        public string ParentTable
        {
            get { return _parentTable; }
            set { _parentTable = value; }
        }

        public string ParentField
        {
            get { return _parentField; }
            set { _parentField = value; }
        }

        public string DetailTable
        {
            get { return _detailTable; }
            set { _detailTable = value; }
        }

        public string DetailField
        {
            get { return _detailField; }
            set { _detailField = value; }
        }

        /// <summary>
        /// Makes a field-by-field copy; all four fields are strings, so changing the copy's
        /// properties leaves the original untouched.
        /// </summary>
        public poCustomizationCustomTableRelation Copy()
        {
            poCustomizationCustomTableRelation result = new poCustomizationCustomTableRelation();
            result.ParentTable = this.ParentTable;
            result.ParentField = this.ParentField;
            result.DetailTable = this.DetailTable;
            result.DetailField = this.DetailField;
            return result;
        }
    }

    [Serializable]
    public class poCustomizationBrowserColumnItem {

        private string _name;
        private string _caption;
        private int _width;

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public string Caption {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// The attribute only tells serializers and designers that 80 is the default; the field
        /// itself is not set, so a new item has Width 0 until assigned.
        /// </summary>
        [System.ComponentModel.DefaultValue(80)]
        public int Width
        {
            get { return _width;  }
            set { _width = value;  }
        }
    }

    public class poCustomizationCustomObjects : poCustomizationServiceBase
    {
        /// <summary>
        /// The key is passed both first and last; the "as" cast yields null instead of throwing
        /// when the stored entry is missing or of another type.
        /// </summary>
        public poCustomizationCustomObjectData Get(string objectKey)
        {
            return this.Get(objectKey, null, null, null, null, null, objectKey) as poCustomizationCustomObjectData;
        }

        public void Save(string objectKey, poCustomizationCustomObjectData data)
        {
            // The description travels as its own argument alongside the full data object.
            this.Save(objectKey, null, null, null, null, null, data.Description, (poCustomizationCustomObjectData)data);
            ((IpoObjectServices)this.AppContext).GetService<IpoCustomObjectsHelper>().Clear();
        }

        public void Delete(string objectKey)
        {
            // Deletion uses the same argument pattern as Get, with the key in first and last
            // position.
            this.Delete(objectKey, null, null, null, null, null, objectKey);
            ((IpoObjectServices)this.AppContext).GetService<IpoCustomObjectsHelper>().Clear();
        }
    }
}
