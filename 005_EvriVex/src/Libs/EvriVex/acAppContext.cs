/*
 * Holds one application's connection settings and stores per-application, per-session and
 * per-request values under keys prefixed with a hash of those settings. The constructor derives
 * that prefix and publishes the instance in application state as "AppContext", where acConfig
 * reads it back. The app server entry is only read from session; membership and the server time
 * offset are built from it on first use and cached in session.
 */
using System;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Runtime.CompilerServices;

using Fenvovia.Libs.Base;

using EvriVex.Config;
using EvriVex.Helpers;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using EvriVex.Security;

namespace EvriVex.Repositories
{
	public abstract class acAppContext : IacAppContext
	{
		/// <summary>
		/// Application maps to application state, Session to session state and Request to the
		/// per-request Items collection.
		/// </summary>
		public enum StorageLevel
		{
			Application,
			Session,
			Request
		}
		public enum AppScope
		{
			Default,
			SOL
		}
		private string serviceUrl;
		private string appName;
		private string dbName;
		private string extras;
		private string contextKey;
		private acAppContext.AppScope appScope;
		public acAppContext.AppScope ApplicationScope
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                // The lowercased value "sol" maps to SOL, so "SOL" and "Sol" do too; every other
                // value maps to Default.
                string text = this.GetAppServer.ApplicationScope().TResult.ToLower();
                string text2 = text;
				if (text2 != null)
				{
					if (text2 == "sol")
					{
						return acAppContext.AppScope.SOL;
					}
				}
				return acAppContext.AppScope.Default;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public acAppContext(string serviceURL, string appName, string dbName, string extras)
		{
			this.serviceUrl = "http://localhost:7001/json/";
			this.appName = "EvriVex";
			this.dbName = "dev4SQL";
			this.extras = "{}";
			contextKey = Guid.NewGuid().ToString();
			this.serviceUrl = serviceURL;
			this.appName = appName;
			this.dbName = dbName;
			this.extras = extras;
			// Equal settings give equal hashes, so two contexts built with the same four values
			// read and write the same stored entries.
			contextKey = Encode.ToMD5(this.serviceUrl + this.appName + this.dbName + this.extras);
			acDualContext.Current.Application["AppContext"] = this;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterServices()
		{
			IacAppServer getAppServer = GetAppServer;
            acMembership getMembership = GetMembership;
		}

		public IacAppServer GetAppServer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// When the session holds no app server under this context's key, the session is
				// destroyed and null is returned.
				if (acDualContext.Current.Session[contextKey + "GetAppServer"] == null)
				{
					acDualContext.Current.Session.Destroy("");
					return null;
				}
				return (IacAppServer)acDualContext.Current.Session[contextKey + "GetAppServer"];
			}
		}
		public acMembership GetMembership
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                if (acDualContext.Current.Session[contextKey + "GetMembership"] == null)
				{
					// Created once per session from the session's app server, then reused.
					acMembership value = new acMembership(GetAppServer);
					acDualContext.Current.Session[contextKey + "GetMembership"] = value;
				}
				return (acMembership)acDualContext.Current.Session[contextKey + "GetMembership"];
			}
		}
		internal TimeSpan GetServerTimeSpan
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (acDualContext.Current.Session[contextKey + "GetServerTimeSpan"] == null)
				{
					// Local time minus server time, for example local 10:05 against server 10:00
					// gives +5 minutes. It is cached per session.
					TimeSpan value = DateTime.Now - this.GetAppServer.GetDateTime().TResult;
					acDualContext.Current.Session[contextKey + "GetServerTimeSpan"] = value;
				}
				return (TimeSpan)acDualContext.Current.Session[contextKey + "GetServerTimeSpan"];
			}
		}
		/// <summary>
		/// Keys become the context prefix + "_" + key. A storage value outside the enum stores
		/// nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddItem(string key, object value, acAppContext.StorageLevel storage = acAppContext.StorageLevel.Session)
		{
			switch (storage)
			{
			case acAppContext.StorageLevel.Application:
				acDualContext.Current.Application[contextKey + "_" + key] = value;
				return;
			case acAppContext.StorageLevel.Session:
				acDualContext.Current.Session[contextKey + "_" + key] = value;
				return;
			case acAppContext.StorageLevel.Request:
				acDualContext.Current.Items[contextKey + "_" + key] = value;
				return;
			default:
				return;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T GetItem<T>(string key, acAppContext.StorageLevel storage = acAppContext.StorageLevel.Session)
		{
			switch (storage)
			{
			case acAppContext.StorageLevel.Application:
				return (T)acDualContext.Current.Application[contextKey + "_" + key];
			case acAppContext.StorageLevel.Session:
				return (T)acDualContext.Current.Session[contextKey + "_" + key];
			case acAppContext.StorageLevel.Request:
				return (T)acDualContext.Current.Items[contextKey + "_" + key];
			}
			return default(T);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsItem(string key, acAppContext.StorageLevel storage = acAppContext.StorageLevel.Session)
		{
			switch (storage)
			{
			case acAppContext.StorageLevel.Application:
				return acDualContext.Current.Application[contextKey + "_" + key] != null;
			case acAppContext.StorageLevel.Session:
				return acDualContext.Current.Session[contextKey + "_" + key] != null;
			case acAppContext.StorageLevel.Request:
				return acDualContext.Current.Items[contextKey + "_" + key] != null;
			default:
				return false;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool DestroySession()
		{
			acDualContext.Current.Session.Destroy("");
			return false;
		}
	}
}
