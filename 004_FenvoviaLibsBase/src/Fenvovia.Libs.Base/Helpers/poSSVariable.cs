/*
 * Serializable record of an integer order and three strings: code, description and script. Each
 * property only reads or writes its backing field without checks, so null strings and any integer
 * are kept as given.
 */
using System;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poSSVariable
	{
		private int order;

		private string code;

		private string description;

		private string script;

		public int Order
		{
			// NoInlining keeps every accessor here a real method call instead of being inlined
			// into callers; stored values stay unchanged.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.order;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.order = value;
			}
		}

		public string Code
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.code;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.code = value;
			}
		}

		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.description;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.description = value;
			}
		}

		public string Script
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.script;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.script = value;
			}
		}
	}
}
