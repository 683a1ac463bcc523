/*
 * Abstract serializable base for data records, whose change state starts as Unchanged and which
 * may carry display strings.
 */
using System;
using System.Collections.Generic;


namespace Fenvovia.Libs.Base.DataInfos
{
	[Serializable]
	public abstract class poDataInfo
	{		
		public poDataInfoState State												{ get; set; }
		public Dictionary<string, string> DisplayValues								{ get; set; }

		public poDataInfo()
		{
			State																	= poDataInfoState.Unchanged;
		}
	}
}
