using System;
using System.ComponentModel;

namespace ZaldeMex.DesktopApp.Helpers
{
	public static class ExtensionMethod
	{
		public static TResult SafeInvoke<T, TResult>(this T isi, Func<T, TResult> call) where T : ISynchronizeInvoke
		{
			if (!isi.InvokeRequired) return call(isi);

			try
			{
				var result = isi.BeginInvoke(call, new object[] { isi });
				return (TResult)isi.EndInvoke(result);
			}
			catch
			{
				return call(isi);
			}
		}

		public static void SafeInvoke<T>(this T isi, Action<T> call) where T : ISynchronizeInvoke
		{
			if (isi.InvokeRequired)
				isi.BeginInvoke(call, new object[] { isi });
			else
				call(isi);
		}
	}
}
