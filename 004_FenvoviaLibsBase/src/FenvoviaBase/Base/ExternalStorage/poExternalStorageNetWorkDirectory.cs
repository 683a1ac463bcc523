/*
 * Stores files under a configured network directory as directory/subdirectory/file name. Init must
 * run first because it reads the directory path from the parameters. Files are copied in
 * buffer-sized chunks, and each chunk is reported through the optional progress callback.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Fenvovia.Libs.Base.ExternalStorage
{
	class poExternalStorageNetWorkDirectory : poExternalStorageLocal
	{

		string _NetworkDirectory;



		public override void Init(Interfaces.IpoAppContext appContext, Dictionary<string, object> parameters)
		{
			base.Init(appContext, parameters);
			// A parameters dictionary without a NetworkDirectory key throws KeyNotFoundException.
			_NetworkDirectory = Convert.ToString(parameters["NetworkDirectory"]);
		}
		internal override void UploadFile(string srcFilePath, string storageDirectory, string storageSubDirectory, string storageFileName, Action<long, long> progress)
		{

			string directory = _NetworkDirectory;
			directory = Path.Combine(directory, storageDirectory);
			directory = Path.Combine(directory, storageSubDirectory);
			if (!Directory.Exists(directory))
			{
				// CreateDirectory also creates any missing parent folders.
				Directory.CreateDirectory(directory);
			}


			storageFileName = Path.Combine(directory, storageFileName);
			// FileShare.ReadWrite lets the source be read while another process still has it open
			// for writing.
			using (var fsRead = new FileStream(srcFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var fsWrite = new FileStream(storageFileName, FileMode.Create))
			{
				int _ByteRead = 0;
				var buffer = CreateBuffer();
				do
				{
					_ByteRead = fsRead.Read(buffer, 0, buffer.Length);
					if (_ByteRead != 0)
					{
						fsWrite.Write(buffer, 0, _ByteRead);
					}
					if (progress != null)
					{
						// Reports total source length and bytes written so far; for a
						// 2,500,000-byte file the calls are (2500000,1000000), (2500000,2000000),
						// (2500000,2500000).
						progress(fsRead.Length, fsWrite.Length);
					}
				} while (_ByteRead == buffer.Length);
				if (progress != null)
				{
					// The (-1, 0) call marks that the copy has finished.
					progress(-1, 0);
				}
			}
		}

		internal override void DownloadFile(poExternalStorageFileInfo storageFileInfo, string dstFilePath, Action<long, long> progress)
		{
			// The path uses the same key, subkey and file name layout that UploadFile writes.
			using (var fsRead = new FileStream(Path.Combine(_NetworkDirectory, storageFileInfo.StorageKey, storageFileInfo.StorageSubKey, storageFileInfo.StorageFileName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var fsWrite = new FileStream(dstFilePath, FileMode.Create))
			{
				int _ByteRead = 0;
				var buffer = CreateBuffer();
				do
				{
					_ByteRead = fsRead.Read(buffer, 0, buffer.Length);
					if (_ByteRead != 0)
					{
						fsWrite.Write(buffer, 0, _ByteRead);
					}
					if (progress != null)
					{
						progress(fsRead.Length, fsWrite.Length);
					}
				} while (_ByteRead == buffer.Length);
				if (progress != null)
				{
					progress(-1, 0);
				}
			}
		}
		internal override void DeleteFile(poExternalStorageFileInfo storageFileInfo)
		{
			// File.Delete does not throw when the file is already gone.
			File.Delete(Path.Combine(_NetworkDirectory, storageFileInfo.StorageKey, storageFileInfo.StorageSubKey, storageFileInfo.StorageFileName));
		}
    }
}
