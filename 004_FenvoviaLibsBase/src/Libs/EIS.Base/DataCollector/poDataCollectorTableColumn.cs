using Newtonsoft.Json;
using Fenvovia.Libs.Base.Script;
using Fenvovia.Libs.Base.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.DataCollector
{
    [Serializable()]
    public class poDataCollectorTableColumn : IDeserializationCallback
    {
        #region Public Properties
        /// <summary>
        /// Ordering ID
        /// </summary>
        public int OrderID { get; internal set; }
        /// <summary>
        /// Field Name
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// Field Description. When empty, field name will be used
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Cell Width. 0 value = autosize
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Caption width. 0 value = autosize
        /// </summary>
        public int CaptionWidth { get; set; }
        /// <summary>
        /// Cell Padding
        /// </summary>
        public int LeftPadding { get; set; }
        /// <summary>
        /// Show field in table
        /// </summary>
        public short Visible { get; set; }
        /// <summary>
        /// Decimals for number format
        /// </summary>
        public short Decimals { get; set; }
        /// <summary>
        /// This is a user-defined (custom) field
        /// </summary>
        public bool UserDefined { get; set; }
        /// <summary>
        /// This is a system field. If it is user defined, it is not a system field
        /// </summary>
        public short IsSystem
        {
            get
            {
                return (short)(UserDefined ? 0 : 1);
            }
        }
        /// <summary>
        /// Script in byte array compressed format
        /// </summary>
        public byte[] Script { get; set; }
        /// <summary>
        /// Data Type of User Defined Curstom Field (User Defined Only)
        /// </summary>
        public Fenvovia.Libs.Base.Schema.poSchemaDbFieldType CustomFieldDataType { get; set; }
        /// <summary>
        /// Custom Data Field Size
        /// </summary>
        public int CustomFieldSize { get; set; }
        /// <summary>
        /// Script priority level (user defined only)
        /// </summary>
        public int CustomExecutionLevel { get; set; }
        /// <summary>
        /// Use Running Total
        /// </summary>
        public poRunningTotalEnum RunningTotal { get; set; }
        /// <summary>
        /// Summary type
        /// </summary>
        public poSummaryTypeEnum SummaryType { get; set; }
        /// <summary>
        /// Summary in grand total
        /// </summary>
        public short SummaryInGrandTotals { get; set; }

        /// <summary>
        /// Where this column belongs (pivot region)
        /// </summary>
        public poPivotAreaTypeEnum PivotArea { get; set; }

        /// <summary>
        /// Column with previous totals
        /// </summary>
        public short PreviousTotals { get; set; }

        /// <summary>
        /// Previous totals summary behavior. Sum or diff
        /// </summary>
        public poPrevTotalSumBehaviorEnum PreviousTotalsInSums { get; set; }

        /// <summary>
        /// Show Condition
        /// </summary>
        public poShowConditionEnum ShowCondition { get; set; }

        /// <summary>
        /// Duplicates Condition
        /// </summary>
        public poColDuplicatesEnum Duplicates { get; set; }

        /// <summary>
        /// Assigned Date Format (valid for date and datetime columns)
        /// null will take from repository setting
        /// </summary>
        public string DateFormat { get; set; }

        /// <summary>
        /// Line where the column should be shown
        /// </summary>
        public short LineNum { get; set; }

        /// <summary>
        /// Field Name in Datatable where sorting information is saved.
        /// Will be taken from the PivotProperties GroupingColumn property
        /// Only valid for PivotAreRereasdColumn columns.
        /// </summary>
        public string ProxySortFieldName { get; set; }

        /// <summary>
        /// Data Align (null means by default by datatype)
        /// </summary>
        public poColHorzAlignEnum? HorizontalAlign { get; set; }
        
        /// <summary>
        /// Select table-string format for caption
        /// </summary>
        public short CaptionWordWrap { get; set; }
        
        /// <summary>
        /// Pivot Option: Area Index
        /// </summary>
        public int? PivotAreaIndex { get; set; }
        
        /// <summary>
        /// Pivot Option: Area Expanded
        /// </summary>
        public short? PivotAreaExpanded { get; set; }

        /// <summary>
        /// This field stores the unique key for extra query fields to be used by procedure getting the data
        /// </summary>
        public string ExtraQueryFieldUniqueKey { get; set; }

        /// <summary>
        /// Calculated Column only
        /// </summary>
        public poCalculatedColumn CalcInfo { get; set; }

        /// <summary>
        /// Column pivoting properties
        /// </summary>
        public poDataCollectorTableColumnPivotProperties PivotProperties { get; internal set; }
        #endregion

        #region Constructor
        public poDataCollectorTableColumn()
        {
            PivotProperties = new poDataCollectorTableColumnPivotProperties();

            Visible = 1;
            Decimals = 0;
            CustomFieldDataType = poSchemaDbFieldType.VarChar;
            CustomFieldSize = 100;
            CustomExecutionLevel = 0;
            RunningTotal = poRunningTotalEnum.None;
            SummaryType = poSummaryTypeEnum.None;
            SummaryInGrandTotals = 0;
            PivotArea = poPivotAreaTypeEnum.None;
            PreviousTotals = 0;
            PreviousTotalsInSums = poPrevTotalSumBehaviorEnum.None;
            LineNum = 1;
            CaptionWidth = 0;
            LeftPadding = 0;
            ShowCondition = poShowConditionEnum.None;
            Duplicates = poColDuplicatesEnum.Show;
            HorizontalAlign = poColHorzAlignEnum.System;
            CaptionWordWrap = 0;
        }
        #endregion

        #region Normal Methods
        /// <summary>
        /// Set the Order ID column property (for arranging purposes only)
        /// </summary>
        /// <param name="orderID"></param>
        public void SetOrderID(int orderID)
        {
            OrderID = orderID;
        }

        /// <summary>
        /// Set PivotProperties to this column
        /// </summary>
        /// <param name="isTreeColumn"></param>
        /// <param name="starTblName"></param>
        /// <param name="starKeyField"></param>
        /// <param name="starResultField"></param>
        public void SetPivotProperties(bool isTreeColumn, string starTblName, string starKeyField, string starResultField)
        {
            PivotProperties.IsTreeColumn = Convert.ToInt16(isTreeColumn);
            PivotProperties.StarTableName = starTblName;
            PivotProperties.StarKeyFieldName = starKeyField;
            PivotProperties.StarResultFieldNames = starResultField;
        }

        public void SetPivotGroupID(int groupID)
        {

            PivotProperties.GroupID = groupID;
        }
        #endregion

        #region Event Methods
        void IDeserializationCallback.OnDeserialization(object sender)
        {

        }
        #endregion
    }

    [Serializable()]
    public class poDataCollectorTableColumns : System.Collections.ObjectModel.ReadOnlyCollection<poDataCollectorTableColumn>
    {
        /// <summary>
        /// Quick Column Access by Field Name
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public poDataCollectorTableColumn this[string fieldName]
        {
            get
            {
                return (from p in this
                        where p.FieldName == fieldName
                        select p).FirstOrDefault();
            }
        }

        /// <summary>
        /// Create a new object from a list of columns
        /// </summary>
        /// <param name="list"></param>
        public poDataCollectorTableColumns(IList<poDataCollectorTableColumn> list) : base(list)
        {

        }
    }
}
