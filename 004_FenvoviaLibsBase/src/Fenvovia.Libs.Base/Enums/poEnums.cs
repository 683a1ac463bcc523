namespace Fenvovia.Libs.Base.Enums
{
    /// <summary>
    /// Values of the Yes/No (short) fields
    /// </summary>
    public static class YesNoEnum
    {
        public const short No = 0;
    }

    /// <summary>
    /// Values of poDataCollectorStorageOptions.LimitData
    /// </summary>
    public enum LimitDataEnum
    {
        ExceedLimit = 1
    }
}
namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// How a serialized DataSet is stored (poSysHelpers)
    /// </summary>
    public enum MemMappedDataMode
    {
        CompressedBinaryMemMapped,
        UncompressedBinaryMemMapped,
        CompressedBigDataMemMapped
    }

    /// <summary>
    /// Values of poSystemParams.SndxMasterSelector (short user preference)
    /// </summary>
    public static class poSndxMasterSelector
    {
        public const short Off = 0;
    }
}
