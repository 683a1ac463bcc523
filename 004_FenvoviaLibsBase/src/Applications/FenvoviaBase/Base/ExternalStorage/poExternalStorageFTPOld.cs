/*
 * Sets up a FluentFTP client from the application's system parameters: host, an optional port, the
 * configured user and password, and a data connection mode read from the mode setting.
 */
using System;
using System.Net;

namespace Fenvovia.Libs.Base.ExternalStorage
{
	class poExternalStorageFTPOld : poExternalStorageFTP
	{
		protected override void ConfigFtp(FluentFTP.FtpClient ftp, string server, int? port)
		{
			ftp.Host = server;
			if (port != null)
			{
				ftp.Port = port.Value;
			}
			ftp.Credentials = new NetworkCredential(_ApplicationContext.SystemParams.ExtStorageFTPUser, _ApplicationContext.SystemParams.ExtStorageFTPPAss);
			FluentFTP.FtpDataConnectionType mode;
			// The mode setting is turned into text and parsed by enum name or number; text that
			// does not parse throws a localized error.
			if (!Enum.TryParse<FluentFTP.FtpDataConnectionType>(_ApplicationContext.SystemParams.ExtStorageFTPMode.ToString(), out mode))
			{
				throw new Exception(Localization.Loc.Hashes.Localization_ErrorInvalidFtpMode);
			}
			ftp.DataConnectionType = mode;
		}
	}
}
