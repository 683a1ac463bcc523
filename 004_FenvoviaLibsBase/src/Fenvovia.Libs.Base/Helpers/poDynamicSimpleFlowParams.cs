/*
 * Serializable parameters for a simple dynamic flow: a flow identifier, three string identifiers
 * tied to assign, complete and reject outcomes, and the participating poDynamicFlowUser list.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poDynamicSimpleFlowParams
	{

		string fltpid;
		string assigntsttid;		
		string completedtsttid;
		string rejectedtsttid;
		List<poDynamicFlowUser> users;

		
		public string FltpID { get => fltpid; set => fltpid = value; }
		public string AssignTsttID { get => assigntsttid; set => assigntsttid = value; }		
		public string CompletedTsttID { get => completedtsttid; set => completedtsttid = value; }
		public string RejectedTsttID { get => rejectedtsttid; set => rejectedtsttid = value; }
		public List<poDynamicFlowUser> Users { get => users; set => users = value; }
		
		public poDynamicSimpleFlowParams()
		{
			// Starts the list empty so callers can add users without a null check; the setter can
			// still replace it with null.
			Users = new List<poDynamicFlowUser>();
		}
	}
}
