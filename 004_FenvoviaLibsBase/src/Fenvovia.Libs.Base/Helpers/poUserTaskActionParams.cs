/*
 * Serializable filter parameters for user task actions: user and action ids, nullable short codes
 * for action type, domain and task type, free filter text and an optional start date, all plain
 * fields with no defaults.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poUserTaskActionParams
	{
		string userid;
		string actionid;
		short? actiontype;
		short? domain;
		short? tasktype;
		string FtrTxt;
		DateTime? StartDateTime;

		public string UserID { get => userid; set => userid = value; }
		public string ActionID { get => actionid; set => actionid = value; }
		public short? ActionType { get => actiontype; set => actiontype = value; }
		public short? Domain { get => domain; set => domain = value; }
		public short? TaskType { get => tasktype; set => tasktype = value; }
		public string FilterText { get => FtrTxt; set => FtrTxt = value; }
		public DateTime? StartDate { get => StartDateTime; set => StartDateTime = value; }
	}
}
