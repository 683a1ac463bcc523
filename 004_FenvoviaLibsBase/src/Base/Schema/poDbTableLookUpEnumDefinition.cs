/*
 * Defines a lookup whose rows come from enum values, not from a query. Init sets key, display and
 * sort fields to the Value and Description columns, and RegisterEnumDef adds rows to an in-memory
 * table with Value, Description and OrderID columns.
 */
using System;

namespace Fenvovia.Libs.Base.Schema
{
    public class poDbTableLookUpEnumDefinition : poDbTableLookUpArray
    {
        protected override void Init()
        {
            base.Init();
            this.EnumDefinition = true;
            this.KeyField = "Value";
            this.DisplayField = "Description";
            this.SortField = "Value";
            this.Columns.Add("Description");
            this.IsFiltered = true;
        }

        public override SqlOM.poSelectQuery SelectQuery()
        {
            throw new NotImplementedException();
        }

        protected void RegisterEnumDef(Enum value, string description)
        {
            // Without an order the numeric enum value is used, e.g. a value of 3 gives OrderID 3;
            // a value outside Int16 range makes Convert.ToInt16 throw.
            RegisterEnumDef(value, description, Convert.ToInt16(value));
           
               
        }

        protected void RegisterEnumDef(Enum value, string description, int orderID)
        {
            // The table is created on the first registration, so it stays null if none is made.
            if (__EnumDataTable == null)
            {
                __EnumDataTable = new System.Data.DataTable("EnumDef");
                __EnumDataTable.Columns.Add("Value", typeof(int));
                __EnumDataTable.Columns.Add("Description", typeof(string));
                __EnumDataTable.Columns.Add("OrderID", typeof(int));
            }

            __EnumDataTable.Rows.Add(new object[] { value, description, orderID });

        }
    }
}
