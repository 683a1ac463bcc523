/*
 * Serializable holder for two lists, filter items and variables; both start null.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poSSData
	{
		public List<poCustomReportFilterItem> Filters;

		public List<poSSVariable> Variables;
	}
}
