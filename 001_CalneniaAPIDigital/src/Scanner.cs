using DigitalInterop;
using Calnenia.API.Digital.Models;
using NativeInterop;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace Calnenia.API.Digital
{
	/// <summary>
	/// Main object for initiating scanning with a scanner device.
	/// </summary>
	public sealed class Scanner : IDisposable
	{
		private readonly ScannerDeviceItem device;
		private NativeDigitalEngine.ScanPageCallback pageCallback;
		private NativeDigitalEngine.ScanCompletedCallback completedCallback;
		private Scanner()
		{
		}
		~Scanner()
		{
			Dispose(false);
		}

		public Scanner(ScannerDeviceItem device)
		{
			this.device = device;
		}

		public string DeviceID { get => device.DeviceID; }

		public string Name { get => device.Name; }

		public string Description { get => device.Description; }

		/// <summary>
		/// Scans documents from this device.
		/// Call with a callback delegate in onScan.  File will be saved to saveFolder and will end in .jpg with a page number prefixed.
		/// Scanned images may go straight out too if onScan delegate is set by the caller.
		/// </summary>
		/// <param name="saveFolder">Where on disk the scanned document is saved as a Bitmap and jpg. When this delegate is called, file is ready to view/proces.</param>
		/// <param name="onScan">Returns a live path that will be deleted after on complete.  
		/// Must save, or load into a new object this live path to save it.</param>
		/// <param name="onComplete">Indicates there are no more documents to be scanned</param>
		/// <param name="batch">Indicates if other documents are expected to be scanned.</param>
		/// <param name="duplex">Indicating that duplex scanning should occur.</param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Scan(string saveFolder, Action<string, int> onScan, Action onComplete = null, bool batch = false, bool duplex = false)
		{
            pageCallback = new NativeDigitalEngine.ScanPageCallback((fileName, page) =>
			{
				if (fileName != IntPtr.Zero)
				{
					string path = NativeStringMarshal.PtrToStringWithEncoding(fileName, Encoding.UTF8);
					NativeDigitalEngine.FreeText(fileName);
					onScan(path, page);
				}
			});
			completedCallback = new NativeDigitalEngine.ScanCompletedCallback(() => onComplete?.Invoke());

			List<string> result = new List<string>();
			NativeDigitalEngine.ScanDocuments(saveFolder, DeviceID, batch, duplex, pageCallback, completedCallback, ref result);
		}

        /// <summary>
        /// Scan with immediate result when function returns.
        /// </summary>
        /// <param name="saveFolder">Where on disk the scanned document is saved as a Bitmap and jpg. When this delegate is called, file is ready to view/proces.</param>
        /// <param name="result">Returns a list of live path followed by a JSON encoded ScanPageResult to denote the page number and additional status</param>
        /// <param name="onScan">Returns a live path that will be deleted after on complete.  Must save, or load into a new object this live path to save it.</param>
        /// <param name="onComplete">Indicates there are no more documents to be scanned</param>
        /// <param name="duplex">Indicating that duplex scanning should occur.</param>
        /// <param name="batch">Indicates if other documents are expected to be scanned.</param>
		[MethodImpl(MethodImplOptions.Synchronized)]
        public void Scan(string saveFolder, ref List<string> result, Action<string, int> onScan = null, Action onComplete = null, bool batch = false, bool duplex = false)
		{
			NativeDigitalEngine.ScanDocuments(saveFolder, DeviceID, batch, duplex, null, null, ref result);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				GC.SuppressFinalize(this);
			}

			pageCallback = null;
			completedCallback = null;
		}
	}
}
