using System;
using System.Diagnostics;
using System.IO;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The settings the program keeps in its ops file (CommonApplicationData/ZaldeMex/ops.xml).
    [Collection("Part002")]
    public class SettingsTests : ProgramTest
    {
        [Fact]
        public void System_settings_are_kept_in_the_ops_file_and_decide_the_process_priority()
        {
            var app = AppHelper.Application;
            app.GenerateInstallationFile();
            int hour = DateTime.Now.Hour;

            // as the settings screen's advanced schedule sets them (its lists say "Below Normal"): this hour is in the "else" hours
            app.InitSync = false;
            app.FromTimeInit = 5;
            app.PriorityType = "3";
            app.Priority = "Below Normal";
            app.ElsePriority = "Normal";
            app.FromTime = hour;
            app.ToTime = hour + 1;
            app.SetSystemSettings();
            Assert.Equal(ProcessPriorityClass.Normal, Process.GetCurrentProcess().PriorityClass);

            var next = new CustomApplicationContext();  // the next start
            next.GenerateInstallationFile();
            Assert.Equal(new object[] { false, 5, "3", "BelowNormal", "Normal", hour, hour + 1 },
                new object[] { next.InitSync, next.FromTimeInit, next.PriorityType, next.Priority, next.ElsePriority, next.FromTime, next.ToTime });

            // out of the "else" hours the chosen priority; the Idle type always idle
            app.FromTime = (hour + 1) % 24;
            app.ToTime = (hour + 2) % 24;
            Assert.Equal(ProcessPriorityClass.BelowNormal, app.ProcessPriority.CurrentPriority);
            app.PriorityType = "4";
            Assert.Equal(ProcessPriorityClass.Idle, app.ProcessPriority.CurrentPriority);
        }

        [Fact]
        public void Database_settings_kept_on_this_computer_keep_their_password_encrypted()
        {
            var importer = AppHelper.Application.Importer;
            AppHelper.Application.GenerateInstallationFile();

            importer.AddDbConnection(ProductTypeEnum.Log, "erp1", "ledger", "sa", "secret1");
            importer.AddDbConnection(ProductTypeEnum.Log, "erp2", "ledger", "sa", "secret2");

            var setting = importer.GetLocalSetting(ProductTypeEnum.Log);
            Assert.Equal(new[] { "erp2", "ledger", "sa", "secret2" }, new[] { setting.ecHost, setting.ecDatabase, setting.ecUsername, setting.ecPassword });
            Assert.DoesNotContain("secret2", File.ReadAllText(Path.Combine(Folder, Consts.XML_OPS_NAME)));
            Assert.Null(importer.GetLocalSetting(ProductTypeEnum.Tax));
        }
    }
}
