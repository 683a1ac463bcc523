/*
 * Names the field used to order tied objects when ecDistributor places a rounding remainder.
 */
using Fenvovia.Libs.Base;

namespace ZaldeMex.Libs.Base.Helpers
{
	public class ecDistributeDifference
	{
		public string FieldToOrder { get; set; }
		public bool IsAscending { get; set; }

		public ecDistributeDifference(string fieldToOrder)
		{
			FieldToOrder = fieldToOrder;
			IsAscending = true;
		}
	}
}
