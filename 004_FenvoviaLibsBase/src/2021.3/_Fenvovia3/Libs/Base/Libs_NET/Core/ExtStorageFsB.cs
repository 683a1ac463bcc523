namespace ExtStorageFsB
{
    class poExternalStorageFsB : Fenvovia.Libs.Base.ExternalStorage.poExternalStorageFS
    {
    }
}
