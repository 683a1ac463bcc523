// Stand-in for Microsoft Excel's automation objects Application and Workbook (Microsoft.Office.Interop.Excel; Excel
// itself, a COM server, can't be had here), beside the interop types already embedded in this folder (Workbooks, Sheets,
// _Worksheet, Range). It opens the .xlsx with EPPlus and answers what ExcelFile reads: Workbooks.Open,
// Workbook.Sheets[n], _Worksheet.UsedRange, Range.Rows/Columns/Count and Cells[row, column].Value2, as Excel does
// (1-based, relative to the range; Value2: numbers and dates as double, text as string, empty as null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new PackageWorkbooks();
        }

        public Workbooks Workbooks { get; private set; }
    }

    public interface Workbook
    {
        Sheets Sheets { get; }
    }

    internal class PackageWorkbooks : Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            using (FileStream file = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                ExcelPackage package = Password is string ? new ExcelPackage(file, (string)Password) : new ExcelPackage(file);
                return new PackageWorkbook(package);
            }
        }

        public IEnumerator GetEnumerator()
        {
            yield break;
        }
    }

    internal class PackageWorkbook : Workbook, Sheets
    {
        private readonly ExcelPackage package;

        public PackageWorkbook(ExcelPackage package)
        {
            this.package = package;
        }

        public Sheets Sheets
        {
            get { return this; }
        }

        /// <summary>A sheet by number (from 1) or by name.</summary>
        public dynamic this[object Index]
        {
            get
            {
                ExcelWorksheet sheet = Index is string ? package.Workbook.Worksheets[(string)Index] : package.Workbook.Worksheets.ElementAtOrDefault(Convert.ToInt32(Index) - 1);
                if (sheet == null)
                {
                    throw new IndexOutOfRangeException("Invalid index.");
                }
                return new PackageWorksheet(sheet);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return package.Workbook.Worksheets.Select(s => new PackageWorksheet(s)).GetEnumerator();
        }
    }

    internal class PackageWorksheet : _Worksheet
    {
        private readonly ExcelWorksheet sheet;

        public PackageWorksheet(ExcelWorksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>The cells from the first to the last used one; A1 on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                ExcelAddressBase used = sheet.Dimension;
                return used == null ? new PackageRange(sheet, 1, 1, 1, 1, 0) : new PackageRange(sheet, used.Start.Row, used.Start.Column, used.End.Row, used.End.Column, 0);
            }
        }
    }

    internal class PackageRange : Range
    {
        private const int AsCells = 0, AsRows = 1, AsColumns = 2;

        private readonly ExcelWorksheet sheet;
        private readonly int fromRow, fromColumn, toRow, toColumn, kind;

        public PackageRange(ExcelWorksheet sheet, int fromRow, int fromColumn, int toRow, int toColumn, int kind)
        {
            this.sheet = sheet;
            this.fromRow = fromRow;
            this.fromColumn = fromColumn;
            this.toRow = toRow;
            this.toColumn = toColumn;
            this.kind = kind;
        }

        public Range Cells
        {
            get { return new PackageRange(sheet, fromRow, fromColumn, toRow, toColumn, AsCells); }
        }

        public Range Rows
        {
            get { return new PackageRange(sheet, fromRow, fromColumn, toRow, toColumn, AsRows); }
        }

        public Range Columns
        {
            get { return new PackageRange(sheet, fromRow, fromColumn, toRow, toColumn, AsColumns); }
        }

        /// <summary>Number of cells, rows or columns, as the range was taken.</summary>
        public int Count
        {
            get
            {
                int rows = toRow - fromRow + 1, columns = toColumn - fromColumn + 1;
                return kind == AsRows ? rows : kind == AsColumns ? columns : rows * columns;
            }
        }

        /// <summary>The cell at (row, column), counted from 1 at the range's first cell.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get { return Cell(RowIndex, ColumnIndex); }
            set { Cell(RowIndex, ColumnIndex).Value2 = value; }
        }

        public object Value2
        {
            get
            {
                object value = sheet.Cells[fromRow, fromColumn].Value;
                if (value is DateTime)
                {
                    return ((DateTime)value).ToOADate();
                }
                if (value == null || value is string || value is bool || !(value is IConvertible))
                {
                    return value;
                }
                return Convert.ToDouble(value);
            }
            set
            {
                sheet.Cells[fromRow, fromColumn].Value = value;
            }
        }

        private PackageRange Cell(object rowIndex, object columnIndex)
        {
            int row = fromRow + Convert.ToInt32(rowIndex) - 1, column = fromColumn + Convert.ToInt32(columnIndex) - 1;
            return new PackageRange(sheet, row, column, row, column, AsCells);
        }

        public IEnumerator GetEnumerator()
        {
            for (int row = fromRow; row <= toRow; row++)
            {
                for (int column = fromColumn; column <= toColumn; column++)
                {
                    yield return new PackageRange(sheet, row, column, row, column, AsCells);
                }
            }
        }
    }
}
