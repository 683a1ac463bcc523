/*
 * Serializable base for task approval actions: object id, comment, a short admin flag and a list
 * of multi-check entries, shared by the approve and approve/reject parameter types.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poTaskActionApproveBase
	{
		string ObjID;
		string Cmmt;
		short IsFlwAdmn;
		List<poTaskMultiCheckSaveParams> multicheckparams;

		public string ObjectID { get => ObjID; set => ObjID = value; }
		public string Comment { get => Cmmt; set => Cmmt = value; }
		public short IsFlowAdmin { get => IsFlwAdmn; set => IsFlwAdmn = value; }
		public List<poTaskMultiCheckSaveParams> MultiCheckParams { get => multicheckparams; set => multicheckparams = value; }

		public poTaskActionApproveBase()
		{
			// The list starts empty, not null, so entries can be added right away.
			multicheckparams = new List<poTaskMultiCheckSaveParams>();
		}
	}
}
