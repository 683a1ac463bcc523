using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // J13, J15: OneDrive import and the cloud-sync settings (Digital Accounting → services tab)
    [Collection("Part002")]
    public class CloudSyncTests
    {
        [Fact]
        public void OneDrive_sync_without_a_Microsoft_sign_in_reports_not_connected_and_logs_the_task_failed()
        {
            var app = AppHelper.Application;
            var dam = app.DigitalAccountingManager;
            string message = null;
            bool? succeed = null;
            EventHandler<MicrosoftEventArgs> error = (s, e) => { message = e.message; succeed = OneDriveHelper.Get().Succeed; };
            var done = new ManualResetEventSlim();
            EventHandler<OnCompleteDASyncEventArgs> completed = (s, e) => done.Set();
            app.MicrosoftAuthHelper.MicrosoftAuthErrorEvent += error;
            dam.OnCompleteDASyncEvent += completed;
            try
            {
                DigitalRun.Run(() =>
                {
                    app.OneDriveEnabled = true;
                    dam.StartOneDriveWorker(true);  // "Συγχρονισμός τώρα"
                    Assert.True(DigitalRun.Until(() => done.IsSet));
                    Assert.False(succeed);
                    Assert.Contains("Microsoft δεν είναι συνδεδεμένες", message);

                    var filled = new ManualResetEventSlim();
                    DigitalAccountingLogger.Get().FillTasks(() => filled.Set());
                    Assert.True(DigitalRun.Until(() => filled.IsSet));
                    var task = DigitalAccountingLogger.Get().Tasks.Single();
                    Assert.Equal(DigitalAccountingTaskTypeEnum.SyncFromΟneDrive, task.TaskType);
                    Assert.Equal(message, task.Error.Message);
                });
            }
            finally
            {
                app.MicrosoftAuthHelper.MicrosoftAuthErrorEvent -= error;
                dam.OnCompleteDASyncEvent -= completed;
                dam.DescheduleOneDriveWorker();
                app.OneDriveEnabled = false;
                Directory.Delete(Path.Combine(app.ExecutableFolder, OneDriveHelper.ONEDRIVE_LOCAL_TEMP_DA_FOLDER), true);
            }
        }

        [Fact]
        public void OneDrive_sync_scheduled_again_runs_once_a_tick()
        {
            var app = AppHelper.Application;
            var dam = app.DigitalAccountingManager;
            double interval = app.OneDriveInterval;
            int ticks = 0;
            EventHandler<OneDriveDownloaderWorkerEventArgs> tick = (s, e) => { if (e.IsCancelling) Interlocked.Increment(ref ticks); };  // a tick with the service off
            dam.OneDriveDownloaderWorkerEvent += tick;
            try
            {
                app.OneDriveEnabled = false;
                app.OneDriveInterval = 500;
                dam.ScheduleOneDriveWorker();
                dam.ScheduleOneDriveWorker();  // as each run schedules the next
                Assert.True(DigitalRun.Until(() => ticks > 0));
                dam.DescheduleOneDriveWorker();
                Thread.Sleep(200);
                Assert.Equal(1, ticks);
            }
            finally
            {
                dam.OneDriveDownloaderWorkerEvent -= tick;
                dam.DescheduleOneDriveWorker();
                app.OneDriveInterval = interval;
            }
        }

        [Fact]
        public void Saved_sync_settings_keep_the_services_off_without_sign_in_an_interval_of_a_minute_at_least_and_a_default_folder()
        {
            var app = AppHelper.Application;
            double interval = app.OneDriveInterval;
            DigitalRun.Run(() =>
            {
                using (var form = DigitalRun.Form())
                {
                    DigitalRun.Find<CheckBox>(form, "chkEnableGoogleDrive").Checked = true;
                    DigitalRun.Find<CheckBox>(form, "chkEnableOneDrive").Checked = true;
                    DigitalRun.Find<TimeSpanEdit>(form, "oneDriveIntervalTimeSpan").TimeSpan = TimeSpan.FromSeconds(10);
                    DigitalRun.Find<Control>(form, "edtOneDriveDigitalFolder").Text = "";
                    DigitalRun.Click(form, "btnSettingsSave");
                    var saved = XDocument.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, Consts.XML_OPS_NAME)).Root.Element("cloudservices");
                    Assert.Equal("0", saved.Attribute("gdrive_enabled").Value);
                    Assert.Equal("0", saved.Attribute("onedrive_enabled").Value);  // no Microsoft sign-in
                    Assert.Equal("60000", saved.Attribute("onedrive_interval").Value);
                    Assert.Equal("digital", saved.Attribute("onedrive_digitalfolder").Value);
                }
            });
            app.GDriveEnabled = false;
            app.OneDriveInterval = interval;
        }

        [Fact]
        public void Gmail_import_takes_each_message_once_when_they_fill_more_than_a_page()
        {
            var app = AppHelper.Application;
            string digital = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GMail", app.GMailDigitalFolder);
            string month = Path.Combine(digital, "2024-01");
            bool labelled = Directory.Exists(digital);
            string device = Path.Combine(month, AppHelper.GetDeviceId());
            string token = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.Title, "google_token.json");
            string output = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(device);
            Directory.CreateDirectory(Path.GetDirectoryName(token));
            File.WriteAllText(token, Fenvovia.Libs.Base.Helpers.poCrypto.EncryptStringAES(Newtonsoft.Json.JsonConvert.SerializeObject(new Google.Apis.Auth.OAuth2.Responses.TokenResponse()
            {
                AccessToken = "token", ExpiresInSeconds = 3600, IssuedUtc = DateTime.UtcNow,
                Scope = Google.Apis.Gmail.v1.GmailService.Scope.GmailLabels + " " + Google.Apis.Gmail.v1.GmailService.Scope.GmailModify
            })));
            try
            {
                for (int i = 1; i <= GMailHelper.GMAIL_PAGESIZE + 2; i++)  // two pages
                {
                    File.WriteAllText(Path.Combine(device, "m" + i + ".eml"), "Subject: scan " + i + "\r\nContent-Type: multipart/mixed; boundary=b\r\n\r\n--b\r\nContent-Type: image/jpeg\r\nContent-Disposition: attachment; filename=\"scan" + i + ".jpg\"\r\nContent-Transfer-Encoding: base64\r\n\r\n/9j/2Q==\r\n--b--\r\n");
                }
                int taken = 0;
                GMailHelper.Get().DownloadDigitalFiles(output, null, (cnt, total, done, result) => { if (result != null) Interlocked.Increment(ref taken); }, null);
                Assert.Equal(GMailHelper.GMAIL_PAGESIZE + 2, taken);
            }
            finally
            {
                Directory.Delete(labelled ? month : digital, true);
                File.Delete(token);
                foreach (var path in Directory.GetFileSystemEntries(Path.GetTempPath(), Path.GetFileName(output) + "*"))
                {
                    if (Directory.Exists(path)) Directory.Delete(path, true); else File.Delete(path);
                }
            }
        }
    }
}
