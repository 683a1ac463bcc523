/*
 * Names four message categories, each with a Greek Description attribute that serves as its
 * display text.
 */
namespace ZaldeMex.DesktopApp.Classes
{
    using System.ComponentModel;

    public enum MessageType
    {
        [Description("Θέματα Εφαρμογών")]
        Application,
        [Description("Τμήμα Υποστήριξης")]
        Support,
        [Description("Νέα/Ανακοινώσεις")]
        Marketing,
        [Description("Τμήμα Υπηρεσιών")]
        Services
    }
}
