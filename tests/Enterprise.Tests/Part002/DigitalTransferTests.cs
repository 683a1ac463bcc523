using System.IO;
using System.Linq;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // J9–J11: scanned documents and their transfer to the ledger (no SQL Server ledger database and no engine access key here)
    [Collection("Part002")]
    public class DigitalTransferTests
    {
        [Fact]
        public void Transfer_to_the_ledger_without_the_scan_folder_is_refused_and_logged()
        {
            var app = AppHelper.Application;
            string folder = app.ScanFolder;
            DigitalRun.Run(() =>
            {
                using (var form = DigitalRun.Form())
                {
                    app.ScanFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    DigitalRun.Click(form, "btnDoOcr");
                    var task = DigitalAccountingLogger.Get().Tasks.First();
                    Assert.Equal(DigitalAccountingTaskTypeEnum.TransferToLedger, task.TaskType);
                    Assert.Equal(Consts.DigitalAccountingSettingsMsg, task.Error.Message);
                    Assert.False(app.DigitalAccountingManager.IsTransferringToLedger);
                }
            });
            app.ScanFolder = folder;
        }

        [Fact]
        public void Transfer_sets_empty_scans_aside_passes_over_other_files_and_puts_back_images_the_engine_refuses()
        {
            string company = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "12_3");
            Directory.CreateDirectory(Path.Combine(company, "Processed"));  // as left by earlier transfers
            try
            {
                File.WriteAllText(Path.Combine(company, "empty.jpg"), "");
                File.WriteAllText(Path.Combine(company, "notes.txt"), "");
                File.WriteAllBytes(Path.Combine(company, "invoice.jpg"), new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0, 0x10, 0x4A, 0x46, 0x49, 0x46, 0, 1, 0xFF, 0xD9 });
                var ocr = new OcrImport();
                foreach (var file in new[] { "empty.jpg", "notes.txt", "invoice.jpg" })
                {
                    ocr.DoOcrFile(Path.Combine(company, file), "12", "3");
                }
                Assert.Equal(new[] { "invoice.jpg", "notes.txt" }, Directory.GetFiles(company).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(new[] { "empty.jpg" }, Directory.GetFiles(Path.Combine(company, "Processed")).Select(Path.GetFileName));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(company), true);
            }
        }

        [Fact]
        public void Transfer_sets_an_empty_scan_aside_in_a_company_folder_without_a_Processed_folder_yet()
        {
            string company = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "12_3");
            Directory.CreateDirectory(company);  // a first transfer
            try
            {
                File.WriteAllText(Path.Combine(company, "empty.jpg"), "");
                new OcrImport().DoOcrFile(Path.Combine(company, "empty.jpg"), "12", "3");
                Assert.Empty(Directory.GetFiles(company));
                Assert.Equal(new[] { "empty.jpg" }, Directory.GetFiles(Path.Combine(company, "Processed")).Select(Path.GetFileName));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(company), true);
            }
        }
    }
}
