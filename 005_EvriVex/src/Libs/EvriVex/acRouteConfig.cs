/*
 * Sets up routing. One method makes .axd resource requests bypass routing, and the other maps the
 * default controller/action/id pattern.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Runtime.CompilerServices;

namespace EvriVex.Config
{
	public abstract class acRouteConfig
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterIgnoreRoutes(RouteCollection routes)
		{
			// Ignore routes must be added before the default route, or those requests would be
			// matched to controllers.
			routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterDefaultRoutes(RouteCollection routes)
		{
			// An empty path resolves to Home/Index with no id.
			routes.MapRoute("Default", "{controller}/{action}/{id}", new
			{
				controller = "Home",
				action = "Index",
				id = UrlParameter.Optional
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected acRouteConfig()
		{
		}
	}
}
