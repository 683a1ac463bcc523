/*
 * Approve/reject parameters that add three string identifiers to the approval base and report
 * validation through IDataErrorInfo, which binding code queries one property name at a time.
 */
using System;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poTaskApproveRejectParams : poTaskActionApproveBase, System.ComponentModel.IDataErrorInfo
	{
		string tsttid;
		string flowid;
		string flstid;

		public string this[string columnName]
		{
			get
			{
				// Only TsttID is validated; any other column name returns null, meaning no error.
				if (columnName == nameof(TsttID))
				{
					if (String.IsNullOrEmpty(TsttID))
					{
						// A null or empty TsttID returns the localized GroundStepIsEmpty error
						// text.
						return TDictionary.Language("GroundStepIsEmpty", TLanguageType.Error);
					}
					return null;
				}
				return null;
			}
		}

		public string TsttID { get => tsttid; set => tsttid = value; }
		public string FlowID { get => flowid; set => flowid = value; }
		public string FlstID { get => flstid; set => flstid = value; }
		public string Error
		{
			get
			{
				return null;
			}
		}
	}
}
