/*
 * Adds a nullable short JobStatus to the shared approval fields.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poTaskActionApproveParams : poTaskActionApproveBase
	{
		short? jobstatus;

		public short? JobStatus { get => jobstatus; set => jobstatus = value; }
	}
}
