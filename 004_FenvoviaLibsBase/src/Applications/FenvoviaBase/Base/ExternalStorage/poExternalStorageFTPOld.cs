using System;
using System.Net;

namespace Fenvovia.Libs.Base.ExternalStorage
{
	class poExternalStorageFTPOld : poExternalStorageFTP
	{
		protected override void ConfigFtp(System.Net.FtpClient.FtpClient ftp, string server, int? port)
		{
			ftp.Host = server;
			if (port != null)
			{
				ftp.Port = port.Value;
			}
			ftp.Credentials = new NetworkCredential(_ApplicationContext.SystemParams.ExtStorageFTPUser, _ApplicationContext.SystemParams.ExtStorageFTPPAss);
			System.Net.FtpClient.FtpDataConnectionType mode;
			if (!Enum.TryParse<System.Net.FtpClient.FtpDataConnectionType>(_ApplicationContext.SystemParams.ExtStorageFTPMode.ToString(), out mode))
			{
				throw new Exception(Localization.Loc.Hashes.Localization_ErrorInvalidFtpMode);
			}
			ftp.DataConnectionType = mode;
		}
	}
}
