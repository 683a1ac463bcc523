using Fenvovia.Libs.Base.ExternalStorage;

namespace ExtStorageD
{
    class poExternalStorageD : poExternalStorage
    {
    }
}
