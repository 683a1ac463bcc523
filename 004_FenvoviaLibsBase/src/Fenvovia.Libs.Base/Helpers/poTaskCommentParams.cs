/*
 * Serializable record of a task comment: task id, comment text, user id and an optional insert
 * time, each stored exactly as assigned.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poTaskCommentParams
	{
		string taskid;
		string Cmmt;
		string UsrID;
		DateTime? InDate;

		public string TaskID { get => taskid; set => taskid = value; }
		public string Comment { get => Cmmt; set => Cmmt = value; }
		public string UsrsID { get => UsrID; set => UsrID = value; }
		public DateTime? InsDateTime { get => InDate; set => InDate = value; }
	}
}
