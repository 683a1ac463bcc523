using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // J12: the ledger scheduler (Digital Accounting → scheduler tab): the transfer to the ledger started on the chosen days
    [Collection("Part002")]
    public class DigitalLedgerSchedulerTests
    {
        [Fact]
        public void Saved_scheduler_starts_the_transfer_from_the_start_hour_on_checked_days_only()
        {
            var days = new[] { "chkSunday", "chkMonday", "chkTuesday", "chkWednesday", "chkThursday", "chkFriday", "chkSaturday" };
            int today = (int)DateTime.Now.DayOfWeek;
            var dam = AppHelper.Application.DigitalAccountingManager;
            int starts = 0;
            EventHandler<LedgerSchehdulerEventArgs> transfer = (s, e) => { if (e.StartTransfer) Interlocked.Increment(ref starts); };
            dam.LedgerScehdulerEvent += transfer;
            try
            {
                DigitalRun.Run(() =>
                {
                    using (var form = DigitalRun.Form())
                    {
                        // every second from the start of this hour, today only
                        DigitalRun.Find<ComboBox>(form, "cmbFromInit").SelectedIndex = DateTime.Now.Hour;
                        DigitalRun.Find<TimeSpanEdit>(form, "schedulerIntervalTimeSpan").TimeSpan = TimeSpan.FromSeconds(1);
                        DigitalRun.Find<CheckBox>(form, "chkSchedulerEnabled").Checked = true;
                        DigitalRun.Find<CheckBox>(form, days[today]).Checked = true;
                        DigitalRun.Click(form, "btnSchedulerSettingsSave");
                        var saved = XDocument.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, Consts.XML_OPS_NAME)).Root.Element("ledgerscheduler");
                        Assert.Equal(string.Join(",", Enumerable.Range(0, 7).Select(d => d == today ? 1 : 0)), saved.Attribute("ledgerscheduler_enabledondays").Value);
                        Assert.True(DigitalRun.Until(() => starts > 0, 5000));

                        // another day only: the scheduler still runs, but starts nothing today
                        DigitalRun.Find<CheckBox>(form, days[today]).Checked = false;
                        DigitalRun.Find<CheckBox>(form, days[(today + 1) % 7]).Checked = true;
                        DigitalRun.Click(form, "btnSchedulerSettingsSave");
                        Thread.Sleep(500);
                        int before = starts;
                        Thread.Sleep(1500);
                        Assert.Equal(before, starts);

                        DigitalRun.Find<CheckBox>(form, "chkSchedulerEnabled").Checked = false;
                        DigitalRun.Click(form, "btnSchedulerSettingsSave");
                    }
                });
            }
            finally
            {
                dam.LedgerScehdulerEvent -= transfer;
                dam.StopLedgerScheduler();
            }
        }
    }
}
