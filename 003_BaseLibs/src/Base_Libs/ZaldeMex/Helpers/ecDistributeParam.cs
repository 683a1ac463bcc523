/*
 * Describes one distribution: the field that receives shares, the weighting field, the total, the
 * rounding decimals, how each share is applied, and tie handling.
 */
using Fenvovia.Libs.Base;
using EvriVex.Libs.Base.Helpers;

namespace ZaldeMex.Libs.Base.Helpers
{
	public class ecDistributeParam
	{
		public string FieldToUpd { get; set; }
		public string FieldFactor { get; set; }
		public decimal ValueToDistribute { get; set; }
		public short Decs { get; set; }
		public acDistributeOperator Operator { get; set; }
		public ecDistributeDifference DiffsAction { get; set; }

		/// <summary>
		/// ecDistributor uses this ID to key the parameter's running totals.
		/// </summary>
		public string ID { get; private set; }

		public ecDistributeParam()
		{
			ID = poSys.SequentialGuid();
			Operator = acDistributeOperator.Replace;
		}
	}
}
