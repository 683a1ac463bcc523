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
            RegisterEnumDef(value, description, Convert.ToInt16(value));
           
               
        }

        protected void RegisterEnumDef(Enum value, string description, int orderID)
        {
            if (EnumDefinition_Buffer == null)
            {
                EnumDefinition_Buffer = new System.Data.DataTable("EnumDef");
                EnumDefinition_Buffer.Columns.Add("Value", typeof(int));
                EnumDefinition_Buffer.Columns.Add("Description", typeof(string));
                EnumDefinition_Buffer.Columns.Add("OrderID", typeof(int));
            }

            EnumDefinition_Buffer.Rows.Add(new object[] { value, description, orderID });

        }
    }
}
