/*
 * Callback parameters reuse the entity task base unchanged; the empty constructor sets no
 * defaults.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poTaskCallbackParams : poEntityTaskParamBase
	{
		public poTaskCallbackParams()
		{
			
		}
	}
}
