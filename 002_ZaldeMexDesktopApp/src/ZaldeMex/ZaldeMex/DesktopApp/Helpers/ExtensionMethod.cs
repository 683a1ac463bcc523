using System;
using System.ComponentModel;

namespace ZaldeMex.DesktopApp.Helpers
{
	public static class ExtensionMethod
	{
		public static TResult SafeInvoke<T, TResult>(this T isi, Func<T, TResult> call) where T : ISynchronizeInvoke
		{
			if (!InvokeRequired(isi)) return call(isi);

			IAsyncResult result;
			try
			{
				result = isi.BeginInvoke(call, new object[] { isi });
			}
			catch
			{
				// If BeginInvoke throws, run the call on this thread instead.
				return call(isi);
			}
			// Waits until the target thread has run the call.
			return (TResult)isi.EndInvoke(result);
		}

		public static void SafeInvoke<T>(this T isi, Action<T> call) where T : ISynchronizeInvoke
		{
			// Queued without waiting for completion.
			if (InvokeRequired(isi))
				isi.BeginInvoke(call, new object[] { isi });
			else
				call(isi);
		}

		// Mono answers InvokeRequired = false for a control whose window isn't created yet (.NET asks its nearest parent
		// that has one): a call from another thread would create the window on that thread, and later invokes would wait on it
		private static bool InvokeRequired(ISynchronizeInvoke isi)
		{
			var control = isi as System.Windows.Forms.Control;
			while (control != null && !control.IsHandleCreated)
			{
				control = control.Parent;
			}
			// No ancestor has a window, or isi isn't a Control.
			return control != null ? control.InvokeRequired : isi.InvokeRequired;
		}
	}
}
