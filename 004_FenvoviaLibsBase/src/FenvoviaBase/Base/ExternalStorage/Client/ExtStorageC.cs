/*
 * Declares an empty client-side subclass of poExternalStorage.
 */
namespace Fenvovia.Libs.Base.ExternalStorage.Client
{
    class poExternalStorageClient : Fenvovia.Libs.Base.ExternalStorage.poExternalStorage
    {
    }
}
