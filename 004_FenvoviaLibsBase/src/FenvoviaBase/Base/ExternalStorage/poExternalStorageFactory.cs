/*
 * Builds external storage objects, picking a client or server class from the context's IsServer
 * flag.
 */
namespace Fenvovia.Libs.Base.ExternalStorage
{
	public class poExternalStorageFactory
	{
		internal poExternalStorageFactory()
		{
		}
		public static poExternalStorage Create(Interfaces.IpoAppContext appContext)
		{
			poExternalStorage retVal;
			if (!appContext.IsServer)
			{
				retVal = new Client.poExternalStorageClient();
			}
			else
			{
				retVal = new Server.poExternalStorageServer();
			}
			// Init runs here, so callers always get a storage that is already bound to the
			// context.
			retVal.Init(appContext);
			return retVal;
		}

		public static poExternalStorageFS CreateFS(Interfaces.IpoAppContext appContext, string root, string key1, string key2, string key3, string key4, bool historyActive)
		{
			poExternalStorageFS retVal;
			if (!appContext.IsServer)
			{
				retVal = new Client.poExternalStorageFSClient();
			}
			else
			{
				retVal = new Server.poExternalStorageFSServer();
			}
			// CreateFS wraps a new base storage from Create, so each call also builds and
			// initializes its own base storage.
			retVal.Initialize(Create(appContext), root, key1, key2, key3, key4,historyActive);
			return retVal;

		}
	}
}
