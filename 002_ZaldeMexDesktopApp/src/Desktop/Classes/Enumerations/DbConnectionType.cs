/*
 * Lists the two database back ends a connection can target.
 */
namespace ZaldeMex.DesktopApp.Classes
{
    public enum DbConnectionType
    {
        SqlServer,
        Oracle
    }
}
