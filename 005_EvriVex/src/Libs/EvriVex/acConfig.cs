/*
 * Reads the shared application context from application state and uses it to set up time and
 * session values. The context must be constructed before any call.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Runtime.CompilerServices;

using EvriVex.Helpers;
using EvriVex.Repositories;

namespace EvriVex.Config
{
	public abstract class acConfig
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T AppContext<T>()
		{
			return (T)acDualContext.Current.Application["AppContext"];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterGlobalVars(string serviceURL, string appName, string db, string extras)
		{
			ServerTime.Offset = AppContext<acAppContext>().GetServerTimeSpan;
			acDualContext.Current.Session.Timeout((int)AppContext<acAppContext>().GetMembership.TimeOut.TotalMinutes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected acConfig()
		{
		}
	}
}
