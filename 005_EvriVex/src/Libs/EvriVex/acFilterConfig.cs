/*
 * Registers the global MVC filters: standard error handling, then the authorization attribute,
 * then the session hijacking attribute, in that order.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Runtime.CompilerServices;

using EvriVex.Attributes;

namespace EvriVex.Config
{
	public abstract class acFilterConfig
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterGlobalFilters(GlobalFilterCollection filters)
		{
			filters.Add(new HandleErrorAttribute());
			filters.Add(new acAuthorizeAttribute());
			filters.Add(new acSessionHijackingAttribute());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected acFilterConfig()
		{
		}
	}
}
