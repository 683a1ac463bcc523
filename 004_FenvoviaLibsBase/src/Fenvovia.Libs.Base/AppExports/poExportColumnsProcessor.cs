using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace Fenvovia.Libs.Base.AppExports
{
    public class poExportColumnsProcessor : Object
    {
        private static void SplitDecimal(Decimal decVal, ref String intPart, ref String decPart)
        {
            // Invariant culture makes '.' the only separator to split on. A decimal keeps its
            // scale, so 12.50m gives "12" and "50". A value without a fraction leaves decPart as
            // passed in, and intPart keeps any minus sign.
            String[] parts = decVal.ToString(CultureInfo.InvariantCulture).Split(new char[] { '.' });
            if (parts != null && parts.Length > 0)
            {
                intPart = parts[0];
                if (parts.Length > 1)
                {
                    decPart = parts[1];
                }
            }
        }

    /// <summary>
        /// Same as DataTable.Clone() BUT also takes care of columns: 
        ///     1) containing a known decimal or numeric format.
        ///     2) needing to be processed according to an Export setting.
        /// 
        /// Used to create a temporary DataTable that allows setting numeric columns to a string type in order to process them as such.
        /// 
        /// </summary>
        public static DataTable CreateTblForDataTransformations(DataTable dtSource, List<poAppExpColumnOptions> expColOptions, List<Type> colTypesToTransform)
        {
            DataTable dtNewTable = null;
          
            // Returns null when there is no source table or neither list is given.
            if (dtSource == null || (expColOptions == null && colTypesToTransform == null)) // check mandatory parameter
            {
                return dtNewTable;
            }

          
            // Clone copies only the schema. The data types must be changed before the ImportRow
            // loop below, because a DataColumn refuses a DataType change once the table holds
            // rows.
            dtNewTable = dtSource.Clone();

            // Make any columns named in the ExpColumnOptions list type string so that ALL their values accepted as input (numeric OR string)
            // The original type is stored in the "DataType" extended property from where we can get it when needed.
            // NOTE: the caller CANNOT rely on the modified table structure 

            if (expColOptions != null && expColOptions.Count > 0 )  
            {
                foreach (poAppExpColumnOptions exColOp in expColOptions.FindAll(c => c.TableName == dtSource.TableName))
                {
                  

                  // The column lookup by name falls back to a case-insensitive match, so the
                  // upper-cased name still finds a mixed-case column.
                  string colName = exColOp.ColumnName.ToUpper();   
                    if (dtNewTable.Columns[colName] != null && dtNewTable.Columns[colName].DataType != typeof(System.String))
                    {
                        // ApplyExportColOptions decides on date or decimal formatting from this
                        // property, not from the column's current type, which is now string.
                        // Columns that were already string get no entry here.
                        dtNewTable.Columns[colName].ExtendedProperties["DataType"] = dtNewTable.Columns[colName].DataType;
                        dtNewTable.Columns[colName].DataType = typeof(System.String);                       
                    }
                }
            }

            // NOTE: the caller CANNOT rely on the modified table structure 

            if (colTypesToTransform != null && colTypesToTransform.Count > 0)
            { 
               foreach (Type colType in colTypesToTransform)
               { 
                    // Picks source columns of each listed type that no option for this table
                    // names, compared case-insensitively, so option columns are not marked again.
                    foreach(DataColumn col in dtSource.Columns.Cast<DataColumn>().Where(col => col.DataType == colType && (expColOptions == null || expColOptions.Count == 0 || expColOptions.FirstOrDefault(co => co.TableName == col.Table.TableName && co.ColumnName.ToUpper() == col.ColumnName.ToUpper()) == null)).ToArray()) 
                    { 
                       dtNewTable.Columns[col.ColumnName].ExtendedProperties["DataType"] = dtNewTable.Columns[col.ColumnName].DataType;
                       dtNewTable.Columns[col.ColumnName].DataType = typeof(System.String);
                    }
               }
            }

     
            foreach (DataRow dr in dtSource.Rows)
            {
                // ImportRow converts each value to the column's new string type, so
                // ApplyExportColOptions sees strings in every changed column.
                dtNewTable.ImportRow(dr);
            }
       
          return dtNewTable;
        }
        /// <summary>
        /// Apply these ExpColOptions to the rows of the passed in DataTable whose structure has been modified by the CreateTblForDataTransformations function
        /// 
        /// </summary>
        /// <param name="dtExportTable">The table whose rows are formatted</param>
        /// <param name="colAliases">Optional column name aliases keyed by table and column name</param>
        /// <param name="exportOptions">The export options holding the column options</param>
        public static void ApplyExportColOptions(DataTable dtExportTable, Dictionary<Tuple<String, String>, String> colAliases, poAppExportOptions exportOptions)
        {
            

            // Nothing is done when there are no options, columns or rows.
            if (exportOptions == null || exportOptions.ColumnsOptions == null || exportOptions.ColumnsOptions.Count == 0 || dtExportTable == null || dtExportTable.Columns == null || dtExportTable.Columns.Count == 0 || dtExportTable.Rows == null || dtExportTable.Rows.Count == 0)
            {
                return ;
            }

            String strVal = null;
            List<poAppExpColumnOptions> colOptions = null;

            // With aliases, options of every table are tried, and their names are mapped through
            // the key (table name, upper-cased column name). Without aliases only options for this
            // table's name apply.
            if (colAliases != null)
            {
                colOptions = exportOptions.ColumnsOptions;
            }
            else
            {
                colOptions = exportOptions.ColumnsOptions.FindAll(c => c.TableName == dtExportTable.TableName);
            }

            foreach (DataRow dr in dtExportTable.Rows)
            {
                foreach (poAppExpColumnOptions exColOp in colOptions)
                {
                    String colName = exColOp.ColumnName.ToUpper();

                    // not a linear search so we shouldn't expect performance issues
                    if (colAliases != null && colAliases.ContainsKey(new Tuple<String,String>(exColOp.TableName, exColOp.ColumnName.ToUpper())))
                    {
                        colName = colAliases[new Tuple<String, String>(exColOp.TableName, exColOp.ColumnName.ToUpper())];
                    }

                    // Options whose column is not in this table are skipped.
                    DataColumn col = dtExportTable.Columns[colName];

                    if (col != null )
                    {
                        // DBNull gives an empty string here. That skips the date, decimal and
                        // string steps, but the value is still padded below and written back as a
                        // string.
                        strVal = dr[colName].ToString();

                        // If a date format is present and if any date value in the row is not empty and the column is of type datetime then apply the format 
                        if ((Type)col.ExtendedProperties["DataType"] == typeof(System.DateTime) && !String.IsNullOrWhiteSpace(strVal) && exportOptions.ExportType != poExportType.DelimFile )
                        {
                            // The cell holds a string at this point; it is parsed back with the
                            // current culture before being reformatted.
                            DateTime dtParam =  Convert.ToDateTime(dr[colName]); 
                           
                            if (exColOp.DateFormat != null)
                            {
                                strVal = dtParam.ToString(exColOp.DateFormat);
                            }
                            else
                            {
                                strVal = dtParam.ToString(Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern); 
                            }
                        }
                        // Else if a decimal format is present and if any numeric string value in the row is not empty and the column is of type decimal then apply the format 
                        else if ((Type)col.ExtendedProperties["DataType"] == typeof(System.Decimal) && !String.IsNullOrWhiteSpace(strVal) && exportOptions.ExportType != poExportType.DelimFile)
                        {
                            if (exColOp.DecimalFormat != null || exColOp.IntegerPlaces != null || exColOp.DecimalPlaces != null)
                            {
                                // Parsed with the current culture from the string held in the
                                // cell.
                                Decimal decVal = Convert.ToDecimal(strVal);
                                String intPart = null, decPart = null;
                                if (exColOp.DecimalFormat == poDecimalFormatType.NoDecimalSeparator)
                                {
                                    // All digits without the decimal separator
                                    SplitDecimal(decVal, ref intPart, ref decPart);
                                    // Scale is kept, so 12.50 gives "1250" and -5.6 gives "-56".
                                    strVal = String.Format("{0}{1}", intPart, decPart);
                                }
                                else if (exColOp.IntegerPlaces != null || exColOp.DecimalPlaces != null)
                                {
                                    // User defined mask e.g 99,2
                                    SplitDecimal(decVal, ref intPart, ref decPart);
                                    int intPlaces = (intPart != null ? intPart.Length : 0), decPlaces = (decPart != null ? decPart.Length : 0);

                                    string strPaddedIntPart = null, strPaddedDecPart = null;

                                    if (exColOp.IntegerPlaces != null && exColOp.IntegerPlaces >= 0)
                                    {
                                        bool isNegInt = intPart != null && intPart.StartsWith("-");
                                        // intPlaces counts the minus sign. Only the rightmost
                                        // IntegerPlaces digits are kept and the sign is put back,
                                        // with no padding. Example: "-12345" with 3 gives "-345",
                                        // and "12" with 3 stays "12".
                                        strPaddedIntPart = (intPart == null ? null : (isNegInt ? "-" : "") + intPart.Substring( Math.Max(isNegInt ? 1 : 0, intPlaces - exColOp.IntegerPlaces.Value)));
                                    }
                                    else
                                    {
                                        strPaddedIntPart = intPart;
                                    }


                                    if (exColOp.DecimalPlaces != null && exColOp.DecimalPlaces >= 0 )
                                    {
                                        if (exColOp.DecimalPlaces > 0 && decPart != null)
                                        {
                                            // Fractional digits are cut, not rounded, and then
                                            // right-filled with zeros. With a dot as the UI
                                            // culture separator, "345" with 2 gives ".34" and "5"
                                            // with 2 gives ".50".
                                            strPaddedDecPart = Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator + decPart.Substring(0, Math.Min(exColOp.DecimalPlaces.Value, decPlaces)).PadRight(exColOp.DecimalPlaces.Value, '0');
                                        }
                                        else if (exColOp.DecimalPlaces > 0)
                                        {
                                            // A value with no fraction still gets zeros, e.g. 2
                                            // places gives ".00".
                                            strPaddedDecPart = Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator + "0".PadRight(exColOp.DecimalPlaces.Value, '0');
                                        }
                                        else
                                        {
                                            // DecimalPlaces of 0 drops the fraction without
                                            // rounding, so 12.9 becomes "12".
                                            strPaddedDecPart = null;
                                        }
                                    }
                                    else
                                    {
                                        if (decPart != null)
                                        {
                                            strPaddedDecPart = Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator + decPart;
                                        }
                                        else
                                        {
                                            strPaddedDecPart = null;
                                        }
                                    }

                                    strVal = String.Format("{0}{1}", strPaddedIntPart, strPaddedDecPart);
                                }
                            }
                        }

                        // if a string extract value
                        if (col.DataType == typeof(System.String) && !String.IsNullOrEmpty(strVal))
                        {
                            // CopyFrom is a zero-based start. A CopyLength that is absent,
                            // negative or past the end takes the rest. Example: "00123" from 2
                            // gives "123".
                            if (exColOp.CopyFrom != null && exColOp.CopyFrom >= 0 && exColOp.CopyFrom < strVal.Length)
                            {
                                if (exColOp.CopyLength != null && exColOp.CopyLength >= 0 && exColOp.CopyLength <= (strVal.Length - exColOp.CopyFrom) )
                                {
                                    strVal = strVal.Substring(exColOp.CopyFrom.Value, exColOp.CopyLength.Value);
                                } else
                                {
                                    strVal = strVal.Substring(exColOp.CopyFrom.Value);
                                }
                            }
                            else if (exColOp.CopyFrom != null && exColOp.CopyFrom >= 0)   // may only have been large enough to skip prepended zeros or something like a single prefix character 
                            {
                                // A start at or past the end leaves an empty value.
                                strVal = String.Empty;  
                            }


                            // trim and pad will generally never be both nonblank
                            if (exColOp.Trim != null)
                            {
                                switch (exColOp.Trim.Value)
                                {
                                    case poTrimType.Left:
                                        strVal = strVal.TrimStart();
                                        break;
                                    case poTrimType.Right:
                                         strVal = strVal.TrimEnd();
                                        break;
                                    case poTrimType.LeftRight:
                                         strVal = strVal.Trim();
                                         break;
                                    default:
                                        break;
                                }
                            }

                        }


                        // Padding for non delimited output, or for string columns in delimited output
                        if (strVal != null && (exportOptions.ExportType != poExportType.DelimFile || (exportOptions.ExportType == poExportType.DelimFile && col.DataType == typeof(System.String))))
                        {
                            if (exColOp.MaxLength != null && exColOp.MaxLength > 0 && strVal != null)
                            {
                                if (exColOp.Padding != null && exColOp.PaddingChar != null)
                                {
                                    switch (exColOp.Padding.Value)
                                    {
                                        case poPaddingType.Left:
                                            // Account for negative sign being before the number
                                            decimal value;
                                            Boolean isNegative = decimal.TryParse(strVal, out value) && value < 0;
                                            if (isNegative && !Char.IsWhiteSpace(exColOp.PaddingChar.Value))
                                            {
                                                // The minus sign stays first and the padding goes
                                                // after it: "-45" to 6 with '0' gives "-00045". A
                                                // whitespace pad char uses the plain left pad
                                                // instead, giving "   -45".
                                                strVal = strVal[0] + strVal.Substring(1).PadLeft(exColOp.MaxLength.Value - 1, exColOp.PaddingChar.Value);
                                            }
                                            else
                                            {
                                                strVal = strVal.PadLeft(exColOp.MaxLength.Value, exColOp.PaddingChar.Value);
                                            }
                                            break;
                                        case poPaddingType.Right:
                                            strVal = strVal.PadRight(exColOp.MaxLength.Value, exColOp.PaddingChar.Value);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                // Truncate or pad to desired length if exceeds MaxLength or shorter than MaxLength
                                if (exColOp.MaxLength > strVal.Length)
                                {
                                    // This branch is reached when no padding type or pad char is
                                    // set, or with padding type No. The value ends right-aligned
                                    // in blanks.
                                    strVal = strVal.PadLeft(exColOp.MaxLength.Value); // pad with blanks on the left to make up the number of columns
                                }
                                else
                                {
                                    // This branch is also reached when the length equals
                                    // MaxLength. Longer values lose their rightmost characters, so
                                    // "123456" with MaxLength 4 gives "1234".
                                    strVal = strVal.Substring(0, exColOp.MaxLength.Value);
                                }


                                // temporarily allow the column datatype string to handle the longer strings  
                                if (col.MaxLength > -1 && col.MaxLength < exColOp.MaxLength)
                                {
                                    // A string longer than the column's MaxLength would be
                                    // rejected on assignment. A MaxLength of -1 means no limit and
                                    // needs no change.
                                    col.MaxLength = exColOp.MaxLength.Value;
                                }
                            }

                          

                        }


                        if (strVal != null)
                        {
                            if (col.ReadOnly)
                            {
                                // A read-only column would reject the assignment below.
                                col.ReadOnly = false;
                            }
                            dr[colName] = strVal;
                        }
                    }

                }
            }
            // Commits all edits so the rows end Unchanged.
            dtExportTable.AcceptChanges();

        }


    }
    [Serializable]
    public class poAppExpColumnOptions : Object
    {
        public String TableName { get; set; } 
        public String ColumnName { get; set; }
        public Nullable<int> MaxLength { get; set; }
        public poPaddingType? Padding { get; set; }
        public char? PaddingChar { get; set; }
        public poDecimalFormatType? DecimalFormat { get; set; }
        public Nullable<int> IntegerPlaces { get; set; }
        public Nullable<int> DecimalPlaces { get; set; }
        public String DateFormat { get; set; }
        public Nullable<int> CopyFrom { get; set; } // e.g. a special character to remove for specific physical formats
        public Nullable<int> CopyLength { get; set; }
        public Nullable<poTrimType> Trim { get; set; }

        public poAppExpColumnOptions()
        {
            // With the default No, only the blank left pad to MaxLength applies.
            Padding = poPaddingType.No;
        }

    }
}
