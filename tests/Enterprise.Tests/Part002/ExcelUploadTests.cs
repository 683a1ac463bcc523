using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using OfficeOpenXml;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // J18: Excel upload (SOL edition, "Ανέβασμα Δεδομένων"): the trial balance read from an .xlsx and sent to the server
    [Collection("Part002")]
    public class ExcelUploadTests
    {
        /// <summary>Runs ProccessData on a sheet of the given rows (after a header row); gives the error, null on success</summary>
        private static Exception Process(ExcelFile excel, bool onlyValidate, params object[][] rows)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Ισοζύγιο");
                sheet.Cells[1, 1].LoadFromArrays(new[] { new object[] { "Λογαριασμός", "Περιγραφή", "Χρέωση", "Πίστωση" } }.Concat(rows));
                package.SaveAs(new FileInfo(path));
            }
            Exception error = null;
            bool done = false;
            ExcelFile.OnSuccessUploadHandler success = (s, e) => done = true;
            ExcelFile.OnErrorUploadHandler failure = (s, e) => { error = e.Error; done = true; };
            excel.OnSuccessUpload += success;
            excel.OnErrorUpload += failure;
            try
            {
                excel.ProccessData(onlyValidate, path, "094019245", 2024, 5, 1);
                Assert.True(DigitalRun.Until(() => done));
                return error;
            }
            finally
            {
                excel.OnSuccessUpload -= success;
                excel.OnErrorUpload -= failure;
                File.Delete(path);
            }
        }

        [Fact]
        public void Rows_without_account_or_amounts_are_skipped_and_the_upload_fails_without_the_server()
        {
            var excel = AppHelper.Application.ExcelFile;
            Assert.Null(Process(excel, true,
                new object[] { "38.00", "Ταμείο", 100.5, null },
                new object[] { null, "χωρίς λογαριασμό", "x", null },
                new object[] { "50.00", "χωρίς ποσά", null, null },
                new object[] { "54.00", null, null, 24 }));
            var rows = (List<ExcelFile.ExcelRow>)typeof(ExcelFile).GetField("lstExcelRow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(excel);
            Assert.Equal(new[] { "38.00 Ταμείο 100.5 ", "54.00   24" }, rows.Select(r => $"{r.Account} {r.Description} {r.Charges} {r.Credits}"));
            Assert.Equal("4 εγγραφές", excel.GetSuccessMsg());

            // the upload itself needs the application server
            Assert.StartsWith("Αποτυχία αποθήκευσης", Process(excel, false, new object[] { "38.00", "Ταμείο", 100.5, null }).Message);
        }

        [Fact]
        public void A_bad_amount_fails_the_validation_naming_its_row()
        {
            var error = Process(AppHelper.Application.ExcelFile, true,
                new object[] { "38.00", "Ταμείο", 100.5, null },
                new object[] { "54.00", "ΦΠΑ", "12 ευρώ", null });
            Assert.Contains("γραμμή 3", error.Message);
        }
    }
}
