/*
 * Issues and checks session IDs of 80 characters, each drawn from a fixed 20-character alphabet
 * set in the constructor. Both overrides first read the sessionState configuration and fall back
 * to the base SessionIDManager unless the configured manager type names this class. The explicit
 * interface method turns an HttpException from GetSessionID into null.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;

using Fenvovia.Libs.Base;

namespace EvriVex.Security
{
	public class acSessionIDManager : SessionIDManager, ISessionIDManager
	{
		public const int KEY_LENGTH = 80;
		/// <summary>
		/// Filled once in the constructor. CreateSessionID draws from it and Validate accepts only
		/// its characters, so the two must stay in step.
		/// </summary>
		private char[] allowedChars;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string CreateSessionID(HttpContext context)
		{
			// The section is read on every call, so changing the configured manager type changes
			// the behaviour without a new instance.
			if (!(((SessionStateSection)ConfigurationManager.GetSection("system.web/sessionState")).SessionIDManagerType.Contains("acSessionIDManager")))
			{
				return base.CreateSessionID(context);
			}
			char[] array = new char[80];
			byte[] array2 = new byte[80];
			using (RNGCryptoServiceProvider rNGCryptoServiceProvider = new RNGCryptoServiceProvider())
			{
				rNGCryptoServiceProvider.GetBytes(array2);
			}
			for (int i = 0; i < array.Length; i++)
			{
				// Each random byte picks one character, for example byte 47 gives 47 % 20 = 7,
				// which is 'o'.
				int num = (int)(array2[i] % (byte)allowedChars.Length);
				array[i] = allowedChars[num];
			}
			return new string(array);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate(string id)
		{
			if (!(((SessionStateSection)ConfigurationManager.GetSection("system.web/sessionState")).SessionIDManagerType.Contains("acSessionIDManager")))
			{
				return base.Validate(id);
			}
			try
			{
				if (id == null)
				{
					return true;
				}
				// Any length other than exactly 80 fails before the per-character check runs.
				if (id.Length != 80)
				{
					return false;
				}
				for (int i = 0; i < id.Length; i++)
				{
					if (!Enumerable.Contains(allowedChars, id[i]))
					{
						return false;
					}
				}
				return true;
			}
			catch
			{
			}
			return false;
		}

		// A rejected id gives a new session, as on .NET (Mono's SessionIDManager throws "Invalid session ID").
		string ISessionIDManager.GetSessionID(HttpContext context)
		{
			try { return GetSessionID(context); } catch (HttpException) { return null; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public acSessionIDManager()
		{
			allowedChars = new char[20]
			{
				'a',
				'B',
				'd',
				'f',
				'I',
				'j',
				'l',
				'o',
				'P',
				'r',
				'T',
				'u',
				'X',
				'z',
				'0',
				'8',
				'2',
				'1',
				'6',
				'5'
			};
		}
	}
}
