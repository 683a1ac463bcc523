namespace ExtStorageC
{
    class poExternalStorageC : Fenvovia.Libs.Base.ExternalStorage.poExternalStorage
    {
    }
}
