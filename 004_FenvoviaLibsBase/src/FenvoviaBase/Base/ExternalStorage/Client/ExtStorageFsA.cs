/*
 * Declares an empty client-side subclass of poExternalStorageFS.
 */
namespace Fenvovia.Libs.Base.ExternalStorage.Client
{
    class poExternalStorageFSClient : Fenvovia.Libs.Base.ExternalStorage.poExternalStorageFS
    {
    }
}
