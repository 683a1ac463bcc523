/*
 * Enumerations for database vendor, command type, form open mode and mail platform, all with
 * explicit integer values.
 */
namespace Fenvovia.Libs.Base.Interfaces
{
    public enum poDbType
    {
        MsSQL = 0,
        Oracle = 1,
        Firebird = 2,
        MySQL = 3,
        PostgreSql = 4,
    }

    public enum poDbCommandType
    {
        Text = 0,
        StoredProc = 1
    }

    public enum poFormOpenMode
    {
        Normal = 0,
        LocateRecord = 1,
        NewRecord = 2,
        Zoom = 3,
        NewRecordFromZoom = 4,
        Preview = 5
    }

    /// <summary>
    /// Numbering differs from poEmailTracePlatform (Outlook is 0 here and 2 there), so a direct
    /// cast between the two mixes up platforms.
    /// </summary>
    public enum poMailPlatform
    {
        Outlook = 0,
        Smtp = 1,
        Imap = 2
    }
}
