namespace Fenvovia.Libs.Base.Mail
{
    #region ................. EWS ...............................
    /// <summary>
    /// Defines the conflict resolution options that an EWS client or server can set when they detect a conflict when 
    /// trying to apply an operation to an item.
    /// </summary>
    public enum ConflictResolution
    {
        KeepClientVersion,
        KeepServerVersion,
        LetServerDecide
    }

    /// <summary>
    /// Defines the three different levels of Mime content support in the EWS protocol.
    /// </summary>
    public enum MimeSupport
    {
        NeverSendMime,
        SendMimeForSMime,
        SendMimeForAll
    }

    /// <summary>
    /// Defines the truncation size of the body.
    /// </summary>
    public enum MimeTruncationType
    {
        TruncateAll,
        Truncate4k,
        Truncate5k,
        Truncate7k,
        Truncate10k,
        Truncate20k,
        Truncate50k,
        Truncate100k,
        NoTruncate
    }

    /// <summary>
    /// Specifies the different types of body that a Sync response can have.
    /// </summary>
    public enum BodyType
    {
        NoType,
        PlainText,
        HTML,
        RTF,
        MIME
    }

    #endregion

    public enum poMailReferenceKind
    {
        Reply,
        Forward
    }

    #region ................. poEmailTrace ...............................
    public enum poEmailTracePlatform
    {
        SMTP = 1,
        Outlook = 2,
        ActiveSync = 3
    }

    public enum poEmailTraceDomain
    {
        Email,
        Synchronize
    }
    #endregion

    public enum SyncFilterType
    {
        NoFilter,
        OneDayBack,
        ThreeDaysBack,
        OneWeekBack,
        TwoWeeksBack,
        OneMonthBack,
        ThreeMonthsBack,
        SixMonthsBack,
        IncompleteTasks
    }
    public enum poMailBodyFormat
    {
        HTML = 0,
        Text = 1
    }
}
