namespace ExtStorageFsA
{
    class poExternalStorageFsA : Fenvovia.Libs.Base.ExternalStorage.poExternalStorageFS
    {
    }
}
