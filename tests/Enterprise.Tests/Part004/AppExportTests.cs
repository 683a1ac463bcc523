using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.AppExports;
using OfficeOpenXml;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// Data exports through poAppExport to xlsx, txt and csv (each test writes into its own temporary folder)
    /// </summary>
    public class AppExportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "appexport-" + Guid.NewGuid().ToString("N"));
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;

        public AppExportTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static DataSet OrdersWithLines()
        {
            DataSet ds = new DataSet();
            DataTable orders = ds.Tables.Add("ORDERS");
            orders.Columns.Add("Id", typeof(int));
            orders.Columns.Add("Customer", typeof(string));
            orders.Columns.Add("Date", typeof(DateTime));
            orders.Rows.Add(1, "ACME", new DateTime(2024, 3, 5));
            orders.Rows.Add(2, "Bricks Ltd", new DateTime(2024, 12, 24));
            DataTable lines = ds.Tables.Add("LINES");
            lines.Columns.Add("OrderId", typeof(int));
            lines.Columns.Add("Item", typeof(string));
            lines.Columns.Add("Id", typeof(int));
            lines.Rows.Add(1, "Bolt", 10);
            lines.Rows.Add(1, "Nut", 11);
            ds.Relations.Add("REL_ORDERS_LINES", orders.Columns["Id"], lines.Columns["OrderId"]);
            return ds;
        }

        [Fact]
        public void XlsxExportWritesOneSheetPerTableThatEpplusReadsBack()
        {
            poAppExport export = poSys.Create<poAppExportExcel>(null);
            var options = new poAppExportOptions() { ExportColCaptions = true, MasterDetailLayout = poMasterDetailLayout.NewSheetOrFile };

            string fileName = export.ExportData(OrdersWithLines(), options, Path.Combine(folder, "orders"));

            Assert.Equal(Path.Combine(folder, "orders.xlsx"), fileName);
            using (var package = new ExcelPackage(new FileInfo(fileName)))
            {
                ExcelWorksheet orders = package.Workbook.Worksheets["ORDERS"];
                Assert.Equal("Customer", orders.Cells["B1"].Text);
                Assert.Equal("Bricks Ltd", orders.Cells["B3"].Text);
                Assert.Equal(2, orders.Cells["A3"].GetValue<int>());
                Assert.Equal(new DateTime(2024, 12, 24), orders.Cells["C3"].GetValue<DateTime>());
                Assert.Equal(CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern, orders.Cells["C3"].Style.Numberformat.Format);
                ExcelWorksheet lines = package.Workbook.Worksheets["LINES"];
                Assert.Equal("Nut", lines.Cells["B3"].Text);
                Assert.Equal(3, lines.Dimension.End.Row);
            }
        }

        [Fact]
        public void TxtExportWritesOneFilePerTableWithColumnOptions()
        {
            poAppExport export = poSys.Create<poAppExportTxt>(null);
            var options = new poAppExportOptions() { ExportType = poExportType.Txt, Delimiter = "|", ExportColCaptions = false, MasterDetailLayout = poMasterDetailLayout.NewSheetOrFile };
            options.ColumnsOptions.Add(new poAppExpColumnOptions() { TableName = "ORDERS", ColumnName = "Id", MaxLength = 5, Padding = poPaddingType.Left, PaddingChar = '0' });
            options.ColumnsOptions.Add(new poAppExpColumnOptions() { TableName = "ORDERS", ColumnName = "Customer", MaxLength = 4 });

            string fileName = export.ExportData(OrdersWithLines(), options, Path.Combine(folder, "orders.txt"));

            // dates in the short date pattern of the UI culture, not in ISO 8601
            Assert.Equal(new[] { "00001|ACME|03/05/2024", "00002|Bric|12/24/2024" }, File.ReadAllLines(fileName));
            Assert.Equal(new[] { "1|Bolt|10", "1|Nut|11" }, File.ReadAllLines(Path.Combine(folder, "orders_LINES.txt")));
        }

        [Fact]
        public void TxtExportKeepsTheSignOfAnAmountCutToItsIntegerPlaces()
        {
            DataSet ds = new DataSet();
            DataTable items = ds.Tables.Add("ITEMS");
            items.Columns.Add("Amount", typeof(decimal));
            items.Rows.Add(-12.5m);
            items.Rows.Add(7.25m);
            var options = new poAppExportOptions() { ExportType = poExportType.Txt, Delimiter = "|", MasterDetailLayout = poMasterDetailLayout.NewSheetOrFile };
            options.ColumnsOptions.Add(new poAppExpColumnOptions() { TableName = "ITEMS", ColumnName = "Amount", IntegerPlaces = 2, DecimalPlaces = 2 });

            string fileName = poSys.Create<poAppExportTxt>(null).ExportData(ds, options, Path.Combine(folder, "items.txt"));

            Assert.Equal(new[] { "-12.50", "7.25" }, File.ReadAllLines(fileName));
        }

        [Fact]
        public void CsvExportMergesDetailRowsIntoTheirMasterRows()
        {
            poAppExport export = poSys.Create<poAppExportCsv>(null);
            var options = new poAppExportOptions() { ExportType = poExportType.Csv, Delimiter = ",", ExportColCaptions = true, MasterDetailLayout = poMasterDetailLayout.Default };
            DataSet ds = OrdersWithLines();
            ds.Tables["ORDERS"].Columns.Remove("Date");

            string fileName = export.ExportData(ds, options, Path.Combine(folder, "orders"));

            Assert.EndsWith("orders.csv", fileName);
            // the detail column named like a master column gets the table name as prefix; a master without details keeps one row
            Assert.Equal(new[] { "Id,Customer,OrderId,Item,LINES_Id", "1,ACME,1,Bolt,10", "1,ACME,1,Nut,11", "2,Bricks Ltd,,," }, File.ReadAllLines(fileName));
        }

        [Fact]
        public void CsvExportQuotesValuesHoldingTheDelimiterOrAQuote()
        {
            DataSet ds = new DataSet();
            DataTable items = ds.Tables.Add("ITEMS");
            items.Columns.Add("Code");
            items.Columns.Add("Name, long");
            items.Rows.Add("B-2", "Nut, M6 \"inox\"");

            string fileName = poSys.Create<poAppExportCsv>(null).ExportData(ds, new poAppExportOptions() { ExportType = poExportType.Csv, Delimiter = ",", ExportColCaptions = true }, Path.Combine(folder, "items"));

            Assert.Equal(new[] { "Code,\"Name, long\"", "B-2,\"Nut, M6 \"\"inox\"\"\"" }, File.ReadAllLines(fileName));
        }
    }
}
