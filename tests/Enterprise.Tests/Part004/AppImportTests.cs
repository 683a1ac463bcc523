using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Helpers.Readers;
using OfficeOpenXml;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// Imports from xlsx and delimited text files through poImportExportExcel / poImportExportText into a parser
    /// that maps the file columns to the fields of an import (each test uses its own temporary folder)
    /// </summary>
    public class AppImportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "appimport-" + Guid.NewGuid().ToString("N"));

        public AppImportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The receiving end of an import: rows of a DataTable with one column per field; the first search key finds existing rows
        /// </summary>
        private class TableParser : poImportParser
        {
            public DataTable Table = new DataTable();

            public override bool IsPreview { get; set; }

            protected override List<poImportExportField> GetFields()
            {
                return (List<poImportExportField>)Args[0];
            }

            protected override void Init()
            {
                foreach (var field in GetFields())
                {
                    Table.Columns.Add(field.Name, typeof(object));
                }
            }

            protected override poParserRow GetNextRow()
            {
                return IsPreview ? null : new Row(Table.Rows.Add());
            }

            protected override poParserRow FindRowByKey(poTupleKeys5<object, object, object, object, object> key)
            {
                string keyField = GetFields().First(p => p.IsSearchKey == 1).Name;
                DataRow row = Table.Rows.Cast<DataRow>().FirstOrDefault(p => Convert.ToString(p[keyField]).ToUpper().Equals(key.First));
                return IsPreview || row == null ? null : new Row(row);
            }

            public override poImportPreviewResList GetSatelliteImportList()
            {
                return new poImportPreviewResList();
            }

            private class Row : poParserRow
            {
                private readonly DataRow row;

                public Row(DataRow row)
                {
                    this.row = row;
                }

                public override object GetValue(poImportExportField field)
                {
                    return row[field.Name];
                }

                public override void SetValue(poImportExportField field, object value, int excelRow)
                {
                    row[field.Name] = value;
                }
            }
        }

        private static List<poImportExportField> Fields(params string[] names)
        {
            return names.Select((p, i) => new poImportExportField() { Name = p, Caption = p, Index = i + 1, CanImport = 1, IsSearchKey = (short)(i == 0 ? 1 : 0) }).ToList();
        }

        private string Workbook(params object[][] rows)
        {
            string fileName = Path.Combine(folder, "items.xlsx");
            using (var package = new ExcelPackage(new FileInfo(fileName)))
            {
                var sheet = package.Workbook.Worksheets.Add("Items");
                for (int r = 0; r < rows.Length; r++)
                {
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        sheet.Cells[r + 1, c + 1].Value = rows[r][c];
                    }
                }
                package.Save();
            }
            return fileName;
        }

        [Fact]
        public void XlsxImportMapsTheColumnsToFieldsByTheirCaptions()
        {
            string fileName = Workbook(new object[] { "Qty", "Code", "Name" }, new object[] { 3d, "A-1", "Bolt" }, new object[] { 5d, "B-2", "Nut" });
            var parser = (TableParser)poImportParser.Create<TableParser>(null, Fields("Code", "Name", "Qty"));
            var model = new poModelImportExport() { SameOrder = false, UpdateExisting = false };
            var counts = new List<int>();

            poImportExport.Create<poImportExportExcel>(null, fileName).Import(parser, model, counts.Add);

            Assert.Equal(new[] { 1, 2 }, counts);
            Assert.Equal(new object[] { "A-1", "Bolt", 3d }, parser.Table.Rows[0].ItemArray);
            Assert.Equal(new object[] { "B-2", "Nut", 5d }, parser.Table.Rows[1].ItemArray);
        }

        [Fact]
        public void XlsxImportUpdatesTheRowWithTheSameKeyAndRejectsUnknownCaptions()
        {
            string fileName = Workbook(new object[] { "Code", "Name", "Qty" }, new object[] { "a-1", null, 7d }, new object[] { "C-3", "Washer", 1d });
            var parser = (TableParser)poImportParser.Create<TableParser>(null, Fields("Code", "Name", "Qty"));
            parser.Table.Rows.Add("A-1", "Bolt", 3d);
            var importer = poImportExport.Create<poImportExportExcel>(null, fileName);

            importer.Import(parser, new poModelImportExport() { SameOrder = true, UpdateExisting = true }, null);

            // the key is found whatever its case; an empty cell clears the value of an existing row
            Assert.Equal(2, parser.Table.Rows.Count);
            Assert.Equal(new object[] { "a-1", DBNull.Value, 7d }, parser.Table.Rows[0].ItemArray);
            Assert.Equal(new object[] { "C-3", "Washer", 1d }, parser.Table.Rows[1].ItemArray);

            var other = (TableParser)poImportParser.Create<TableParser>(null, Fields("Code", "Description", "Qty"));
            var ex = Assert.Throws<poException>(() => importer.Import(other, new poModelImportExport() { SameOrder = false, UpdateExisting = false }, null));
            Assert.Equal("Incompatible captions", ex.Message);
        }

        [Fact]
        public void IncrementalXlsxImportPutsEachColumnIntoTheFieldOfItsCaption()
        {
            string fileName = Workbook(new object[] { "Qty", "Code", "Name" }, new object[] { 3d, "A-1", "Bolt" }, new object[] { 5d, "B-2", "Nut" });
            var importer = (poImportExportExcel)poImportExport.Create<poImportExportExcel>(null, fileName);
            var rows = new List<object[]>();

            importer.IncrementalImport(new[] { "Items" }, 10,
                (string name, ref poImportParser parser, ref poModelImportExport model) =>
                {
                    parser = poImportParser.Create<TableParser>(null, Fields("Code", "Name", "Qty"));
                    model = new poModelImportExport() { SameOrder = false, UpdateExisting = false };
                },
                (string name, ref poImportParser parser) =>
                {
                    var table = ((TableParser)parser).Table;
                    rows.AddRange(table.Rows.Cast<DataRow>().Select(p => p.ItemArray));
                    table.Clear();
                    return true;
                },
                null);

            Assert.Equal(2, rows.Count);
            Assert.Equal(new object[] { "A-1", "Bolt", 3d }, rows[0]);
            Assert.Equal(new object[] { "B-2", "Nut", 5d }, rows[1]);
        }

        [Fact]
        public void TextImportPicksTheFieldColumnsByHeaderAndUnquotesValues()
        {
            string fileName = Path.Combine(folder, "items.csv");
            File.WriteAllLines(fileName, new[] { "Name,Code,Qty", "\"Bolt, M6\",A-1,3", "Nut,B-2,5" });
            var importer = (poImportExportText)poImportExport.Create<poImportExportText>(null, fileName);
            importer.Reader.DelimiterType = poTextFileReaderInfo.poTextFileDelimiterTypeEnum.Comma;
            importer.Reader.TextQualifierType = poTextFileReaderInfo.poTextFileTextQualifierEnum.DoubleQuote;
            var parser = (TableParser)poImportParser.Create<TableParser>(null, Fields("Code", "Name"));

            importer.Import(parser, new poModelImportExport() { UpdateExisting = false }, null);

            Assert.Equal(2, parser.Table.Rows.Count);
            Assert.Equal(new object[] { "A-1", "Bolt, M6" }, parser.Table.Rows[0].ItemArray);
            Assert.Equal(new object[] { "B-2", "Nut" }, parser.Table.Rows[1].ItemArray);
        }

        [Fact]
        public void IncrementalTextImportHandsTheRowsOverInPackets()
        {
            string fileName = Path.Combine(folder, "items.txt");
            File.WriteAllLines(fileName, new[] { "Code;Qty" }.Concat(Enumerable.Range(1, 5).Select(i => "C-" + i + ";" + i)));
            var importer = (poImportExportText)poImportExport.Create<poImportExportText>(null, fileName);
            var packets = new List<string>();

            importer.IncrementalImport(2,
                (ref poImportParser parser, ref poModelImportExport model) =>
                {
                    parser = poImportParser.Create<TableParser>(null, Fields("Code", "Qty"));
                    model = new poModelImportExport() { UpdateExisting = false };
                },
                (ref poImportParser parser) =>
                {
                    var table = ((TableParser)parser).Table;
                    packets.Add(string.Join(",", table.Rows.Cast<DataRow>().Select(p => p["Code"])));
                    table.Clear();
                    return true;
                },
                null);

            Assert.Equal(new[] { "C-1,C-2", "C-3,C-4", "C-5" }, packets);
        }
    }
}
