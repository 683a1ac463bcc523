using System;
using System.Collections.Generic;
using System.Linq;

#region Fenvovia-Core

using Fenvovia.Libs.Base.Helpers;

#endregion

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Fenvovia Analysis Services Query
    /// </summary>
    [Serializable]
    public class poAnalysisServicesQuery
    {
        /// <summary>
        /// Sets or gets the QueryType as <see cref="Libs.Config.Enums.poAnalServicesQueryTypeEnum"/>
        /// </summary>
        /// <value>The type of the query.</value>
        public poAnalServicesQueryTypeEnum? QueryType { get; set; }

        /// <summary>
        /// Gets or sets the query.
        /// </summary>
        /// <value>The query.</value>
        public string Query { get; set; }

    }

    # region Cube-DataSet

    /// <summary>
    /// Fenvovia Analysis Services Dimenstion
    /// </summary>
    [Serializable]
    public class poAnalysisServicesDimension
    {
        /// <summary>
        /// Sets or gets the Name
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the is time dim.
        /// </summary>
        /// <value>The is time dim.</value>
        public short? IsTimeDim { get; set; }

        /// <summary>
        /// Gets or sets the calendar start.
        /// </summary>
        /// <value>The calendar start.</value>
        public DateTime? CalendarStart { get; set; }

        /// <summary>
        /// Gets or sets the calendar end.
        /// </summary>
        /// <value>The calendar end.</value>
        public DateTime? CalendarEnd { get; set; }

        /// <summary>
        /// Gets or sets the DateKinds.
        /// </summary>
        /// <value>The date kinds.</value>
        public List<poAnalServicesDateKindEnum> DateKinds { get; set; }

        /// <summary>
        /// Sets or gets the Query
        /// </summary>
        /// <value>The query.</value>
        public string Query { get; set; }

        /// <summary>
        /// Gets or sets the primary column.
        /// </summary>
        /// <value>The primary column.</value>
        public string PrimaryColumn { get; set; }

        /// <summary>
        /// Gets or sets the cube column.
        /// </summary>
        /// <value>The cube column.</value>
        public string CubeColumn { get; set; }

        /// <summary>
        /// Gets or sets the parent column.
        /// </summary>
        /// <value>The parent column.</value>
        public string ParentColumn { get; set; }

        /// <summary>
        /// Gets or sets the attribtues.
        /// </summary>
        /// <value>The attributes.</value>
        public List<poAnalServicesDimAttribute> Attributes { get; set; }

        /// <summary>
        /// Gets or sets the hierarchies.
        /// </summary>
        /// <value>The hierarchies.</value>
        public List<poAnalServicesDimHierarchy> Hierarchies { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="poAnalysisServicesDimension"/> class.
        /// </summary>
        public poAnalysisServicesDimension()
        {
            this.IsTimeDim = 0;
            this.Attributes = new List<poAnalServicesDimAttribute>();
            this.Hierarchies = new List<poAnalServicesDimHierarchy>();
        }
    }

    /// <summary>
    /// Fenvovia Analysis Services Dimension Attribute
    /// </summary>
    [Serializable]
    public class poAnalServicesDimAttribute
    {
        /// <summary>
        /// Gets or sets the ColumnID
        /// </summary>
        /// <value>The column ID.</value>
        public string ColumnID { get; set; }

        /// <summary>
        /// Gets or sets the ColumnName
        /// </summary>
        /// <value>The name of the column.</value>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the type of the attr.
        /// </summary>
        /// <value>The type of the attr.</value>
        public poAnalServicesAttributeTypeEnum AttrType { get; set; }

        /// <summary>
        /// Gets or sets the has rel.
        /// </summary>
        /// <value>The has rel.</value>
        public short HasRel { get; set; }

        /// <summary>
        /// Gets or sets the name of the rel table.
        /// </summary>
        /// <value>The name of the rel table.</value>
        public string RelTableName { get; set; }

        /// <summary>
        /// Gets or sets the rel table query.
        /// </summary>
        /// <value>The rel table query.</value>
        public string RelTableQuery { get; set; }

        /// <summary>
        /// Gets or sets the rel dim column ID.
        /// </summary>
        /// <value>The rel dim column ID.</value>
        public string RelDimColumnID { get; set; }

        #region Extended-Properties

        /// <summary>
        /// Gets or sets the name of the attr.
        /// </summary>
        /// <value>The name of the attr.</value>
        public string AttrName { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        public poAnalServicesAttributeSourceEnum? Source { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="poAnalServicesDimAttribute"/> class.
        /// </summary>
        public poAnalServicesDimAttribute()
        {
            this.AttrType = poAnalServicesAttributeTypeEnum.Regular;
            this.HasRel = 0;
        }

    }

    /// <summary>
    /// FenvoviaR Analysis Services Dimension Hierarchy Level
    /// </summary>
    [Serializable]
    public class poAnalServicesDimHierarchyLevel
    {
        /// <summary>
        /// Gets or sets the AttributeID
        /// </summary>
        /// <value>The attribute ID.</value>
        public string AttributeID { get; set; }

        /// <summary>
        /// Gets or sets the Level
        /// </summary>
        /// <value>The level.</value>
        public short Level { get; set; }

    }

    /// <summary>
    /// Fenvovia Analysis Services Hierarchy
    /// </summary>
    [Serializable]
    public class poAnalServicesDimHierarchy
    {
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Levels
        /// </summary>
        /// <value>The levels.</value>
        public List<poAnalServicesDimHierarchyLevel> Levels { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="poAnalServicesDimHierarchy"/> class.
        /// </summary>
        public poAnalServicesDimHierarchy()
        {
            this.Levels = new List<poAnalServicesDimHierarchyLevel>();
        }
    }

    /// <summary>
    /// Fenvovia Analysis Services Data Measure
    /// </summary>
    [Serializable]
    public class poAnalServicesDataMeasure
    {
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the ColumnID
        /// </summary>
        /// <value>The column ID.</value>
        public string ColumnID { get; set; }

        /// <summary>
        /// Gets or sets the aggreagte type.
        /// </summary>
        /// <value>The type of the aggreagte.</value>
        public poAnalServicesMeasureAggregateTypeEnum? AggregateType { get; set; }

        /// <summary>
        /// Gets or sets the format type.
        /// </summary>
        /// <value>The type of the format.</value>
        public poAnalServicesMeasureFormatTypeEnum? FormatType { get; set; }

        /// <summary>
        /// Gets or sets the Decimals
        /// </summary>
        /// <value>The decimals.</value>
        public short? Decimals { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="poAnalServicesDataMeasure"/> class.
        /// </summary>
        public poAnalServicesDataMeasure()
        {
            this.AggregateType = poAnalServicesMeasureAggregateTypeEnum.Sum;
            this.FormatType = poAnalServicesMeasureFormatTypeEnum.Number;
        }

        /// <summary>
        /// Gets the proposed decimals.
        /// </summary>
        /// <returns>System.Nullable&lt;System.Int16&gt;.</returns>
        public short? GetProposedDecimals()
        {
            if (AggregateType == poAnalServicesMeasureAggregateTypeEnum.Count ||
                AggregateType == poAnalServicesMeasureAggregateTypeEnum.DistinctCount) { return null; }

            if ((FormatType == null) &&
                (AggregateType == poAnalServicesMeasureAggregateTypeEnum.Sum))
            {
                return 2;
            }

            if ((FormatType == poAnalServicesMeasureFormatTypeEnum.Number) ||
                (FormatType == poAnalServicesMeasureFormatTypeEnum.Percent))
            {
                return 2;
            }

            return default(short?);
        }

    }

    /// <summary>
    /// Fenvovia Analysis Services Cube
    /// </summary>
    [Serializable()]
    public class poAnalysisServicesCube : System.Runtime.Serialization.IDeserializationCallback
    {
        /// <summary>
        /// Gets or sets the cube dataset.
        /// </summary>
        /// <value>The query.</value>
        public string Query { get; set; }

        /// <summary>
        /// Gets or sets the DataMeasures
        /// </summary>
        /// <value>The data measures.</value>
        public List<poAnalServicesDataMeasure> DataMeasures { get; set; }

        /// <summary>
        /// Gets or sets the Dimensions
        /// </summary>
        /// <value>The dimensions.</value>
        public List<poAnalysisServicesDimension> Dimensions { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="poAnalysisServicesCube"/> class.
        /// </summary>
        public poAnalysisServicesCube()
        {
            this.DataMeasures = new List<poAnalServicesDataMeasure>();
            this.Dimensions = new List<poAnalysisServicesDimension>();

        }

        #region IDeserializationCallback

        /// <summary>
        /// Implements the on deserialization.
        /// </summary>
        /// <param name="sender">The sender.</param>
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
        {
            if (this.DataMeasures == null)
            {
                this.DataMeasures = new List<poAnalServicesDataMeasure>();
            }

            if (this.Dimensions == null)
            {
                this.Dimensions = new List<poAnalysisServicesDimension>();
            }
        }

        #endregion
    }

    # endregion


    #region Cube

    /// <summary>
    /// Fenvovia Cube Client Info
    /// </summary>
    [Serializable]
    public class poCubeClientInfo
    {
        #region prop

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }


        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Connection String
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString { get; set; }


        /// <summary>
        /// Gets or sets the UserHasRight
        /// </summary>
        /// <value>The user has right.</value>
        public short? UserHasRight { get; set; }

        /// <summary>
        /// Gets or sets the UserCanProcess
        /// </summary>
        /// <value>The user can process.</value>
        public short? UserCanProcess { get; set; }

        #endregion


    }

    #endregion
}
