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

        [Fact]
        public void A_downloaded_update_replaces_a_longer_patch_exe_left_by_an_earlier_one()
        {
            var updater = AppHelper.Application.Updater;
            string patch = Path.Combine(Application.StartupPath, "patch.exe");
            File.WriteAllText(patch, "an earlier, longer installer");
            int downloads = 0;
            updater.OnCompleteDownload += (s, e) => downloads++;
            using (var server = new LocalServer(new Uri(new Uri(Consts.UpdateServiceURL), "/").ToString()))
            {
                server.Answers["patch.exe"] = a => "MZ";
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

        [Fact]
        public void A_download_cut_short_is_not_taken_for_a_downloaded_update()
        {
            var updater = AppHelper.Application.Updater;
            string patch = Path.Combine(Application.StartupPath, "patch.exe");
            int downloads = 0, successes = 0;
            updater.OnCompleteDownload += (s, e) => downloads++;
            updater.OnSuccessDownload += (s, e) => successes++;
            using (var server = new LocalServer(new Uri(new Uri(Consts.UpdateServiceURL), "/").ToString()))
            {
                server.Answers["patch.exe"] = a => "MZ";  // 4 bytes of the 10 offered
                updater.ProductInfo = new Updater.Response() { Status = 1, FileUrl = server.Url + "patch.exe", Length = 10 };
                updater.StartDownload();
                WaitFor(() => downloads == 1);
            }
            Assert.Equal(0, successes);
            Assert.False(File.Exists(patch));
        }
    }
}
