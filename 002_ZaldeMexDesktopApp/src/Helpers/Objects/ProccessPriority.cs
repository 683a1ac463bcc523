/*
 * Chooses the process priority class from application settings and the local clock.
 * CurrentPriority reads PriorityType: "3" picks between ElsePriority and Priority by the
 * FromTime–ToTime window, "4" gives Idle, and any other value goes through ShouldRun, which yields
 * Idle when work should not run now. ShouldRun descends a chain of checks: the InitSync flag, a
 * server query for whether an initial sync is pending, and whether any sync-enabled database
 * exceeds a size limit; each level falls back to isSkyWalk when its condition is false. All inputs
 * come from AppHelper.Application, the server and the clock, so every read of CurrentPriority
 * recomputes the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Classes
{
	public class ProcessPriority
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ThreadPriority()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPriority()
		{
        }
		/// <summary>
		/// Example: PriorityType "2" at an hour inside the else window with ShouldRun true gives
		/// the converted ElsePriority, while PriorityType "1" at that hour gives Priority, since
		/// only "2" and "3" consult ElsePriority.
		/// </summary>
		public ProcessPriorityClass CurrentPriority
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (ZaldeMex.DesktopApp.Helpers.AppHelper.Application.PriorityType == "3")
                {
                    if (this.isElseTime())
                    {
                        return ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ConvertedPriority(ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ElsePriority);
                    }
                    return ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ConvertedPriority(ZaldeMex.DesktopApp.Helpers.AppHelper.Application.Priority);
                }
                else
                {
                    if (ZaldeMex.DesktopApp.Helpers.AppHelper.Application.PriorityType == "4")
                    {
                        return ProcessPriorityClass.Idle;
                    }
                    if (this.ShouldRun())
                    {
                        if (ZaldeMex.DesktopApp.Helpers.AppHelper.Application.PriorityType == "2" && this.isElseTime())
                        {
                            return ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ConvertedPriority(ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ElsePriority);
                        }
                        return ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ConvertedPriority(ZaldeMex.DesktopApp.Helpers.AppHelper.Application.Priority);
                    }
                    return ProcessPriorityClass.Idle;
                }
            }
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsInitSync()
		{
			return ZaldeMex.DesktopApp.Helpers.AppHelper.Application.InitSync;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsLogOlderThanDay()
		{
			// Log age matters only when IgnoreInitSync is set; a log created more than 24 hours
			// ago opens the init window at any hour.
			if (ZaldeMex.DesktopApp.Helpers.AppHelper.Application.IgnoreInitSync)
			{
				DateTime t;
				try
				{
					string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.AppFolderName, Consts.LogFileName);
					t = File.GetCreationTimeUtc(path);
				}
				catch
				{
					// Any failure reading the creation time counts as not older.
					return false;
				}
				DateTime dateTime = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now);
				return dateTime > t.AddHours(24.0);
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsInitialSync()
		{
			try
			{
				Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>();
				// The answer is cached by the app server with CacheType.All and a lifetime of
				// 3600, so repeated reads within that span need not hit the server.
				ecIsInitialSyncModel eCIsInitialSyncModel = ((IEnumerable<ecIsInitialSyncModel>)ZaldeMex.DesktopApp.Helpers.AppHelper.AppContext.GetAppServer.MethodGetSingle<ecIsInitialSyncModel>("ZaldeMex", "ecCfgProfileQueries_IsInitialSync", parameters, EvriVex.Helpers.Classic.Cache.CacheType.All, 3600).TResult).FirstOrDefault();
				return eCIsInitialSyncModel.IsInitialSync;
			}
			catch (Exception ex)
			{
                // Any failure, including FirstOrDefault returning null and the property read then
                // throwing, is logged and treated as an initial sync still pending, which sends
                // ShouldRunInitialSync down the large-database path.
                Logging.Log(ex);
				return true;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasLargeDatabase()
		{
			foreach (KeyValuePair<ProductTypeEnum, DbConnection> current in ZaldeMex.DesktopApp.Helpers.AppHelper.Application.Importer.Connections)
			{
				// The limit is 500 × 1024 × 1024 in GetDbSize's units; only connections with
				// AllowSync count, and the first one over it ends the search.
				if (current.Value.AllowSync && current.Value.GetDbSize() > 524288000L)
				{
					return true;
				}
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsInitTime()
		{
			// The window spans the FromTimeInit hour and the next, so 2 gives hours 2 and 3; for
			// 23 the next hour would be 24, which DateTime.Hour never reaches, so only hour 23 is
			// checked.
			if (ZaldeMex.DesktopApp.Helpers.AppHelper.Application.FromTimeInit != 23)
			{
				return DateTime.Now.Hour >= ZaldeMex.DesktopApp.Helpers.AppHelper.Application.FromTimeInit && DateTime.Now.Hour <= ZaldeMex.DesktopApp.Helpers.AppHelper.Application.FromTimeInit + 1;
			}
			return DateTime.Now.Hour == 23;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsAlwaysPriority()
		{
			return ZaldeMex.DesktopApp.Helpers.AppHelper.Application.PriorityType == "1";
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isElseTime()
		{
			// Non-wrapping window, start inclusive and end exclusive: FromTime 8 and ToTime 18
			// give hours 8 through 17, and ToTime 24 runs to midnight.
			if (ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ToTime > ZaldeMex.DesktopApp.Helpers.AppHelper.Application.FromTime)
			{
				if (ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ToTime != 24)
				{
					return DateTime.Now.Hour >= ZaldeMex.DesktopApp.Helpers.AppHelper.Application.FromTime && DateTime.Now.Hour < ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ToTime;
				}
				return DateTime.Now.Hour >= ZaldeMex.DesktopApp.Helpers.AppHelper.Application.FromTime;
			}
			else
			{
				// ToTime at or below FromTime wraps past midnight: 22 and 6 give hours 22, 23 and
				// 0 through 5, and equal values match every hour.
				if (DateTime.Now.Hour >= ZaldeMex.DesktopApp.Helpers.AppHelper.Application.FromTime)
				{
					return true;
				}
				return DateTime.Now.Hour < ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ToTime;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isSkyWalk()
		{
			// True when PriorityType is "1" or the hour lies in the FromTime–ToTime window; this
			// is the fallback schedule at every level of the chain.
			return this.IsAlwaysPriority() || this.isElseTime();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ShouldRunLargeSync()
		{
			// Large databases run only in the init window; otherwise the normal isSkyWalk schedule
			// applies.
			return (this.HasLargeDatabase() && this.IsInitWindow()) || (!this.HasLargeDatabase() && this.isSkyWalk());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsInitWindow()
		{
			// True when the log is older than a day or the hour lies in IsInitTime's window.
			return this.IsLogOlderThanDay() || (!this.IsLogOlderThanDay() && this.IsInitTime());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ShouldRunInitialSync()
		{
			return (this.IsInitialSync() && this.ShouldRunLargeSync()) || (!this.IsInitialSync() && this.isSkyWalk());
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ShouldRun()
		{
			// With InitSync off, the server query and database size checks are skipped entirely.
			return (this.IsInitSync() && this.ShouldRunInitialSync()) || (!this.IsInitSync() && this.isSkyWalk());
		}
	}
}
