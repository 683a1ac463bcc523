/*
 * Serializable pair of a string id and a nullable short status, held as one entry in the approval
 * base's MultiCheckParams list.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poTaskMultiCheckSaveParams
	{
		string id;
		short? status;

		public string ID { get => id; set => id = value; }
		public short? Status { get => status; set => status = value; }
		public poTaskMultiCheckSaveParams()
		{
			
		}
	}
}
