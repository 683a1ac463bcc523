/*
 * Holds a cancellation date and two free-text justification strings, marked serializable.
 */
using System;
using Fenvovia.Libs.Base;

namespace ZaldeMex.Libs.Base.Helpers
{
	[Serializable]
	public class ecCancelParams
	{
		public DateTime CancelDate { get; set; }		
		public string Justification1 { get; set; }
		public string Justification2 { get; set; }		
	}
}
