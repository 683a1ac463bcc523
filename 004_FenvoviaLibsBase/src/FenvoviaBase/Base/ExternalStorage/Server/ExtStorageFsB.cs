/*
 * Declares an empty server-side subclass of poExternalStorageFS.
 */
namespace Fenvovia.Libs.Base.ExternalStorage.Server
{
    class poExternalStorageFSServer : Fenvovia.Libs.Base.ExternalStorage.poExternalStorageFS
    {
    }
}
