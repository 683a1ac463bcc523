/*
 * Sets up a FluentFTP client by resolving the server to its first IPv4 address, or keeping the
 * name if none is found, and applying an optional port. It takes credentials from the "data"
 * file-server config item and uses passive data connections.
 */
using System.IO;
using System.Linq;
using System.Net;

namespace Fenvovia.Libs.Base.ExternalStorage
{
	class poExternalStorageFTPNew : poExternalStorageFTP
	{




		protected override void ConfigFtp(FluentFTP.FtpClient ftp, string server, int? port)
		{

			var opt = Base.Config.poConfigFactory.Instance.Create<Fenvovia.Libs.Config.poFileServerConfigItem>().GetOrCreate("data");
			var ip = Dns.GetHostAddresses(server).FirstOrDefault(o => o.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);

			ftp.Host = ip == null ? server : ip.ToString();
			if (port != null)
			{
				ftp.Port = port.Value;
			}

			var user = opt.Username;
			var pass = opt.Password;
			// When a storage secret key is set, LoadCredentials with that key replaces the plain
			// Username and Password.
			if (!string.IsNullOrWhiteSpace(_ApplicationContext.SystemParams.ExtStorageSecretKey))
			{
				opt.LoadCredentials(_ApplicationContext.SystemParams.ExtStorageSecretKey, out user, out pass);
			}

			ftp.Credentials = new NetworkCredential(user, pass);
			ftp.DataConnectionType = FluentFTP.FtpDataConnectionType.PASV;
		}
	}
}
