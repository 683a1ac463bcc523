using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Customization;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.ExtRules;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.Schema;
using Xunit;

namespace Enterprise.Tests.Part004
{
    [poSchemaDbTable("TST", "tstOrders", "TOR")]
    [poSchemaDbTablePkey("tstID")]
    public class TstOrder : poDataObject
    {
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Normal, "tstID", true, DefaultValue = "@@NewGuid")]
        public string ID { get { return GetValue<string>(nameof(ID)); } set { SetValue(nameof(ID), value); } }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Normal, "tstName", false, 40)]
        public string Name { get { return GetValue<string>(nameof(Name)); } set { SetValue(nameof(Name), value); } }

        [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Normal, "tstQty", false)]
        public int? Qty { get { return GetValue<int?>(nameof(Qty)); } set { SetValue(nameof(Qty), value); } }

        [poSchemaDbTableCollectionField("tstID", "tstLines", "tslOrderID")]
        public TstLines Lines { get { return GetDetailCollection<TstLines>(nameof(Lines), "tstID", "tstLines", "tslOrderID"); } }
    }

    public class TstOrders : poDataObjectsCollection<TstOrder>
    {
    }

    [poSchemaDbTable("TST", "tstLines", "TLN")]
    [poSchemaDbTablePkey("tslID")]
    public class TstLine : poDataObject
    {
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Normal, "tslID", true, DefaultValue = "@@NewGuid")]
        public string ID { get { return GetValue<string>(nameof(ID)); } set { SetValue(nameof(ID), value); } }

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Normal, "tslOrderID", true)]
        public string OrderID { get { return GetValue<string>(nameof(OrderID)); } set { SetValue(nameof(OrderID), value); } }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Normal, "tslItem", false, 20)]
        public string Item { get { return GetValue<string>(nameof(Item)); } set { SetValue(nameof(Item), value); } }
    }

    public class TstLines : poDataObjectsCollection<TstLine>
    {
    }

    /// <summary>
    /// Logic of the orders: its save runs the client/server validations and the server save
    /// </summary>
    public class TstOrdersLogic : poObjectLogicData<TstOrders>
    {
        protected override poDataObjectsSavePath SavePath()
        {
            return new poDataObjectsSavePath("tstOrders", p => p.Details.Add(new poDataObjectsSavePath("tstLines")));
        }

        public poActionLogger Save(TstOrders orders)
        {
            var path = SavePath();
            var namedArgs = new Dictionary<string, object>();
            var logger = new poActionLogger();
            csDoClientServerSaveValidations(orders, path, namedArgs, logger);
            sDoSave(orders, path, namedArgs, logger);
            return logger;
        }
    }

    /// <summary>
    /// Data objects declared with the schema attributes: built by poDataObjectsFactory, filled through poDataObjectsDb,
    /// edited and saved by their logic; the customization requires the order's name (ext-rule)
    /// </summary>
    public class poDataObjectsTests
    {
        static poDataObjectsTests()
        {
            var rules = new poCustomizationExtRulesData();
            rules.Rules.Items.Add(new poExtRuleRequiredValue { FieldName = "TSTNAME" });
            TestCustomization.Records["TSTORDERS"] = rules;
            TestDataContext.SchemaScannedEmpty();
        }

        private static TestDb OrdersDb()
        {
            var db = new TestDb();
            var users = db.Tables.Tables.Add("poUsers");
            users.Columns.Add("poUserName");
            users.Rows.Add("tester");

            var orders = db.Tables.Tables.Add("TSTORDERS");
            orders.Columns.Add("TSTID");
            orders.Columns.Add("TSTNAME");
            orders.Columns.Add("TSTQTY", typeof(int));
            orders.Rows.Add("A", "Pens", 3);
            orders.Rows.Add("B", "Ink", 1);

            var lines = db.Tables.Tables.Add("TSTLINES");
            lines.Columns.Add("TSLID");
            lines.Columns.Add("TSLORDERID");
            lines.Columns.Add("TSLITEM");
            lines.Rows.Add("L1", "A", "blue");
            db.Tables.AcceptChanges();
            return db;
        }

        private static TstOrders Fill(TestDb db)
        {
            var orders = poDataObjectsFactory.Create<TstOrders>(new TestDataContext(db));
            poDataObjectsDb.Fill(orders, new poDataObjectsGetPath("tstOrders", p => p.Details.Add(new poDataObjectsGetPath("tstLines", "OrderID", "ID", null))));
            return orders;
        }

        [Fact]
        public void FactoryBuildsTheCollectionThatIsFilledAndEdited()
        {
            var db = OrdersDb();
            var orders = Fill(db);

            Assert.Equal(new[]
            {
                "select [a1].[TSTID], [a1].[TSTNAME], [a1].[TSTQTY] from [tstOrders] [a1] with (nolock)",
                "select [a2].[TSLID], [a2].[TSLORDERID], [a2].[TSLITEM] from [tstLines] [a2] with (nolock) inner join [tstOrders] [a1] with (nolock) on [a2].[TSLORDERID] = [a1].[TSTID]",
            }, db.Statements);
            Assert.Equal("tstID", orders.Structure.PrimaryKey);
            Assert.Equal(new[] { "Pens", "Ink" }, orders.Select(o => o.Name));
            Assert.Equal("blue", orders[0].Lines.Single().Item);
            Assert.Empty(orders[1].Lines);
            Assert.False(orders.HasAnyChanges());

            orders[0].Qty = 5;
            orders[1].Delete();
            var clips = orders.New(o => o.Name = "Clips");
            Assert.Equal(poDataObjectState.Detached, clips.DataObjectState);
            orders.Add(clips);
            var line = orders[0].Lines.New(l => l.Item = "red");
            orders[0].Lines.Add(line);

            Assert.Equal(poDataObjectState.Modified, orders[0].DataObjectState);
            Assert.Equal(poDataObjectState.New, clips.DataObjectState);
            Assert.Equal(36, clips.ID.Length);
            Assert.Equal("A", line.OrderID);
            Assert.Equal(new[] { "Pens", "Clips" }, orders.Select(o => o.Name));
            Assert.True(orders.HasDeletedRecords() && orders.HasNewRecords() && orders.HasModifiedRecords());
            Assert.True(orders.Logic.IsDirty);
        }

        [Fact]
        public void SchemaObjectIsNotMadeWithoutAnAppContext()
        {
            var item = new poSchemaItem { ID = "TST.TstOrder", AssemblyName = typeof(TstOrder).Assembly.FullName, ClassFullName = typeof(TstOrder).FullName };

            Assert.Throws<poException>(() => poSchemaManager.Instance.Get<TstOrder>(item, null));
        }

        [Fact]
        public void ViewBindsTheDataObjectsAndEndsNewOnes()
        {
            var orders = Fill(OrdersDb());
            var view = orders.DefaultView;
            var properties = ((ITypedList)view).GetItemProperties(null);

            Assert.Equal("Pens", properties["Name"].GetValue(view[0]));
            properties["Qty"].SetValue(view[1], 7);
            Assert.Equal(7, orders[1].Qty);
            Assert.Single((IList)properties["Lines"].GetValue(view[0]));
            Assert.NotNull(((ITypedList)view).GetItemProperties(new[] { properties["Lines"] })["Item"]);

            var added = (poDataObjectView<TstOrder>)((IBindingList)view).AddNew();
            added.DataObject.Name = "Tape";
            view.EndNew(view.IndexOf(added));
            Assert.Equal(poDataObjectState.New, added.DataObject.DataObjectState);
            Assert.Equal(3, orders.Count);
        }

        [Fact]
        public void OriginalValueIsNullForANewRow()
        {
            var orders = Fill(OrdersDb());
            orders[0].Name = "Pencils";
            var clips = orders.New(o => o.Name = "Clips");
            orders.Add(clips);

            Assert.Equal("Pens", orders[0].GetOriginalValue("Name"));
            Assert.Null(clips.GetOriginalValue("Name"));
        }

        [Fact]
        public void StorageSnapshotRestoresTheData()
        {
            var orders = Fill(OrdersDb());
            var snapshot = orders.Storage.GetSnapshot();
            orders[0].Name = "Pencils";
            orders[1].Delete();

            orders.Storage.RestoreSnapshot(snapshot);

            Assert.Equal(new[] { "Pens", "Ink" }, orders.Select(o => o.Name));
            Assert.False(orders.HasAnyChanges());
            Assert.Equal("blue", orders[0].Lines.Single().Item);
        }

        [Fact]
        public void LogicSaveHandsTheChangesToTheDatabase()
        {
            var db = OrdersDb();
            var orders = Fill(db);
            orders[0].Qty = 5;
            orders[1].Delete();
            var clips = orders.New(o => o.Name = "Clips");
            orders.Add(clips);
            orders[0].Lines.Add(orders[0].Lines.New(l => { l.ID = "L2"; l.Item = "red"; }));
            db.Statements.Clear();

            var logger = new TstOrdersLogic { AppContext = new TestDataContext(db) }.Save(orders);

            Assert.False(logger.HasErrors());
            Assert.Equal(new[]
            {
                "delete from [TSTORDERS] where [TSTID] = 'B'",
                "update [TSTORDERS] set [TSTQTY] = 5 where [TSTID] = 'A'",
                "insert into [TSTORDERS] ([TSTID], [TSTNAME]) values ('" + clips.ID + "', 'Clips')",
                "insert into [TSTLINES] ([TSLID], [TSLORDERID], [TSLITEM]) values ('L2', 'A', 'red')",
            }, db.Statements);
        }

        [Fact]
        public void RequiredValueExtRuleRefusesAnEmptyField()
        {
            var db = OrdersDb();
            var orders = Fill(db);
            var nameless = orders.New();

            var ex = Assert.Throws<poException>(() => orders.Add(nameless));
            Assert.Contains("NAME", ex.Message);
            Assert.Equal(2, orders.Count);

            // without constraints the empty name goes in, but the logic refuses to save it
            orders.Logic.DisableConstraints();
            orders.Add(nameless);
            db.Statements.Clear();
            var logic = new TstOrdersLogic { AppContext = new TestDataContext(db) };
            Assert.Throws<poException>(() => logic.Save(orders));
            Assert.Empty(db.Statements);
        }
    }
}
