using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Schema;
using EvriVex.Libs.Base.Helpers;
using Xunit;
using ZaldeMex.Libs.Base.DataObjects;
using ZaldeMex.Libs.Base.Helpers;

namespace Enterprise.Tests.Part003
{
    /// <summary>
    /// ecDistributor: a value spread over rows pro rata to a factor field, the rounding difference going to the row with the largest factor
    /// </summary>
    public class ecDistributorTests
    {
        [poSchemaDbTable("ZaldeMex", "ecDistributionRows", "edr")]
        public class DistributionRow : ecDataObject
        {
            [poSchemaDbTableField(poSchemaDbFieldType.Decimal, poSchemaDbFieldKind.Physical, "ecQty", false)]
            public decimal? Qty { get { return GetValue<decimal?>("Qty"); } set { SetValue("Qty", value); } }

            [poSchemaDbTableField(poSchemaDbFieldType.Decimal, poSchemaDbFieldKind.Physical, "ecValue", false)]
            public decimal? Value { get { return GetValue<decimal?>("Value"); } set { SetValue("Value", value); } }

            [poSchemaDbTableField(poSchemaDbFieldType.Decimal, poSchemaDbFieldKind.Physical, "ecCost", false)]
            public decimal? Cost { get { return GetValue<decimal?>("Cost"); } set { SetValue("Cost", value); } }

            [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Physical, "ecSort", false)]
            public int? Sort { get { return GetValue<int?>("Sort"); } set { SetValue("Sort", value); } }
        }

        public class DistributionRows : ecDataObjectsCollection<DistributionRow>
        {
        }

        private static List<DistributionRow> Rows(params decimal[] qty)
        {
            var rows = poDataObjectsFactory.Create<DistributionRows>(null);
            for (int i = 0; i < qty.Length; i++)
                rows.Add(rows.New(p => { p.Qty = qty[i]; p.Value = 10; p.Cost = 50; p.Sort = qty.Length - i; }));
            return rows.ToList();
        }

        [Fact]
        public void RoundingDifferenceGoesToTheFirstOfTheLargestFactorsInOrder()
        {
            var rows = Rows(1, 1, 1);   // Sort 3, 2, 1: the last row comes first

            ecDistributor.Execute(rows.Cast<poDataObject>().ToList(), new List<ecDistributeParam>
            {
                new ecDistributeParam { FieldToUpd = "Value", FieldFactor = "Qty", ValueToDistribute = 100, Decs = 2, DiffsAction = new ecDistributeDifference("Sort") }
            }, false, null);

            Assert.Equal(new decimal?[] { 33.33m, 33.33m, 33.34m }, rows.Select(p => p.Value));
        }

        [Fact]
        public void AdditionAndDeductionKeepTheTotal()
        {
            var rows = Rows(1, 3);
            var updated = new List<string>();

            ecDistributor.Execute(rows.Cast<poDataObject>().ToList(), new List<ecDistributeParam>
            {
                // 2.5 and 7.5 round up to 3 and 8: the extra 1 is taken back on the row with the larger factor
                new ecDistributeParam { FieldToUpd = "Value", FieldFactor = "Qty", ValueToDistribute = 10, Decs = 0, Operator = acDistributeOperator.Addition },
                new ecDistributeParam { FieldToUpd = "Cost", FieldFactor = "Qty", ValueToDistribute = 10, Decs = 0, Operator = acDistributeOperator.Deduction }
            }, false, (field, obj) => updated.Add(field));

            Assert.Equal(new decimal?[] { 13, 17 }, rows.Select(p => p.Value));
            Assert.Equal(new decimal?[] { 47, 43 }, rows.Select(p => p.Cost));
            Assert.Equal(new[] { "Value", "Cost", "Value", "Cost", "Value", "Cost" }, updated);
        }
    }
}
