using System;
using System.IO;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The update check against the update server at the setting updateServiceURL (App.config: this machine).
    [Collection("Part002")]
    public class UpdaterTests : ProgramTest
    {
        [Fact]
        public void Check_reads_the_update_servers_answer_and_tells_of_a_new_version()
        {
            var updater = AppHelper.Application.Updater;
            int checks = 0, updates = 0, errors = 0;
            updater.OnCompleteCheck += (s, e) => checks++;
            updater.OnHasUpdate += (s, e) => updates++;
            updater.OnErrorCheck += (s, e) => errors++;
            using (var server = new LocalServer(new Uri(new Uri(Consts.UpdateServiceURL), "/").ToString()))
            {
                var answers = new[] { Updater.enumUpdateErrors.NewUpdateAvailable, Updater.enumUpdateErrors.NoErrors };
                for (int i = 0; i < answers.Length; i++)
                {
                    int status = answers[i];
                    server.Answers["1104"] = a => new Updater.Response() { Status = status, Version = "2.0." + status, FileUrl = server.Url + "patch.exe", Length = 10 };
                    updater.Check();
                    WaitFor(() => checks == i + 1);
                }
                Assert.Equal(new[] { 1, 0 }, new[] { updates, errors });
                Assert.Equal("2.0.0", updater.ProductInfo.Version);
            }

            // no update server
            updater.Check();
            WaitFor(() => checks == 3);
            Assert.Equal(new[] { 1, 1 }, new[] { updates, errors });
        }

        [Fact]
        public void The_offered_update_is_downloaded_beside_the_program_as_patch_exe()
        {
            var updater = AppHelper.Application.Updater;
            string patch = Path.Combine(Application.StartupPath, "patch.exe");
            int downloads = 0;
            updater.OnCompleteDownload += (s, e) => downloads++;
            using (var server = new LocalServer(new Uri(new Uri(Consts.UpdateServiceURL), "/").ToString()))
            {
                server.Answers["patch.exe"] = a => "MZ";  // served as "MZ" with its quotes
                updater.ProductInfo = new Updater.Response() { Status = 1, FileUrl = server.Url + "patch.exe", Length = 4 };
                updater.StartDownload();
                WaitFor(() => downloads == 1);
            }
            try
            {
                Assert.Equal("\"MZ\"", File.ReadAllText(patch));
            }
            finally
            {
                File.Delete(patch);
            }
        }
    }
}
