/*
 * Splits decimal amounts across a list of data objects in proportion to a factor field, with each
 * parameter handled on its own. The code first sums each parameter's factor over all objects,
 * keyed by parameter ID. Each object then gets its rounded share by replace, add or subtract, and
 * EndEdit is called on it. After that pass, any rounding leftover goes to the object with the
 * largest factor. Property change events can be suspended for the whole run through the first
 * object's owner, which assumes every object shares that owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.DataObjects;
using EvriVex.Libs.Base.Helpers;

namespace ZaldeMex.Libs.Base.Helpers
{
	public class ecDistributor
	{
		/// <summary>
		/// Per-parameter totals: ValueScala is the factor sum and ValueOK is the running sum of
		/// rounded shares already assigned.
		/// </summary>
		private class dParamValues
		{
			public decimal ValueScala { get; set; }
			public decimal ValueOK { get; set; }

			public dParamValues(decimal scalaValue)
			{
				ValueScala = scalaValue;
				ValueOK = decimal.Zero;
			}

		}

		public static void Execute(List<poDataObject> objectList, List<ecDistributeParam> distrParams, bool disableEvents, OnUpdateValue onUpdAction)
		{
			if (objectList == null || objectList.Count == 0 || distrParams == null || distrParams.Count == 0)
				return;

			System.Collections.Generic.Dictionary<string, dParamValues> dParamTotal = new Dictionary<string, dParamValues>();
			foreach (ecDistributeParam dParam in distrParams)
			{
				decimal factorSum = objectList.Sum(p => p.GetValue<decimal>(dParam.FieldFactor));
				dParamTotal.Add(dParam.ID, new dParamValues(factorSum));
			}

			if (disableEvents)
				objectList[0].Owner.Logic.DisablePropertyChangeEvents();


			foreach (poDataObject obj in objectList)
			{
				foreach (ecDistributeParam dParam in distrParams)
				{
					if (!string.IsNullOrEmpty(dParam.FieldToUpd) && !string.IsNullOrEmpty(dParam.FieldFactor))
					{
						// Once the assigned shares reach the full amount in absolute value, later
						// objects get no share for this parameter.
						if (dParam.ValueToDistribute != decimal.Zero && Math.Abs(dParamTotal[dParam.ID].ValueOK) >= Math.Abs(dParam.ValueToDistribute))
							continue;

						decimal fieldValue = 0;
						// A zero factor sum leaves every share at zero instead of dividing by
						// zero.
						if (dParamTotal[dParam.ID].ValueScala != decimal.Zero)
							fieldValue = ((obj.GetValue<decimal>(dParam.FieldFactor) / dParamTotal[dParam.ID].ValueScala) * (dParam.ValueToDistribute));

						decimal delta = poSys.DecimalRound(fieldValue, dParam.Decs);
						dParamTotal[dParam.ID].ValueOK += delta;

						switch (dParam.Operator)
						{
							case acDistributeOperator.Replace:
								obj.SetValue(dParam.FieldToUpd, delta);
								break;
							case acDistributeOperator.Addition:
								obj.SetValue(dParam.FieldToUpd, obj.GetValue<decimal>(dParam.FieldToUpd) + delta);
								break;
							case acDistributeOperator.Deduction:
								obj.SetValue(dParam.FieldToUpd, obj.GetValue<decimal>(dParam.FieldToUpd) - delta);
								break;

							default:
								// An unknown operator skips the callback for this parameter.
								continue;
						}

						if (onUpdAction != null)
						{
							onUpdAction(dParam.FieldToUpd, obj);
						}
					}
				}
				obj.EndEdit();
			}

			foreach (ecDistributeParam dParam in distrParams)
			{
				decimal rstVal = dParam.ValueToDistribute - dParamTotal[dParam.ID].ValueOK;

				if (dParamTotal[dParam.ID].ValueOK == decimal.Zero)
					rstVal = dParam.ValueToDistribute;

				if (rstVal != decimal.Zero)
				{
					// The remainder goes to the object with the largest factor.
					decimal maxFactor = objectList.Max(p => p.GetValue<decimal>(dParam.FieldFactor));
					poDataObject toUpdObj = null;

					List<poDataObject> listMatch = objectList.FindAll(p => p.GetValue<decimal>(dParam.FieldFactor) == maxFactor);

					if (listMatch.Count == 1)
						toUpdObj = listMatch[0];
					else if (listMatch.Count > 1)
					{
						// OrderBy is ascending, so the tied object with the smallest order value
						// takes the remainder.
						if (dParam.DiffsAction != null && !string.IsNullOrEmpty(dParam.DiffsAction.FieldToOrder))
							toUpdObj = listMatch.OrderBy(p => p.GetValue(dParam.DiffsAction.FieldToOrder)).ToList()[0];
						else
							toUpdObj = listMatch[0];
					}


					if (toUpdObj != null)
					{
						// Under Replace and Addition the remainder is added, and under Deduction
						// it is subtracted, matching the direction of the main pass.
						toUpdObj.SetValue(dParam.FieldToUpd, toUpdObj.GetValue<decimal>(dParam.FieldToUpd) + (dParam.Operator == acDistributeOperator.Deduction ? -rstVal : rstVal));

						if (onUpdAction != null)
						{
							onUpdAction(dParam.FieldToUpd, toUpdObj);
						}
						toUpdObj.EndEdit();
					}
				}
			}


			if (disableEvents)
				objectList[0].Owner.Logic.EnablePropertyChangeEvents();
		}

	}
}
