/*
 * Abstract base for storage backends that keep files at a location such as a directory. Init
 * stores the application context, subclasses provide upload, download and delete, and Dispose
 * calls the overridable Clean hook.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.ExternalStorage
{
	abstract class poExternalStorageLocal : IDisposable
	{
		protected Interfaces.IpoAppContext _ApplicationContext;

		internal abstract void UploadFile(string srcFilePath, string storageDirectory, string storageSubDirectory, string storageFileName, Action<long, long> progress);
		internal abstract void DownloadFile(poExternalStorageFileInfo storageFileInfo, string dstFilePath, Action<long, long> progress);
		internal abstract void DeleteFile(poExternalStorageFileInfo storageFileInfo);

		public virtual void Init(Interfaces.IpoAppContext appContext, Dictionary<string, object> parameters)
		{
			_ApplicationContext = appContext;
		}

		protected virtual void Clean()
		{
		}

		public void Dispose()
		{
			Clean();
		}

		protected byte[] CreateBuffer()
		{
			// Each call allocates a fresh 1,000,000-byte array, which sets the chunk size for
			// stream copies.
			return new byte[1000000];
		}
	}
}
