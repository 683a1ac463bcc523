/*
 * Adds a nullable short Domain alongside the inherited string EntityDomain.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poEntityTaskParams : poEntityTaskParamBase
	{
		short? dmn;

		public short? Domain { get => dmn; set => dmn = value; }
	}
}
