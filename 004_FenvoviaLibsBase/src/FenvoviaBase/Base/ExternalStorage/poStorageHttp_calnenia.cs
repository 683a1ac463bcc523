// Stand-in for the Calnenia cloud storage service (external storage kind "CALNENIA"), which is outside and can't be had:
// every call is refused, so a storage set to this kind fails as with the service unreachable.
using System;

namespace Fenvovia.Libs.Base.ExternalStorage
{
	class poStorageHttp_calnenia : poExternalStorageLocal
	{
		internal override void UploadFile(string srcFilePath, string storageDirectory, string storageSubDirectory, string storageFileName, Action<long, long> progress)
		{
			throw NotAvailable();
		}

		internal override void DownloadFile(poExternalStorageFileInfo storageFileInfo, string dstFilePath, Action<long, long> progress)
		{
			throw NotAvailable();
		}

		internal override void DeleteFile(poExternalStorageFileInfo storageFileInfo)
		{
			throw NotAvailable();
		}

		private static poException NotAvailable()
		{
			return new poException(poExceptionType.Application, "The Calnenia storage service is not available.");
		}
	}
}
