/*
 * Declares an empty server-side subclass of poExternalStorage.
 */
using Fenvovia.Libs.Base.ExternalStorage;

namespace Fenvovia.Libs.Base.ExternalStorage.Server
{
    class poExternalStorageServer : poExternalStorage
    {
    }
}
