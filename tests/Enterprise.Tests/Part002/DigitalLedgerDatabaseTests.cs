using System.IO;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // J16, J9: the ledger database of the Digital Accounting screen when none answers (no SQL Server on these machines)
    [Collection("Part002")]
    public class DigitalLedgerDatabaseTests : ProgramTest
    {
        [Fact]
        public void Signed_in_without_a_ledger_connection_a_ledger_database_that_does_not_answer_is_not_saved()
        {
            Assert.Equal(UserManager.LoginState.Success, Login());
            var app = AppHelper.Application;
            DigitalRun.Run(() =>
            {
                using (var form = DigitalRun.Form())
                {
                    DigitalRun.Click(form, "btnDbEdit");
                    DigitalRun.Find<TextEdit>(form, "txtDbHost").Text = "127.0.0.1,1";
                    DigitalRun.Find<TextEdit>(form, "txtDbName").Text = "LEDGER";
                    DigitalRun.Find<TextEdit>(form, "txtDbUsername").Text = "sa";
                    DigitalRun.Click(form, "btnDbSave");

                    Assert.False(app.Importer.Connections.ContainsKey(ProductTypeEnum.Log));
                    Assert.Equal("", DigitalRun.Find<TextEdit>(form, "txtDbHost").Text);
                    var saved = XDocument.Load(Path.Combine(Folder, Consts.XML_OPS_NAME)).Root.Element("dbsettings");
                    Assert.Equal("", saved.Attribute("host").Value);
                }
            });
        }

        [Fact]
        public void Start_scan_with_a_ledger_database_that_does_not_answer_stops_at_its_message()
        {
            var app = AppHelper.Application;
            DigitalRun.Run(() =>
            {
                using (var form = DigitalRun.Form())
                {
                    app.DbHost = "127.0.0.1,1";
                    DigitalRun.Click(form, "btnStart");
                    Assert.False(app.ScanInProgress);
                    Assert.True(DigitalRun.Find<SimpleButton>(form, "btnStart").Enabled);
                }
            });
        }
    }
}
