/*
 * Stores files on FTP servers on top of the local storage base, and each upload, download or
 * delete opens its own connection and disposes it afterwards. GetFTPNoDispose tries the
 * semicolon-separated hosts in order. GetFTP lets the subclass's ConfigFtp set host and
 * credentials, then applies fixed timeouts and connects. Transfers copy through a buffer and
 * report progress.
 */
using System;
using System.IO;
using System.Threading;

namespace Fenvovia.Libs.Base.ExternalStorage
{
	abstract class poExternalStorageFTP : poExternalStorageLocal
	{
		protected abstract void ConfigFtp(FluentFTP.FtpClient ftp, string server, int? port);

		#region "FTP"
		FluentFTP.FtpClient GetFTP(string server, int? port)
		{
			var ftp = new FluentFTP.FtpClient();

			try
			{
				ConfigFtp(ftp, server, port);


				ftp.DataConnectionConnectTimeout = 10000;
				ftp.DataConnectionReadTimeout = 300000;
				ftp.ConnectTimeout = 300000;
				ftp.ReadTimeout = 300000;
				ftp.EnableThreadSafeDataConnections = true;
				ftp.MaximumDereferenceCount = 1000;
				ftp.SocketKeepAlive = false;

				ftp.Connect();

				return ftp;
			}
			catch
			{
				// A client that failed to configure or connect is disposed before the exception is
				// rethrown.
				ftp.Dispose();
				throw;
			}
		}

		FluentFTP.FtpClient GetFTPNoDispose()
		{
			var arrserver = _ApplicationContext.SystemParams.ExtStorageFTPHost.Split(';');
			for (int i = 0; i < arrserver.Length; i++)
			{
				try
				{
					return GetFTP(arrserver[i], _ApplicationContext.SystemParams.ExtStorageFTPPort);
				}
				catch (Exception e)
				{
					poSys.SilentException(e);
					// Failures are logged silently and the next host is tried, and only the last
					// host's exception propagates. For example, with "a;b" a failure on a moves on
					// to b, and a failure on b is thrown.
					if (i == arrserver.Length - 1)
					{
						throw;
					}
					continue;
				}
			}
			throw new poException(poExceptionType.Application, "Not found FTP");
		}
		#endregion

		internal override void UploadFile(string srcFilePath, string storageDirectory, string storageSubDirectory, string storageFileName, Action<long, long> progress)


		{
			using (var ftp = GetFTPNoDispose())
			{

				var d = Path.Combine(storageDirectory, storageSubDirectory);
				if (!ftp.DirectoryExists(d))
				{
					ftp.CreateDirectory(d);
				}

				storageFileName = Path.Combine(d, storageFileName);
				using (var fsRead = new FileStream(srcFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using (var fsWrite = ftp.OpenWrite(storageFileName, FluentFTP.FtpDataType.Binary))
				{
					int _ByteRead = 0;
					var buffer = CreateBuffer();
					long _ByteWrited = 0;
					do
					{
						_ByteRead = fsRead.Read(buffer, 0, buffer.Length);
						if (_ByteRead != 0)
						{
							fsWrite.Write(buffer, 0, _ByteRead);
						}
						_ByteWrited += _ByteRead;
						if (progress != null)
						{
							// Progress receives the source length and the bytes written so far
							// after each chunk, and the later call with (-1, 0) marks the end.
							progress(fsRead.Length, _ByteWrited);
						}
					} while (_ByteRead == buffer.Length);
					if (progress != null)
					{
						progress(-1, 0);
					}
				}
			}
			Thread.Sleep(200);
		}

		internal override void DownloadFile(poExternalStorageFileInfo storageFileInfo, string dstFilePath, Action<long, long> progress)
		{

			using (var ftp = GetFTPNoDispose())
			{

				// This is the same directory/subdirectory/name layout that UploadFile writes to.
				var path = Path.Combine(Path.Combine(storageFileInfo.StorageKey, storageFileInfo.StorageSubKey), storageFileInfo.StorageFileName);

				using (var fsRead = ftp.OpenRead(path, FluentFTP.FtpDataType.Binary))
				using (var fsWrite = new FileStream(dstFilePath, FileMode.Create))
				{
					int _ByteRead = 0;
					var buffer = CreateBuffer();
					long _ByteWrited = 0;
					do
					{
						_ByteRead = fsRead.Read(buffer, 0, buffer.Length);
						if (_ByteRead != 0)
						{
							fsWrite.Write(buffer, 0, _ByteRead);
						}
						_ByteWrited += _ByteRead;
						if (progress != null)
						{
							progress(fsRead.Length, _ByteWrited);
						}
					} while (_ByteRead != 0 && _ByteWrited != fsRead.Length);
					if (progress != null)
					{
						progress(-1, 0);
					}
				}
			}
			Thread.Sleep(200);

		}
		internal override void DeleteFile(poExternalStorageFileInfo storageFileInfo)
		{
			using (var ftp = GetFTPNoDispose())
			{
				var path = Path.Combine(Path.Combine(storageFileInfo.StorageKey, storageFileInfo.StorageSubKey), storageFileInfo.StorageFileName);
				ftp.DeleteFile(path);
			}
		}
	}
}
